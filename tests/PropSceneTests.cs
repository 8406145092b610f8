// Jobs 19-28 of JOBS.md (props, scene and camera, undo/redo) and the rules they rest on: prop limits and popup locks per
// tier, undo and redo of each kind of history step, the 50-step cap, the lost redo branch, the step-snap toggles.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

/// <summary>
/// Each test drives the scene with text commands through Run and checks Main; State turns
/// everything a history step may change into one string, so undo and redo are checked by plain
/// string equality.
/// </summary>
public class PropSceneTests : SceneTest
{
	static PoserJointSliderController Panel
	{
		get { return Main.mainJointController; }
	}

	static Transform Light
	{
		// The front light; its default local rotation is Euler (45, 177, 0), which the undo tests
		// expect back.
		get { return Main.lightDirection.transform; }
	}

	static Transform Cam
	{
		get { return Camera.main.transform; }
	}

	// Opens the prop popup, picks slot n (1-based) of the tab and presses Accept (the popup stays open).
	void PickProp(int slot, int tab = 0)
	{
		// Tab 1 is the tab object named with #2, its 1-based position; any other tab value stays
		// on the first tab.
		Run("MainManager OnClickOpenObjectMode");
		if (tab == 1)
			Run("PoseTabElement(Clone)#2 OnClickThis");
		Run("PrefabUI_PropsSlot(Clone)#" + slot + " OnClickThis", "PropPopup onClickAccept");
	}

	// Adds figure prop 1 and selects it by a tap.
	Transform AddAndTapProp()
	{
		PickProp(1);
		// The popup is closed first, then the spawned figure is tapped by its object name to
		// select it.
		Run("PropPopup onClickClose", "tap prefab_Props_Figure_01(Clone)");
		return Main.curSelectedProp.transform;
	}

	// The slots of the prop popup's open tab: o open, a ad-locked, p pro only.
	static string Slots()
	{
		// A slot that is both pro-only and locked prints p, since pro-only is checked first.
		return string.Concat(Main.myMainPropPopup.myPropList.Select(s => s.isProOnly ? 'p' : s.isLock ? 'a' : 'o'));
	}

	static string R(float f)
	{
		// Rounds to 3 decimals and turns a negative zero into 0, so -0.0004 prints "0" like
		// 0.0004; the invariant culture keeps "." as the separator.
		float r = (float)Math.Round(f, 3);
		return (r == 0 ? 0f : r).ToString(CultureInfo.InvariantCulture);
	}

	static string V(Vector3 v)
	{
		return "(" + R(v.x) + "," + R(v.y) + "," + R(v.z) + ")";
	}

	static string Q(Quaternion q)
	{
		// q and -q give the same turn; flipping the signs so w is not negative makes both print
		// alike, for example (0,0,0,-1) prints as (0,0,0,1).
		float s = q.w < 0 ? -1f : 1f;
		return "(" + R(q.x * s) + "," + R(q.y * s) + "," + R(q.z * s) + "," + R(q.w * s) + ")";
	}

	static void Same(Quaternion expected, Quaternion actual)
	{
		Assert.Equal(Q(expected), Q(actual));
	}

	// How far an angle is from a whole number of 15-degree steps.
	static float OffSnap(float angle)
	{
		// Example: 30 gives 0, and 37 gives about 0.467 (37/15 is 2.467, which rounds to 2).
		return Mathf.Abs(angle / 15f - Mathf.Round(angle / 15f));
	}

	// Everything a history step can change: models, props and both lights.
	static string State()
	{
		// Ordering by uniqueID makes the string independent of list order; each model adds its
		// type, place, turn, hair, both hand poses, left arm joint and left hand scale, each prop
		// its category, id, place, scale and turn.
		IEnumerable<string> models = Main.myLoadedModelList.OrderBy(m => m.uniqueID).Select(m => "model " + m.uniqueID + " type " + m.modelID + " "
			+ V(m.transform.position) + Q(m.transform.rotation) + " hair " + m.EquipHairType + " hands " + m.curLeftHandPose + "/" + m.curRightHandPose
			+ " arm " + Q(m.GetJointAtName("Rot_LeftArm").transform.localRotation) + " hand " + V(m.myLeftHandController.transform.localScale));
		IEnumerable<string> props = Main.myLoadedPropList.OrderBy(p => p.uniqueID).Select(p => "prop " + p.uniqueID + " " + p.propCategory + "/" + p.propID + " "
			+ V(p.transform.position) + V(p.transform.localScale) + Q(p.transform.rotation));
		return string.Join("; ", models.Concat(props)) + "; lights " + Q(Light.rotation) + Q(Main.lightBack.transform.rotation);
	}

