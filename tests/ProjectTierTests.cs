// Jobs 29-47 (projects, pictures, menu and options, tiers, other components) and the rules they rest on:
// save versions, empty slots, slot locks, id seeds, autosave, purchase, rewarded video and settings.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Every test drives the scene with text commands given to Run, each either an object name followed
/// by a method and its arguments or a verb such as wait, slide, drag, tap, pause, quit or screen,
/// and then checks Main, ObscuredPrefs and the files in dataFolder; slot keys are prefixed with the
/// slot number, and -1 is the slot that autosave writes.
/// </summary>
public class ProjectTierTests : SceneTest
{
	/// <summary>
	/// Read again on every use, so it reflects the popup after the last command; the tier test
	/// expects six entries.
	/// </summary>
	static poserSaveSlotElementController[] Slots
	{
		get { return Main.mySaveLoadPopup.myChildren; }
	}

	// The toast on screen, or "" when none shows.
	static string ShownToast
	{
		// Reads the label only while the toast group is active, so a toast that has already gone
		// reads as "" rather than as its last text.
		get { return Main.toastMessageController.groupToast.activeSelf ? Main.toastMessageController.labelDesc.text : ""; }
	}

	/// <summary>
	/// Passes when the two points are less than 0.001 units apart, so a position that went through
	/// a save and a load need not match bit for bit; the failure message prints both vectors.
	/// </summary>
	static void Near(Vector3 expected, Vector3 actual)
	{
		Assert.True((expected - actual).magnitude < 1e-3f, expected + " != " + actual);
	}

	static string Text(int index)
	{
		// The one-argument lookup, next to the overload taking a poserLanguage used in the
		// language tests; the checks compare against its result, so they hard-code no wording.
		return Main.GetXmlString(index);
	}

	// Saves the scene to an empty slot through the save popup.
	void SaveSlot(int slot)
	{
		// The order matters: the slot must be selected before OnClickSaveSelectedSlot, and on a
		// slot that already holds data the save stops at an overwrite question that this sequence
		// never answers, so callers use it on empty slots.
		Run("MainManager OnClickSaveProject", "SaveSlot" + slot + " OnClickSelected", "SaveLoadPopup OnClickSaveSelectedSlot", "SaveLoadPopup OnClickClose");
	}

	// Picks a slot in the load popup; the load itself is confirmed by LoadPicked.
	void PickForLoad(int slot)
	{
		Run("MainManager OnClickLoadProject", "SaveSlot" + slot + " OnClickSelected");
	}

	void LoadPicked()
	{
		// The load asks first and OnClickYes answers it; Job 30 runs OnClickLoadSelectedSlot alone
		// on empty slot 1 to show that an empty slot brings nothing in.
		Run("SaveLoadPopup OnClickLoadSelectedSlot", "MessagePopup OnClickYes");
	}

	void NewProject()
	{
		// The confirm is part of the helper; Job 32 shows that answering OnClickNo instead leaves
		// the scene as it was.
		Run("MainManager onClickNewProject", "MessagePopup OnClickYes");
	}

	// Commands whose code may log an error line (a video that was not shown).
	static List<string> RunLoose(params string[] commands)
	{
		// Goes to Runner.Execute for each command directly rather than through Run, and SelectMany
		// joins all output lines in command order, so a caller can look for an "Error:" line among
		// them.
		return commands.SelectMany(Runner.Execute).ToList();
	}

	// Past the 2 s start: banner requested, autosave unlocked.
	void PastStart()
	{
		// The extra 0.1 s keeps the wait clear of the 2 s mark.
		Run("wait 2.1");
	}

	// A model posed in every way a slot keeps: joint, place, turn, hair, glasses, hand pose, hand prop, joint scales.
	static void Pose(poserModelController m)
	{
		// Each value differs from what an unrestored model shows in the version test (turn 0, hair
		// and glasses 0, hand prop 0, scales 1), so every check there can tell whether a load
		// brought that part back; joint 5 at 20 degrees on x is read back after loads.
		m.myJointsList[5].transform.localEulerAngles = new Vector3(20f, 0f, 0f);
		m.transform.position = new Vector3(1f, 0f, 2f);
		m.transform.eulerAngles = new Vector3(0f, 90f, 0f);
		m.SetHairProp(1);
		m.SetGlassesProp(2);
		m.SetHandPresetLeft(5);
		m.SetEquipProp(0, 3);
		m.myLeftHandController.transform.localScale = Vector3.one * 1.3f;
		m.myHeadController.transform.localScale = Vector3.one * 0.8f;
	}

