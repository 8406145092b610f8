// The scene the Unity app loads, built in code: the two cameras, the two lights, the floor, the main manager and the
// NGUI interface with every controller and popup, wired as their fields require. UI world units are screen pixels.
using System;
using System.Reflection;
using AlmostEngine.Screenshot;
using DigitalRubyShared;
using UnityEngine;

public static class Scene
{
	/// <summary>
	/// Builds the art, the UI slot prefabs and the scene under an inactive root, wires it, then activates it:
	/// every Awake runs after the wiring, every Start on the first frame.
	/// </summary>
	public static void Build()
	{
		Art.Build();
		Transform templates = Node("UI Templates", null).transform;
		templates.gameObject.SetActive(false);
		foreach (string path in new[] { "PrefabUI_HandPoseSlot", "PrefabUI_ModelPoseSlot", "PrefabUI_PropsSlot" })
			EngineHost.Register(path, Fill(Add<PoserUIHandElementConroller>(path, templates), null, "parentObject").gameObject);
		EngineHost.Register("PoseTabElement", Fill(Add<PoserTapElementController>("PoseTabElement", templates), null, "myParent").gameObject);

		GameObject scene = Node("Scene", null);
		scene.SetActive(false);
		Transform root = scene.transform;

		// The 3D world: the main camera looks at the figures (which face +z) from the front and orbits a target at their
		// middle; the two lights; the floor.
		Camera cam = Add<Camera>("Main Camera", root);
		cam.gameObject.tag = "MainCamera";
		cam.transform.position = new Vector3(0f, 0.9f, 6f);
		cam.transform.eulerAngles = new Vector3(0f, 180f, 0f);
		FingersOrbitScript orbit = cam.gameObject.AddComponent<FingersOrbitScript>();
		orbit.OrbitTarget = Node("OrbitTarget", root).transform;
		orbit.OrbitTarget.position = new Vector3(0f, 0.9f, 0f);
		cam.gameObject.AddComponent<EnableCameraDepthInForward>();
		Light light = Add<Light>("Directional Light", root);
		light.transform.localEulerAngles = new Vector3(45f, 177f, 0f);
		Light backLight = Add<Light>("Back Light", root);
		backLight.transform.localEulerAngles = new Vector3(30f, 1f, 1f);
		light.intensity = backLight.intensity = 0.7f;

		poserMainManager mm = Add<poserMainManager>("MainManager", root);
		mm.gameObject.AddComponent<PoserGoogleAd>();
		mm.gameObject.AddComponent<PoserRewardAdManager>();
		mm.gameObject.AddComponent<PoserBillingManager>();
		mm.gestureCameraConroller = orbit;
		mm.FishEyeController = cam.gameObject.AddComponent<CameraFilterPack_Distortion_FishEye>();
		mm.screenshotManager = cam.gameObject.AddComponent<ScreenshotManager>();
		mm.lightDirection = light.gameObject;
		mm.lightBack = backLight.gameObject;
		mm.floorObject = Node("Floor", root);

		// The UI root lays the interface out, locks the rotation and relabels every fixed string.
		GameObject ui = Node("UI Root", root);
		PoserRotationChecker checker = ui.AddComponent<PoserRotationChecker>();
		checker.myRoot = ui.AddComponent<UIRoot>();
		Fill(checker);
		ui.AddComponent<PoserRotationLock>();
		mm.myLabelsManager = ui.AddComponent<PoserUILabels>();
		mm.myLabelsManager.rootUI = ui;
		mm.rotaionChecker = checker;
		Add<Camera>("UI Camera", ui.transform).gameObject.AddComponent<UICamera>();

		// Layer 1: the editing interface; layer 2: camera mode (hidden until OnClickCameraMode).
		Transform layer1 = Node("Layer1", ui.transform).transform;
		Transform layer2 = Node("Layer2", ui.transform).transform;
		mm.groupLayer1 = layer1.gameObject;
		mm.groupLayer2 = layer2.gameObject;
		mm.underMainMenu = Node("UnderMainMenu", layer1);
		mm.uiGroupWorkHistory = Node("WorkHistory", layer1);
		MenuButton("ButtonLoadModel", mm.underMainMenu.transform, 0);
		MenuButton("ButtonChangeModel", mm.underMainMenu.transform, 2);
		mm.sliderLayer2_FOV = OptionSlider("CameraFOV", layer2, mm.gameObject);
		mm.sliderLayer2_FishEYE = OptionSlider("CameraFishEye", layer2, mm.gameObject);
		mm.SpriteFishEyeToggle = Add<UISprite>("SpriteFishEyeToggle", layer2);
		mm.SpriteFishEyeToggle.gameObject.SetActive(false);
		mm.UIlayer2Group = Node("UIlayer2Group", layer2);
		mm.UILayer2Group_Under = Node("UILayer2Group_Under", layer2);
		layer2.gameObject.SetActive(false);
		mm.GroupLogo = Node("GroupLogo", ui.transform);
		mm.GroupLogo.SetActive(false);
		Fill(mm, layer1);
		Fix(mm.labelControlModeCurrent, 10);

		// The joint slider panel with its translate/scale/rotate switch; the axis guides and light gizmo are 3D objects.
		PoserJointSliderController panel = Add<PoserJointSliderController>("JointSlider", layer1);
		PoserSwitchButton switchButton = Control<PoserSwitchButton>("SwitchButton", panel.transform, panel.gameObject);
		switchButton.labelButtonName = Add<UILabel>("SwitchButton.labelButtonName", switchButton.transform).gameObject.AddComponent<PoserFixedString>();
		switchButton.labelButtonName.textIndex = 158;
		switchButton.buttonNameList = new[] { "Img_PoserUI_Icon_Move01", "Img_PoserUI_Icon_Scale01", "Img_PoserUI_Icon_Rotate01" };
		switchButton.buttonDescIndex = new[] { 158, 159, 160 };
		panel.objSwitchButton = switchButton.gameObject;
		panel.AxisGuide = Add<PoserAxisGuideController>("AxisGuide", root).gameObject;
		panel.SubAxisGuide = Add<PoserAxisGuideController>("SubAxisGuide", root).gameObject;
		panel.lightGizmo = Node("LightGizmo", root);
		Fill(panel, null, "targetJoint", "targetSubJoint", "targetMirrorJoint", "targetMirrorSubJoint");
		foreach (UISlider s in new[] { panel.sliderXAxis, panel.sliderYAxis, panel.sliderZAxis, panel.sliderWAxis })
			s.value = 0.5f;
		mm.mainJointController = panel;

		// The list of loaded objects, its name tag and toggles, and the model/prop sub menu.
		PoserUISelectorController list = Add<PoserUISelectorController>("ObjectList", layer1);
		// A new entry starts without focus, as the app's prefab does; AddIcon or a selection gives it focus.
		poserTabElementController element = Fill(Add<poserTabElementController>("ObjectTabElement", templates));
		element.objFocus.SetActive(false);
		list.prefabElement = element.gameObject;
		Fill(list);
		list.toggleButtonVisible = Control<poserToggleButtonController>("ToggleVisible", list.curSelectInfo.transform, list.gameObject);
		list.toggleHairPhysics = Control<poserToggleButtonController>("ToggleHairPhysics", list.curSelectInfo.transform, list.gameObject);
		mm.myModels_UISelector = list;
		PoserObjectSelecterSubPopupManager subMenu = Fill(Add<PoserObjectSelecterSubPopupManager>("ObjectMenu", layer1));
		subMenu.menuForModel.SetActive(false);
		subMenu.menuForProp.SetActive(false);
		mm.modelSubMenuManager = subMenu;
		mm.selectedModelNameTag = Add<PoserSelectedModelNameTag>("NameTag", layer1);
		mm.cursorController = Add<PoserCursorController>("Cursor", root);
		poserToastMessageController toast = Add<poserToastMessageController>("Toast", ui.transform);
		toast.groupToast = Node("Toast.groupToast", toast.transform);
		mm.toastMessageController = Fill(toast, toast.groupToast.transform);

		// The popups, all hidden at start.
		Transform popups = Node("Popups", ui.transform).transform;
		poserLoadModelPopupController models = Add<poserLoadModelPopupController>("ModelSelectPopup", popups);
		models.myChildren = new PoserUIButtonController_ModelSelect[10];
		for (int i = 0; i < models.myChildren.Length; i++)
		{
			models.myChildren[i] = Fill(Add<PoserUIButtonController_ModelSelect>("ModelButton" + i, models.transform));
			models.myChildren[i].myIndex = i;
		}
		mm.myPopupUI_ModelSelector = Fill(models);

		mm.popupManager = Fill(Add<poserPopupController>("MessagePopup", popups));

		mm.mainPopupManager = Menu(popups);

		PoserSaveLoadPopupManager saveLoad = Fill(Add<PoserSaveLoadPopupManager>("SaveLoadPopup", popups));
		saveLoad.myChildren = new poserSaveSlotElementController[6];
		for (int i = 0; i < saveLoad.myChildren.Length; i++)
			saveLoad.myChildren[i] = Control<poserSaveSlotElementController>("SaveSlot" + i, saveLoad.rootGrid.transform, saveLoad.gameObject);
		mm.mySaveLoadPopup = saveLoad;

		mm.handPoseAndPropPopupManager = Fill(Add<PoserHandPoseAndPropPopupManager>("HandPosePopup", popups));
		mm.headPropPopupManager = Fill(Add<poserHeadPropPopupManager>("HeadPropPopup", popups));
		mm.modelPosePopupManager = Fill(Add<poserModelPresetLoadPopupManager>("BodyPresetPopup", popups));
		mm.myMainPropPopup = Fill(Add<PoserMainPropPopupManager>("PropPopup", popups));
		foreach (UILabel purchase in new[] { models.labelPurchase, saveLoad.labelPurchase, mm.handPoseAndPropPopupManager.labelPurchase, mm.headPropPopupManager.labelPurchase,
			mm.modelPosePopupManager.labelPurchase, mm.myMainPropPopup.labelPurchase })
			Fix(purchase, 121);
		for (int i = 0; i < popups.childCount; i++)
			popups.GetChild(i).gameObject.SetActive(false);

		// Components the app carries for testing: a screenshot tile, an animation player, a humanoid muscle rig.
		Fill(Add<PoserScreenShot>("ScreenShotTest", ui.transform));
		PoserAnimationManager player = Add<PoserAnimationManager>("AnimationTest", root);
		player.anim = player.gameObject.AddComponent<Animator>();
		Fill(player);
		EventDelegate.Add(player.slider.onChange, player.ChangeSliderBar);
		EventDelegate.Add(player.speedSlider.onChange, player.ChangeSpeed);
		poserTestHumanoid humanoid = Add<poserTestHumanoid>("HumanoidTest", root);
		humanoid.gameObject.AddComponent<Animator>();
		humanoid.root = humanoid.transform;

		foreach (MonoBehaviour c in scene.GetComponentsInChildren<MonoBehaviour>(true))
			Art.Apply(c);
		scene.SetActive(true);
	}