	// Job 19
	[Fact]
	public void AcceptingAnOpenSlotLoadsThePropGroundedAndALockedSlotOffersThePurchase()
	{
		// Slot 3 of the figure tab is ad-locked for the free tier ('a' in the popup tests), so
		// Accept is hidden and the purchase label shows; slot 2 is open.
		Run("MainManager OnClickOpenObjectMode", "PrefabUI_PropsSlot(Clone)#3 OnClickThis");
		Assert.False(Main.myMainPropPopup.labelAccept.gameObject.activeSelf);
		Assert.True(Main.myMainPropPopup.labelPurchase.gameObject.activeSelf);

		Run("PrefabUI_PropsSlot(Clone)#2 OnClickThis");
		Assert.True(Main.myMainPropPopup.labelAccept.gameObject.activeSelf);
		Run("PropPopup onClickAccept");

		poserPropController prop = Assert.Single(Main.myLoadedPropList);
		Assert.Equal(0, prop.propCategory);
		Assert.Equal(2, prop.propID);
		// The prop is placed so its collider's lowest point sits at y 0.
		Assert.Equal(0f, prop.GetComponent<Collider>().bounds.min.y, 4);
		Assert.Equal(poserMainManager.HistoryType.loadNewGlobalProp, Main.myWorkHitoryList.Last().workType);
		// The object list gains a category 1 element with the prop's id.
		Assert.Contains(Main.myModels_UISelector.myChildren, e => e.Category == 1 && e.uniqueID == prop.uniqueID);
	}

	// Job 20
	[Fact]
	public void ASelectedPropMovesScalesAndTurnsWithTheSlidersAndResetsTheCurrentPart()
	{
		Transform prop = AddAndTapProp();
		Assert.True(Panel.isGlobalPropMode);

		// The X slider moves the prop, and the switch button passes to scale (Z) and then to turn
		// (Y), each after a 0.3 s wait.
		Run("slide JointSlider.sliderXAxis 0.2 0.5", "SwitchButton OnClickThis", "wait 0.3", "slide JointSlider.sliderZAxis 1 0.5",
			"SwitchButton OnClickThis", "wait 0.3", "slide JointSlider.sliderYAxis 0.1 0.5");
		Assert.True(prop.position.x > 0.5f);
		Assert.True(prop.localScale.x > 1.5f);
		Assert.True(prop.eulerAngles.y > 10f);
		// Entry 0 is the prop load, so the three slider steps follow it in order.
		Assert.Equal(new[] { poserMainManager.HistoryType.moveGlobalProp, poserMainManager.HistoryType.scaleGlobalProp, poserMainManager.HistoryType.rotateGlobalProp },
			Main.myWorkHitoryList.Skip(1).Select(h => h.workType));

		// Reset works on the current part only, the turn: the rotation goes to identity while the
		// scale stays, and it adds the fifth step.
		Run("JointSlider OnClickResetJoint");
		Same(Quaternion.identity, prop.rotation);
		Assert.True(prop.localScale.x > 1.5f);
		Assert.Equal(5, Main.myWorkHitoryList.Count);
	}

	// Job 21
	[Fact]
	public void ResettingAPropGivesBackUnitScaleNoTurnAndTheGround()
	{
		Transform prop = AddAndTapProp();
		// Y raises the prop so its bottom leaves the ground, then it is scaled and turned.
		Run("slide JointSlider.sliderYAxis 0.9 0.5", "SwitchButton OnClickThis", "wait 0.3", "slide JointSlider.sliderZAxis 1 0.5",
			"SwitchButton OnClickThis", "wait 0.3", "slide JointSlider.sliderXAxis 0.1 0.5");
		Assert.True(prop.GetComponent<Collider>().bounds.min.y > 0.1f);

		// ResetAllWork clears scale and turn and grounds the prop again, recorded as
		// resetGlobalPropAll.
		Run("MainManager ResetAllWork");
		Assert.Equal(Vector3.one, prop.localScale);
		Same(Quaternion.identity, prop.rotation);
		Assert.Equal(0f, prop.GetComponent<Collider>().bounds.min.y, 4);
		Assert.Equal(poserMainManager.HistoryType.resetGlobalPropAll, Main.myWorkHitoryList.Last().workType);
	}

