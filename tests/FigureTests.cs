// Jobs 2-18 of JOBS.md (figures) and the rules they rest on: tier locks per popup, rewarded video period, model limits,
// change-model rules, mirror pose and reset interstitial.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class FigureTests : SceneTest
{
	/// <summary>
	/// The model that Main has selected now. It is read again on each use, so after a change or a
	/// new selection it is a different object.
	/// </summary>
	static poserModelController Model
	{
		get { return Main.curSelectedModel; }
	}

	/// <summary>
	/// The named joint's rotation relative to its parent, which is the value the slider, mirror and
	/// reset assertions compare.
	/// </summary>
	static Quaternion Joint(poserModelController model, string name)
	{
		return model.GetJointAtName(name).transform.localRotation;
	}

	/// <summary>
	/// A unit quaternion and its negation give the same rotation, so the absolute dot product is
	/// tested, and 0.9999 leaves room for float error. Example: identity (0,0,0,1) and (0,0,0,-1)
	/// have a dot of -1, absolute 1, so they count as the same.
	/// </summary>
	static bool Same(Quaternion a, Quaternion b)
	{
		return Mathf.Abs(Quaternion.Dot(a, b)) > 0.9999f;
	}

	// Loads model 0 and selects its left arm by a tap, then bends it with the X slider.
	void LoadAndBendArm()
	{
		LoadModel(0);
		Run("tap highlight_LeftArm", "slide JointSlider.sliderXAxis 0.8 0.5");
	}

	// The lock state of the slots of a popup's grid (isLock or pro only), in slot order.
	static bool[] Locks(List<PoserUIHandElementConroller> slots, bool pro)
	{
		return slots.Select(s => pro ? s.isProOnly : s.isLock).ToArray();
	}

	/// <summary>
	/// A mask of count flags that is true only at indices in [from, to). Example: Expect(10, 4, 10)
	/// gives four false, then six true. When from equals to, as in Expect(4, 1, 1), every flag is
	/// false.
	/// </summary>
	static bool[] Expect(int count, int from, int to)
	{
		return Enumerable.Range(0, count).Select(i => i >= from && i < to).ToArray();
	}

	/// <summary>
	/// Sets ShowResult.Finished as the ad result before pressing the popup's video button, so the
	/// ad-tier slots open as the Theories below expect.
	/// </summary>
	void WatchVideo(string popupButton)
	{
		Advertisement.SetResultForTest(ShowResult.Finished);
		Run(popupButton);
	}

	// Job 3
	[Fact]
	public void ChangingTheModelKeepsIdPoseAndPosition()
	{
		LoadAndBendArm();
		Quaternion arm = Joint(Model, "Rot_LeftArm");
		// Selecting the list entry puts the sliders on the whole body, as in Job 8, so the W drag
		// moves the model off the origin.
		Run("ObjectTabElement(Clone) OnClick", "slide JointSlider.sliderWAxis 0.2 0.5");
		Vector3 position = Model.transform.position;
		Run("MainManager OnClickOpenModelMenu", "MainManager OnClickModelMenu_ChangeModel", "ModelButton1 OnClick");

		// The change must replace the model in place: one model, modelID 1, the same uniqueID 1,
		// the bent arm and the moved position.
		Assert.Single(Main.myLoadedModelList);
		Assert.Equal(1, Model.modelID);
		Assert.Equal(1, Model.uniqueID);
		Assert.True(Same(arm, Joint(Model, "Rot_LeftArm")));
		Assert.Equal(position, Model.transform.position);
		// Rules out a trivial pass, since a model left at the origin would match the position
		// check even after a reset.
		Assert.NotEqual(Vector3.zero, position);
	}

	// Job 4
	[Fact]
	public void TappingAJointSelectsItAndATapOnNothingDeselects()
	{
		LoadModel(0);
		List<string> lines = Run("tap highlight_LeftHand");

		Assert.Equal("Rot_LeftHand", Model.GetSelectedJointName());
		Assert.True(Find("highlight_LeftHand").transform.Find("HighlightMesh").gameObject.activeSelf);
		Assert.Contains("JointSlider.labelJointName: Rot_LeftHand", lines);
		Assert.True(Main.mainJointController.buttonMirrorJoint.gameObject.activeSelf);
		Assert.True(Main.mainJointController.buttonHandPose.gameObject.activeSelf);
		Assert.Equal(0, Main.curSelectedHandSide);

		// A tap at screen point (60, 1850) is expected to hit no joint, so the selection is
		// dropped and the joint controller hidden.
		Run("tap 60 1850");
		Assert.False(Main.mainJointController.gameObject.activeSelf);

		// The same empty tap with all UI hidden must leave the UI camera enabled.
		Run("MainManager OnClickHideAllUI", "tap 60 1850");
		Assert.True(UICamera.mainCamera.enabled);
	}

	// Job 5
	[Fact]
	public void ClickingAListElementSelectsItsModelAndADoubleClickFocusesTheCamera()
	{
		LoadModel(0);
		LoadModel(1);
		poserTabElementController[] entries = Main.myModels_UISelector.myChildren;
		// After two loads only the first entry shows focus. Clicking entry #2 moves the focus and
		// selects the model with uniqueID 2.
		Assert.True(entries[0].objFocus.activeSelf);
		Assert.False(entries[1].objFocus.activeSelf);
		Run("ObjectTabElement(Clone)#2 OnClick");
		Assert.False(entries[0].objFocus.activeSelf);
		Assert.True(entries[1].objFocus.activeSelf);
		Assert.Equal(2, Model.uniqueID);
		Assert.Equal(Main.GetXmlString(118), Main.myModels_UISelector.labelSelectModelName.text);
		Assert.True(Main.myModels_UISelector.toggleButtonVisible.isOn);

		// The drag moves model 2 off the origin. The two clicks on its entry within one Run act as
		// a double click and aim the orbit camera at that position.
		Run("slide JointSlider.sliderWAxis 0.2 0.5", "ObjectTabElement(Clone)#2 OnClick", "ObjectTabElement(Clone)#2 OnClick");
		Assert.NotEqual(Vector3.zero, Model.transform.position);
		Assert.Equal(Model.transform.position, Main.gestureCameraConroller.OrbitTarget.position);
	}

	// Job 6
	[Fact]
	public void TheSlidersTurnTheJointItsTwistAndScaleTheHandOneStepPerDrag()
	{
		LoadAndBendArm();
		Assert.False(Same(Quaternion.identity, Joint(Model, "Rot_LeftArm")));
		Run("slide JointSlider.sliderWAxis 0.8 0.5");
		Assert.False(Same(Quaternion.identity, Model.GetSubJointAtName("Rot_LeftArmTwist").transform.localRotation));
		Run("tap highlight_LeftHand", "slide JointSlider.sliderWAxis 0.8 0.5");
		Assert.True(Model.myLeftHandController.transform.localScale.x > 1f);
		// Three drags give four entries, so one entry comes before them, as in Jobs 7, 8 and 17.
		// Taps that change the selection add none.
		Assert.Equal(4, Main.myWorkHitoryList.Count);
	}

	// Rule: the start values of a drag are the joint's own, so undoing a turn of a scaled hand keeps its scale.
	[Fact]
	public void UndoingATurnOfAScaledHandKeepsItsScale()
	{
		LoadModel(0);
		// Tapping the arm and then the hand again reselects the scaled hand, so the next drag
		// takes its start values from the hand as it is now, scale included.
		Run("tap highlight_LeftHand", "slide JointSlider.sliderWAxis 0.8 0.5", "tap highlight_LeftArm", "tap highlight_LeftHand");
		Vector3 scaled = Model.myLeftHandController.transform.localScale;
		// Undoing the X turn restores those start values, which must still hold the scale from the
		// earlier W drag.
		Run("slide JointSlider.sliderXAxis 0.8 0.5", "MainManager UndoWork");
		Assert.Equal(scaled, Model.myLeftHandController.transform.localScale);
	}

	// Job 7
	[Fact]
	public void ResetJointZeroesItAndMirrorCopiesItOntoThePartner()
	{
		LoadAndBendArm();
		Quaternion arm = Joint(Model, "Rot_LeftArm");
		Run("JointSlider OnClickMirrorJoint");
		// (-x, y, z, -w) is the same rotation as (x, -y, -z, w): the left arm's rotation reflected
		// through the plane x = 0. Same accepts the sign flip.
		Assert.True(Same(new Quaternion(-arm.x, arm.y, arm.z, -arm.w), Joint(Model, "Rot_RightArm")));

		Run("JointSlider OnClickResetJoint");
		Assert.True(Same(Quaternion.identity, Joint(Model, "Rot_LeftArm")));
		// Four entries: the one before the drag, then the drag, the mirror and the reset.
		Assert.Equal(4, Main.myWorkHitoryList.Count);
	}

	// Job 8
	[Fact]
	public void TheFullBodySlidersMoveAndTurnTheModel()
	{
		LoadModel(0);
		// X at 1 raises the model and Z at 0 turns it about y. Both drags are recorded, giving
		// three entries with the one before them.
		Run("ObjectTabElement(Clone) OnClick", "slide JointSlider.sliderXAxis 1 1", "slide JointSlider.sliderZAxis 0 1");
		Assert.True(Model.transform.position.y > 0f);
		Assert.True(Model.transform.eulerAngles.y > 0f);
		Assert.Equal(3, Main.myWorkHitoryList.Count);
	}

	// Job 9
	[Fact]
	public void FindGroundPutsALiftedModelBackDown()
	{
		LoadModel(0);
		Run("ObjectTabElement(Clone) OnClick", "slide JointSlider.sliderXAxis 0.9 0.5");
		// A lift above 0.1 makes the drop back to the floor measurable.
		Assert.True(Model.transform.position.y > 0.1f);
		Run("MainManager OnClickFindGround");
		// The lowest highlight box (at the soles, y 0 on an unlifted model) ends 0.13 under the floor.
		Assert.Equal(-0.13f, Model.transform.position.y, 3);
	}

	// Job 10
	[Fact]
	public void ResetPoseAsksThenPutsTheDefaultPoseBack()
	{
		LoadAndBendArm();
		Run("MainManager OnClickModelMenu_ResetPose");
		// Reset pose first opens popup 1 to confirm. Only Yes resets the pose and records a
		// resetTPose entry.
		Assert.Equal(1, Main.popupManager.curIndex);
		Run("MessagePopup OnClickYes");
		Assert.True(Same(Quaternion.identity, Joint(Model, "Rot_LeftArm")));
		Assert.Equal(poserMainManager.HistoryType.resetTPose, Main.myWorkHitoryList.Last().workType);
	}

	// Job 11
	[Fact]
	public void MirrorPoseSwapsTheSidesOnThePaidTier()
	{
		BuyPro();
		LoadAndBendArm();
		Quaternion arm = Joint(Model, "Rot_LeftArm");
		// Mirror pose swaps the sides: the right arm gets the reflected left rotation, and the
		// left arm gets the right arm's unbent identity.
		Run("MainManager OnClickModelMenu_Symm");
		Assert.True(Same(new Quaternion(-arm.x, arm.y, arm.z, -arm.w), Joint(Model, "Rot_RightArm")));
		Assert.True(Same(Quaternion.identity, Joint(Model, "Rot_LeftArm")));
	}

	// Job 12
	[Fact]
	public void CopyPasteAddsAModelNearbyAndAPropOneUnitAlong()
	{
		LoadAndBendArm();
		Run("MainManager OnClickModelMenu_CopyPaste");
		// The copy is a second model with uniqueID 2 and the same arm pose, announced by toast
		// 188.
		Assert.Equal(2, Main.myLoadedModelList.Count);
		poserModelController copy = Main.myLoadedModelList[1];
		Assert.Equal(2, copy.uniqueID);
		Assert.True(Same(Joint(Model, "Rot_LeftArm"), Joint(copy, "Rot_LeftArm")));
		Assert.Equal(Main.GetXmlString(188), Toast);
		// A third model would pass the free limit of two (see TheModelLimitDependsOnTheTier), so
		// the copy is refused with toast 116 and the count stays 2.
		Run("MainManager OnClickModelMenu_CopyPaste");
		Assert.Equal(2, Main.myLoadedModelList.Count);
		Assert.Equal(Main.GetXmlString(116), Toast);

		AddProp(1);
		// Entry #3 is the prop, listed after the two models, and its copy lands 1 unit along x.
		Run("ObjectTabElement(Clone)#3 OnClick", "MainManager OnClickPropMenu_CopyPaste");
		Assert.Equal(2, Main.myLoadedPropList.Count);
		Assert.Equal(Main.myLoadedPropList[0].transform.position + new Vector3(1f, 0f, 0f), Main.myLoadedPropList[1].transform.position);
	}

	// Job 13
	[Fact]
	public void DeleteAsksThenRemovesTheModelOrProp()
	{
		LoadModel(0);
		AddProp(1);
		Run("MainManager OnClickModelMenu_DeleteModel");
		// Popup 2 confirms a model delete and popup 9 a prop delete. The prop's list entry goes
		// along with it.
		Assert.Equal(2, Main.popupManager.curIndex);
		Run("MessagePopup OnClickYes");
		Assert.Empty(Main.myLoadedModelList);

		Run("ObjectTabElement(Clone) OnClick", "MainManager OnClickPropMenu_Delete");
		Assert.Equal(9, Main.popupManager.curIndex);
		Run("MessagePopup OnClickYes");
		Assert.Empty(Main.myLoadedPropList);
		Assert.DoesNotContain(EngineHost.AllObjects(), g => g.name == "ObjectTabElement(Clone)");

		// A delete, then a selection and a second delete in the same frame, before the list is rebuilt.
		LoadModel(0);
		LoadModel(1);
		// Calling Main directly, outside Run, keeps both deletes in one frame. Each call selects
		// whatever model is first in the list at that moment, so both models are deleted.
		Main.SetSelectModel(Main.myLoadedModelList[0].uniqueID, false, true);
		Main.OnPopupMessageYes(2);
		Main.SetSelectModel(Main.myLoadedModelList[0].uniqueID, false, true);
		Main.OnPopupMessageYes(2);
		// The short wait lets the frame end, after which no model and no list entry may remain.
		Run("wait 0.02");
		Assert.Empty(Main.myLoadedModelList);
		Assert.DoesNotContain(EngineHost.AllObjects(), g => g.name == "ObjectTabElement(Clone)");
	}

	// Job 14
	[Fact]
	public void TheVisibleToggleHidesAndShowsTheSelection()
	{
		LoadModel(0);
		AddProp(1);
		Run("ObjectTabElement(Clone) OnClick", "ObjectList OnClickVisibleModel");
		Assert.False(Main.myLoadedModelList[0].gameObject.activeSelf);
		// Entry #2 is the prop. Toggling again while the prop is still selected shows it again.
		Run("ObjectTabElement(Clone)#2 OnClick", "ObjectList OnClickVisibleModel");
		Assert.False(Main.myLoadedPropList[0].gameObject.activeSelf);
		Run("ObjectList OnClickVisibleModel");
		Assert.True(Main.myLoadedPropList[0].gameObject.activeSelf);
	}

	// Job 15
	[Fact]
	public void TheHandPopupSetsPoseAndPropAndRecordsOneStepOnClose()
	{
		LoadModel(0);
		Run("tap highlight_LeftHand", "MainManager OnClickOpenHandPosePopup", "PrefabUI_HandPoseSlot(Clone)#2 OnClickThis",
			"PrefabUI_HandPoseSlot(Clone)#3 OnClickThis");
		// Slot #n sets pose n - 1 and the last click wins, so clicking #2 and then #3 leaves pose
		// 2.
		Assert.Equal(2, Model.curLeftHandPose);
		Run("PoseTabElement(Clone)#2 OnClickThis");
		// Tab #2 switches the grid to the hand props, which have nine slots.
		Assert.Equal(9, Main.handPoseAndPropPopupManager.myPropList.Count);
		Run("PrefabUI_ModelPoseSlot(Clone)#2 OnClickThis", "HandPosePopup onClickClose");
		// Slot #2 of the prop grid gives prop index 1. All the picks are recorded as one
		// setLeftHand entry when the popup closes, making two entries.
		Assert.Equal(1, Model.myLeftHandController.curPropIndex);
		Assert.Equal(poserMainManager.HistoryType.setLeftHand, Main.myWorkHitoryList.Last().workType);
		Assert.Equal(2, Main.myWorkHitoryList.Count);

		Run("JointSlider OnClickMirrorJoint");
		// Mirroring the hand copies its pose 2 onto the right hand.
		Assert.Equal(2, Model.curRightHandPose);
	}

	// Job 16
	[Fact]
	public void TheHeadPopupPutsOnHairAndGlassesOneStepEach()
	{
		BuyPro();
		LoadModel(0);
		Run("tap highlight_Head", "MainManager OnClickHeadProps", "PrefabUI_HandPoseSlot(Clone)#3 OnClickThis",
			"PoseTabElement(Clone)#2 OnClickThis", "PrefabUI_HandPoseSlot(Clone)#2 OnClickThis", "HeadPropPopup onClickClose");
		// Slot #3 on the hair tab gives hair type 2, and slot #2 on tab #2 gives glasses type 1.
		// Each pick is one entry, making three with the one before.
		Assert.Equal(2, Model.EquipHairType);
		Assert.NotNull(Model.myHeadController.myHair);
		Assert.Equal(1, Model.EquipAcceType);
		Assert.NotNull(Model.myHeadController.myFaceAcce1);
		Assert.Equal(3, Main.myWorkHitoryList.Count);
	}

	// Job 17
	[Fact]
	public void ABodyPresetPreviewsOnSelectAndRecordsOneStepOnClose()
	{
		LoadModel(0);
		Run("MainManager OnClickOpenModelPresetPopup", "PrefabUI_ModelPoseSlot(Clone)#2 OnClickThis");
		// Slot #2 is child pose 1 of the first preset category. Selecting it copies the preset's
		// arm onto the model before the popup closes.
		poserModelController preset = Main.BodyPresetCategory[0].GetComponent<poserBodyPresetGorupController>().myChildrenPose[1].GetComponent<poserModelController>();
		Assert.True(Same(Joint(preset, "Rot_LeftArm"), Joint(Model, "Rot_LeftArm")));
		Run("BodyPresetPopup onClickClose");
		Assert.Equal(poserMainManager.HistoryType.setPresetModel, Main.myWorkHitoryList.Last().workType);
		Assert.Equal(2, Main.myWorkHitoryList.Count);
	}

	// Job 18
	[Fact]
	public void TheHairPhysicsToggleFollowsTheModelsStatus()
	{
		BuyPro();
		LoadModel(0);
		Run("tap highlight_Head", "MainManager OnClickHeadProps", "PrefabUI_HandPoseSlot(Clone)#2 OnClickThis", "HeadPropPopup onClickClose",
			"ObjectTabElement(Clone) OnClick");
		int status = Main.GetModelHairPhysicsStatus(Model.uniqueID);
		// The toggle is shown exactly when the model's hair physics status is not -1.
		Assert.Equal(status != -1, Main.myModels_UISelector.toggleHairPhysics.gameObject.activeSelf);
	}

	// Rules: the locks per popup on the free tier, during an ad period and on the paid tier.
	[Theory]
	[InlineData("free", 4)]
	[InlineData("ad", 5)]
	[InlineData("pro", 10)]
	public void ModelButtonsOpenByTier(string tier, int open)
	{
		if (tier == "pro")
			BuyPro();
		Run("MainManager OnClickMainMenuButton 0");
		if (tier == "ad")
			WatchVideo("ModelSelectPopup OnClickWatchAds");
		// Slots from open onward are locked. Example: free, open 4: Expect(10, 4, 10) locks slots
		// 4 to 9. Pro, open 10: Expect(10, 10, 10) locks none.
		Assert.Equal(Expect(10, open, 10), Main.myPopupUI_ModelSelector.myChildren.Select(c => c.isLock).ToArray());
		Run("ModelButton4 OnClick");
		// ModelButton4 is slot 4, so a model loads only where open > 4, which means on the ad and
		// paid tiers.
		Assert.Equal(open > 4 ? 1 : 0, Main.myLoadedModelList.Count);
	}

	[Theory]
	[InlineData("free", 4, 18)]
	[InlineData("ad", 0, 18)]
	[InlineData("pro", 0, 28)]
	public void HandPosesOpenByTier(string tier, int adLockedFrom, int proFrom)
	{
		if (tier == "pro")
			BuyPro();
		LoadModel(0);
		Run("tap highlight_RightHand", "MainManager OnClickOpenHandPosePopup");
		if (tier == "ad")
			WatchVideo("HandPosePopup OnClickVideoAds");
		List<PoserUIHandElementConroller> slots = Main.handPoseAndPropPopupManager.myPropList;
		// On the free tier, isLock covers slots 4 to 27. On the ad and paid tiers, 0 stands for no
		// lock and maps to Expect(28, 28, 28), all false. isProOnly covers 18 to 27 everywhere
		// except the paid tier, so a video does not open those slots.
		Assert.Equal(Expect(28, adLockedFrom == 0 ? 28 : adLockedFrom, 28), Locks(slots, false));
		Assert.Equal(Expect(28, proFrom, 28), Locks(slots, true));
		Run("PrefabUI_HandPoseSlot(Clone)#5 OnClickThis");
		// Slot #5 is pose 4. It is locked on the free tier, where the pose stays 0.
		Assert.Equal(adLockedFrom == 4 ? 0 : 4, Model.curRightHandPose);
	}

	[Theory]
	[InlineData("free", 0, 3, 3)]
	[InlineData("free", 1, 2, 2)]
	[InlineData("ad", 0, 1, 3)]
	[InlineData("ad", 1, 1, 2)]
	[InlineData("pro", 0, 1, 4)]
	public void HairAndGlassesOpenByTier(string tier, int tab, int adLockedTo, int proFrom)
	{
		if (tier == "pro")
			BuyPro();
		LoadModel(0);
		Run("tap highlight_Head", "MainManager OnClickHeadProps");
		if (tier == "ad")
			WatchVideo("HeadPropPopup OnClickVideoAds");
		Run("PoseTabElement(Clone)#" + (tab + 1) + " OnClickThis");
		List<PoserUIHandElementConroller> slots = Main.headPropPopupManager.myPropList;
		// Slot 0 is never locked. On the free tier, tab 0 locks slots 1 and 2 and tab 1 locks slot
		// 1. A video clears them all, since Expect(4, 1, 1) is all false. Pro-only covers slot 3
		// on tab 0, slots 2 and 3 on tab 1, and nothing once paid.
		Assert.Equal(Expect(4, 1, adLockedTo), Locks(slots, false));
		Assert.Equal(Expect(4, proFrom, 4), Locks(slots, true));
	}

	[Theory]
	[InlineData("free", 0, 4, 14, 12)]
	[InlineData("free", 2, 0, 6, 6)]
	[InlineData("ad", 0, 0, 0, 12)]
	[InlineData("pro", 0, 0, 0, 14)]
	public void BodyPresetsOpenByTierAndTab(string tier, int tab, int lockFrom, int lockTo, int proFrom)
	{
		if (tier == "pro")
			BuyPro();
		LoadModel(0);
		Run("MainManager OnClickOpenModelPresetPopup");
		if (tier == "ad")
			WatchVideo("BodyPresetPopup OnClickWatchAds");
		Run("PoseTabElement(Clone)#" + (tab + 1) + " OnClickThis");
		List<PoserUIHandElementConroller> slots = Main.modelPosePopupManager.myPoseList;
		// On the free tier, tab 0 locks slots 4 to 13 and tab 2 locks slots 0 to 5. A video clears
		// every isLock, because Expect(n, 0, 0) is all false, but keeps the pro-only flags from
		// slot 12. The paid tier moves that start to 14.
		Assert.Equal(Expect(slots.Count, lockFrom, lockTo), Locks(slots, false));
		Assert.Equal(Expect(slots.Count, proFrom, slots.Count), Locks(slots, true));
	}

	[Fact]
	public void AFinishedVideoOpensTheAdSlotsFor1200Seconds()
	{
		LoadModel(0);
		Run("MainManager OnClickMainMenuButton 0");
		WatchVideo("ModelSelectPopup OnClickWatchAds");
		// 1200 seconds is 20:00, so a label starting with 19:5 shows the countdown has begun.
		Assert.StartsWith("19:5", Main.myPopupUI_ModelSelector.labelWatchAds.text);
		Run("ModelSelectPopup closePopup", "tap highlight_LeftHand", "MainManager OnClickOpenHandPosePopup");
		WatchVideo("HandPosePopup OnClickVideoAds");
		// Slot 10 of the hand grid, locked on the free tier, is opened by the same period.
		Assert.False(Main.handPoseAndPropPopupManager.myPropList[10].isLock);
		// At 1190 seconds the period still holds. Eleven more make 1201, past 1200, so the model
		// slot locks again, the label returns to string 146 and the hand slot locks too.
		Run("HandPosePopup onClickClose", "wait 1190", "MainManager OnClickMainMenuButton 0");
		Assert.False(Main.myPopupUI_ModelSelector.myChildren[4].isLock);

		Run("ModelSelectPopup closePopup", "wait 11", "MainManager OnClickMainMenuButton 0");
		Assert.True(Main.myPopupUI_ModelSelector.myChildren[4].isLock);
		Assert.Equal(Main.GetXmlString(146), Main.myPopupUI_ModelSelector.labelWatchAds.text);
		Run("ModelSelectPopup closePopup", "MainManager OnClickOpenHandPosePopup");
		Assert.True(Main.handPoseAndPropPopupManager.myPropList[10].isLock);
	}

	[Theory]
	[InlineData(false, 2)]
	[InlineData(true, 10)]
	public void TheModelLimitDependsOnTheTier(bool paid, int limit)
	{
		if (paid)
			BuyPro();
		// Cycles through model types 0 to 3 until the limit is reached: two on the free tier, ten
		// on the paid tier.
		for (int i = 0; i < limit; i++)
			LoadModel(i % 4);
		// One more load is refused with toast 116, and the count stays at the limit.
		Run("MainManager OnClickMainMenuButton 0", "ModelButton0 OnClick");
		Assert.Equal(limit, Main.myLoadedModelList.Count);
		Assert.Equal(Main.GetXmlString(116), Toast);
	}

	[Theory]
	[InlineData(0, false, 1, 1)]
	[InlineData(2, true, 1, 2)]
	[InlineData(1, false, 0, 14)]
	public void ChangeModelRefusesWithoutSelectionOrForTheSameType(int loads, bool deleteSelected, int button, int toast)
	{
		// Three cases: with no model loaded the answer is toast 1; with the selection deleted but
		// a model left it is toast 2; changing to the type already loaded (button 0) gives toast
		// 14. No change happens, so every model keeps type 0.
		for (int i = 0; i < loads; i++)
			LoadModel(0);
		if (deleteSelected)
			Run("MainManager OnClickModelMenu_DeleteModel", "MessagePopup OnClickYes");
		Run("MainManager OnClickMainMenuButton 2", "ModelButton" + button + " OnClick");
		Assert.Equal(Main.GetXmlString(toast), Toast);
		Assert.All(Main.myLoadedModelList, m => Assert.Equal(0, m.modelID));
	}

	[Fact]
	public void MirrorPoseIsRefusedOnTheFreeTier()
	{
		LoadAndBendArm();
		Run("MainManager OnClickModelMenu_Symm");
		// Mirror pose needs the paid tier. On the free tier the answer is toast 121 and the right
		// arm stays unbent.
		Assert.Equal(Main.GetXmlString(121), Toast);
		Assert.True(Same(Quaternion.identity, Joint(Model, "Rot_RightArm")));
	}

	[Theory]
	[InlineData(false, 1)]
	[InlineData(true, 0)]
	public void EverySecondResetShowsAnInterstitialOnTheFreeTier(bool paid, int interstitials)
	{
		if (paid)
			BuyPro();
		LoadModel(0);
		List<string> first = Run("MainManager OnClickModelMenu_ResetPose", "MessagePopup OnClickYes");
		List<string> second = Run("MainManager OnClickModelMenu_ResetPose", "MessagePopup OnClickYes");
		// The output lines of each Run are searched for ones starting with Interstitial. On the
		// free tier only the second reset shows one, and on the paid tier neither does.
		Assert.DoesNotContain(first, l => l.StartsWith("Interstitial"));
		Assert.Equal(interstitials, second.Count(l => l.StartsWith("Interstitial")));
	}
}