	// Job 29
	[Fact]
	public void SavingFillsTheSlotAndOverwriteAsksFirst()
	{
		// Before the start has passed autosave stays locked, and the menu opened at the end would
		// not write the -1 slot this test reads.
		PastStart();
		LoadModel(0);
		SaveSlot(0);
		Assert.True(Slots[0].isSaveData());
		// The saved thumbnail is a texture 170 pixels wide.
		Assert.Equal(170, Slots[0].myThumbnail.mainTexture.width);
		// The description is the save time: a four-digit year, month and day split by hyphens, a
		// full stop and a space, then hours, minutes and seconds split by any single non-digit
		// character, so the time separator of the current culture passes.
		Assert.Matches(@"^\d{4}-\d\d-\d\d\. \d\d\D\d\d\D\d\d$", Slots[0].myDesc);

		// Saving again onto filled slot 0 does not overwrite at once: the overwrite question (text
		// 21) shows, and the slot still holds version 104 from the first save.
		Run("MainManager OnClickSaveProject", "SaveSlot0 OnClickSelected", "SaveLoadPopup OnClickSaveSelectedSlot");
		Assert.Equal(Text(21), Main.popupManager.labelDesc.text);
		Assert.Equal(104, ObscuredPrefs.GetInt("0_SaveVersion", 0));

		// Opening the menu writes the autosave slot, which then records one model.
		Run("SaveLoadPopup OnClickClose", "MainManager OnClickOpenMenu");
		Assert.Equal(1, ObscuredPrefs.GetInt("-1_ModelNum", 0));
	}

	// Job 30
	[Fact]
	public void LoadingASlotBringsTheSceneBack()
	{
		LoadModel(0);
		Pose(Main.myLoadedModelList[0]);
		AddProp(2);
		// One press takes the material from 0 to 1 (the cycle in Job 26), so the load must bring
		// back 1, not the 0 a new project gives.
		Run("MainManager OnClickChangeMaterial");
		// The camera is read after the drag, so the saved view includes whatever the drag changed.
		Run("drag 300 900 600 800");
		Vector3 camera = Camera.main.transform.position;
		SaveSlot(0);
		NewProject();
		// Moving the camera away after the new project makes the Near check prove that the load
		// put it back.
		Camera.main.transform.position = new Vector3(3f, 1f, 5f);

		// Slot 1 was never saved, so loading it leaves the scene empty.
		PickForLoad(1);
		Run("SaveLoadPopup OnClickLoadSelectedSlot");
		Assert.Empty(Main.myLoadedModelList);

		PickForLoad(0);
		LoadPicked();
		poserModelController m = Main.myLoadedModelList.Single();
		Assert.Equal(20f, m.myJointsList[5].transform.localEulerAngles.x, 2);
		Assert.Equal(5, m.curLeftHandPose);
		Assert.Equal(1, Main.curMaterial);
		Near(camera, Camera.main.transform.position);
		Assert.Equal(2, Main.myLoadedPropList.Single().propID);
		// Text 15 is the toast a completed load shows.
		Assert.Equal(Text(15), ShownToast);
	}

	// Job 31
	[Fact]
	public void DeletingASlotEmptiesIt()
	{
		LoadModel(0);
		SaveSlot(1);
		// Slot 0 is empty here, so delete opens no question.
		PickForLoad(0);
		Run("SaveLoadPopup OnClickDeleteSelectSlot");
		Assert.False(Main.popupManager.gameObject.activeSelf);

		// Filled slot 1 can be selected in the same popup; its delete asks first with text 147.
		Run("SaveSlot1 OnClickSelected", "SaveLoadPopup OnClickDeleteSelectSlot");
		Assert.Equal(Text(147), Main.popupManager.labelDesc.text);
		Run("MessagePopup OnClickYes");
		Assert.False(Slots[1].isSaveData());
		// The default of -1 is not returned, so a deleted slot keeps a SaveVersion of 0, which the
		// version test treats as empty.
		Assert.Equal(0, ObscuredPrefs.GetInt("1_SaveVersion", -1));
	}

	// Job 32
	[Fact]
	public void NewProjectEmptiesTheSceneAndHistory()
	{
		LoadModel(0);
		AddProp(1);
		// Answering no keeps the model.
		Run("MainManager onClickNewProject", "MessagePopup OnClickNo");
		Assert.Single(Main.myLoadedModelList);

		NewProject();
		Assert.Empty(Main.myLoadedModelList);
		Assert.Empty(Main.myLoadedPropList);
		Assert.Empty(Main.myWorkHitoryList);
		// A cursor of -1 means no step is current, the same value an empty history shows in Job
		// 28.
		Assert.Equal(-1, Main.curHistoryCursor);
	}