	// Job 22
	[Fact]
	public void TheLightSlidersTurnTheLightsAndResetGivesTheDefaultBack()
	{
		// The front light starts at 45 on x, so the slider must change that.
		Run("MainManager OnClickControlLight", "slide JointSlider.sliderXAxis 0.2 0.5");
		Assert.NotEqual(45f, Light.localEulerAngles.x, 1);
		Assert.True(Panel.lightGizmo.activeSelf);

		// The back light's default is Euler (30, 1, 1) with intensity 0.7.
		Run("MainManager OnClickControlBackLight", "slide JointSlider.sliderYAxis 0.8 0.5");
		Quaternion turned = Main.lightBack.transform.localRotation;
		Assert.NotEqual(Q(Quaternion.Euler(30, 1, 1)), Q(turned));

		Run("JointSlider OnClickResetJoint");
		Same(Quaternion.Euler(30, 1, 1), Main.lightBack.transform.localRotation);
		Assert.Equal(0.7f, Main.lightBack.GetComponent<Light>().intensity);
		Run("MainManager UndoWork");
		Same(turned, Main.lightBack.transform.localRotation);
		// Three steps: the front turn, the back turn and the reset; undo goes back to the turned
		// back light.
		Assert.Equal(3, Main.myWorkHitoryList.Count);
	}

	// Job 23
	[Fact]
	public void TheCameraSlidersOrbitAndPanAndTheResetButtonsFaceFrontLeftAndRight()
	{
		Run("MainManager OnClickControlCamera", "slide JointSlider.sliderYAxis 0.2 0.5");
		Assert.NotEqual(180f, Cam.eulerAngles.y, 1);
		// Orbiting keeps the camera 6 units from its target; the W slider, after 1 s, moves the
		// target itself.
		Assert.Equal(6f, Vector3.Distance(Cam.position, Main.gestureCameraConroller.OrbitTarget.position), 3);

		Vector3 target = Main.gestureCameraConroller.OrbitTarget.position;
		Run("slide JointSlider.sliderWAxis 0.2 0.5", "wait 1");
		Assert.NotEqual(target, Main.gestureCameraConroller.OrbitTarget.position);

		// The reset buttons set the yaw to 90 for left, 270 for right and 180 for front, and front
		// also puts the target back at the origin.
		Run("JointSlider OnClickResetCameraLeft");
		Assert.Equal(90f, Cam.eulerAngles.y, 2);
		Run("JointSlider OnClickResetCameraRight");
		Assert.Equal(270f, Cam.eulerAngles.y, 2);
		Run("JointSlider OnClickResetCameraFoward");
		Assert.Equal(180f, Cam.eulerAngles.y, 2);
		Assert.Equal(V(Vector3.zero), V(Main.gestureCameraConroller.OrbitTarget.position));
		// None of the camera moves adds a history step.
		Assert.Empty(Main.myWorkHitoryList);
	}

	// Job 24
	[Fact]
	public void ModelMoveModeLocksTheTwoFingerCameraPanAndCameraMoveModeFreesIt()
	{
		List<string> lines = Run("MainManager OnClickChangeWorkMode");
		Assert.True(Main.isModelMoveMode());
		// Model move mode shows text 9 on the mode label with toast 11 and the character-move
		// icon; the drag then leaves the camera where it was.
		Assert.Contains("MainManager.labelControlModeCurrent: " + Main.GetXmlString(9), lines);
		Assert.Contains("Toast.labelDesc: " + Main.GetXmlString(11), lines);
		Assert.Equal("Img_PoserUI_Icon_CharacterMove01", Main.spriteControlModeIcon.spriteName);
		Vector3 cam = Cam.position;
		Run("drag 500 900 700 900 2");
		Assert.Equal(cam, Cam.position);

		// Switching back shows text 10 and the camera icon, and the same drag moves the camera.
		lines = Run("MainManager OnClickChangeWorkMode");
		Assert.False(Main.isModelMoveMode());
		Assert.Contains("MainManager.labelControlModeCurrent: " + Main.GetXmlString(10), lines);
		Assert.Equal("Img_PoserUI_Icon_CameraMove01", Main.spriteControlModeIcon.spriteName);
		Run("drag 500 900 700 900 2");
		Assert.NotEqual(cam, Cam.position);
	}