	// The main menu popup: main page, setup page (option toggles and sliders), price comparison, language page.
	static poserMainPopupController Menu(Transform popups)
	{
		poserMainPopupController menu = Add<poserMainPopupController>("MenuPopup", popups);
		GameObject owner = menu.gameObject;
		menu.depthMain = Node("depthMain", menu.transform);
		menu.depthSetup = Node("depthSetup", menu.transform);
		menu.depthCompare = Node("depthCompare", menu.transform);
		menu.depthLanguage = Node("depthLanguage", menu.transform);
		Transform setup = menu.depthSetup.transform;
		menu.controlResolution = Control<PoserOptionToggleController>("OptionResolution", setup, owner);
		menu.controlShadow = Control<PoserOptionToggleController>("OptionShadow", setup, owner);
		menu.controlReverseDrag = Control<PoserOptionToggleController>("OptionReverseDrag", setup, owner);
		menu.controlAntiAlias = Control<PoserOptionToggleController>("OptionAntiAlias", setup, owner);
		menu.controlUIMode = Control<PoserOptionToggleController>("OptionUIMode", setup, owner);
		menu.controlFOV = OptionSlider("OptionFOV", setup, owner);
		menu.controlSliderForce = OptionSlider("OptionSliderForce", setup, owner);
		menu.controlSliderAcce = OptionSlider("OptionSliderAcce", setup, owner);
		string[] languages = { "Korean", "English", "Japanese", "ChineseSimplified", "ChineseTraditional" };
		menu.myLanguageButtons = new PoserLanguageElement[languages.Length];
		for (int i = 0; i < languages.Length; i++)
		{
			PoserLanguageElement button = Add<PoserLanguageElement>("Language" + languages[i], menu.depthLanguage.transform);
			button.myParent = menu;
			button.myIndex = i;
			menu.myLanguageButtons[i] = Fill(button);
		}
		menu.currentLanguageIcon = Add<UISprite>("currentLanguageIcon", menu.depthMain.transform);
		menu.currentLanguageIcon.gameObject.AddComponent<UIButton>();
		menu.GroupPurchase = Node("GroupPurchase", menu.depthMain.transform);
		menu.GroupMainMenuList = Node("GroupMainMenuList", menu.depthMain.transform);
		Fill(menu);
		menu.depthSetup.SetActive(false);
		menu.depthCompare.SetActive(false);
		menu.depthLanguage.SetActive(false);
		return menu;
	}