	// Job 33
	[Fact]
	public void ScreenshotsWriteNormalAndTransparentPictures()
	{
		// The normal shot is taken from camera mode.
		Run("MainManager OnClickCameraMode", "MainManager OnclickTakeScreenShotNormal");
		Assert.Equal(Text(20), ShownToast);
		Run("MainManager OnClickTakeScreenShotTransparent");
		// After the transparent shot the floor and UI layer 2 are active.
		Assert.True(Main.floorObject.activeSelf);
		Assert.True(Main.groupLayer2.activeSelf);
		// PNG colour types: 2 is RGB, 6 is RGBA.
		byte[] types = Directory.GetFiles(dataFolder, "*.png").OrderBy(f => f).Select(f => File.ReadAllBytes(f)[25]).ToArray();
		// Byte 25 of a PNG file is the IHDR colour type (8 signature bytes, 4 length, 4 chunk
		// type, 4 width, 4 height, bit depth at 24); the files are sorted by name, so the normal
		// shot must sort before the transparent one.
		Assert.Equal(new byte[] { 2, 6 }, types);
	}

	// Job 34
	[Fact]
	public void SharingPostsTheScreenAndRestoresTheUI()
	{
		// Both share commands print a line with text 133 and a 1080x1920 image; the native line
		// carries an extra segment between "Share: " and the text, which any value passes.
		List<string> lines = Run("MainManager NativeShare", "MainManager TwitterShare");
		Assert.Contains(lines, l => l.StartsWith("Share: ") && l.EndsWith(": " + Text(133) + " (1080x1920 image)"));
		Assert.Contains("Share on Twitter: " + Text(133) + " (1080x1920 image)", lines);
		// State left after both shares: logo hidden, UI layer 2 and the toast object active.
		Assert.False(Main.GroupLogo.activeSelf);
		Assert.True(Main.UIlayer2Group.activeSelf);
		Assert.True(Main.toastMessageController.gameObject.activeSelf);
	}

	// Job 35
	[Fact]
	public void ScreenShotTileSnapsSavesLoadsAndShares()
	{
		PoserScreenShot tile = Find("ScreenShotTest").GetComponent<PoserScreenShot>();
		// Saving before any screenshot stores an empty array under tempslot.
		Run("ScreenShotTest Save");
		Assert.Empty(ObscuredPrefs.GetByteArray("tempslot"));

		// After snap, save and load, the snapped and the loaded textures are both 200 pixels, and
		// the UI camera is enabled.
		Run("ScreenShotTest Screenshot", "ScreenShotTest Save", "ScreenShotTest Load");
		Assert.Equal(200, tile.texture.mainTexture.width);
		Assert.Equal(200, tile.loadTexture.mainTexture.height);
		Assert.True(UICamera.mainCamera.enabled);
		Assert.Contains("Share: Title: Some text to share (1080x1920 image)", Run("ScreenShotTest NativeShare"));
	}

	// Job 36
	[Fact]
	public void MainMenuAutosavesAndShowsVersionAndTier()
	{
		// Autosave only runs past the start, so the -1 version check depends on it.
		PastStart();
		LoadModel(0);
		Run("MainManager OnClickOpenMenu");
		poserMainPopupController menu = Main.mainPopupManager;
		Assert.Equal(104, ObscuredPrefs.GetInt("-1_SaveVersion", 0));
		Assert.Equal(Main.GetVersionString(), menu.labelVersionName.text);
		// Text 71 is the label of the free tier, and the purchase group shows because nothing has
		// been bought.
		Assert.Equal(Text(71), menu.labelMyTier.text);
		Assert.True(menu.GroupPurchase.activeSelf);
		// underMainMenu is inactive while the menu is open.
		Assert.False(Main.underMainMenu.activeSelf);
	}