	// Job 25
	[Fact]
	public void CameraModeSetsFieldOfViewAndFisheyeAndCancelTurnsTheFisheyeOff()
	{
		Run("MainManager OnClickCameraMode");
		// Camera mode hides layer 1 and shows layer 2.
		Assert.False(Main.groupLayer1.activeSelf);
		Assert.True(Main.groupLayer2.activeSelf);

		Run("slide CameraFOV.slider 1 0.1", "MainManager SetToggleFishEYEMode", "slide CameraFishEye.slider 0 0.1");
		// The FOV slider at its top gives 60 in both camera and options; the fisheye slider at its
		// bottom gives a distortion of 0.3.
		Assert.Equal(60f, Camera.main.fieldOfView, 3);
		Assert.Equal(60f, Main.myOptionData.FOV, 3);
		Assert.True(Main.FishEyeController.enabled);
		Assert.Equal(0.3f, Main.FishEyeController.Distortion, 3);

		Run("MainManager OnClickCancelCameraMode");
		// Cancel turns the fisheye off and shows layer 1 again.
		Assert.False(Main.FishEyeController.enabled);
		Assert.False(Main.isEnableFishEYEMode());
		Assert.True(Main.groupLayer1.activeSelf);
	}

	// Job 26
	[Fact]
	public void ChangeMaterialCyclesEveryFigureThroughThreeLooks()
	{
		LoadModel(0);
		LoadModel(1);
		List<string> looks = new List<string>();
		// The material starts at 0, so three presses give 1 (clay), 2 (default with the box object
		// shown) and back to 0 (default), applied to both figures each time.
		for (int i = 0; i < 3; i++)
		{
			Run("MainManager OnClickChangeMaterial");
			looks.Add(Main.curMaterial + " " + Main.materialIcon.spriteName + " " + string.Join(",", Main.myLoadedModelList.Select(m =>
				m.bodyRenderer.material.name + (m.bodyRendererBox.gameObject.activeSelf ? "+box" : ""))));
		}
		Assert.Equal(new[]
		{
			"1 Img_PoserUI_Icon_ChangeMaterial02 Figure_Clay,Figure_Clay",
			"2 Img_PoserUI_Icon_ChangeMaterial03 Figure_Default+box,Figure_Default+box",
			"0 Img_PoserUI_Icon_ChangeMaterial01 Figure_Default,Figure_Default",
		}, looks);
	}

	// Job 27
	[Fact]
	public void HiddenUIComesBackOnATapThatKeepsTheSelection()
	{
		LoadModel(0);
		Run("tap highlight_LeftArm", "MainManager OnClickHideAllUI");
		// Hiding the UI disables the UI camera; the tap brings it and the joint panel back with
		// the left arm still selected.
		Assert.False(UICamera.mainCamera.enabled);

		Run("tap 60 1850");
		Assert.True(UICamera.mainCamera.enabled);
		Assert.True(Panel.gameObject.activeSelf);
		Assert.Equal("Rot_LeftArm", Main.curSelectedModel.GetSelectedJointName());
	}

	// Job 28
	[Fact]
	public void UndoAndRedoStopAtTheEndsOfTheHistory()
	{
		// On an empty history both undo and redo leave the cursor at -1.
		Run("MainManager UndoWork", "MainManager RedoWork");
		Assert.Equal(-1, Main.curHistoryCursor);

		Run("MainManager OnClickControlLight", "slide JointSlider.sliderXAxis 0.2 0.5");
		Quaternion turned = Light.localRotation;
		// With one step only, the second undo stops at -1 with the light at its default, and the
		// second redo stops at 0.
		Run("MainManager UndoWork", "MainManager UndoWork");
		Same(Quaternion.Euler(45, 177, 0), Light.localRotation);
		Assert.Equal(-1, Main.curHistoryCursor);

		Run("MainManager RedoWork", "MainManager RedoWork");
		Same(turned, Light.localRotation);
		Assert.Equal(0, Main.curHistoryCursor);
	}

