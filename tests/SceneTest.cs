// The base of every test: a fresh engine, the host's scene and a temporary data folder, driven by the host's commands.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class SceneTest : IDisposable
{
	protected readonly string dataFolder = Path.Combine(Path.GetTempPath(), "poser-test-" + Guid.NewGuid().ToString("N"));

	protected SceneTest()
	{
		Restart();
	}

	protected static poserMainManager Main
	{
		get { return poserMainManager.instance; }
	}

	// Starts the app again on the same data folder, as a relaunch does.
	protected List<string> Restart()
	{
		Directory.CreateDirectory(dataFolder);
		return Runner.Start(dataFolder);
	}

	// Carries out host commands, one a line, and returns what they printed.
	protected List<string> Run(params string[] commands)
	{
		List<string> lines = new List<string>();
		foreach (string command in commands)
			lines.AddRange(Runner.Execute(command));
		Assert.DoesNotContain(lines, l => l.StartsWith("error:") || l.StartsWith("Error:"));
		return lines;
	}

	// The first active object of that name.
	protected static GameObject Find(string name)
	{
		return EngineHost.AllObjects().First(g => g.activeInHierarchy && g.name == name);
	}

	// The text of the toast label.
	protected static string Toast
	{
		get { return Main.toastMessageController.labelDesc.text; }
	}

	// Adds a figure prop (tab 0) from the prop popup.
	protected void AddProp(int index)
	{
		Run("MainManager OnClickOpenObjectMode", "PropPopup SelectItem " + index, "PropPopup onClickAccept", "PropPopup onClickClose");
	}

	// Marks the paid product owned in the billing stand-in (a test's own call) and runs the purchase flow.
	protected void BuyPro()
	{
		string product = (string)typeof(PoserBillingManager).GetField("PRO", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(PoserBillingManager.instance);
		UM_InAppPurchaseManager.MarkOwnedForTest(product);
		Run("MainManager onClickPurchasePro");
	}

	// Opens the model popup and loads the model of that button.
	protected void LoadModel(int index)
	{
		Run("MainManager OnClickMainMenuButton 0", "ModelButton" + index + " OnClick");
	}

	public void Dispose()
	{
		EngineHost.Reset();
		try
		{
			Directory.Delete(dataFolder, true);
		}
		catch (IOException)
		{
		}
	}
}