	// Job 37
	[Fact]
	public void OptionsChangeTheSettingsAndDefaultsRestoreThem()
	{
		// One click on each option flips it from its default: shadows to Disable, reverse drag to
		// false, anti-aliasing to 2 and UI mode to a DPI of 1920; the FOV slider at its top end
		// gives 60 and the force slider at its bottom end gives a slider power of 3.
		Run("MainManager OnClickOpenMenu", "MenuPopup OnClickSetup", "OptionShadow OnClickThis", "OptionReverseDrag OnClickThis",
			"OptionAntiAlias OnClickThis", "OptionUIMode OnClickThis", "slide OptionFOV.slider 1 0.1", "slide OptionSliderForce.slider 0 0.1");
		poserOptionData o = Main.myOptionData;
		Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
		Assert.False(o.bReverseDragMode);
		Assert.Equal(2, QualitySettings.antiAliasing);
		Assert.Equal(1920, Main.rotaionChecker.DPICurrent);
		Assert.Equal(60f, Camera.main.fieldOfView, 3);
		Assert.Equal(3f, o.sliderPower, 3);

		// Closing the sub page writes the FOV under CameraFOV.
		Run("MenuPopup OnClickCloseSubDepth");
		Assert.Equal(60f, ObscuredPrefs.GetFloat("CameraFOV", 0f), 3);
		// Defaults: FOV 30, shadows All, slider power 5, acceleration 1.7.
		Run("MenuPopup OnClickSetup", "MenuPopup OnClickOptionDefault");
		Assert.Equal(30f, Camera.main.fieldOfView);
		Assert.Equal(ShadowQuality.All, QualitySettings.shadows);
		Assert.Equal(5f, o.sliderPower);
		Assert.Equal(1.7f, o.sliderAcce);

		// A slider left at its end shows its value after a relaunch.
		Run("slide OptionFOV.slider 1 0.1", "MenuPopup OnClickCloseSubDepth", "quit");
		Restart();
		Run("MainManager OnClickOpenMenu", "MenuPopup OnClickSetup");
		Assert.Equal("60.00", Main.mainPopupManager.controlFOV.labelValue.text);

		// A toggle set up twice with the same list leaves the caller's list whole.
		List<string> onOff = new List<string> { "Off", "On" };
		// Init is given the same list twice; the count check shows the list still has its two
		// entries.
		Main.mainPopupManager.controlShadow.Init(Main.mainPopupManager.gameObject, 1, "", 2, 1, onOff);
		Main.mainPopupManager.controlShadow.Init(Main.mainPopupManager.gameObject, 1, "", 2, 1, onOff);
		Assert.Equal(2, onOff.Count);
	}

	// Job 38
	[Fact]
	public void LanguageButtonsRelabelAndSave()
	{
		Run("MainManager OnClickOpenMenu", "MenuPopup OnClickChangeLanguage");
		// No Simplified Chinese button object exists in the scene.
		Assert.DoesNotContain(EngineHost.AllObjects(), g => g.name == "LanguageChineseSimplified");
		Run("LanguageJapanese OnClickThis");
		// Text 10 in Japanese and the Japanese font show on the mode label, button index 2 is
		// marked, and 2 is stored as curLanguage.
		Assert.Equal(Main.GetXmlString(poserLanguage.Japanese, 10), Main.labelControlModeCurrent.text);
		Assert.Equal("Font_Japanese", Main.labelControlModeCurrent.trueTypeFont.name);
		Assert.True(Main.mainPopupManager.myLanguageButtons[2].spriteSelector.gameObject.activeSelf);
		Assert.Equal(2, ObscuredPrefs.GetInt("curLanguage", -1));
	}

	// Job 39
	[Fact]
	public void ContactReviewHelpAndCompare()
	{
		Run("MainManager OnClickOpenMenu");
		List<string> lines = Run("MenuPopup OnClickContact", "MenuPopup OnClickReview", "MainManager OnClickOpenHelpURL", "MenuPopup OnClickCompare");
		// The mailto line splits at ? and &, giving the address, then the subject, then the body;
		// no + in the last two means spaces are percent-encoded, and unescaping yields text 57 and
		// text 58 formatted with the version string.
		string[] mail = lines.Single(l => l.StartsWith("OpenURL: mailto:")).Split('?', '&');
		Assert.DoesNotContain("+", mail[1] + mail[2]);
		Assert.Equal("subject=" + Text(57), Uri.UnescapeDataString(mail[1]));
		Assert.Equal("body=" + string.Format(Text(58), Main.GetVersionString()), Uri.UnescapeDataString(mail[2]));
		Assert.Contains(lines, l => l.StartsWith("OpenURL: market://details?id="));
		Assert.Contains("OpenURL: " + Text(135), lines);
		Assert.True(Main.mainPopupManager.depthCompare.activeSelf);
		Assert.False(Main.mainPopupManager.depthMain.activeSelf);
	}

	// Job 40
	[Fact]
	public void ExitSavesAndQuits()
	{
		PastStart();
		LoadModel(0);
		// Answering no keeps the app running.
		Run("MainManager onClickExitApplication", "MessagePopup OnClickNo");
		Assert.False(EngineHost.QuitRequested);

		Run("MainManager onClickExitApplication", "MessagePopup OnClickYes");
		Assert.True(EngineHost.QuitRequested);
		// Quitting writes the autosave with its one model, and ObscuredPrefs.txt exists in
		// dataFolder.
		Assert.Equal(1, ObscuredPrefs.GetInt("-1_ModelNum", 0));
		Assert.True(File.Exists(Path.Combine(dataFolder, "ObscuredPrefs.txt")));
	}