	// Rule: at most 2 props for the free tier (toast 164), 30 for the paid tier.
	[Theory]
	[InlineData(false, 2)]
	[InlineData(true, 30)]
	public void ThePropLimitFollowsTheTier(bool pro, int limit)
	{
		// Accept is pressed with the popup left open; the press one past the limit adds nothing
		// and shows toast 164, which had not shown before.
		if (pro)
			BuyPro();
		Run("MainManager OnClickOpenObjectMode", "PrefabUI_PropsSlot(Clone)#1 OnClickThis");
		for (int i = 0; i < limit; i++)
			Run("PropPopup onClickAccept");
		Assert.Equal(limit, Main.myLoadedPropList.Count);
		Assert.NotEqual(Main.GetXmlString(164), Toast);

		Run("PropPopup onClickAccept");
		Assert.Equal(limit, Main.myLoadedPropList.Count);
		Assert.Equal(Main.GetXmlString(164), Toast);
	}

	// Rule: figure tab 0-1 open, 2-7 ad, 8-11 pro; normal tab 0-2 ad, 3-6 pro; an ad period opens the ad slots; paid opens all.
	[Theory]
	[InlineData("free", "ooaaaaaapppp", "aaapppp")]
	[InlineData("ad", "oooooooopppp", "ooopppp")]
	[InlineData("paid", "oooooooooooo", "ooooooo")]
	public void ThePropPopupLocksFollowTheTier(string tier, string figures, string normals)
	{
		// The ad case watches the video from inside the prop popup; each string has one character
		// per slot, 12 on the figure tab and 7 on the normal tab.
		if (tier == "paid")
			BuyPro();
		Run("MainManager OnClickOpenObjectMode");
		if (tier == "ad")
		{
			Advertisement.SetResultForTest(ShowResult.Finished);
			Run("PropPopup OnClickVideoAds");
		}
		Assert.Equal(figures, Slots());
		Run("PoseTabElement(Clone)#2 OnClickThis");
		Assert.Equal(normals, Slots());
	}

	// Rule: each kind of history step is undone back to the state before it and redone to the state after it.
	[Fact]
	public void EveryKindOfStepIsUndoneAndRedone()
	{
		// Paid, because slot 4 of the normal tab is pro-only ('aaapppp' in the free tier).
		BuyPro();
		string[][] steps =
		{
			new[] { "MainManager OnClickMainMenuButton 0", "ModelButton0 OnClick" },
			new[] { "MainManager OnClickHeadProps", "PrefabUI_HandPoseSlot(Clone)#2 OnClickThis", "HeadPropPopup onClickClose" },
			new[] { "tap highlight_LeftHand", "MainManager OnClickOpenHandPosePopup", "PrefabUI_HandPoseSlot(Clone)#3 OnClickThis", "HandPosePopup onClickClose" },
			new[] { "tap highlight_LeftArm", "slide JointSlider.sliderXAxis 0.8 0.5" },
			new[] { "ObjectTabElement(Clone) OnClick", "slide JointSlider.sliderWAxis 0.2 0.5" },
			new[] { "slide JointSlider.sliderZAxis 0.8 0.5" },
			new[] { "MainManager OnClickControlLight", "slide JointSlider.sliderXAxis 0.2 0.5" },
			new[] { "MainManager OnClickOpenObjectMode", "PoseTabElement(Clone)#2 OnClickThis", "PrefabUI_PropsSlot(Clone)#4 OnClickThis", "PropPopup onClickAccept", "PropPopup onClickClose" },
			new[] { "ObjectTabElement(Clone)#2 OnClick", "slide JointSlider.sliderXAxis 0.8 0.5" },
			new[] { "SwitchButton OnClickThis", "wait 0.3", "slide JointSlider.sliderZAxis 1 0.5" },
			new[] { "SwitchButton OnClickThis", "wait 0.3", "slide JointSlider.sliderYAxis 0.1 0.5" },
			new[] { "MainManager ResetAllWork" },
			new[] { "MainManager OnClickDeleteModel", "MessagePopup OnClickYes" },
			new[] { "ObjectTabElement(Clone) OnClick", "MainManager OnClickDeleteModel", "MessagePopup OnClickYes" },
		};
		// states[i] is the state after i steps; each step must change it, and the history length
		// check shows each step added exactly one entry.
		List<string> states = new List<string> { State() };
		foreach (string[] step in steps)
		{
			Run(step);
			Assert.NotEqual(states.Last(), State());
			states.Add(State());
		}
		Assert.Equal(steps.Length, Main.myWorkHitoryList.Count);

		// Undo walks the states in reverse down to states[0], the empty start, and redo then walks
		// forward to the end.
		for (int i = steps.Length - 1; i >= 0; i--)
		{
			Run("MainManager UndoWork");
			Assert.Equal(states[i], State());
		}
		for (int i = 1; i <= steps.Length; i++)
		{
			Run("MainManager RedoWork");
			Assert.Equal(states[i], State());
		}
	}