	static PoserButtonController MenuButton(string name, Transform parent, int index)
	{
		PoserButtonController button = Add<PoserButtonController>(name, parent);
		button.buttonIndex = index;
		return Fill(button);
	}

	// A slider option whose slider reports each change to OnValueChange, as the NGUI slider's On Value Change list does.
	static PoserOptionSliderController OptionSlider(string name, Transform parent, GameObject owner)
	{
		PoserOptionSliderController option = Control<PoserOptionSliderController>(name, parent, owner);
		EventDelegate.Add(option.slider.onChange, option.OnValueChange);
		return option;
	}

	// A control whose myParent field is the object it reports to, with its parts filled in.
	static T Control<T>(string name, Transform parent, GameObject owner) where T : MonoBehaviour
	{
		T c = Add<T>(name, parent);
		typeof(T).GetField("myParent").SetValue(c, owner);
		return Fill(c);
	}

	/// <summary>
	/// Gives every still-empty public NGUI or GameObject field of c (but those named in skip) a child object of that kind,
	/// named "<c's object>.<field>", under parent (default c's own object). Labels carry a PoserFixedString with index -1;
	/// sliders and buttons also carry the UISprite that the code looks up on them.
	/// </summary>
	static T Fill<T>(T c, Transform parent = null, params string[] skip) where T : MonoBehaviour
	{
		foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			Type type = field.FieldType;
			bool ngui = type.Namespace == null && type.Name.StartsWith("UI") && typeof(Component).IsAssignableFrom(type);
			if (!ngui && type != typeof(GameObject) || Array.IndexOf(skip, field.Name) >= 0 || field.GetValue(c) as UnityEngine.Object != null)
				continue;
			GameObject go = Node(c.name + "." + field.Name, parent != null ? parent : c.transform);
			if (!ngui)
			{
				field.SetValue(c, go);
				continue;
			}
			field.SetValue(c, go.AddComponent(type));
			if (type == typeof(UILabel))
				go.AddComponent<PoserFixedString>().textIndex = -1;
			else if (type == typeof(UISlider) || type == typeof(UIButton))
				go.AddComponent<UISprite>();
		}
		return c;
	}

	static void Fix(UILabel label, int index)
	{
		label.GetComponent<PoserFixedString>().textIndex = index;
	}

	static T Add<T>(string name, Transform parent) where T : Component
	{
		return Node(name, parent).AddComponent<T>();
	}

	static GameObject Node(string name, Transform parent)
	{
		GameObject go = new GameObject(name);
		if (parent != null)
			go.transform.SetParent(parent, false);
		return go;
	}
}