	// Job 41
	[Fact]
	public void UnpaidRestoreFailsThenPurchaseUnlocks()
	{
		// Restoring without a purchase prints text 27 and text 28 joined by ": ".
		Assert.Contains(Text(27) + ": " + Text(28), Run("MainManager onClickRestore"));
		Assert.False(Main.IsPurchaseUser());
		BuyPro();
		Assert.True(Main.IsPurchaseUser());
		// The paid tier is stored as UserTier true.
		Assert.True(ObscuredPrefs.GetBool("UserTier", false));
	}

	// Job 42
	[Fact]
	public void FinishedVideoOpensTheAdModel()
	{
		Run("MainManager OnClickMainMenuButton 0");
		// The result must be set before the video is watched; model 4 then loads, although Job
		// 42's video is what opens it for the free tier.
		Advertisement.SetResultForTest(ShowResult.Finished);
		Run("ModelSelectPopup OnClickWatchAds", "ModelButton4 OnClick");
		Assert.Equal(4, Main.myLoadedModelList.Single().modelID);
	}

	// Job 43
	[Fact]
	public void TheFreeTiersBannerHidesAfterPurchase()
	{
		// Banner 1 is absent during the first 2 s, shows after them and is gone once the tier is
		// paid.
		Assert.False(UM_AdManager.IsBannerOnScreen(1));
		PastStart();
		Assert.True(UM_AdManager.IsBannerOnScreen(1));
		BuyPro();
		Assert.False(UM_AdManager.IsBannerOnScreen(1));
	}

	// Job 44
	[Fact]
	public void AnimationPlaysStopsScrubsAndSteps()
	{
		PoserAnimationManager player = Find("AnimationTest").GetComponent<PoserAnimationManager>();
		// The clip plays from its start, so after 0.2 s the slider stands between 0.1 and 0.3.
		Run("wait 0.2");
		Assert.InRange(player.slider.value, 0.1f, 0.3f);

		// The button stops playback, so the speed reads 0 and the slider equals the state's
		// normalized time.
		Run("AnimationTest OnClickPlayAndStopButton", "AnimationTest NextPlay", "wait 0.5");
		Assert.True(player.isStop);
		Assert.Equal(0f, player.anim.speed);
		float at = player.slider.value;
		Assert.Equal(at, player.anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);
		Run("AnimationTest PrevPlay", "AnimationTest PrevPlay");
		// Two PrevPlay steps move the normalized time back by 0.2 in all.
		Assert.Equal(at - 0.2f, player.anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 3);

		// With the speed slider at 0.05, resuming plays at speed 0.1.
		Run("slide AnimationTest.speedSlider 0.05 0.02", "AnimationTest OnClickPlayAndStopButton");
		Assert.False(player.isStop);
		Assert.Equal(0.1f, player.anim.speed, 3);

		// A 4 s clip: after 1 s the slider stands at a quarter, and at its end the clip starts again.
		Run("slide AnimationTest.speedSlider 1 0.02");
		player.anim.clipLength = 4f;
		player.PlayAnim();
		Run("wait 1");
		Assert.InRange(player.slider.value, 0.2f, 0.3f);
		Run("wait 3.5");
		Assert.InRange(player.anim.GetCurrentAnimatorStateInfo(0).normalizedTime, 0f, 0.2f);
	}