	// Adds a figure prop beside the model and puts it on the panel.
	const string SelectProp = "MainManager OnClickOpenObjectMode|PropPopup SelectItem 1|PropPopup onClickAccept|PropPopup onClickClose|ObjectTabElement(Clone)#2 OnClick";

	// Rule: after a reset, a pose reset, an undo, a two-finger move, a prop reset, a body preset or a mirror, the next drag is a step of its own that starts where the object on the panel is.
	[Theory]
	[InlineData("tap highlight_LeftArm", "sliderXAxis", "JointSlider OnClickResetJoint")]
	[InlineData("tap highlight_LeftArm", "sliderXAxis", "MainManager OnClickOpenModelMenu|MainManager OnClickModelMenu_ResetPose|MessagePopup OnClickYes")]
	[InlineData("tap highlight_LeftHand", "sliderWAxis", "MainManager UndoWork")]
	[InlineData(SelectProp, "sliderXAxis", "MainManager UndoWork")]
	[InlineData("MainManager OnClickControlLight", "sliderXAxis", "MainManager UndoWork")]
	[InlineData("ObjectTabElement(Clone) OnClick", "sliderWAxis", "MainManager UndoWork")]
	[InlineData("ObjectTabElement(Clone) OnClick", "sliderWAxis", "MainManager OnClickChangeWorkMode|drag 100 300 300 300 2")]
	[InlineData(SelectProp, "sliderXAxis", "MainManager OnClickChangeWorkMode|drag 100 300 300 300 2")]
	[InlineData(SelectProp, "sliderYAxis", "MainManager ResetAllWork")]
	[InlineData("tap highlight_LeftArm", "sliderXAxis", "MainManager OnClickOpenModelPresetPopup|PrefabUI_ModelPoseSlot(Clone)#2 OnClickThis|BodyPresetPopup onClickClose")]
	[InlineData("tap highlight_LeftArm", "sliderXAxis", "MainManager OnClickModelMenu_Symm", true)]
	public void TheNextDragStartsWhereTheObjectOnThePanelIs(string select, string slider, string between, bool pro = false)
	{
		// The mirror row needs the paid tier, since the free tier refuses the mirror with toast
		// 121.
		if (pro)
			BuyPro();
		LoadModel(0);
		// Pipe-separated strings become command lists.
		Run(select.Split('|'));
		Run("slide JointSlider." + slider + " 0.9 0.5");
		Run(between.Split('|'));
		// The first drag sets the slider to 0.9, and the action between changes the object without
		// moving the slider; the drag to 0.1 must add exactly one step whose undo restores this
		// snapshot, which holds only if the drag starts from the object's current state.
		string before = State();
		int cursor = Main.curHistoryCursor;
		Run("slide JointSlider." + slider + " 0.1 0.5");
		Assert.Equal(cursor + 1, Main.curHistoryCursor);
		Run("MainManager UndoWork");
		Assert.Equal(before, State());
	}

	// Rule: the history keeps the last 50 steps.
	[Fact]
	public void TheHistoryKeepsTheLastFiftySteps()
	{
		// Fifty-five steps with a cap of 50 drop the first five, so undoing all the way stops at
		// the state after step 5; the extra undos do nothing.
		Run("MainManager OnClickControlLight");
		Quaternion fifth = Quaternion.identity;
		for (int i = 1; i <= 55; i++)
		{
			Run("slide JointSlider.sliderYAxis 0.3 0.1");
			if (i == 5)
				fifth = Light.localRotation;
		}
		Assert.Equal(50, Main.myWorkHitoryList.Count);

		for (int i = 0; i < 55; i++)
			Run("MainManager UndoWork");
		Same(fifth, Light.localRotation);
	}

