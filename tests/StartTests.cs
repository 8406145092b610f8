// Job 1 (start) and job 2's happy path: what Awake and Start set up, and which tier restores the autosave.
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using Xunit;

public class StartTests : SceneTest
{
	// Job 1
	[Fact]
	public void StartLoadsTheSettingsRelabelsAndStartsTheFreeTiersBanner()
	{
		poserOptionData o = Main.myOptionData;
		Assert.NotEmpty(Main.dbStringAll);
		Assert.Equal(30f, Camera.main.fieldOfView);
		Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
		Assert.Equal(5f, o.sliderPower);
		Assert.Equal(1.7f, o.sliderAcce);
		Assert.True(o.bReverseDragMode);
		Assert.Equal(Main.GetXmlString(121), Main.myPopupUI_ModelSelector.labelPurchase.text);
		Assert.Equal(DepthTextureMode.Depth, Camera.main.depthTextureMode);
		Assert.Equal(ScreenOrientation.Portrait, Screen.orientation);
		Assert.True(Main.rotaionChecker.myRoot.fitWidth);
		Assert.Equal(1440, Main.rotaionChecker.myRoot.manualWidth);

		// Autosave starts locked, and the 2.5 second wait must both print the banner line and
		// release the lock.
		Assert.True(Main.bLockAutoSave);
		Assert.Contains("Run BannerBottomLeft!!", Run("wait 2.5"));
		Assert.False(Main.bLockAutoSave);
	}

	[Fact]
	public void LoadingAModelPutsItInTheListAndTheObjectBar()
	{
		LoadModel(0);
		// Exactly one model should be loaded, and its ID should match the button index passed to
		// LoadModel.
		Assert.Single(Main.myLoadedModelList);
		Assert.Equal(0, Main.myLoadedModelList[0].modelID);
		Assert.Equal(Main.GetXmlString(117), Main.myModels_UISelector.labelSelectModelName.text);
	}

	/// <summary>
	/// Each row pairs a tier with the number of models the relaunch should bring back: none for
	/// free, one for paid.
	/// </summary>
	[Theory]
	[InlineData(false, 0)]
	[InlineData(true, 1)]
	public void OnlyThePaidTierRestoresTheAutosaveAtStart(bool paid, int models)
	{
		if (paid)
			BuyPro();
		LoadModel(0);
		// The wait goes past the start delay so autosave is unlocked, and the pause should then
		// save before the relaunch.
		Run("wait 2.5", "pause");
		// Restart reuses the same data folder, so whatever was saved is there for the new start.
		Restart();
		Run("wait 0.1");
		Assert.Equal(models, Main.myLoadedModelList.Count);
		Assert.Equal(paid ? ScreenOrientation.AutoRotation : ScreenOrientation.Portrait, Screen.orientation);
	}
}