	// Job 45
	[Fact]
	public void HumanoidAppliesItsMusclesEachFrame()
	{
		poserTestHumanoid rig = Find("HumanoidTest").GetComponent<poserTestHumanoid>();
		// One frame lets the rig set up before its fields are changed.
		Run("wait 0.02");
		rig.muscles[7] = 0.4f;
		// With index 10, sliderValue1 lands on muscle 10 and sliderValue3 on muscle 12 while
		// muscle 11 stays 0; muscle 7 keeps the value written into the array.
		rig.index = 10;
		rig.sliderValue1 = 0.1f;
		rig.sliderValue3 = -0.3f;
		Run("wait 0.02");
		// The private handler field is read by reflection, and the pose is taken from it after the
		// next frame.
		HumanPoseHandler handler = (HumanPoseHandler)typeof(poserTestHumanoid).GetField("handler", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(rig);
		HumanPose pose = new HumanPose();
		handler.GetHumanPose(ref pose);
		Assert.Equal(HumanTrait.MuscleName.Length, pose.muscles.Length);
		Assert.Equal(new[] { 0.4f, 0.1f, 0f, -0.3f }, new[] { pose.muscles[7], pose.muscles[10], pose.muscles[11], pose.muscles[12] });
	}

	// Job 46
	[Fact]
	public void PresetControllerCollectsJointsInDebugMode()
	{
		// The first preset under category 0, found even when inactive.
		PoserModelPresetController original = Main.BodyPresetCategory[0].GetComponentsInChildren<PoserModelPresetController>(true)[0];
		PoserModelPresetController copy = UnityEngine.Object.Instantiate(original.gameObject).GetComponent<PoserModelPresetController>();
		copy.debugMode = true;
		// With the lists cleared and debug mode on, one frame fills them again from the copy's own
		// hierarchy: the hip first, the same joint names as the original, 6 twist and 40 finger
		// joints, every one rooted at the copy.
		copy.myJoints.Clear();
		copy.myTwistJoints.Clear();
		copy.myFingerJoints.Clear();
		Run("wait 0.02");
		Assert.Equal(copy.Rot_Hip, copy.myJoints[0]);
		Assert.Equal(original.myJoints.Select(j => j.name), copy.myJoints.Select(j => j.name));
		Assert.Equal(6, copy.myTwistJoints.Count);
		Assert.Equal(40, copy.myFingerJoints.Count);
		Assert.All(copy.myJoints.Concat(copy.myFingerJoints), j => Assert.Equal(copy.transform, j.transform.root));
	}

	// Job 47
	[Fact]
	public void AnimationButtonSaysComingSoon()
	{
		Run("MainManager OnClickOpenAnimationPopup");
		// Text 157 is the toast the animation button shows.
		Assert.Equal(Text(157), ShownToast);
	}

	// A slot's SaveVersion gates what LoadFile_ProjectData reads: 101 the model turn, 102 hair and glasses, 103 hand
	// props, joint scales and global props; below 100 (0 is what a deleted slot holds) the slot is empty and nothing changes.
	[Theory]
	[InlineData(0)]
	[InlineData(100)]
	[InlineData(101)]
	[InlineData(102)]
	[InlineData(103)]
	[InlineData(104)]
	public void SaveVersionDecidesWhatALoadBringsBack(int version)
	{
		LoadModel(0);
		Pose(Main.myLoadedModelList[0]);
		AddProp(1);
		SaveSlot(0);
		NewProject();
		// Model 1 is loaded after the new project, so an empty-slot load shows as nothing
		// changing: model 1 stays and no props arrive.
		LoadModel(1);
		PickForLoad(0);
		// The version is overwritten after picking and before confirming, so the load reads the
		// forced value instead of 104.
		ObscuredPrefs.SetInt("0_SaveVersion", version);
		LoadPicked();

		poserModelController m = Main.myLoadedModelList.Single();
		if (version < 100)
		{
			Assert.Equal(1, m.modelID);
			Assert.Empty(Main.myLoadedPropList);
			return;
		}
		Assert.Equal(0, m.modelID);
		// From version 100 up, the joint angle, position and left hand pose come back.
		Assert.Equal(20f, m.myJointsList[5].transform.localEulerAngles.x, 2);
		Near(new Vector3(1f, 0f, 2f), m.transform.position);
		Assert.Equal(5, m.curLeftHandPose);
		// Example: at 100 the turn reads 0 and from 101 the saved 90; hair 1 and glasses 2 come
		// back from 102.
		Assert.Equal(version >= 101 ? 90f : 0f, m.transform.eulerAngles.y, 2);
		Assert.Equal(version >= 102 ? new[] { 1, 2 } : new[] { 0, 0 }, new[] { m.EquipHairType, m.EquipAcceType });
		bool v103 = version >= 103;
		Assert.Equal(v103 ? 3 : 0, m.myLeftHandController.curPropIndex);
		Assert.Equal(v103 ? 1.3f : 1f, m.myLeftHandController.transform.localScale.x, 3);
		Assert.Equal(v103 ? 0.8f : 1f, m.myHeadController.transform.localScale.x, 3);
		// The global prop added with AddProp(1) comes back only from 103.
		Assert.Equal(v103 ? 1 : 0, Main.myLoadedPropList.Count);
	}

	// Free tier: slots 0 and 1 open, 2 and up locked (a locked slot offers the purchase, not the save); paid: all open.
	[Fact]
	public void SlotsAboveOneAreLockedForTheFreeTierOnly()
	{
		// In the free tier, selecting locked slot 2 shows the purchase label instead of the save
		// label.
		Run("MainManager OnClickSaveProject", "SaveSlot2 OnClickSelected");
		Assert.Equal(new[] { false, false, true, true, true, true }, Slots.Select(s => s.isLockSlot));
		Assert.True(Main.mySaveLoadPopup.labelPurchase.gameObject.activeSelf);
		Assert.False(Main.mySaveLoadPopup.labelSaveCurrent.gameObject.activeSelf);

		BuyPro();
		// After the purchase no slot is locked and slot 5 offers the save.
		Run("MainManager OnClickSaveProject", "SaveSlot5 OnClickSelected");
		Assert.DoesNotContain(Slots, s => s.isLockSlot);
		Assert.True(Main.mySaveLoadPopup.labelSaveCurrent.gameObject.activeSelf);
	}

	// Model ids count up from 1 and prop ids from 0; a slot load restores both seeds (no id is handed out twice),
	// a new project restarts them.
	[Fact]
	public void IdSeedsComeBackWithASlotAndRestartWithANewProject()
	{
		// Models get ids 1 and 2 and props 0 and 1; one of each is deleted, leaving model 2 and
		// prop 1 in the saved slot, as the last checks show.
		LoadModel(0);
		LoadModel(1);
		Main.myModels_UISelector.OnClickElement(0, 1);
		Run("MainManager OnClickModelMenu_DeleteModel", "MessagePopup OnClickYes");
		AddProp(1);
		AddProp(2);
		Main.myModels_UISelector.OnClickElement(1, 0);
		Run("MainManager OnClickPropMenu_Delete", "MessagePopup OnClickYes");
		SaveSlot(0);

		NewProject();
		LoadModel(0);
		AddProp(1);
		// The new project restarts the seeds, so the first model is 1 and the first prop 0 again.
		Assert.Equal(1, Main.myLoadedModelList.Single().uniqueID);
		Assert.Equal(0, Main.myLoadedPropList.Single().uniqueID);

		PickForLoad(0);
		LoadPicked();
		LoadModel(2);
		AddProp(1);
		// The load brings back the slot's seeds, so new ids go on at model 3 and prop 2 instead of
		// repeating the 2 and 1 the new project had reached.
		Assert.Equal(new[] { 2, 3 }, Main.myLoadedModelList.Select(m => m.uniqueID));
		Assert.Equal(new[] { 1, 2 }, Main.myLoadedPropList.Select(p => p.uniqueID));
	}

	// A pause writes the autosave slot; a paid relaunch restores it (a free relaunch starts empty).
	[Fact]
	public void PauseAutosavesAndAPaidRelaunchRestores()
	{
		// Only the paid tier restores on relaunch, and autosave needs the start passed.
		BuyPro();
		PastStart();
		LoadModel(3);
		Pose(Main.myLoadedModelList[0]);
		Run("pause");
		// This model is loaded after the pause, so it is not in the autosave and the relaunch
		// shows model 3 alone.
		LoadModel(0);

		Restart();
		Run("wait 0.1");
		poserModelController m = Main.myLoadedModelList.Single();
		Assert.Equal(3, m.modelID);
		Assert.Equal(20f, m.myJointsList[5].transform.localEulerAngles.x, 2);
		// A restored scene starts with an empty history.
		Assert.Empty(Main.myWorkHitoryList);
	}

	// A failed purchase shows the message and keeps every free limit; it does not stop a later purchase.
	[Fact]
	public void FailedPurchaseKeepsFreeLimits()
	{
		// Without BuyPro the purchase fails with text 27 and text 28.
		Assert.Contains(Text(27) + ": " + Text(28), Run("MainManager onClickPurchasePro"));
		LoadModel(0);
		LoadModel(1);
		LoadModel(2);
		// The third model is refused with toast 116 (a free limit of two), the mirror is refused
		// with toast 121, and slot 2 stays locked.
		Assert.Equal(2, Main.myLoadedModelList.Count);
		Assert.Equal(Text(116), ShownToast);
		Run("MainManager OnClickModelMenu_Symm");
		Assert.Equal(Text(121), ShownToast);
		Run("MainManager OnClickSaveProject");
		Assert.True(Slots[2].isLockSlot);
	}

	// Success: paid model and prop limits, no ad margin, landscape unlocked.
	[Fact]
	public void PurchaseUnlocksLimitsAndLandscape()
	{
		PastStart();
		PoserRotationChecker layout = Main.rotaionChecker;
		// The free tier past the start leaves 195 at the bottom anchor; the purchase sets it to 0.
		Assert.Equal(195, layout.AnchorLeftBottom.bottomAnchor.absolute);
		BuyPro();
		Assert.Equal(0, layout.AnchorLeftBottom.bottomAnchor.absolute);
		for (int i = 0; i < 3; i++)
			LoadModel(i);
		for (int i = 0; i < 3; i++)
			AddProp(1);
		// Three models and three props go past the free limits of two each.
		Assert.Equal(3, Main.myLoadedModelList.Count);
		Assert.Equal(3, Main.myLoadedPropList.Count);

		// Turning the screen to landscape and waiting 1.6 s gives auto rotation and a
		// height-fitted root.
		Run("screen 1920 1080", "wait 1.6");
		Assert.Equal(ScreenOrientation.AutoRotation, Screen.orientation);
		Assert.True(layout.myRoot.fitHeight);
	}

	// No result set: the ad stand-in reports a failed video, nothing unlocks and no countdown starts.
	[Fact]
	public void VideoWithoutResultUnlocksNothing()
	{
		Run("MainManager OnClickMainMenuButton 0");
		// With no result set the watch prints an error line, which is why RunLoose runs it.
		Assert.Contains("Error: Video failed to show", RunLoose("ModelSelectPopup OnClickWatchAds"));
		Run("ModelButton4 OnClick");
		// Model 4 stays locked, the timer is 0 and the label keeps text 146.
		Assert.Empty(Main.myLoadedModelList);
		Assert.Equal(0f, Main.FreeModeRemainTime_MainPresetAndProps());
		Assert.Equal(Text(146), Main.myPopupUI_ModelSelector.labelWatchAds.text);
	}

	// A finished video gives 1200 s, shown as mm:ss on the popup labels while it counts down.
	[Fact]
	public void FinishedVideoCountsDownTwentyMinutes()
	{
		Run("MainManager OnClickOpenObjectMode");
		Advertisement.SetResultForTest(ShowResult.Finished);
		Run("PropPopup OnClickVideoAds");
		// The finished video sets 1200 s for main presets and props, shown as mm:ss of whole
		// seconds: 1199.9 s reads 19:59, and 60 s later 1139.9 s reads 18:59; the hand and head
		// timer stays 0.
		Assert.InRange(Main.FreeModeRemainTime_MainPresetAndProps(), 1199.9f, 1200f);
		Assert.Equal("19:59", Main.myMainPropPopup.labelWatchAds.text);
		Assert.Equal(0f, Main.FreeModeRemainTime_HandAndHeads());
		Run("wait 60", "PropPopup onClickClose", "MainManager OnClickMainMenuButton 0");
		Assert.Equal("18:59", Main.myPopupUI_ModelSelector.labelWatchAds.text);
		// The same timer opens model 4 in the model popup.
		Assert.False(Main.myPopupUI_ModelSelector.myChildren[4].isLock);
	}

	// With no saved language, LoadFile_Setup takes the system language (English for any other).
	[Theory]
	[InlineData("ko-KR", poserLanguage.Korean)]
	[InlineData("ja-JP", poserLanguage.Japanese)]
	[InlineData("fr-FR", poserLanguage.English)]
	public void WithNoSavedLanguageTheSystemLanguageIsTaken(string culture, poserLanguage language)
	{
		CultureInfo before = CultureInfo.CurrentCulture;
		try
		{
			// The culture is set before the relaunch and put back in finally, so later tests run
			// under the old culture even if Restart throws.
			CultureInfo.CurrentCulture = new CultureInfo(culture);
			Restart();
		}
		finally
		{
			CultureInfo.CurrentCulture = before;
		}
		// fr-FR falls back to English.
		Assert.Equal(language, Main.myOptionData.curLanguage);
		Assert.Equal(Main.GetXmlString(language, 10), Main.labelControlModeCurrent.text);
	}

	// Settings closed from the menu are saved and come back at the next launch, the saved language over the system's.
	[Fact]
	public void SettingsSurviveARelaunch()
	{
		// Anti-aliasing is clicked twice and reads 4 after the relaunch, one step past the 2 of
		// one click; the FOV slider at its bottom gives 25 and the acceleration slider at its top
		// gives 2.4.
		Run("MainManager OnClickOpenMenu", "MenuPopup OnClickSetup", "OptionShadow OnClickThis", "OptionReverseDrag OnClickThis",
			"OptionAntiAlias OnClickThis", "OptionAntiAlias OnClickThis", "slide OptionFOV.slider 0 0.1", "slide OptionSliderAcce.slider 1 0.1",
			"MenuPopup OnClickChangeLanguage", "LanguageKorean OnClickThis", "MenuPopup OnClickCloseMainPopup");
		Restart();
		poserOptionData o = Main.myOptionData;
		Assert.Equal(25f, Camera.main.fieldOfView, 3);
		Assert.Equal(ShadowQuality.Disable, QualitySettings.shadows);
		Assert.False(o.bReverseDragMode);
		Assert.Equal(4, QualitySettings.antiAliasing);
		Assert.Equal(2.4f, o.sliderAcce, 3);
		Assert.Equal(poserLanguage.Korean, o.curLanguage);
		Assert.Equal(Main.GetXmlString(poserLanguage.Korean, 10), Main.labelControlModeCurrent.text);
	}
}
