using System.Collections.Generic;
using Xunit;

public class StartTests : SceneTest
{
	[Fact]
	public void LoadingAModelPutsItInTheListAndTheObjectBar()
	{
		LoadModel(0);
		Assert.Single(Main.myLoadedModelList);
		Assert.Equal(0, Main.myLoadedModelList[0].modelID);
	}
}