	// Rule: a new step after an undo drops the steps that could have been redone.
	[Fact]
	public void ANewStepAfterAnUndoLosesTheRedoBranch()
	{
		LoadModel(0);
		// Two undos take back the light turn and the model load.
		Run("MainManager OnClickControlLight", "slide JointSlider.sliderXAxis 0.2 0.5", "MainManager UndoWork", "MainManager UndoWork");
		Assert.Empty(Main.myLoadedModelList);

		// Adding a prop now drops both undone steps, so redo has nothing: the model stays gone,
		// the light stays at its default and the history holds only the prop load.
		PickProp(1);
		Run("MainManager RedoWork");
		Assert.Empty(Main.myLoadedModelList);
		Same(Quaternion.Euler(45, 177, 0), Light.localRotation);
		Assert.Equal(poserMainManager.HistoryType.loadNewGlobalProp, Assert.Single(Main.myWorkHitoryList).workType);
	}

	// Rule: with the snap toggles on, a prop moves in 0.5 steps and turns in 15-degree steps.
	[Fact]
	public void SnapMovesAPropInHalfUnitsAndTurnsItInFifteenDegrees()
	{
		Transform prop = AddAndTapProp();
		// Move snap shows toast 195; slider X at its bottom and Y at its top leave the prop at
		// (2.5, 2.5, 0).
		Assert.Contains("Toast.labelDesc: " + Main.GetXmlString(195), Run("JointSlider OnClickStepSnapMove"));
		Run("slide JointSlider.sliderXAxis 0 1", "slide JointSlider.sliderYAxis 1 1");
		Assert.Equal(V(new Vector3(2.5f, 2.5f, 0f)), V(prop.position));

		// Two presses of the switch reach turn mode (move, scale, turn, as in Job 20); turn snap
		// keeps y on a 15-degree multiple of at least 15.
		Run("SwitchButton OnClickThis", "SwitchButton OnClickThis", "wait 0.3", "JointSlider OnClickStepSnap", "slide JointSlider.sliderYAxis 0.1 1");
		Assert.True(OffSnap(prop.eulerAngles.y) < 0.001f);
		Assert.True(prop.eulerAngles.y >= 15f);

		// Turning snap off again leaves the angle off the grid.
		Run("JointSlider OnClickStepSnap", "slide JointSlider.sliderYAxis 0.1 0.5");
		Assert.True(OffSnap(prop.eulerAngles.y) > 0.01f);
	}

	// Rule: with the snap toggles on, the whole model moves in 0.5 steps the same way as without, and turns in 15 degrees.
	[Fact]
	public void SnapMovesTheModelInHalfUnitsTheSameWayAndTurnsItInFifteenDegrees()
	{
		LoadModel(0);
		Transform model = Main.curSelectedModel.transform;
		Run("ObjectTabElement(Clone) OnClick", "slide JointSlider.sliderXAxis 0.2 0.5", "slide JointSlider.sliderWAxis 0.2 0.5", "slide JointSlider.sliderYAxis 0.2 0.5");
		// Without snap the three drags give positive x and negative y and z.
		Vector3 free = model.position;
		Assert.True(free.x > 0 && free.y < 0 && free.z < 0);

		Run("JointSlider OnClickStepSnapMove", "slide JointSlider.sliderXAxis 0.2 0.5", "slide JointSlider.sliderWAxis 0.2 0.5", "slide JointSlider.sliderYAxis 0.2 0.5");
		// With move snap the same three drags add exactly (0.5, -0.5, -0.5), half a unit per drag
		// in the same directions.
		Assert.Equal(V(free + new Vector3(0.5f, -0.5f, -0.5f)), V(model.position));

		// Turn snap shows toast 193, and the Z slider then turns the model in 15-degree steps.
		Assert.Contains("Toast.labelDesc: " + Main.GetXmlString(193), Run("JointSlider OnClickStepSnap"));
		Run("slide JointSlider.sliderZAxis 0 1");
		Assert.True(OffSnap(model.eulerAngles.y) < 0.001f);
		Assert.True(model.eulerAngles.y >= 15f);
	}
}
