/*
 * Runs the whole posing scene. It keeps the lists of loaded models and global props, tracks the
 * current selection, turns first-touch phases into picking, records undo/redo history and saves or
 * loads whole scenes as ObscuredPrefs keys prefixed with a slot number. Update passes touch-began
 * and touch-ended events to updateTouchDown and updateTouchUP_ModelControl, which raycast layer 30
 * and route hits to SetSelectModel, SetSelectProp and mainJointController. Editing paths record a
 * poserWorkHistoryData through an AddWork_ helper, and UndoWork or RedoWork replay it through
 * SetWorkBuffer by uniqueID, so ids must survive delete, recreate and model swaps. Awake publishes
 * the static instance, Start loads strings and settings before any scene data, and autosave stays
 * blocked until a startup coroutine ends.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using DigitalRubyShared;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;
using AlmostEngine.Screenshot;

public class poserMainManager : MonoBehaviour
{
    public PoserJointSliderController mainJointController;
    public poserModelController curSelectedModel;
    public poserPropController curSelectedProp;
    public DigitalRubyShared.FingersOrbitScript gestureCameraConroller;
    /// <summary>
    /// Set when a touch begins on the UI; while true, the matching touch-up does no scene picking.
    /// LateUpdate clears it after the touch ends.
    /// </summary>
    public bool isTouchLock;
    /// <summary>
    /// Set on every touch-up and consumed in LateUpdate, which then unlocks gestures and clears
    /// isTouchLock.
    /// </summary>
    public bool reserveReleaseTouchLock;
	
	public poserLoadModelPopupController myPopupUI_ModelSelector;
	public PoserSelectedModelNameTag selectedModelNameTag;
	
	public static poserMainManager instance;
	public poserPopupController popupManager;
	public poserMainPopupController mainPopupManager;

	public GameObject[] prefabModels;
	public PoserUISelectorController myModels_UISelector;

	/// <summary>
	/// Model id counter. LoadNewModel and CopyPasteModel increment it before use, it is reset to 0
	/// for a new project and it is saved and restored per slot.
	/// </summary>
	public int UniqueSeed;
	
	public GameObject uiGroupWorkHistory;
	public poserToastMessageController toastMessageController;
	
	/// <summary>
	/// Defaults to CameraMove, the enum's zero value; OnClickChangeWorkMode flips it, and in
	/// ModelMove updateTouchDown locks two-finger camera gestures.
	/// </summary>
	private ControlModeType curControlMode;
	public UISprite spriteControlModeIcon;
	public UILabel labelControlModeCurrent;
	
	public GameObject groupLayer1;
	public GameObject groupLayer2;
	
	/// <summary>
	/// Material index, cycled through 0, 1 and 2 by OnClickChangeMaterial, applied to every model
	/// including newly created ones, and saved per slot.
	/// </summary>
	public int curMaterial;
	
	public GameObject lightDirection;
    public GameObject lightBack;

	/// <summary>
	/// Filled by updateTouchDown from what the touch hit, with -1 meaning nothing.
	/// updateTouchUP_ModelControl selects a joint only when the touch-up hits the same model and
	/// joint. For a hand prop the model id is its owner and the joint id is 0 for the left hand or
	/// 1 for the right.
	/// </summary>
	private int curTouchModelUniqID;
	private int curTouchJointID;
	/// <summary>
	/// 0 for a model joint, 1 for a global prop, 2 for a hand prop; written only in
	/// updateTouchDown.
	/// </summary>
	private int curTouchType;
    
	public GameObject[] Model1_HandPosePreset;
	public GameObject[] Model2_HandPosePreset;
	public GameObject[] Model3_HandPosePreset;
	public GameObject[] Model4_HandPosePreset;
	public GameObject[] Model5_HandPosePreset;
	public GameObject[] Model6_HandPosePreset;
    public GameObject[] BodyPresetCategory;

    public PoserHandPoseAndPropPopupManager handPoseAndPropPopupManager;
    public poserHeadPropPopupManager headPropPopupManager;
    public poserModelPresetLoadPopupManager modelPosePopupManager;

	
	public List<xmlSystemStrings> dbStringAll;
	
	/// <summary>
	/// Capped at 50 entries by AddWork. curHistoryCursor points at the last applied step, and -1
	/// means there is nothing left to undo.
	/// </summary>
	public List<poserWorkHistoryData>	myWorkHitoryList		= new List<poserWorkHistoryData>();
	public int							curHistoryCursor		= -1;

	/// <summary>
	/// Lookups by uniqueID scan these lists in order. Save and load write models and props by list
	/// position, so the order is also the order they are rebuilt in.
	/// </summary>
	public List<poserModelController>	myLoadedModelList		= new List<poserModelController>();
	public List<poserPropController>	myLoadedPropList		= new List<poserPropController>();
	
	public GameObject					floorObject;
	public poserOptionData				myOptionData;

	public PoserGoogleAd				myAdManager;

	public PoserSaveLoadPopupManager	mySaveLoadPopup;
	public UISprite						materialIcon;

    public PoserUILabels            	myLabelsManager;
    public Font[]                   	myFonts;

    public PoserCursorController    	cursorController;
    public PoserRotationChecker         rotaionChecker;

    public PoserMainPropPopupManager    myMainPropPopup;
    /// <summary>
    /// Prop id counter. It is used before being incremented, saved per slot and reset to 0 with a
    /// new project.
    /// </summary>
    public int                          curUniqueSeed_Prop;


    public GameObject                   underMainMenu;

	public CameraFilterPack_Distortion_FishEye FishEyeController;
    
	public PoserOptionSliderController sliderLayer2_FishEYE;
	public PoserOptionSliderController sliderLayer2_FOV;
	public UISprite						SpriteFishEyeToggle;

    public PoserObjectSelecterSubPopupManager modelSubMenuManager;

	/// <summary>
	/// Snapshot of the selected model taken when the preset popup opens. AcceptModelPreset stores
	/// it as the undo state of the setPresetModel step.
	/// </summary>
	private poserModelSaveData currentModelDataBuffer;
	/// <summary>
	/// Counts pose resets by free users; OnPopupMessageYes shows an interstitial on every second
	/// one and then zeroes it.
	/// </summary>
	public int cntResetPose;
	public bool isTwoTouchGesture;
	public poserPropController curSelectedHandProp;
	/// <summary>
	/// Starts true, so SaveFile_ProjectData(-1) does nothing until a startup coroutine clears it.
	/// This keeps the autosave slot from being overwritten before it has been read.
	/// </summary>
	public bool bLockAutoSave = true;
	/// <summary>
	/// Screen position where a touch that hit nothing began; a tap must end within 10 pixels of it
	/// to deselect.
	/// </summary>
	public Vector3 ptUnselectStartPos = Vector3.zero;

	/// <summary>
	/// -1 when no hand is chosen, 0 for the left hand, 1 for the right; hand popups and SetHandProp
	/// refuse to act while it is -1.
	/// </summary>
	public int curSelectedHandSide = -1;
	/// <summary>
	/// Hand pose index when the hand popup opened; CloseHandPresetPopup compares against it to
	/// decide whether to record a step.
	/// </summary>
	public int prevHandIndex;
	public int prevHandPropIndex;
	public Vector3 prevHandPropScale = Vector3.one;
	public Vector3 prevHandPropRotate = Vector3.zero;
	public Vector3 prevHandPropPosition = Vector3.zero;

	
	private bool isEnableFishEYE;
	/// <summary>
	/// Reports whether the fish-eye effect is on.
	/// </summary>
	public bool isEnableFishEYEMode()
	{
		return this.isEnableFishEYE;
	}

	/// <summary>
	/// Sets the fish-eye state outright. Enabling reapplies curFishEyeValue, so a slider value
	/// changed while the effect was off takes effect now.
	/// </summary>
	public void SetForcedToggleFishEYEMode( bool _isOn )
	{
		this.isEnableFishEYE = _isOn;
		if( this.isEnableFishEYE )
		{
			FishEyeController.enabled = true;
            FishEyeController.Distortion = this.curFishEyeValue;

			this.SpriteFishEyeToggle.gameObject.SetActive(true);
		}
		else
		{
			FishEyeController.enabled = false;
			this.SpriteFishEyeToggle.gameObject.SetActive(false);
		}
	}

    /// <summary>
    /// Flips the fish-eye state and shows or hides its toggle sprite, reapplying the stored
    /// distortion when turning it on.
    /// </summary>
    public void SetToggleFishEYEMode()
	{
		this.isEnableFishEYE = !this.isEnableFishEYE;
		if( this.isEnableFishEYE )
		{
			FishEyeController.enabled = true;

            FishEyeController.Distortion = this.curFishEyeValue;

			this.SpriteFishEyeToggle.gameObject.SetActive(true);
		}
		else
		{
			FishEyeController.enabled = false;
			this.SpriteFishEyeToggle.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// Distortion kept between toggles; starts at 0.7, within the 0.3 to 1 range the camera-mode
	/// slider allows.
	/// </summary>
	private float curFishEyeValue = 0.7f;

	/// <summary>
	/// Slider callback. The ids match the sliders set up in OnClickCameraMode: 0 is field of view
	/// and any other id is fish-eye distortion.
	/// </summary>
	public void SetChangeSlider(int _id , float _value)
	{
		if( _id == 0 )
		{
            // Kept in the option data so SaveFile_Setup persists it and LoadFile_Setup reapplies
            // it next launch.
            this.myOptionData.FOV = _value;

			UnityEngine.Camera.main.fieldOfView = _value;
		}
		else
		{
			// Stored as well as applied, so the value survives the effect being toggled off and
			// on.
			curFishEyeValue = _value;
			FishEyeController.Distortion = this.curFishEyeValue;
		}
	}

	/// <summary>
	/// Returns a font by language: Korean and any unlisted language use myFonts[0], Japanese [1],
	/// Simplified Chinese [2].
	/// </summary>
	public Font GetFont( poserLanguage _language )
	{
		if (_language == poserLanguage.Korean)
		{
			return myFonts[0];
		}
		else if (_language == poserLanguage.Japanese)
		{
			return myFonts[1];
		}
		else if (_language == poserLanguage.SimplifiedChinese)
		{
			return myFonts[2];
		}
		return myFonts[0];
	}

	/// <summary>
	/// Option data is created and instance is set here, before any Start, so LoadFile_Setup and
	/// other objects' Start code find them.
	/// </summary>
	public void Awake()
	{
		myAdManager = GetComponent<PoserGoogleAd>();

		myOptionData = new poserOptionData();

		instance = this;
	}

	void Start()
	{
		// The string table is read first so later startup calls to GetXmlString find their
		// entries.
		dbStringAll = MonoXmlParser.Read<xmlSystemStrings>("xmlData/StringAll");

		mainJointController.SetHideAll();
		myPopupUI_ModelSelector.gameObject.SetActive(false);
		FishEyeController.enabled = false;

		// Settings must load before the purchase check below, because bPurchased is read from
		// them.
		LoadFile_Setup();
        
		// Free users get ads and no autosave load at startup; purchased users reload the autosave
		// slot.
		if( this.IsPurchaseUser() == false )
		{
			myAdManager.Init();
			StartCoroutine( LoadProjectData_AtStart() );
        }
        else
        {
			StartCoroutine( LoadAutoSavedData() );
        }

        // Incremented in memory only; the count is persisted the next time SaveFile_Setup runs.
        myOptionData.cntRunApp++;
	}

	/// <summary>
	/// Waits one frame so the scene has finished starting, loads autosave slot -1 into the scene,
	/// and only then allows autosave.
	/// </summary>
	IEnumerator LoadAutoSavedData()
	{
        yield return new WaitForEndOfFrame();

        LoadFile_ProjectData(-1);

        bLockAutoSave = false;
	}

	/// <summary>
	/// Free-user startup: waits two seconds, polls each frame until the ad manager reports it is
	/// initialised, shows the bottom banner, then allows autosave.
	/// </summary>
	IEnumerator LoadProjectData_AtStart()
	{
		yield return new WaitForSeconds(2.0f);

		while (true)
		{
			if (UM_AdManager.IsInited)
			{
				myAdManager.BannerBottomLeft();
				break;
			}
			yield return new WaitForEndOfFrame();
		}

		bLockAutoSave = false;
	}

	public string GetVersionString()
	{
		return "V 1.085A (2018.03.13)";
	}
    
	public bool IsPurchaseUser()
	{
		return myOptionData.bPurchased;
	}

	public void InitMainScene()
	{
	}

	/// <summary>
	/// Adds a step after the cursor, dropping any redo tail first. Example: 5 entries with the
	/// cursor at 2 after two undos; RemoveRange(3, 2) drops indices 3 and 4, the add makes 4
	/// entries and the cursor becomes 3.
	/// </summary>
	public void AddWork(poserWorkHistoryData _data)
    {
		if (curHistoryCursor < myWorkHitoryList.Count - 1)
		{
			myWorkHitoryList.RemoveRange(curHistoryCursor + 1, myWorkHitoryList.Count - curHistoryCursor - 1);
		}
		myWorkHitoryList.Add(_data);

		// When a 51st entry arrives, the oldest is dropped, so the list never holds more than 50
		// steps.
		if (myWorkHitoryList.Count > 50)
		{
			myWorkHitoryList.RemoveRange(0, 1);
		}

		curHistoryCursor = myWorkHitoryList.Count - 1;
    }

    /// <summary>
    /// Reverts the step at the cursor and moves the cursor back one. Example: 3 entries, cursor 2;
    /// undo applies entry 2's previous values and leaves the cursor at 1. At cursor -1 nothing is
    /// left to undo.
    /// </summary>
    public void UndoWork()
    {
        if (myWorkHitoryList.Count <= 0)
            return;

        if (curHistoryCursor < 0)
            return;

        SetWorkBuffer(myWorkHitoryList[curHistoryCursor], true);

        curHistoryCursor--;
    }

    /// <summary>
    /// Moves the cursor forward and reapplies that entry's changed values. Example: cursor 1 of 3
    /// entries becomes 2 and entry 2 is redone; at cursor 2 the increment goes past the end and is
    /// stepped back, so nothing happens.
    /// </summary>
    public void RedoWork()
    {
        if (myWorkHitoryList.Count <= 0)
            return;

        curHistoryCursor++;
        if (curHistoryCursor < 0)
        {
            curHistoryCursor = 0;
        }

        if (curHistoryCursor >= myWorkHitoryList.Count)
        {
            curHistoryCursor--;
            return;
        }

        SetWorkBuffer(myWorkHitoryList[curHistoryCursor], false);
    }

    /// <summary>
    /// Reset depends on the selector category. For models it asks for confirmation with popup 1,
    /// which OnPopupMessageYes turns into a default-pose reset. For props it resets at once and
    /// records one history step.
    /// </summary>
    public void ResetAllWork()
    {
        if (myModels_UISelector.GetSelectedCategory() == 0)
        {
            if (curSelectedModel != null)
            {
                curSelectedModel.SelectAll(true);
                // Popup 1 leads to the reset-pose branch of OnPopupMessageYes; the whole model is
                // highlighted while the question is shown.
                popupManager.InitPopup(1, GetXmlString(4), GetXmlString(3));
            }
            else
            {
                if (myLoadedModelList.Count == 0)
                {
					toastMessageController.SetText(string.Empty, GetXmlString(1), 2.0f);
                }
                else
                {
                    toastMessageController.SetText(string.Empty, GetXmlString(2), 2.0f);
                }
            }
        }
        else
        {
			if( curSelectedProp != null )
			{
				// The old transform is captured before the reset so the resetGlobalPropAll step
				// can restore it on undo.
				Vector3 prev_scale = curSelectedProp.gameObject.transform.localScale;
				Quaternion prev_rotate = curSelectedProp.gameObject.transform.localRotation;
				Vector3 prev_pos = curSelectedProp.gameObject.transform.localPosition;

				curSelectedProp.gameObject.transform.localScale = Vector3.one;
				curSelectedProp.gameObject.transform.localRotation = Quaternion.identity;

				// After scale and rotation are cleared, FindGround gives the vertical offset used
				// to drop the prop onto the floor; the resulting position is recorded as the redo
				// value.
				float dY = curSelectedProp.FindGround();
				curSelectedProp.gameObject.transform.localPosition += new Vector3( 0 ,-dY,0  );
			
				AddWork_PropReset( curSelectedProp.uniqueID , curSelectedProp.propCategory , curSelectedProp.propID , prev_pos , prev_scale , prev_rotate , curSelectedProp.gameObject.transform.localPosition );
				mainJointController.SetOldPosition();

			}

        }
    }

    /// <summary>
    /// Needs a selected model and a chosen hand. Remembers the current pose of that hand so closing
    /// the popup can record a single history step if the pose changed.
    /// </summary>
    public void OnClickOpenHandPosePopup()
    {
        if( curSelectedModel == null )
        {
            toastMessageController.SetText(string.Empty, GetXmlString(1), 2.0f);
            return;
        }

        if (curSelectedHandSide == -1)
        {
            toastMessageController.SetText(string.Empty, GetXmlString(6), 2.0f);
			return;
        }

        this.ShowUnderMainMenu(false);

		// Side 0 reads the left pose, side 1 the right.
		int hand_pose_index = curSelectedModel.curLeftHandPose;
		if (curSelectedHandSide == 1)
		{
			hand_pose_index = curSelectedModel.curRightHandPose;
		}
		prevHandIndex = hand_pose_index;

		this.handPoseAndPropPopupManager.OpenPopup(curSelectedModel,curSelectedHandSide);

    }

	public void OnClickOpenObjectMode()
	{
		this.myMainPropPopup.OpenPopup();
	}

	public void OnClickOpenAnimationPopup()
	{
		toastMessageController.SetText( string.Empty, GetXmlString(157) ,3.0f);
	}

	public void OnClickSaveProject()
	{
		mySaveLoadPopup.InitPopup(false);
	}

	public void OnClickLoadProject()
	{
		mySaveLoadPopup.InitPopup(true);
	}

	/// <summary>
	/// Snapshots the selected model before the preset popup can change it; AcceptModelPreset later
	/// records that snapshot as the undo state.
	/// </summary>
	public void OnClickOpenModelPresetPopup()
	{
        if( curSelectedModel == null )
        {
            toastMessageController.SetText(string.Empty, GetXmlString(1), 2.0f);
            return;
        }

        this.curSelectedModel.FillModelData(out this.currentModelDataBuffer);

		this.modelPosePopupManager.OpenPopup();
	}

	/// <summary>
	/// Switches between camera and model movement, updating the toast, label and icon. Entering
	/// ModelMove highlights the whole selected model and leaving it removes the highlight.
	/// </summary>
	public void OnClickChangeWorkMode()
	{
		if( curControlMode == ControlModeType.CameraMove )
		{
			curControlMode = ControlModeType.ModelMove; 

			toastMessageController.SetText( GetXmlString(8),GetXmlString(11) ,2.0f);
			labelControlModeCurrent.gameObject.GetComponent<PoserFixedString>().SetText(9);
			spriteControlModeIcon.spriteName = "Img_PoserUI_Icon_CharacterMove01";
			spriteControlModeIcon.MakePixelPerfect();

            if (curSelectedModel != null)
            {
                curSelectedModel.SelectAll(true);
            }
		}
		else
		{
            curControlMode = ControlModeType.CameraMove; 
			toastMessageController.SetText( GetXmlString(8) ,GetXmlString(12),2.0f);
			labelControlModeCurrent.gameObject.GetComponent<PoserFixedString>().SetText(10);
			spriteControlModeIcon.spriteName = "Img_PoserUI_Icon_CameraMove01";
			spriteControlModeIcon.MakePixelPerfect();

            if( curSelectedModel != null )
            {
                curSelectedModel.SelectAll(false);
            }
		}          
	}

    /// <summary>
    /// Returns the first loaded prop with the id, or null when none matches.
    /// </summary>
    public poserPropController GetPropController( int _uniqueID )
    {
        for (int i = 0; i < myLoadedPropList.Count;i++)
        {
            if (myLoadedPropList[i].uniqueID == _uniqueID)
            {
                return myLoadedPropList[i];
            }
        }
        return null;
    }
	/// <summary>
	/// Returns the first loaded model with the id, or null when none matches.
	/// </summary>
	public poserModelController GetModelController(int _uniqueID)
	{
		for (int i = 0; i < myLoadedModelList.Count; i++)
		{
			if (myLoadedModelList[i].uniqueID == _uniqueID)
			{
				return myLoadedModelList[i];
			}
		}
		return null;
	}


    /// <summary>
    /// Applies one history step. With _isUndo true it writes the stored previous values, otherwise
    /// the changed values. Targets are found again by uniqueID and joints by name, so a recreated
    /// object with the same id is found. Cases that return early because the model or prop is gone
    /// skip the SetOldPosition call at the end.
    /// </summary>
    public void SetWorkBuffer(poserWorkHistoryData _data, bool _isUndo)
    {
        switch (_data.workType)
        {
            // uniqueID carries the light id here: 0 is the directional light and any other id the
            // back light; the vectors hold local euler angles.
            case HistoryType.changeLight:
                
                if (_isUndo)
                {
                    if (_data.uniqueID == 0)
                    {
						lightDirection.transform.localEulerAngles = _data.prevVectorPos;
                    }
                    else
                    {
						lightBack.transform.localEulerAngles = _data.prevVectorPos;
                    }
                }
                else
                {
                    if (_data.uniqueID == 0)
                    {
						lightDirection.transform.localEulerAngles = _data.changedVectorPos;
                    }
                    else
                    {
						lightBack.transform.localEulerAngles = _data.changedVectorPos;
                    }
                }
                break;

            // The joint is found by the name stored when the step was recorded, and both rotation
            // and scale are restored.
            case HistoryType.rotateAndScaleJoint:
                {
                    poserModelController myModel = GetModelController(_data.uniqueID);
                    if( myModel == null )
                        return;

                    GameObject mainJoint = myModel.GetJointAtName(_data.targetMainString);
                    if (_isUndo)
                    {
                        mainJoint.transform.localRotation = _data.prevRotationMain;
                        mainJoint.transform.localScale = _data.prevVectorScale;
                    }
                    else
                    {
                        mainJoint.transform.localRotation = _data.changedRotationMain;
                                mainJoint.transform.localScale = _data.changedVectorScale;
                    }

                } break;
            // The sub joint is optional; a null sub joint restores only the main rotation.
            case HistoryType.rotateJoint:
                {
					poserModelController myModel = GetModelController(_data.uniqueID);
					if( myModel == null )
                        return;
	
					GameObject mainJoint = myModel.GetJointAtName(_data.targetMainString);
					GameObject subJoint = myModel.GetSubJointAtName(_data.targetSubString);
					if( _isUndo )
					{
                        mainJoint.transform.localRotation = _data.prevRotationMain;
						if( subJoint != null )
						{
	                        subJoint.transform.localRotation = _data.prevRotationSub;
						}
                    }
                    else
                    {
                        mainJoint.transform.localRotation = _data.changedRotationMain; 
						if( subJoint != null )
						{
	                        subJoint.transform.localRotation = _data.changedRotationSub;
						}
                    }

                    // If the joint just restored is the one on the sliders, their base values are
                    // refreshed so melronex slider drag starts from the restored rotation.
                    if( mainJointController.CheckSelectedJoint( _data.uniqueID, mainJoint , subJoint ) )
                    {
                        Quaternion sub_JointValue = Quaternion.identity;
						if (subJoint != null)
						{
							sub_JointValue = subJoint.transform.localRotation;
						}
                        
                        mainJointController.RefreshPrevValue( mainJoint.transform.localRotation , sub_JointValue );
                    }

                }  break;

			// Position and world rotation are restored; the rotation is stored as a quaternion and
			// applied through its euler angles.
			case HistoryType.moveModel:
				{
					poserModelController myModel = GetModelController(_data.uniqueID);
					if( myModel == null )
	                        return;

					if (_isUndo)
					{
						myModel.transform.position = _data.prevVectorPos; 
                        myModel.transform.eulerAngles = _data.prevRotationMain.eulerAngles;
					}
					else
					{
                        myModel.transform.position = _data.changedVectorPos;
                        myModel.transform.eulerAngles = _data.changedRotationMain.eulerAngles;
					}
				}break;


            // Global prop steps reuse prevVectorPos and changedVectorPos: world position here,
            // local scale and euler angles in the next two cases.
            case HistoryType.moveGlobalProp:
                {

					poserPropController myProp = GetPropController(_data.uniqueID);
					if( myProp == null )
	                        return;

					if (_isUndo)
					{
						myProp.transform.position = _data.prevVectorPos; 
					}
					else
					{
                        myProp.transform.position = _data.changedVectorPos;
					}

                }break;

            case HistoryType.scaleGlobalProp:
                {
                    poserPropController myProp = GetPropController(_data.uniqueID);
					if( myProp == null )
	                        return;

					if (_isUndo)
					{
                        myProp.transform.localScale = _data.prevVectorPos; 
					}
					else
					{
                        myProp.transform.localScale = _data.changedVectorPos;
					}

                }break;

            case HistoryType.rotateGlobalProp:
                {

					poserPropController myProp = GetPropController(_data.uniqueID);
					if( myProp == null )
	                        return;

					if (_isUndo)
					{
                        myProp.transform.eulerAngles = _data.prevVectorPos; 
					}
					else
					{
						myProp.transform.eulerAngles = _data.changedVectorPos;
					}
                }break;

            // Redo writes identity rotation and unit scale with the recorded grounded position,
            // matching what ResetAllWork applied.
            case HistoryType.resetGlobalPropAll:
                {
                    poserPropController myProp = GetPropController(_data.uniqueID);


                    if (_isUndo)
                    {
                        myProp.gameObject.transform.localPosition = _data.prevVectorPos;
                        myProp.gameObject.transform.localRotation = _data.prevRotationMain;
                        myProp.gameObject.transform.localScale = _data.prevVectorScale;
                    }
                    else
                    {
                        myProp.gameObject.transform.localPosition = _data.changedVectorPos;
                        myProp.gameObject.transform.localRotation =  Quaternion.identity;
                        myProp.gameObject.transform.localScale = Vector3.one;
                    }

                } break;


            // Undo recreates the prop with its recorded category, id and transform, without
            // grounding. Redo deletes it again, hiding the joint panel and removing its selector
            // icon first.
            case HistoryType.deleteGlobalProp:
                {
                    if (_isUndo)
                    {
                        LoadNewProp_Undo(_data.prevIntValue, _data.prevIntValue2, _data.uniqueID, _data.prevVectorPos, _data.prevVectorScale, _data.prevRotationMain ,false );

                    }
                    else
                    {
						poserPropController myProp = GetPropController(_data.uniqueID);
						if( myProp != null )
						{
							mainJointController.SetHideAll();
							myProp.RemoveMe();

							myModels_UISelector.DeleteIcon( 1 , myProp.uniqueID );

							myLoadedPropList.Remove(myProp);
							DestroyObject(myProp.gameObject);
							myProp = null;
						}
				    }

                }break;

            // The slots are filled in reverse by AddWork_NewProp: prevIntValue holds the prop
            // index and prevIntValue2 the category, so redo passes prevIntValue2 first.
            case HistoryType.loadNewGlobalProp:
                {
                    if (_isUndo)
                    {
						poserPropController myProp = GetPropController(_data.uniqueID);
						if( myProp != null )
						{
							mainJointController.SetHideAll();
							myProp.RemoveMe();

							myModels_UISelector.DeleteIcon( 1 , myProp.uniqueID );

							myLoadedPropList.Remove(myProp);
							DestroyObject(myProp.gameObject);
							myProp = null;
						}
                    }
                    else
                    {
                        // Redo rebuilds at the origin with unit scale and identity rotation, and
                        // grounding drops it onto the floor as a first load does.
                        LoadNewProp_Undo(_data.prevIntValue2, _data.prevIntValue, _data.uniqueID, Vector3.zero, Vector3.one, Quaternion.identity , true );
                    }
                }break;


			// Undo removes the copy. Redo recreates a model of the saved type with the same id and
			// applies the pose data captured when the copy was made.
			case HistoryType.copyModel:
			{

				if (_isUndo)
				{
					poserModelController myModel = GetModelController(_data.uniqueID);
					if (myModel != null)
					{
						mainJointController.SetHideAll();
						myModel.RemoveMe();

						myModels_UISelector.DeleteIcon( 0 , myModel.uniqueID);

						myLoadedModelList.Remove(myModel);
						DestroyObject(myModel.gameObject);
						myModel = null;
					}
                }
                else
				{
					this.LoadModel_Undo(_data.uniqueID, _data.prevModelData._modelType);

					poserModelController myModel = GetModelController(_data.uniqueID);
					myModel.CopyModelInfo(_data.prevModelData ,true);
				}

			}break;


		// Redo recreates the model at the origin from the prefab index stored in prevIntValue and
		// keeps the original id.
		case HistoryType.loadNewModel:
                {
                    if (_isUndo)
                    {
						poserModelController myModel = GetModelController(_data.uniqueID);
						if( myModel != null )
						{
							mainJointController.SetHideAll();
							myModel.RemoveMe();

							myModels_UISelector.DeleteIcon( 0 , myModel.uniqueID );

							myLoadedModelList.Remove(myModel);
							DestroyObject(myModel.gameObject);
							myModel = null;
						}
                    }
                    else
                    {
                        LoadModel_Undo(_data.uniqueID, _data.prevIntValue);
                    }
                }break;


			// Undo and redo make the same call, with history recording turned off.
			case HistoryType.mirrorPose:
				{
					SetMirrorModel( _data.uniqueID , false );
				}break;


            // AddWork_ChangeModel packs the old hair and glasses into prevVectorPos. Example: hair
            // 3 and glasses 1 are stored as (3, 1, 0) and read back as 3 and 1. Redo passes 0 for
            // both.
            case HistoryType.changeModel:
                {
                    if (_isUndo)
                    {
                        //Before Changed Model -> CurrentSelecteModel
                        ChangeModel_Undo(_data.uniqueID, _data.prevIntValue ,(int)_data.prevVectorPos.x , (int)_data.prevVectorPos.y );
                    }
                    else
                    {
                        ChangeModel_Undo(_data.uniqueID, _data.changedIntValue,0 , 0);
                    }

                }break;

            // Restores the full saved pose from before or after the preset was applied.
            case HistoryType.setPresetModel:
                {
                    if (_isUndo)
                    {
                        ChangeFullModelPose(_data.uniqueID, _data.prevModelData);
                    }
                    else
                    {
                        ChangeFullModelPose(_data.uniqueID, _data.changedModelData);
                    }

                }break;

            // Undo restores the saved pose; redo passes null, which ChangeFullModelPose treats as
            // a request for the default pose.
            case HistoryType.resetTPose:
                {
                    if (_isUndo)
                    {
                        ChangeFullModelPose(_data.uniqueID, _data.prevModelData);
                    }
                    else
                    {
                        ChangeFullModelPose(_data.uniqueID, null );
                    }

                }break;

            // Undo rebuilds the model from the data captured just before deletion; redo deletes it
            // again the same way the delete confirmation does.
            case HistoryType.deleteModel:
                {
                    if (_isUndo)
                    {
                        DeleteModel_Undo(_data.uniqueID, _data.prevModelData);
                    }
                    else
                    {
						poserModelController myModel = GetModelController(_data.uniqueID);
						if( myModel != null )
						{
							mainJointController.SetHideAll();
							myModel.RemoveMe();

							myModels_UISelector.DeleteIcon( 0 , myModel.uniqueID );

							myLoadedModelList.Remove(myModel);
							DestroyObject(myModel.gameObject);
							myModel = null;
						}
				    }

                }break;

            // Hand side 1 is the right hand and 0 the left, matching SetHandPose_Undo.
            case HistoryType.setRightHand:
                {
                    if (_isUndo)
                    {
                        SetHandPose_Undo(_data.uniqueID, 1, _data.prevIntValue);
                    }
                    else
                    {
                        SetHandPose_Undo(_data.uniqueID, 1, _data.changedIntValue);
                    }

                }break;


            case HistoryType.setLeftHand:
                {
                    if (_isUndo)
                    {
                        SetHandPose_Undo(_data.uniqueID, 0, _data.prevIntValue);
                    }
                    else
                    {
                        SetHandPose_Undo(_data.uniqueID, 0, _data.changedIntValue);
                    }

                }break;


            // Hair and glasses are separate steps, each holding a single prop index.
            case HistoryType.setHeadProp:
                {
                    if (_isUndo)
                    {
                        SetHairProp_Undo(_data.uniqueID, _data.prevIntValue);
                    }
                    else
                    {
                        SetHairProp_Undo(_data.uniqueID, _data.changedIntValue);
                    }

                }break;


            case HistoryType.setGlassesProp:
                {
                    if (_isUndo)
                    {
                        SetGlassesProp_Undo(_data.uniqueID, _data.prevIntValue);
                    }
                    else
                    {
                        SetGlassesProp_Undo(_data.uniqueID, _data.changedIntValue);
                    }

                }break;

            default:break;
        }

        // The next slider drag starts from where this step left the object on the panel.
        mainJointController.SetOldPosition();
    }

	/// <summary>
	/// Returns the prefab index of the model with the id, or -1 when no loaded model has it.
	/// </summary>
	public int GetModelType( int _uniqueID )
	{
		for( int i=0; i< myLoadedModelList.Count;i++)
		{
			if (myLoadedModelList[i].uniqueID == _uniqueID )
			{
				return myLoadedModelList[i].modelID;
			}
		}

		return -1;
	}

	/// <summary>
	/// Returns the name of the prefab the model was created from, or "unknown" for an id with no
	/// model.
	/// </summary>
	public string GetModelName( int _uniqueID )
	{
		for( int i=0; i< myLoadedModelList.Count;i++)
		{
			if (myLoadedModelList[i].uniqueID == _uniqueID )
			{
				return prefabModels[myLoadedModelList[i].modelID].name;
			}
		}

		return "unknown";
	}

	/// <summary>
	/// Null data resets the model to its default pose; otherwise the saved data is copied onto it.
	/// </summary>
	public void ChangeFullModelPose(int _uniqueID, poserModelSaveData _data)   
    {
		poserModelController  myModel = GetModelController(_uniqueID);

        if (_data == null)
        {
			myModel.SetDefaultPose();
        }
        else
        {
            myModel.CopyModelInfo(_data , true );
        }
    }

    /// <summary>
    /// Rebuilds a deleted model from its saved type with the same id, reapplies the current
    /// material and saved pose, and restores its selector icon.
    /// </summary>
    public void DeleteModel_Undo(int _uniqueID , poserModelSaveData _data )
    {
		poserModelController  myModel = GetModelController(_uniqueID);


        GameObject newModel = Instantiate(prefabModels[_data._modelType]);
        newModel.transform.position = Vector3.zero;
        newModel.transform.localScale = Vector3.one;
        newModel.GetComponent<poserModelController>().SetID(_data._modelType, _uniqueID);
        newModel.GetComponent<poserModelController>().ChangeMaterial(curMaterial);
        newModel.GetComponent<poserModelController>().CopyModelInfo(_data, true);

        myLoadedModelList.Add(newModel.GetComponent<poserModelController>());
		myModels_UISelector.AddIcon( 0  , _data._modelType , _uniqueID );

        // When this is now the only model it becomes the selection, with the camera refocused and
        // no full-body highlight.
        if (myLoadedModelList.Count == 1)
        {
            curSelectedModel = myLoadedModelList[0];
            SetSelectModel(_uniqueID,true,false);
        }
    }

    public bool LoadModel_Undo(int _uniqueID, int _modelIndex)
    {
		poserModelController  myModel = GetModelController(_uniqueID);

        // Creates a fresh model at the origin with the given id; it is not recorded in history
        // because the caller is replaying a step.
        GameObject newModel = Instantiate(prefabModels[_modelIndex]);
        newModel.transform.position = Vector3.zero;
        newModel.transform.localScale = Vector3.one;
        newModel.GetComponent<poserModelController>().SetID(_modelIndex, _uniqueID);
        newModel.GetComponent<poserModelController>().ChangeMaterial(curMaterial);
        newModel.GetComponent<poserModelController>().RefreshHighlightMesh();
        myLoadedModelList.Add(newModel.GetComponent<poserModelController>());

		myModels_UISelector.AddIcon( 0  , _modelIndex , _uniqueID );
        if (myLoadedModelList.Count == 1)
        {
            curSelectedModel = myLoadedModelList[0];
            SetSelectModel(_uniqueID,true,false);
        }

	
        return false;
    }

    /// <summary>
    /// Model limit: 2 for free users and 10 after purchase. The check is "at or above", so reaching
    /// the limit blocks melronex load.
    /// </summary>
    public bool isLimitLoadModel()
    {
        int limited_count = 2;
		if (IsPurchaseUser())
		{
			limited_count = 10;
		}

        if (myLoadedModelList.Count >= limited_count)
        {
            return true;
        }
        return false;
    }

	/// <summary>
	/// Prop limit: 2 for free users, 30 after purchase; reaching the limit counts as full.
	/// </summary>
	public bool isLimitPropCount()
	{
		int limited_count = 30;

		if (IsPurchaseUser() == false )
		{
			limited_count = 2;
		}
			
		if( myLoadedPropList.Count >= limited_count )
		{
			return true;
		}
		return false;
	}

    /// <summary>
    /// Recreates a prop for undo or redo with a known id and transform. Index 0 or below returns
    /// without creating anything, the id seed is not advanced, and no history is recorded.
    /// </summary>
    public void LoadNewProp_Undo(int _propCategory, int _propIndex, int _uniqueID, Vector3 _pos, Vector3 _scale, Quaternion _rotate , bool _needGround )
    {
        if (_propIndex <= 0)
            return;
        GameObject newProp;
        if (_propCategory == 0)
        {
            // {0:00} pads the index to two digits, so index 7 loads the resource named with _07;
            // category 0 picks the Figure prefabs and any other category the Normal ones.
            newProp = Instantiate(Resources.Load(string.Format("Props/prefab_Props_Figure_{0:00}", _propIndex))) as GameObject;
        }
        else
        {
            newProp = Instantiate(Resources.Load(string.Format("Props/prefab_Props_Normal_{0:00}", _propIndex))) as GameObject;
        }

        int myUniqueID = _uniqueID;

        newProp.GetComponent<poserPropController>().propCategory = _propCategory;
        newProp.GetComponent<poserPropController>().uniqueID = myUniqueID;
        newProp.GetComponent<poserPropController>().propID = _propIndex;
        newProp.GetComponent<poserPropController>().SetSelect(false);

        newProp.transform.localPosition = _pos;
        newProp.transform.localScale = _scale;
        newProp.transform.localRotation = _rotate;
        
        // Grounding shifts the prop down by the offset FindGround returns, so its lowest point
        // sits on the floor.
        if (_needGround)
        {
            float dY = newProp.GetComponent<poserPropController>().FindGround();
            newProp.transform.localPosition += new Vector3(0, -dY, 0);
        }

        myLoadedPropList.Add(newProp.GetComponent<poserPropController>());
		myModels_UISelector.AddIcon(1 , _propIndex, myUniqueID);
    }

    /// <summary>
    /// Creates a prop from resources. A forced id is used when restoring saved scenes; otherwise
    /// the prop seed supplies the id and the creation is recorded. Returns null for index 0 or
    /// below, or when the prop limit is reached.
    /// </summary>
    public GameObject LoadNewProp( int _propCategory , int _propIndex ,  bool _bForceUniqueID = false , int _uniqueID = 0 )
    {
        if (_propIndex <= 0)
            return null;

		// The limit also applies with a forced id, so LoadFile_ProjectData gets null for props
		// beyond the limit and skips restoring their transforms.
		if (isLimitPropCount())
		{
			toastMessageController.SetText(string.Empty, GetXmlString(164), 2.0f);
			return null;
		}

        GameObject newProp;
        if (_propCategory == 0)
        {
            newProp = Instantiate(Resources.Load(string.Format("Props/prefab_Props_Figure_{0:00}", _propIndex))) as GameObject;
        }
        else
        {
            newProp = Instantiate(Resources.Load(string.Format("Props/prefab_Props_Normal_{0:00}", _propIndex))) as GameObject;
        }

        newProp.transform.localPosition = Vector3.zero;
        newProp.transform.localScale = Vector3.one;
        newProp.transform.localRotation = Quaternion.identity;

        // The seed is used first and incremented afterwards, so after a reset the first prop gets
        // id 0 and the next gets 1.
        int myUniqueID = this.curUniqueSeed_Prop;
        if (_bForceUniqueID)
        {
            myUniqueID = _uniqueID;
        }
        else
        {
            this.curUniqueSeed_Prop++;
        }

		newProp.GetComponent<poserPropController>().propCategory = _propCategory;
        newProp.GetComponent<poserPropController>().uniqueID = myUniqueID;
        newProp.GetComponent<poserPropController>().propID = _propIndex;
        newProp.GetComponent<poserPropController>().SetSelect(false);

        // Spawns at the origin, then is lifted or lowered so its lowest point sits at height zero.
        float minY = newProp.GetComponent<poserPropController>().FindGround();
        newProp.transform.localPosition = new Vector3(0, -minY, 0);

        myLoadedPropList.Add( newProp.GetComponent<poserPropController>() );
		myModels_UISelector.AddIcon( 1 , _propIndex ,myUniqueID );

        // Only user-created props are recorded; forced-id loads happen during scene loading, whose
        // history is cleared afterwards.
        if (_bForceUniqueID == false)
        {
            this.AddWork_NewProp(myUniqueID, _propCategory , _propIndex );
        }

        return newProp;
    }

    /// <summary>
    /// Duplicates a global prop with the same resource, scale and rotation, placed one unit along
    /// +x from the source, and adds its selector icon.
    /// </summary>
    public GameObject CopyPasteProp(int _srcUniqueID
    , bool _bForceUniqueID = false
    , int _forcedUniqueID = 0 
    , bool _bAddWorkHistory = true )
    {
        int updateUniqueID = this.curUniqueSeed_Prop;
        if (_bForceUniqueID)
        {
            updateUniqueID = _forcedUniqueID;

        }
        else
        {
            this.curUniqueSeed_Prop++;
        }

		poserPropController propSource = this.GetPropController(_srcUniqueID);
        
		GameObject newProp = null;
        if (propSource.propCategory == 0)
        {
            newProp = Instantiate(Resources.Load(string.Format("Props/prefab_Props_Figure_{0:00}", propSource.propID))) as GameObject;
        }
        else
        {
            newProp = Instantiate(Resources.Load(string.Format("Props/prefab_Props_Normal_{0:00}", propSource.propID))) as GameObject;
        }

		newProp.GetComponent<poserPropController>().propCategory = propSource.propCategory;
		newProp.GetComponent<poserPropController>().uniqueID = updateUniqueID;
        newProp.GetComponent<poserPropController>().propID = propSource.propID;
		newProp.GetComponent<poserPropController>().SetSelect(false);

        newProp.transform.localPosition = propSource.gameObject.transform.localPosition + new Vector3(1.0f,0.0f,0.0f);
		newProp.transform.localScale = propSource.gameObject.transform.localScale;
		newProp.transform.localRotation = propSource.gameObject.transform.localRotation;

        myLoadedPropList.Add(newProp.GetComponent<poserPropController>());
        myModels_UISelector.AddIcon(1, propSource.propID , updateUniqueID);

        return newProp;
    }

	/// <summary>
	/// Duplicates a model with the source's type, transform and pose data under a new id, places it
	/// at a random offset and records a copyModel step when asked.
	/// </summary>
	public GameObject CopyPasteModel(int _srcUniqueID
		, bool _bForceUniqueID = false
		, int _forcedUniqueID = 0 
		, bool _bAddWorkHistory = true )
	{
		int updateUniqueID = this.UniqueSeed;
		if (_bForceUniqueID)
		{
			updateUniqueID = _forcedUniqueID;
		}
		else
		{
			// Incremented before use, as in LoadNewModel, so the new id differs from every id
			// already handed out since the last reset.
			this.UniqueSeed++;
			updateUniqueID = this.UniqueSeed;
		}

		poserModelController modelSource = this.GetModelController(_srcUniqueID);

		GameObject newModel = Instantiate(prefabModels[modelSource.modelID]);
		newModel.transform.localScale = modelSource.gameObject.transform.localScale;
		newModel.transform.localRotation = modelSource.gameObject.transform.localRotation;
		newModel.GetComponent<poserModelController>().SetID(modelSource.modelID, updateUniqueID );
		newModel.GetComponent<poserModelController>().ChangeMaterial(curMaterial);


		this.myLoadedModelList.Add(newModel.GetComponent<poserModelController>());
		this.myModels_UISelector.AddIcon( 0 , modelSource.modelID , updateUniqueID );

		// The source's pose is copied through its save data; uniqueID is written again afterwards
		// so the copy ends with updateUniqueID.
		poserModelSaveData data;
        modelSource.FillModelData(out data);
		newModel.GetComponent<poserModelController>().CopyModelInfo(data, true);
        newModel.GetComponent<poserModelController>().uniqueID = updateUniqueID;

        // The copy lands between -3.5 and 3.5 along x and -3 and 3 along z from the source, at the
        // same height.
        newModel.transform.position = modelSource.gameObject.transform.position + new Vector3( UnityEngine.Random.Range(-3.5f,3.5f) , 0.0f , UnityEngine.Random.Range(-3f,3f) );

        if (_bAddWorkHistory)
		{
            AddWork_CopyModel(updateUniqueID, newModel.GetComponent<poserModelController>() );
        }
        return newModel;
    }

    /// <summary>
    /// Creates a model at the origin with the current material. Without a forced id the model seed
    /// is incremented first, so after a reset the first model gets id 1; with a forced id the given
    /// id is used and the seed is left alone.
    /// </summary>
    public GameObject LoadNewModel(int _modelIndex , bool _bForceUnique = false , int _uniqueID = 0 )
    {
        if (_bForceUnique == false)
        {
            UniqueSeed++;
        }

        int myUniqueID = UniqueSeed;
        if (_bForceUnique)
        {
            myUniqueID = _uniqueID;
        }

        GameObject newModel = Instantiate(prefabModels[_modelIndex]);
        newModel.transform.position = Vector3.zero;
        newModel.transform.localScale = Vector3.one;
        newModel.GetComponent<poserModelController>().SetID(_modelIndex, myUniqueID);
        newModel.GetComponent<poserModelController>().ChangeMaterial(curMaterial);
        newModel.GetComponent<poserModelController>().RefreshHighlightMesh();

        myLoadedModelList.Add(newModel.GetComponent<poserModelController>());
		myModels_UISelector.AddIcon( 0 , _modelIndex , myUniqueID );

        // The first model loaded is selected automatically; the camera refocuses only for
        // user-created models, not for ones restored with forced ids.
        if (myLoadedModelList.Count == 1)
        {
            curSelectedModel = myLoadedModelList[0];
            SetSelectModel(myUniqueID,!_bForceUnique,false);
        }

        // Recorded even for forced-id loads; LoadFile_ProjectData clears the history once the
        // whole scene is rebuilt.
        AddWork_NewModel(myUniqueID, _modelIndex);
		return newModel;
    }

    /// <summary>
    /// Asks for confirmation before deleting: popup 2 for the selected model, popup 9 for the
    /// selected prop. OnPopupMessageYes does the deletion.
    /// </summary>
    public void OnClickDeleteModel()
    {
		if (myModels_UISelector.GetSelectedCategory() == 0)
		{
			if (curSelectedModel != null)
			{
				curSelectedModel.SelectAll(true);
				popupManager.InitPopup(2, GetXmlString(4), GetXmlString(13));
			}
			else
			{
				toastMessageController.SetText(string.Empty, GetXmlString(2), 2.0f);
			}
		}
		else if (myModels_UISelector.GetSelectedCategory() == 1)
		{
			if( curSelectedProp != null )
			{
				curSelectedProp.SetSelect(true);
				popupManager.InitPopup(9, GetXmlString(4), GetXmlString(174));
			}
		}
    }

    /// <summary>
    /// Replays a hair change on the model with the id; also used by history replay.
    /// </summary>
    public void SetHairProp_Undo( int _uniqueID , int _newIndex )
    {
		poserModelController myModel = GetModelController(_uniqueID);
        
        myModel.SetHairProp( _newIndex );
    }

    public void SetGlassesProp_Undo(int _uniqueID, int _newIndex)
    {
        poserModelController myModel = GetModelController(_uniqueID);

		myModel.SetGlassesProp(_newIndex);
    }

    /// <summary>
    /// Applies a hand pose for history replay: side 0 is the left hand, any other side the right. A
    /// missing model is ignored.
    /// </summary>
    public void SetHandPose_Undo(int _uniqueID, int _handSide, int _handIndex)
    {
		poserModelController myModel = GetModelController(_uniqueID);
		if( myModel == null )
			return;

		if (_handSide == 0)
		{
			myModel.SetHandPresetLeft(_handIndex);
		}
		else
		{
			myModel.SetHandPresetRight(_handIndex);
		}
	}

	/// <summary>
	/// Mirrors the model's pose. History replay passes false so replaying a mirror does not record
	/// a new step.
	/// </summary>
	public void SetMirrorModel( int _uniqueID , bool _bAddWorkHistory )
	{
		poserModelController myModel = GetModelController(_uniqueID);
		if( myModel == null )
			return;
        
		myModel.SetMirrorPose();

		if (_bAddWorkHistory)
		{
			AddWork_ModelMirror(_uniqueID);
			mainJointController.SetOldPosition();
		}
    }

	/// <summary>
	/// Copies one hand's pose onto the other: pivot 0 copies left onto right, any other pivot right
	/// onto left. Nothing happens when both hands already match.
	/// </summary>
	public void SetHandPoseMirror( int pivotHand )
	{
		int oldHandPose = 0;
		if (curSelectedModel.curLeftHandPose == curSelectedModel.curRightHandPose)
        {
            return;
        }



		if (pivotHand == 0)
		{
			oldHandPose = curSelectedModel.curLeftHandPose;
			int prevRightIndex = curSelectedModel.curRightHandPose;

			curSelectedModel.SetHandPresetRight(oldHandPose);

			AddWork_ChangeHand(curSelectedModel.uniqueID , 1 ,prevRightIndex , curSelectedModel.curRightHandPose);
		}
		else
        {
			oldHandPose = curSelectedModel.curRightHandPose;
			int prevLeftIndex = curSelectedModel.curLeftHandPose;
			curSelectedModel.SetHandPresetLeft(oldHandPose);

			AddWork_ChangeHand(curSelectedModel.uniqueID, 0, prevLeftIndex, curSelectedModel.curRightHandPose);

		}

	}

    /// <summary>
    /// Swaps a model's prefab while keeping its id and position, copying its pose from the old
    /// instance and setting hair and glasses explicitly. If the replaced model was selected, the
    /// selection moves to the new instance.
    /// </summary>
    public void ChangeModel_Undo(int _uniqueID , int newModelID , int _hair , int _glasses )
    {
        bool isActive = false;
		poserModelController myModel = GetModelController(_uniqueID);
        if (myModel == curSelectedModel)
        {
            isActive = true;
        }

        GameObject newModel = Instantiate(prefabModels[newModelID]);
		mainJointController.SetHideAll();

        newModel.transform.position = myModel.transform.position;
        newModel.transform.localScale = Vector3.one;
        newModel.GetComponent<poserModelController>().SetID(newModelID, _uniqueID );
        newModel.GetComponent<poserModelController>().ChangeMaterial(curMaterial);
        // The pose must be copied while the old instance still exists, which is why the destroy
        // steps come after.
        newModel.GetComponent<poserModelController>().CopyModelInfo(myModel, false, false);

		newModel.GetComponent<poserModelController>().SetHairProp( _hair );
		newModel.GetComponent<poserModelController>().SetGlassesProp(_glasses);

		// The selector icon keeps its id and only changes the model type it shows.
		myModels_UISelector.RefreshModelType( _uniqueID , newModelID );

        myLoadedModelList.Remove(myModel);
        myModel.RemoveMe();
        DestroyObject(myModel.gameObject);
        myModel = null;

        myLoadedModelList.Add(newModel.GetComponent<poserModelController>());

		if (isActive)
		{
			curSelectedModel = GetModelController( _uniqueID );
			curSelectedModel.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = false;
			cursorController.SetCursor( curSelectedModel.gameObject );
        }

    }

    /// <summary>
    /// Replaces the selected model with another prefab and records a changeModel step. An
    /// unselected model or the same prefab index shows a toast and returns false.
    /// </summary>
    public bool ChangeNewModel(int _modelIndex)
    {
		if (curSelectedModel == null)
		{
			if (myLoadedModelList.Count == 0)
			{
					toastMessageController.SetText(string.Empty, GetXmlString(1), 2.0f);
			}
			else
			{
                toastMessageController.SetText(string.Empty, GetXmlString(2), 2.0f);
			}
			return false;
		}

        if (_modelIndex == curSelectedModel.modelID)
        {
            toastMessageController.SetText(string.Empty, GetXmlString(14), 2.0f);
            return false;
        }

		int prevUniqueID = curSelectedModel.uniqueID;
        int prev_modelIndex = curSelectedModel.modelID;
        Vector3 posBuffer = curSelectedModel.transform.position;

		// The old hair and glasses go into fields and then into the history step, so undo can
		// restore them on the old prefab.
		this.prevHair = curSelectedModel.EquipHairType;
		this.prevGlasses = curSelectedModel.EquipAcceType;

        mainJointController.SetHideAll();

        GameObject newModel = Instantiate(prefabModels[_modelIndex]);
        newModel.transform.position = posBuffer;
        newModel.transform.localScale = Vector3.one;
        newModel.GetComponent<poserModelController>().SetID(_modelIndex, prevUniqueID);
        newModel.GetComponent<poserModelController>().ChangeMaterial(curMaterial);
        newModel.GetComponent<poserModelController>().CopyModelInfo(curSelectedModel, false, false);

        myLoadedModelList.Remove(curSelectedModel);
        
		curSelectedModel.RemoveMe();
        DestroyObject(curSelectedModel.gameObject);
        curSelectedModel = null;
        cursorController.SetCursor(null);

        myLoadedModelList.Add(newModel.GetComponent<poserModelController>());

        // The new model was just appended, so the last list element is it.
        curSelectedModel = myLoadedModelList[myLoadedModelList.Count - 1];
        curSelectedModel.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = false;
		myModels_UISelector.RefreshModelType(prevUniqueID,_modelIndex);
        cursorController.SetCursor(curSelectedModel.gameObject);

        AddWork_ChangeModel(prevUniqueID, prev_modelIndex, _modelIndex , this.prevHair, this.prevGlasses );
		return true;
    }

    /// <summary>
    /// Records a hair change; prevIntValue and changedIntValue hold the two hair indices.
    /// </summary>
    public void AddWork_ChangeHair( int _uniqueID , int _prevHair, int _changedHair )
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.setHeadProp;
        data.uniqueID = _uniqueID;
        data.prevIntValue = _prevHair;
        data.changedIntValue = _changedHair;
        AddWork(data);
    }

    /// <summary>
    /// Records a glasses change in the same shape as a hair change.
    /// </summary>
    public void AddWork_ChangeGlasses(int _uniqueID, int _prevGlasses, int _changedGlasses)
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.setGlassesProp;
        data.uniqueID = _uniqueID;
        data.prevIntValue = _prevGlasses;
        data.changedIntValue = _changedGlasses;
        AddWork(data);
    }

	public int prevHair;
	public int prevGlasses;

    /// <summary>
    /// Side 0 records a left-hand step and any other side a right-hand step.
    /// </summary>
    public void AddWork_ChangeHand(int _uniqueID, int _handSide, int _prevHand, int _ChangedHand)
    {
        poserWorkHistoryData data = new poserWorkHistoryData();

        if (_handSide == 0)
        {
            data.workType = HistoryType.setLeftHand;
        }
        else
        {
            data.workType = HistoryType.setRightHand;
        }
        data.uniqueID = _uniqueID;
        data.prevIntValue = _prevHand;
        data.changedIntValue = _ChangedHand;

        AddWork(data);
    }

	/// <summary>
	/// The previous pose comes from a snapshot taken earlier; the changed pose is captured now from
	/// the live model.
	/// </summary>
	public void AddWork_PresetChange(int _uniqueID , poserModelSaveData _prevModel , poserModelController _curModel )
    {
		poserWorkHistoryData data = new poserWorkHistoryData();

        data.workType = HistoryType.setPresetModel;
        data.uniqueID = _uniqueID;
       
        data.prevModelData = _prevModel;
        _curModel.FillModelData(out data.changedModelData);

        AddWork(data);
    }

    /// <summary>
    /// Only the id is stored because replay calls the mirror operation instead of restoring values.
    /// </summary>
    public void AddWork_ModelMirror(int _uniqueID )
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.mirrorPose;
        data.uniqueID = _uniqueID;

        AddWork(data);
    }

	/// <summary>
	/// Captures the model's pose as undo data; OnPopupMessageYes calls this before SetDefaultPose
	/// so the captured pose is the one being replaced.
	/// </summary>
	public void AddWork_ResetDefaultPose( int _uniqueID , poserModelController _prevData )
	{
		poserWorkHistoryData data = new poserWorkHistoryData();
		data.workType = HistoryType.resetTPose;
		data.uniqueID = _uniqueID;
		_prevData.FillModelData( out data.prevModelData );

		AddWork(data);
	}

    /// <summary>
    /// Stores category in prevIntValue and prop index in prevIntValue2, plus the local transform,
    /// which is what the deleteGlobalProp undo passes back to LoadNewProp_Undo.
    /// </summary>
    public void AddWork_DeleteGlobalProp( int _uniqueID, poserPropController _curProp )
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.deleteGlobalProp;
        data.uniqueID = _uniqueID;

        data.prevIntValue = _curProp.propCategory;
        data.prevIntValue2 = _curProp.propID;
        data.prevVectorPos = _curProp.gameObject.transform.localPosition;
        data.prevRotationMain = _curProp.gameObject.transform.localRotation;
        data.prevVectorScale = _curProp.gameObject.transform.localScale;
        AddWork(data);
    }

	/// <summary>
	/// Captures the full model data before deletion; the deleteModel undo rebuilds the model from
	/// it.
	/// </summary>
	public void AddWork_DeleteModel(int _uniqueID , poserModelController _curModel )
    {
        poserWorkHistoryData data = new poserWorkHistoryData();

        data.workType = HistoryType.deleteModel;
        data.uniqueID = _uniqueID;
		_curModel.FillModelData(out data.prevModelData);
	
        AddWork(data);
    }

    /// <summary>
    /// Hair and glasses are packed into prevVectorPos.x and .y because the step has no other spare
    /// fields.
    /// </summary>
    public void AddWork_ChangeModel(int _uniqueID, int _prevModelID, int _changedModelID , int _prevHair , int _prevGlasses )
    {
        poserWorkHistoryData data = new poserWorkHistoryData();

        data.workType = HistoryType.changeModel;
        data.uniqueID = _uniqueID;
        data.prevIntValue = _prevModelID;
        data.changedIntValue = _changedModelID;
        data.prevVectorPos = new Vector3(_prevHair,_prevGlasses,0);

        AddWork(data);
    }

	/// <summary>
	/// Stores index in prevIntValue and category in prevIntValue2, the reverse of
	/// AddWork_DeleteGlobalProp.
	/// </summary>
	public void AddWork_NewProp(int _uniqueID , int _category , int _index)
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.loadNewGlobalProp;
		data.uniqueID = _uniqueID;
        data.prevIntValue = _index;
		data.prevIntValue2 = _category;
        AddWork(data);
    }

    /// <summary>
    /// Records the transform before a prop reset and the grounded position after it.
    /// </summary>
    public void AddWork_PropReset(int _uniqueID , int _category ,int _index, Vector3 _prevPos, Vector3 _prevScale, Quaternion _prevRotate, Vector3 _changedPos )
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.resetGlobalPropAll;
        data.uniqueID = _uniqueID;

        data.prevVectorPos = _prevPos;
        data.prevVectorScale = _prevScale;
        data.prevRotationMain = _prevRotate;

        data.changedVectorPos = _changedPos;

        AddWork(data);
    }

    /// <summary>
    /// Stores the copy's own data, which the copyModel redo reapplies to a recreated copy.
    /// </summary>
    public void AddWork_CopyModel(int _uniqueID, poserModelController _data)
    {
		poserWorkHistoryData data = new poserWorkHistoryData();
		data.workType = HistoryType.copyModel;
		data.uniqueID = _uniqueID;
        _data.FillModelData(out data.prevModelData);
        AddWork(data);

    }

    /// <summary>
    /// Stores the prefab index so redo can recreate the same model type.
    /// </summary>
    public void AddWork_NewModel(int _uniqueID , int _modelID)
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.loadNewModel;
		data.uniqueID = _uniqueID;
        data.prevIntValue = _modelID;
        AddWork(data);
    }

    /// <summary>
    /// A step is recorded only if the position or the rotation changed.
    /// </summary>
    public void AddWork_MoveModel(int _uniqueID , Vector3 _prevPos, Vector3 _newPos , Vector3 _prevRotation , Vector3 _newRotation )
    {
		// Compares the values exactly; any change to position or rotation is recorded.
		if (_prevPos == _newPos && _prevRotation == _newRotation)
			return;

        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.moveModel;
        data.uniqueID = _uniqueID;
        data.prevVectorPos = _prevPos;
        data.changedVectorPos = _newPos;

        // Euler angles are written into the quaternion fields, and the moveModel replay converts
        // them back.
        data.prevRotationMain.eulerAngles = _prevRotation;
        data.changedRotationMain.eulerAngles = _newRotation;

        AddWork(data);
    }

    public void AddWork_ScaleGlobalProp(int _uniqueID, Vector3 prevScale, Vector3 changedScale)
    {
	    // An unchanged scale adds no step; prevVectorPos and changedVectorPos hold scale for this
	    // type.
	    if (prevScale == changedScale)
		    return;

	    poserWorkHistoryData data = new poserWorkHistoryData();
	    data.workType = HistoryType.scaleGlobalProp;
	    data.uniqueID = _uniqueID;
	    data.prevVectorPos = prevScale;
	    data.changedVectorPos = changedScale;
	    AddWork(data);
    }

      public void AddWork_RotGlobalProp(int _uniqueID, Vector3 prevRot, Vector3 changedRot)
    {
	    // An unchanged rotation adds no step; the vectors hold euler angles for this type.
	    if (prevRot == changedRot)
		    return;

	    poserWorkHistoryData data = new poserWorkHistoryData();
	    data.workType = HistoryType.rotateGlobalProp;
	    data.uniqueID = _uniqueID;
	    data.prevVectorPos = prevRot;
	    data.changedVectorPos = changedRot;
	    AddWork(data);
    }

      public void AddWork_MoveGlobalProp(int _uniqueID , Vector3 prevPos , Vector3 changedPos )
    {
        // An unchanged position adds no step.
        if (prevPos == changedPos)
            return;

        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.moveGlobalProp;
        data.uniqueID = _uniqueID;
        data.prevVectorPos = prevPos;
        data.changedVectorPos = changedPos;
        AddWork(data);
    }

    /// <summary>
    /// Recorded with no equality check; uniqueID holds the light id for changeLight replay.
    /// </summary>
    public void AddWork_ChangeLight(int _lightID, Vector3 prevValue, Vector3 changedValue)
    {
        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.changeLight;
        data.uniqueID = _lightID;
        data.prevVectorPos = prevValue;
        data.changedVectorPos = changedValue;
        AddWork(data);
    }

    /// <summary>
    /// The changed values are read from the joint now, so callers must apply the edit before
    /// calling. An edit that changed neither rotation nor scale is not recorded.
    /// </summary>
    public void AddWork_RotateAndScaleJoint(int _uniqueID , Quaternion prevRotate, Vector3 prevScale , GameObject mainJoint)
    {
        if (prevRotate == mainJoint.transform.localRotation &&
            prevScale == mainJoint.transform.localScale)
        {
            return;
        }

        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.rotateAndScaleJoint;
        data.uniqueID = _uniqueID;
        data.prevRotationMain = prevRotate;
        data.prevVectorScale = prevScale;

        data.targetMainString = mainJoint.name;

        data.changedRotationMain = mainJoint.transform.localRotation;
        data.changedVectorScale = mainJoint.transform.localScale;
        AddWork(data);
    }


    /// <summary>
    /// No step is added when the main rotation is unchanged and there is either no sub joint or an
    /// unchanged one. A change to either joint records both rotations.
    /// </summary>
    public void AddWork_RotateJoint(int _uniqueID, Quaternion prevValue, Quaternion prevValue_Sub, GameObject mainJoint, GameObject subJoint)
    {
	    if (prevValue == mainJoint.transform.localRotation)
	    {
		    if (subJoint == null)
			    return;

		    if (prevValue_Sub == subJoint.transform.localRotation)
			    return;
	    }



        poserWorkHistoryData data = new poserWorkHistoryData();
        data.workType = HistoryType.rotateJoint;
        data.uniqueID = _uniqueID;
        data.prevRotationMain = prevValue;
        data.prevRotationSub = prevValue_Sub;

		data.changedRotationMain = mainJoint.transform.localRotation;

        data.targetMainString = mainJoint.name;

        data.bHasSubJoint = false;

        if (subJoint != null)
		{
			data.bHasSubJoint = true;
			data.changedRotationSub = subJoint.transform.localRotation;
			data.targetSubString = subJoint.name;
		}

        AddWork(data);
    }

    /// <summary>
    /// Maps a model type to its string-table index for the panel title; unknown types fall back to
    /// the same index as type 0.
    /// </summary>
    public int GetModelNameIndex(int _type)
    {
        int ret_name_index = 117;
        switch (_type)
        {
            case 0: { ret_name_index = 117; } break;
            case 1: { ret_name_index = 118; } break;
            case 2: { ret_name_index = 119; } break;
            case 3: { ret_name_index = 120; }break;
            case 4: { ret_name_index = 151; } break;
            case 5: { ret_name_index = 152; } break;
            case 6: { ret_name_index = 153; } break;
            case 7: { ret_name_index = 154; } break;
            case 8: { ret_name_index = 155; } break;
            case 9: { ret_name_index = 185; } break;
            default:break;
        }

        return ret_name_index;
        
    }



    /// <summary>
    /// Selects a global prop by id. Any selected model is deselected, locked against dragging and
    /// cleared, and the previous prop is deselected and locked. The matching prop is unlocked, gets
    /// the cursor and, for a full-body selection, the transform panel. An unknown id leaves no
    /// model selected and the old prop still in curSelectedProp but locked.
    /// </summary>
    public void SetSelectProp(int _uniqueID , bool _bCameraAutoFocused , bool _isSelectFullBody = true )
    {
        if (curSelectedModel != null)
        {
			curSelectedModel.SelectAll(false);
			curSelectedModel.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = true;
			curSelectedModel = null;
        }

        if (curSelectedProp != null)
        {
			curSelectedProp.SetSelect(false);
            curSelectedProp.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = true;
        }
		
		for (int i = 0; i < myLoadedPropList.Count; i++)
        {
			if( _uniqueID == myLoadedPropList[i].uniqueID )
            {
                curSelectedProp = myLoadedPropList[i];
				
				curSelectedProp.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = false;
				cursorController.SetCursor( curSelectedProp.gameObject );

                if (_isSelectFullBody)
                {
					curSelectedProp.SetSelect( true );

                    mainJointController.SetDataForGlobalProps(_uniqueID, curSelectedProp.gameObject);
                }

				this.myModels_UISelector.SetSelect( 1 , _uniqueID );

                if(_bCameraAutoFocused) 
                {
                    gestureCameraConroller.RefreshCameraPosition(curSelectedProp.transform.position, 0);
                }


                return;
            }
        }
    }

	/// <summary>
	/// Selects a model by id, deselecting and locking the previous model and prop first. Unlike
	/// SetSelectProp it does not clear curSelectedProp. If no model has the id, curSelectedModel
	/// still refers to the previous model, now deselected and locked.
	/// </summary>
	public void SetSelectModel(int _uniqueID, bool _bCameraAutoFocused , bool _isSelectFullBody )
    {
        if (curSelectedModel != null)
        {

			curSelectedModel.SelectAll(false);
			curSelectedModel.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = true;

        }

        if (curSelectedProp != null)
        {
			curSelectedProp.SetSelect(false);
            curSelectedProp.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = true;
        }
		
		for (int i = 0; i < myLoadedModelList.Count; i++)
        {
			if (myLoadedModelList[i].uniqueID == _uniqueID)
            {
                curSelectedModel = myLoadedModelList[i];

				curSelectedModel.gameObject.GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().isLockMover = false;
				cursorController.SetCursor( curSelectedModel.gameObject );

                // A full-body selection highlights the whole model and loads it into the joint
                // panel; joint picks pass false and set their own panel data.
                if (_isSelectFullBody)
                {
					curSelectedModel.SelectAll( true );
                    mainJointController.SetDataForModel(curSelectedModel, GetXmlString(GetModelNameIndex(instance.GetModelType(_uniqueID))));
                }

				this.myModels_UISelector.SetSelect( 0 , _uniqueID );

                if(_bCameraAutoFocused) 
                {
                    gestureCameraConroller.RefreshCameraPosition(curSelectedModel.transform.position, 0);
                }


                return;
            }
        }
    }

    /// <summary>
    /// Re-aims the orbit camera at the selected model, or at the origin when nothing is selected.
    /// </summary>
    public void resetOrbitCamera(int _type)
    {
	    Vector3 targetPosition = Vector3.zero;

	    if (curSelectedModel != null)
	    {
		    targetPosition = curSelectedModel.transform.position;
	    }
	    gestureCameraConroller.RefreshCameraPosition( targetPosition , _type );
    }

    /// <summary>
    /// Switches to the camera layer, hides the selection and joint panel, and sets the sliders up
    /// with ids 0 and 1 that SetChangeSlider understands.
    /// </summary>
    public void OnClickCameraMode()
    {
        groupLayer1.SetActive(false);
        groupLayer2.SetActive(true);

        if (curSelectedModel != null)
        {
            curSelectedModel.SelectAll(false);
            cursorController.SetCursor(null);
        }

        if (curSelectedProp != null)
        {
            curSelectedProp.SetSelect(false);
            cursorController.SetCursor(null);
        }

        mainJointController.SetHideAll();
        // Field of view ranges from 25 to 60 and starts at the camera's current value.
        sliderLayer2_FOV.Init( this.gameObject , 0, instance.GetXmlString(66), 25, 60, UnityEngine.Camera.main.fieldOfView, 1);

		sliderLayer2_FishEYE.Init( this.gameObject , 1, instance.GetXmlString(175) , 0.3f, 1f, this.curFishEyeValue , 1 );

    }

    /// <summary>
    /// Returns to the editing layer, restores the selected model's joint highlight and cursor, and
    /// always turns fish-eye off.
    /// </summary>
    public void OnClickCancelCameraMode()
    {
        groupLayer1.SetActive(true);
        groupLayer2.SetActive(false);

        if (curSelectedModel != null)
        {
            curSelectedModel.ShowJointHighlight();
            cursorController.SetCursor(curSelectedModel.gameObject);
        }

        SetForcedToggleFishEYEMode(false);
    }

    /// <summary>
    /// Cycles 0, 1, 2 and back to 0, applies the material to every loaded model and updates the
    /// icon.
    /// </summary>
    public void OnClickChangeMaterial()
    {
        curMaterial++;
        if (curMaterial > 2)
        {
            curMaterial = 0;
        }

        for(int i=0; i< this.myLoadedModelList.Count; i++)
        {
            this.myLoadedModelList[i].ChangeMaterial(curMaterial);
        }

        if (curMaterial == 0)
        {
            materialIcon.spriteName = "Img_PoserUI_Icon_ChangeMaterial01";
        }
        else if( curMaterial == 1 )
        {
            materialIcon.spriteName = "Img_PoserUI_Icon_ChangeMaterial02";
        }
        else
        {
            materialIcon.spriteName = "Img_PoserUI_Icon_ChangeMaterial03";
        }
    }

    /// <summary>
    /// Indexes 0 and 2 open the model selector in the matching mode; other indexes do nothing.
    /// </summary>
    public void OnClickMainMenuButton(int _index)
    {
        switch (_index)
        {
		case 0: // Model Select
			myPopupUI_ModelSelector.openPopup(0);
			break;
		case 2: // Change Model
			myPopupUI_ModelSelector.openPopup(2);
			break;
        }
    }

    /// <summary>
    /// True only when the first touch has just ended over a UI element.
    /// </summary>
    public bool isReleaseUI()
    {
        if (Input.touchCount > 0)
        {
            Touch touch0 = Input.touches[0];

            if (touch0.phase == TouchPhase.Ended)
            {
                if (UICamera.Raycast(Input.touches[0].position))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// True only when the first touch has just begun over a UI element.
    /// </summary>
    public bool isTouchUI()
    {
        if (Input.touchCount > 0)
		{
			Touch touch0 = Input.touches[0];
			
			if (touch0.phase == TouchPhase.Began)
			{
			    if (UICamera.Raycast(Input.touches[0].position))
			    {
				    return true;
				}
			}
		}
        return false;
    }

	/// <summary>
	/// Screen position of the last first-touch begin or end, written by isTouchDown and isTouchUp.
	/// </summary>
	private Vector3 lastTouchPosition = Vector3.zero;
	public Vector3 GetMainTouchPosition()
	{
		return this.lastTouchPosition;
	}
	
    /// <summary>
    /// Checks only the first touch; on its began phase it records the position that updateTouchDown
    /// raycasts from.
    /// </summary>
    public bool isTouchDown()
    {
        if (Input.touchCount > 0)
        {
            Touch touch0 = Input.touches[0];

            if (touch0.phase == TouchPhase.Began)
            {
				this.lastTouchPosition = touch0.position;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// On the first touch's ended phase it records the release position that
    /// updateTouchUP_ModelControl raycasts from.
    /// </summary>
    public bool isTouchUp()
    {
        if (Input.touchCount > 0)
        {
            Touch touch0 = Input.touches[0];
            if (touch0.phase == TouchPhase.Ended)
            {
				this.lastTouchPosition = touch0.position;
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// True whenever two or more fingers are down; Update uses it to mark the gesture as two-touch
    /// until the next touch begins.
    /// </summary>
    public bool isMultiTouchMode()
    {
        if (Input.touchCount > 1)
        {
            return true;
        }

        return false;
    }

	/// <summary>
	/// Autosaves to slot -1 when the app is paused; bLockAutoSave still applies.
	/// </summary>
	public void OnApplicationPause( bool pause )
	{
	    if( pause )
	    {
	    	SaveFile_AutoWorks();
	    }
	}

    /// <summary>
    /// Runs after every Update, so gestures stay locked for the rest of the frame in which a touch
    /// ended.
    /// </summary>
    private void LateUpdate()
    {
		if( reserveReleaseTouchLock == true )
		{
			gestureCameraConroller.SetAllGestureLock( false );
			this.isTouchLock = false;
			this.reserveReleaseTouchLock = false;
            gestureCameraConroller.SetGetureLockTwoTouch(false);
		}
    }

	/// <summary>
	/// Empties history and sets the cursor to -1, so undo and redo do nothing until a new step is
	/// added.
	/// </summary>
	private void ClearHistoryBuffer()
	{
		myWorkHitoryList.Clear();
		curHistoryCursor = -1;
	}

	/// <summary>
	/// Detaches both axis guides from whatever joint they followed and hides them.
	/// </summary>
	public void ResetAxisGuide()
	{
		mainJointController.AxisGuide.transform.parent = null;
		mainJointController.SubAxisGuide.transform.parent = null;

		mainJointController.AxisGuide.SetActive(false);
		mainJointController.SubAxisGuide.SetActive(false);
	}

	/// <summary>
	/// Clears the scene back to empty. Both id seeds reset to 0, so melronex model gets id 1 and
	/// melronex prop gets id 0. History is also cleared, because its entries refer to ids that no
	/// longer exist.
	/// </summary>
	private void onProcessNewProject()
	{
        // A hand prop can be selected without being in the prop list, so it is deselected
        // separately.
        if (curSelectedHandProp != null)
        {
		    curSelectedHandProp.SetSelect( false );
        }
		
		onClickCloseMainPopup();
		mainJointController.SetHideAll();
		myModels_UISelector.removeAll();
		
		// Each object is unregistered through RemoveMe before its GameObject is destroyed, then
		// the list is cleared in one step.
		for (int i=0; i< myLoadedModelList.Count; i++)
		{
			myLoadedModelList[i].RemoveMe();
			DestroyObject(myLoadedModelList[i].gameObject);
		}
		myLoadedModelList.Clear();
		
		for( int i=0; i< this.myLoadedPropList.Count; i++ )
		{
			myLoadedPropList[i].RemoveMe();
			DestroyObject( myLoadedPropList[i].gameObject );
		}
		myLoadedPropList.Clear();
		
		
		ClearHistoryBuffer();

		curSelectedModel  = null;

		gestureCameraConroller.ResetCameraFirst();
		cursorController.SetCursor(null);

		UniqueSeed = 0;
        curUniqueSeed_Prop = 0;

		ShowUnderMainMenu(true);
	}

    /// <summary>
    /// Handles the confirmation popups opened in this class: 2 deletes the model, 9 deletes the
    /// prop, 1 resets the pose, 5 starts a new project, 6 quits, 7 saves a slot, 8 deletes a slot
    /// and 4 loads a slot. The sub menu is closed for every index.
    /// </summary>
    public void OnPopupMessageYes(int _index)
    {

        modelSubMenuManager.onClickCloseSubMenu();

        if (_index == 2)
        {
            if (curSelectedHandProp != null)
            {
 				curSelectedHandProp.SetSelect( false );
           }

            curSelectedHandProp = null;

            // The model's data is captured into history before RemoveMe and the destroy, because
            // those steps make the data unreadable.
            AddWork_DeleteModel(curSelectedModel.uniqueID, curSelectedModel);

            mainJointController.SetHideAll();
			curSelectedModel.RemoveMe();

			myModels_UISelector.DeleteIcon( 0 , curSelectedModel.uniqueID );

            myLoadedModelList.Remove(curSelectedModel);
            DestroyObject(curSelectedModel.gameObject);
            curSelectedModel = null;
            cursorController.SetCursor(null);
        }
		else if( _index == 9 )
		{
			// As with models, the prop is recorded before it is removed.
			AddWork_DeleteGlobalProp( curSelectedProp.uniqueID, curSelectedProp);

            mainJointController.SetHideAll();
			curSelectedProp.RemoveMe();

			myModels_UISelector.DeleteIcon( 1 , curSelectedProp.uniqueID );

			myLoadedPropList.Remove(curSelectedProp);
			DestroyObject(curSelectedProp.gameObject);
            curSelectedProp = null;
            cursorController.SetCursor(null);
		}
		else if (_index == 1)
		{
			// History captures the pose first, then the default pose is applied and the joint
			// highlight rebuilt.
			AddWork_ResetDefaultPose(curSelectedModel.uniqueID, curSelectedModel );

			curSelectedModel.SetDefaultPose();
			curSelectedModel.SelectAll(false);
			curSelectedModel.ShowJointHighlight();
			mainJointController.SetOldPosition();

			if (IsPurchaseUser() == false)
			{
				cntResetPose++;
				// Shows an interstitial on every second reset for free users: the count reaches 2,
				// the ad starts and the count returns to 0.
				if (cntResetPose % 2 == 0)
				{
					cntResetPose = 0;
					myAdManager.StartInterstitial();
				}
			}
		}
		else if (_index == 5)
		{
			// Clears the scene and autosaves the empty result, so the autosave slot no longer
			// holds the old scene.
			onProcessNewProject();
			SaveFile_AutoWorks();
			onClickCloseMainPopup();

			if (IsPurchaseUser() == false)
			{
				myAdManager.StartInterstitial();
			}
		}
		else if (_index == 6)
		{
			// Saves the scene and settings before quitting.
			SaveFile_AutoWorks();
			SaveFile_Setup();
			UnityEngine.Application.Quit();
		}
		else if (_index == 7)
		{
			SaveFile_ProjectData(this.curSelectedSaveSlot);
		}
		else if (_index == 8)
		{
			DeleteProjectData(this.curSelectedSaveSlot);
			this.mySaveLoadPopup.RefreshAll();
		}
		else if (_index == 4)
		{
			// The save/load popup closes before loading; the load then rebuilds the scene from the
			// chosen slot.
			this.mySaveLoadPopup.gameObject.SetActive(false);
			LoadFile_ProjectData(this.curSelectedSaveSlot);
			toastMessageController.SetText(string.Empty, GetXmlString(15), 2.0f);
		}
	}

	/// <summary>
	/// 0 turns reverse drag off; any other value turns it on.
	/// </summary>
	public void ToggleReverseDrag(int _value)
	{
		if (_value == 0)
		{
			myOptionData.bReverseDragMode = false;
		}
		else
		{
			myOptionData.bReverseDragMode = true;
		}
	}

	/// <summary>
	/// Maps the option index to a sample count: 0 gives 0, 1 gives 2, 2 gives 4, and any other
	/// value gives 0.
	/// </summary>
	public void ToggleAntiAlias(int _value)
	{
		int iTemp = 0;

		if (_value == 0)
		{
			iTemp = 0;
		}
		else if (_value == 1)
		{
			iTemp = 2;
		}
		else if (_value == 2)
		{
			iTemp = 4;
		}

		myOptionData.AAStep = iTemp;

		UnityEngine.QualitySettings.antiAliasing = myOptionData.AAStep;
	}

    /// <summary>
    /// Stores the UI mode and reapplies it at once.
    /// </summary>
    public void ToggleUIMode(int _value)
    {
        myOptionData.DPI_Mode = _value;

        this.RefreshDPI();
    }
    


    /// <summary>
    /// Mode 0 uses 1440 and any other mode 1920 as the rotation checker's DPI before the UI root is
    /// rebuilt.
    /// </summary>
    public void RefreshDPI()
    {
        if (myOptionData.DPI_Mode == 0 )
            {
                rotaionChecker.DPICurrent = 1440;
                rotaionChecker.SetUIRoot();
            }
            else
            {
                rotaionChecker.DPICurrent = 1920;
                rotaionChecker.SetUIRoot();
            }
    }


    /// <summary>
    /// 0 disables shadows and any other value enables all shadows, keeping the option flag in step.
    /// </summary>
    public void ToggleShadow(int _value)
	{
		if (_value == 0)
		{
			UnityEngine.QualitySettings.shadows = UnityEngine.ShadowQuality.Disable;
			myOptionData.bHasShadow = false;
		}
		else
		{
			myOptionData.bHasShadow = true;
			UnityEngine.QualitySettings.shadows = UnityEngine.ShadowQuality.All;
		}
	}

	/// <summary>
	/// Cancelling the delete or reset question for a model removes the whole-model highlight shown
	/// while it was open.
	/// </summary>
	public void OnPopupMessageNo(int _index)
	{
		if (_index == 2 || _index == 1)
		{
			curSelectedModel.SelectAll(false);
			curSelectedModel.ShowJointHighlight();
		}
	}

	/// <summary>
	/// Puts the directional light on the panel with id 0, which changeLight replay maps back to
	/// this light.
	/// </summary>
	public void OnClickControlLight()
	{
		if (curSelectedModel != null)
		{
			curSelectedModel.SelectAll(false);
		}
		mainJointController.SetDataForLight(GetXmlString(16), lightDirection, new Vector3(45,177,0), 0);
	}

	/// <summary>
	/// Puts the back light on the panel with id 1.
	/// </summary>
	public void OnClickControlBackLight()
	{
        if (curSelectedModel != null)
        {
		    curSelectedModel.SelectAll(false);
        }
		mainJointController.SetDataForLight(GetXmlString(17), lightBack, new Vector3(30,1,1), 1);
	}

	/// <summary>
	/// Puts the camera rig on the same light panel with id 2.
	/// </summary>
	public void OnClickControlCamera()
	{
        if (curSelectedModel != null)
        {
		    curSelectedModel.SelectAll(false);
        }
		mainJointController.SetDataForLight(GetXmlString(123), gestureCameraConroller.gameObject, new Vector3(0, 180, 0), 2);
	}

	/// <summary>
	/// True only in ModelMove control mode.
	/// </summary>
	public bool isModelMoveMode()
	{
		if (curControlMode == ControlModeType.ModelMove )
		{
			return true;
		}
		return false;
	}

	/// <summary>
	/// Deselects the hand prop, model and global prop and hides the joint panel, but keeps the
	/// current* references.
	/// </summary>
	public void DeselectJoint()
	{
        if( curSelectedHandProp != null )
        {
		    curSelectedHandProp.SetSelect( false );
        }
		
		if( curSelectedModel != null )
		{
			curSelectedModel.SelectAll(false);
		}

		if( curSelectedProp != null )
		{
		    curSelectedProp.SetSelect(false);
		}

		mainJointController.SetHideAll();
	}

    /// <summary>
    /// Autosaves before the main menu opens.
    /// </summary>
    public void OnClickOpenMenu()
    {
        this.SaveFile_AutoWorks();
        mainPopupManager.OpenPopup(0);
    }

	public void onClickOpenOption()
	{
	}

	public void onClickExitApplication()
	{
		popupManager.InitPopup(6, GetXmlString(4), GetXmlString(18));
	}

	public void onClickContact()
	{
	}

	public void onClickPurchasePro()
	{
		PoserBillingManager.instance.PurchasePro();
	}

	public void onClickRestore()
	{
		PoserBillingManager.instance.RestorePro();
	}

	/// <summary>
	/// Popup 5 leads to the new-project branch of OnPopupMessageYes.
	/// </summary>
	public void onClickNewProject()
	{
		popupManager.InitPopup(5, GetXmlString(4), GetXmlString(19));

	}

	public void onClickCloseMainPopup()
	{
		mainPopupManager.gameObject.SetActive(false);
	}

    /// <summary>
    /// Global props are selected through SetSelectProp. A hand prop becomes curSelectedHandProp,
    /// its owning model is selected without a full-body highlight, and the panel is loaded with the
    /// hand prop.
    /// </summary>
    public void setTouchUP_SelectProp( poserPropController _prop )
    {
		this.DeselectJoint();

		if (_prop.propType == PoserPropsType.global)
		{
			this.SetSelectProp(_prop.uniqueID, false ,true);
		}
		else
		{
			this.curSelectedHandProp = _prop;

			_prop.SetSelect( true );

			this.SetSelectModel( _prop.parentModelUniqueID, false ,false );

			this.mainJointController.SetDataForHandProps( _prop );
		}
    }

	/// <summary>
	/// Deselects every prop, including the hand prop, without changing which model is selected.
	/// </summary>
	public void DeselectAllProp()
	{
		if( curSelectedProp != null )
		{
			curSelectedProp.SetSelect(false);
		}

		if( curSelectedHandProp != null )
		{
			curSelectedHandProp.SetSelect(false);
		}

		for( int i=0; i < myLoadedPropList.Count; i++ )
		{
			myLoadedPropList[i].SetSelect(false);
		}
	}

	/// <summary>
	/// Selects the joint hit on touch-up and loads it into the joint panel. It acts only when the
	/// touch-down hit the same model and joint, so a drag that ends on another joint selects
	/// nothing.
	/// </summary>
	public void setTouchUP_SelectModel( PoserHighlightController _joint )
	{
		this.DeselectAllProp();

		GameObject parent = _joint.myParent;

		int id = parent.GetComponent<poserModelController>().uniqueID;
		int highlightID = _joint.myPartsIndex;

		if( curTouchModelUniqID != id || curTouchJointID != highlightID )
		{
			return;
		}

		SetSelectModel(id, false,false);

		curSelectedModel.SetSelectJoint(highlightID);
	
		string j_main_name = curSelectedModel.GetSelectedJointName();
		GameObject j_main_joint = curSelectedModel.GetSelectedJoint();
		GameObject j_sub_joint = curSelectedModel.GetSelectedSubJoint();
		GameObject j_mirror_main_joint = curSelectedModel.GetSelectedMirrorJoint();
		GameObject j_mirror_sub_joint = curSelectedModel.GetSelectedMirrorSubJoint();
		// By default the sub joint turns about the up axis with the model's own force value; feet
		// use their toes instead.
		Vector3 sub_way = Vector3.up;
		float sub_value = instance.curSelectedModel.GetSubJointForceValue();
		// For feet the toe becomes the sub joint, turning about the right axis with a force value
		// of 0; GetToeJoint(1) is paired with the right foot and (0) with the left, and the mirror
		// side gets the other toe.
		if (j_main_joint.name.Contains("RightFoot"))
		{
			j_sub_joint = curSelectedModel.GetToeJoint(1);
			j_mirror_sub_joint = curSelectedModel.GetToeJoint(0);
			sub_way = Vector3.right;
			sub_value = 0f;
		}
		else if (j_main_joint.name.Contains("LeftFoot"))
		{
			j_sub_joint = curSelectedModel.GetToeJoint(0);
			j_mirror_sub_joint = curSelectedModel.GetToeJoint(1);
			sub_way = Vector3.right;
			sub_value = 0f;
		}
		instance.mainJointController.SetData(curSelectedModel.uniqueID, j_main_name, j_main_joint, j_sub_joint, j_mirror_main_joint, sub_value, j_mirror_sub_joint, sub_way);
	}


	/// <summary>
	/// Touch-up handling for a single finger. If touch-down hit nothing, a quick short tap
	/// deselects, or restores hidden UI instead. Otherwise the release point is raycast again and a
	/// joint or prop hit is selected.
	/// </summary>
	public void updateTouchUP_ModelControl()
	{

		if (curTouchModelUniqID == -1 && curTouchJointID == -1)
		{
			// A tap counts when released within 0.2 seconds of the down. Example: released after
			// 0.15 s, 4 pixels from where it started, it deselects; after 0.3 s it does nothing.
			if (dtSelectJoint <= 0.2f && bCheckModeUnselectJoint )
			{
				if (isHideAllUI)
				{
					UICamera.mainCamera.enabled = true;
					isHideAllUI = false;
					return;
				}

				Vector3 vCurrentPosition = GetMainTouchPosition();
				
				// Screen-pixel tolerance, so a drag that begins in empty space does not deselect.
				if( Vector3.Distance( this.ptUnselectStartPos,vCurrentPosition ) < 10 )
				{
					this.DeselectJoint();
				}
			}
			return;
		}
		else
		{
            // Bit 30 set, so the raycast only hits colliders on layer 30, where joint highlights
            // and props sit.
            LayerMask _layer = 1 << 30;

			Ray ray = Camera.main.ScreenPointToRay( this.GetMainTouchPosition() );
			RaycastHit hit;

			if ( Physics.Raycast(ray, out hit, Mathf.Infinity ,_layer) )
			{
				// While the UI is hidden, a hit restores it instead of selecting, within 0.1 s of
				// the down.
				if( !isHideAllUI )
				{
					if (hit.collider.gameObject.GetComponent<PoserHighlightController>() != null)
					{
						this.setTouchUP_SelectModel( hit.collider.gameObject.GetComponent<PoserHighlightController>() );
					}
					else if (hit.collider.gameObject.GetComponent<poserPropController>() != null)
					{
						this.setTouchUP_SelectProp( hit.collider.gameObject.GetComponent<poserPropController>() );
					}
				}
				else if( dtSelectJoint <= 0.1f )
				{
					UICamera.mainCamera.enabled = true;
					isHideAllUI = false;
					return;
				}
			}
			else
			{
				// A release on empty space after a hit on the down deselects only under the same
				// quick-tap condition.
				if (dtSelectJoint <= 0.1f && bCheckModeUnselectJoint )
				{
					if (isHideAllUI)
					{
						UICamera.mainCamera.enabled = true;
						isHideAllUI = false;
						return;
					}

					this.DeselectJoint();
				}
			}
		}
	}
    
	public void updateTouchUP_TwoTouch()
	{
	}
    
	/// <summary>
	/// Clears the touch targets and two-touch flag for the new touch. A touch on the UI locks all
	/// gestures; otherwise it records what layer 30 holds under the finger, or starts the deselect
	/// timer when nothing is there.
	/// </summary>
	public void updateTouchDown()
	{
		bCheckModeUnselectJoint = false;

		curTouchModelUniqID = -1;
		curTouchJointID = -1;

		ptUnselectStartPos = Vector3.zero;

		this.isTwoTouchGesture = false;


        if (isTouchUI())
        {
            gestureCameraConroller.SetAllGestureLock(true);
            isTouchLock = true;
        }
        else
        {
            // In ModelMove two-finger camera gestures are locked, leaving two-finger input to the
            // model.
            if (curControlMode == ControlModeType.ModelMove)
            {
                gestureCameraConroller.SetGetureLockTwoTouch(true);
            }
            else
            {
                gestureCameraConroller.SetGetureLockTwoTouch(false);
            }
		
            LayerMask _layer = 1 << 30;
		
            Ray ray = Camera.main.ScreenPointToRay( this.GetMainTouchPosition() );
            RaycastHit hit;
            // The joint or prop under the finger is remembered so touch-up can insist on the same
            // target.
            if ( Physics.Raycast(ray, out hit, Mathf.Infinity ,_layer) )
            {														
                if (hit.collider.gameObject.GetComponent<PoserHighlightController>() != null)
                {
                    GameObject modelObj = hit.collider.gameObject.GetComponent<PoserHighlightController>().myParent;
                    curTouchModelUniqID = modelObj.GetComponent<poserModelController>().uniqueID;
                    curTouchJointID = hit.collider.gameObject.GetComponent<PoserHighlightController>().myPartsIndex;
					curTouchType = 0;
                }
                else if (hit.collider.gameObject.GetComponent<poserPropController>() != null)
                {
					if( hit.collider.gameObject.GetComponent<poserPropController>().propType == PoserPropsType.global )
					{
	                    curTouchType = 1;

	                    curTouchModelUniqID = hit.collider.gameObject.GetComponent<poserPropController>().uniqueID;
					}
					else
					{
						curTouchType = 2;

						curTouchModelUniqID = hit.collider.gameObject.GetComponent<poserPropController>().parentModelUniqueID;
						if (hit.collider.gameObject.GetComponent<poserPropController>().propType == PoserPropsType.leftHand)
						{
							curTouchJointID = 0;
						}
						else
						{
							curTouchJointID = 1;
						}
					}
                }
            }
            else
            {
			    // Nothing was hit: start timing a possible deselect tap from this position.
			    bCheckModeUnselectJoint = true;
			    dtSelectJoint = 0.0f;
				ptUnselectStartPos = this.GetMainTouchPosition();
            }
        }

	}

	/// <summary>
	/// Remembers the start position of the selected model or prop for the endMoveModel overload
	/// with no arguments.
	/// </summary>
	public void startMoveModel()
	{
		if (myModels_UISelector.GetSelectedCategory() == 0)
		{
			if (curSelectedModel != null)
			{
				Debug.Log("StartMove = " + curSelectedModel.transform.position);
				prevMoveModelPos = curSelectedModel.transform.position;
			}
		}
		else
		{
			if( curSelectedProp != null )
			{
				prevMoveModelPos = curSelectedProp.transform.position;
			}
		}
	}

	/// <summary>
	/// Drag end for a prop move; the step is recorded only if the position changed.
	/// </summary>
	public void endMoveProp( int _uniqueID , Vector3 _PrevValue , Vector3 _ChangedValue )
	{
		AddWork_MoveGlobalProp( _uniqueID , _PrevValue , _ChangedValue );
	}


    public void endScaleProp(int _uniqueID, Vector3 _PrevValue, Vector3 _ChangedValue)
    {
	    AddWork_ScaleGlobalProp(_uniqueID, _PrevValue, _ChangedValue);
    }



    public void endRotProp(int _uniqueID, Vector3 _PrevValue, Vector3 _ChangedValue)
    {
        AddWork_RotGlobalProp(_uniqueID, _PrevValue, _ChangedValue);
    }



    /// <summary>
    /// Records a model move with the caller's start position and rotation against the model's
    /// current transform.
    /// </summary>
    public void endMoveModel(Vector3 _PrevValue , Vector3 _PrevRotation )
	{
		if (curSelectedModel != null)
		{
			AddWork_MoveModel( curSelectedModel.uniqueID , _PrevValue, curSelectedModel.transform.position , _PrevRotation ,curSelectedModel.transform.eulerAngles );
		}

	}

	/// <summary>
	/// Records the move against the position saved by startMoveModel. The rotation is passed
	/// unchanged on both sides, so only a position change creates a step.
	/// </summary>
	public void endMoveModel()
	{
		if (myModels_UISelector.GetSelectedCategory() == 0)
		{
			if (curSelectedModel != null)
			{
				AddWork_MoveModel( curSelectedModel.uniqueID , prevMoveModelPos , curSelectedModel.transform.position ,curSelectedModel.transform.eulerAngles ,curSelectedModel.transform.eulerAngles);
			}
		}
		else
		{
			if( curSelectedProp != null )
			{
				AddWork_MoveGlobalProp( curSelectedProp.uniqueID , prevMoveModelPos , curSelectedProp.transform.position );
			}
		}
		mainJointController.SetOldPosition();
	}

	private Vector3	   prevMoveModelPos;

	public bool		bCheckModeUnselectJoint = false;
	public float	dtSelectJoint = 0.0f;

	/// <summary>
	/// Frame-rate throttle: 60 during and right after a touch, easing to 20 once a touch has ended.
	/// </summary>
	private float	m_curFPS = 60.0f;		
	private float	m_minFPS = 20.0f;		
	private float	m_maxFPS = 60.0f;

	private bool	isTouchUpFlag = false;
    /// <summary>
    /// Per-frame touch handling. A touch-down restores full frame rate and resets the touch state.
    /// The deselect timer runs while armed, any multi-touch marks the gesture as two-touch, and a
    /// touch-up schedules the gesture unlock and picks in the scene unless the touch started or
    /// ended on the UI.
    /// </summary>
    private void Update()
    {
        if (isTouchDown())
        {
			this.isTouchUpFlag = false;
			this.m_curFPS = m_maxFPS;
            updateTouchDown();
        }

		if( bCheckModeUnselectJoint )
		{
			dtSelectJoint += Time.deltaTime;
		}


        if ( this.isMultiTouchMode() )
        {
			this.isTwoTouchGesture = true;
		}

        if ( this.isTouchUp() )
        {
		    this.reserveReleaseTouchLock = true;

		    if (isTouchLock == false)
		    {
				if (isReleaseUI() == false)
				{
			        if (this.isTwoTouchGesture == false)
			        {
				        updateTouchUP_ModelControl();
			        }
			        else
			        {
				        updateTouchUP_TwoTouch();
			        }
				}
		    }

			this.isTouchUpFlag = true;
        }

    }

	/// <summary>
	/// Rebuilds the scene from a slot's keys; -1 is the autosave slot. A stored version below 100,
	/// including a missing one, leaves the scene untouched. Later versions add fields: 101 model
	/// rotation, 102 hair and glasses, 103 hand props, joint scales and global props. It returns
	/// true in every case.
	/// </summary>
	public bool LoadFile_ProjectData(int _slotNumber)
	{
		int modelVersion = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_SaveVersion", 0);
		if (modelVersion >= 100)
		{
			int modelNum = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_ModelNum", 0);

			// The scene is cleared first, which zeroes both id seeds; the saved model seed then
			// replaces the zero.
			onProcessNewProject();

			UniqueSeed = ObscuredPrefs.GetInt(_slotNumber.ToString() + "_UniqueSeed", 0);
			Vector3 camera_pos = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_CameraPos", Vector3.zero);
			Vector3 camera_rot = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_CameraRot", Vector3.zero);
			
			// A zero camera position is treated as no saved camera, and the current view is kept.
			if( camera_pos != Vector3.zero )
			{
				Camera.main.transform.position = camera_pos;
				Camera.main.transform.localEulerAngles = camera_rot;
				gestureCameraConroller.OrbitTarget.transform.position = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_CameraTargetPos", Vector3.zero);
			}


			curMaterial = ObscuredPrefs.GetInt(_slotNumber.ToString() + "_MaterialNum", 0);

			if (curMaterial == 0)
			{
				materialIcon.spriteName = "Img_PoserUI_Icon_ChangeMaterial01";
			}
			else if( curMaterial == 1 )
			{
				materialIcon.spriteName = "Img_PoserUI_Icon_ChangeMaterial02";
			}
			else
			{
				materialIcon.spriteName = "Img_PoserUI_Icon_ChangeMaterial03";
			}

			for (int i = 0; i < modelNum; i++)
			{
				int newModelID = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_"+ i+ "_model_ModelID", 0);
				int LoadedUniqueID = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i+ "_model_uniqueID", 0);
				
				// A forced id keeps the saved uniqueID and leaves UniqueSeed at its restored
				// value.
				GameObject newModel = this.LoadNewModel(newModelID , true , LoadedUniqueID);

				poserModelSaveData save_data = new poserModelSaveData();
				save_data._uniqueID = LoadedUniqueID;

				save_data.leftHandIndex = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_"+ i+"_model_leftHandNum", 0);
				save_data.rightHandIndex = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_"+ i+"_model_rightHandNum", 0);
				save_data.myPosition = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i+"_model_ModelPosition", Vector3.zero);
				if (modelVersion >= 101)
				{
					// The list was cleared and models are added in order, so index i is the model
					// just created; its rotation is the fallback when the key is missing.
					save_data.myRotation = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i+"_model_ModelRotation", myLoadedModelList[i].transform.eulerAngles);
				}
				else
				{
					save_data.myRotation = Vector3.zero;
				}

				save_data.myScale = Vector3.one;
				
				if (modelVersion >= 102)
				{
					save_data.hairType = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i+"_model_hairType", 0);
					save_data.faceAcceType = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_"+ i+"_model_faceAcce1", 0);
				}
				else
				{
					save_data.hairType = 0;
					save_data.faceAcceType = 0;
				}
				
				int jointsCount = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i+"_model_mainJoint_count", 0);

				// Joint rotations are read back in the order they were written, so they line up
				// with the model's joint lists.
				for (int j = 0; j < jointsCount; j++)
				{
					Vector3 vBuffer = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i+"_model_mainjoint_"+j+"_rot", Vector3.zero);
					save_data.myJointList.Add( vBuffer);
				}

				int subJointCount = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i+"_model_subJoint_count", 0);

				for (int j = 0; j < subJointCount; j++)
				{
					Vector3 vBuffer = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i+"_model_subjoint_" + j + "_rot", Vector3.zero);
					save_data.mySubJoints.Add(vBuffer);
				}

				if (modelVersion >= 103)
				{
					save_data.EquipLeftHandPropIndex = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_id", 0);
					save_data.LeftHandProp_LocalPos = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_pos", Vector3.zero);
					save_data.LeftHandProp_LocalScale = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_scale", Vector3.one );
					save_data.LeftHandProp_LocalRot = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_rot", Vector3.zero);
					
					save_data.EquipRightHandPropIndex = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_id", 0);
					save_data.RightHandProp_LocalPos = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_pos", Vector3.zero);
					save_data.RightHandProp_LocalScale = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_scale", Vector3.one );
					save_data.RightHandProp_LocalRot = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_rot", Vector3.zero );

					save_data.scaleLeftHand = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_jointscale_lefthand", Vector3.one );
					save_data.scaleRightHand = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_jointscale_righthand", Vector3.one );
					
					save_data.scaleHead = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_model_jointscale_head", Vector3.one );
				}

				newModel.GetComponent<poserModelController>().CopyModelInfo(save_data , true);
			}


            // The prop seed is restored even for versions that store no props.
            this.curUniqueSeed_Prop = ObscuredPrefs.GetInt(_slotNumber.ToString() + "_UniquePropSeed", 0);
			if (modelVersion >= 103)
			{

                int cntProp = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_GlobalPropNum", 0);

				for (int i = 0; i < cntProp; i++)
				{
					int LoadAtPropType = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i + "_globalProp_propCategory", -1);
					int LoadedUniqueID = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i + "_globalProp_uniqueID", -1);
					int LoadedPropID = (int)ObscuredPrefs.GetInt(_slotNumber.ToString() + "_" + i + "_globalProp_propID", -1);

					if( LoadedPropID != -1 )
					{
						// Props are recreated with forced ids, so no seed change and no history
						// entry.
						GameObject newProp = LoadNewProp(LoadAtPropType , LoadedPropID ,true , LoadedUniqueID );
						if (newProp != null)
						{
							Vector3 vPos = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_globalProp_Position", Vector3.zero );
							Vector3 vRot = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_globalProp_Rotate", Vector3.zero);
							Vector3 vScale = ObscuredPrefs.GetVector3(_slotNumber.ToString() + "_" + i + "_globalProp_Scale", Vector3.zero);

							newProp.transform.localPosition = vPos;
							newProp.transform.localEulerAngles = vRot;
							newProp.transform.localScale = vScale;
						}
					}
				}
			}
			// Loading records a loadNewModel step per model, so history is cleared to stop undo
			// from removing the loaded models.
			ClearHistoryBuffer();
			ShowUnderMainMenu(true);
		}
		return true;
	}

	/// <summary>
	/// Saves to the autosave slot -1, which SaveFile_ProjectData skips while bLockAutoSave is set.
	/// </summary>
	public void SaveFile_AutoWorks()
	{
		SaveFile_ProjectData(-1);
	}

	/// <summary>
	/// Resamples a texture by bilinear lookup. incX reduces to 1 / targetWidth, and each output
	/// pixel maps to UV (column / targetWidth, row / targetHeight). Example for 170 x 170: pixel
	/// 171 is column 1, row 1, sampled at (1/170, 1/170).
	/// </summary>
	Texture2D ScaleTexture(Texture2D source, int targetWidth, int targetHeight)
	{
        Texture2D result = new Texture2D(targetWidth, targetHeight, source.format, false);

		Color[] rpixels = result.GetPixels(0);
		float incX = 1.0f / (float)source.width * ((float)source.width / targetWidth);
		float incY = 1.0f / (float)source.height * ((float)source.height / targetHeight);
		for (int px = 0; px < rpixels.Length; px++)
		{
			// px / targetWidth is integer division, so Floor only converts the row number to
			// float.
			rpixels[px] = source.GetPixelBilinear(incX * ((float)px % targetWidth), incY * ((float)Mathf.Floor(px / targetWidth)));
		}
		result.SetPixels(rpixels, 0);
		result.Apply();
		return result;
	}

	public void NativeShare()
	{
		StartCoroutine( PostScreenshot(false) );
	}

	public void TwitterShare()
	{
		StartCoroutine( PostScreenshot(true) );
	}

	/// <summary>
	/// Shares a full-screen capture. UI is hidden and the logo shown for one frame, the frame is
	/// read into an RGB texture, the UI is restored and the texture is passed to native or social
	/// sharing and then destroyed.
	/// </summary>
	IEnumerator PostScreenshot( bool _isTwitter )
	{
		ShowUILayer2Left(false);
		this.GroupLogo.SetActive(true);
		toastMessageController.gameObject.SetActive(false);

		// ReadPixels must wait for the end of the frame so it reads the fully rendered image.
		yield return new WaitForEndOfFrame();
		int legacyW = Screen.width;
		int legacyH = Screen.height;

		Texture2D tex = new Texture2D(legacyW, legacyH, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0, 0, legacyW, legacyH), 0, 0);
		tex.Apply();
		this.GroupLogo.SetActive(false);
		ShowUILayer2Left( true );
		toastMessageController.gameObject.SetActive(true);

		if (_isTwitter == false)
		{
	    	UM_ShareUtility.ShareMedia( "Easy Poser", GetXmlString(133) , tex);
		}
		else
		{
			UM_ShareUtility.TwitterShare( GetXmlString(133), tex );
		}
		Destroy(tex);
	}
    
    public GameObject UIlayer2Group;
    public GameObject UILayer2Group_Under;
    public GameObject GroupLogo;

    public void ShowUILayer2Left(bool bOn)
    {
        if (UIlayer2Group != null)
        {
            UIlayer2Group.SetActive(bOn);
        }

        if (UILayer2Group_Under != null)
        {
            UILayer2Group_Under.SetActive(bOn);
        }
    }
    
	/// <summary>
	/// Makes a slot thumbnail: the UI camera is off for one frame, the centered square of the
	/// screen is read, scaled to texW x texH, stored as PNG under the slot's thumbnail key and the
	/// slot entry refreshed.
	/// </summary>
	IEnumerator PostScreenshot(int _slotID)
	{
		UICamera.mainCamera.enabled = false;
        toastMessageController.gameObject.SetActive(false);
		yield return new WaitForEndOfFrame();
		int legacyW = Screen.width;
		int legacyH = Screen.height;

		int rw, rh;
                
		// The square side is the shorter screen side. Example: 1920 x 1080 gives 1080, with x =
		// 960 - 540 = 420 and y = 0.
		if (legacyW > legacyH)
		{
			rw = rh = legacyH;   
		}
		else
		{
			rw = rh = legacyW;
		}

		int x = legacyW / 2 - rw / 2;
		int y = legacyH / 2 - rh / 2;

		Texture2D tex = new Texture2D(rw, rh, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(x, y, rw, rh), 0, 0);
		tex.Apply();

        Texture2D resize = ScaleTexture(tex,texW,texH);
		
		UICamera.mainCamera.enabled = true;
		toastMessageController.gameObject.SetActive(true);
        
		// Both textures are destroyed once their data is used, since Texture2D objects are not
		// freed with the coroutine.
		Destroy(tex);

        byte[] byteScreenShotArray = resize.EncodeToPNG();
        Destroy(resize);
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetByteArray(_slotID + "_SaveSlotThumbImage", byteScreenShotArray);
        byteScreenShotArray = null;

        ObscuredPrefs.Save();

		mySaveLoadPopup.RefreshSlotInfo(_slotID);
	}

	/// <summary>
	/// Zeroing the version makes LoadFile_ProjectData ignore the slot; the other keys stay in
	/// storage.
	/// </summary>
	public void DeleteProjectData(int _slotNumber)
	{
		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_SaveVersion",0);
		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_ModelNum", 0);
	}

	/// <summary>
	/// Thumbnail size in pixels.
	/// </summary>
	private int texW = 170;
	private int texH = 170;

	/// <summary>
	/// Writes the scene under keys prefixed with the slot number. Slot -1 is the autosave, skipped
	/// while bLockAutoSave is set. Models and props are written by list index along with their
	/// counts, and only numbered slots get a description and a thumbnail.
	/// </summary>
	public void SaveFile_ProjectData(int _slotNumber)
	{
		if (_slotNumber == -1)
		{
			if (bLockAutoSave)
			{
				return;
			}
		}

		// Written as 104, which meets every version check in LoadFile_ProjectData, so all fields
		// are read back.
		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_SaveVersion",104);
		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_UniqueSeed", UniqueSeed);
		ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_CameraPos", Camera.main.transform.position);
		ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_CameraRot", Camera.main.transform.localEulerAngles);
		ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_CameraTargetPos", gestureCameraConroller.OrbitTarget.transform.position);

		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_MaterialNum", curMaterial);

		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_ModelNum", myLoadedModelList.Count);
        
		for (int i = 0; i < myLoadedModelList.Count; i++)
		{
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_uniqueID", myLoadedModelList[i].uniqueID);
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_ModelID", myLoadedModelList[i].modelID);
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_ModelPosition", myLoadedModelList[i].transform.position);
			

			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_leftHandNum", myLoadedModelList[i].curLeftHandPose);
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_rightHandNum", myLoadedModelList[i].curRightHandPose);

			// Counts are written before the per-joint values so loading knows how many indexed
			// keys to read.
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_mainJoint_count", myLoadedModelList[i].myJointsList.Count);
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_subJoint_count", myLoadedModelList[i].mySubJointList.Count);

			for (int j=0; j < myLoadedModelList[i].myJointsList.Count;j++)
			{
				ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_mainjoint_" + j + "_rot", myLoadedModelList[i].myJointsList[j].transform.localEulerAngles);
			}

			for (int j= 0; j < myLoadedModelList[i].mySubJointList.Count;j++)
			{
				ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_subjoint_" + j + "_rot", myLoadedModelList[i].mySubJointList[j].transform.localEulerAngles);
			}
			
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_ModelRotation", myLoadedModelList[i].transform.eulerAngles);
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_hairType", myLoadedModelList[i].EquipHairType);
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_faceAcce1", myLoadedModelList[i].EquipAcceType);

			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_id", myLoadedModelList[i].myLeftHandController.curPropIndex);
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_pos", myLoadedModelList[i].myLeftHandController.getPropPos() );
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_scale", myLoadedModelList[i].myLeftHandController.getPropScale());
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_lefthand_rot", myLoadedModelList[i].myLeftHandController.getPropRot());
			
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_id", myLoadedModelList[i].myRightHandController.curPropIndex);
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_pos", myLoadedModelList[i].myRightHandController.getPropPos());
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_scale", myLoadedModelList[i].myRightHandController.getPropScale());
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_prop_righthand_rot", myLoadedModelList[i].myRightHandController.getPropRot());

			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_jointscale_lefthand", myLoadedModelList[i].myLeftHandController.transform.localScale);
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_jointscale_righthand", myLoadedModelList[i].myRightHandController.transform.localScale);
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_model_jointscale_head", myLoadedModelList[i].myHeadController.transform.localScale);

		}

		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_UniquePropSeed", this.curUniqueSeed_Prop );
		ObscuredPrefs.SetInt(_slotNumber.ToString() + "_GlobalPropNum", myLoadedPropList.Count	);
		
		for (int i = 0; i < myLoadedPropList.Count;i++)
		{
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_globalProp_uniqueID", myLoadedPropList[i].uniqueID );
			ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_globalProp_propCategory", myLoadedPropList[i].propCategory );
            ObscuredPrefs.SetInt(_slotNumber.ToString() + "_" + i + "_globalProp_propID", myLoadedPropList[i].propID );
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_globalProp_Position", myLoadedPropList[i].gameObject.transform.localPosition );
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_globalProp_Scale", myLoadedPropList[i].gameObject.transform.localScale );
			ObscuredPrefs.SetVector3(_slotNumber.ToString() + "_" + i + "_globalProp_Rotate", myLoadedPropList[i].gameObject.transform.localEulerAngles );
		}

		// Named slots also store the current local time as their description and start a thumbnail
		// capture; the autosave slot gets neither.
		if (_slotNumber > -1)
		{
			ObscuredPrefs.SetString(_slotNumber.ToString() + "_SaveSlotDescription", System.DateTime.Now.ToString("yyyy-MM-dd. HH:mm:ss"));

			StartCoroutine( PostScreenshot(_slotNumber));
		}
	}

	/// <summary>
	/// Persists the option data under fixed keys and flushes storage.
	/// </summary>
	public void SaveFile_Setup()
	{
		ObscuredPrefs.SetBool("UserTier", myOptionData.bPurchased);
		ObscuredPrefs.SetFloat("CameraFOV", myOptionData.FOV);
		ObscuredPrefs.SetBool("Shadow", myOptionData.bHasShadow);
		ObscuredPrefs.SetFloat("SliderForce", myOptionData.sliderPower);
		ObscuredPrefs.SetFloat("SliderAcce", myOptionData.sliderAcce);
		ObscuredPrefs.SetInt("CountRuntime", myOptionData.cntRunApp);
		ObscuredPrefs.SetBool("ReverseDrag", myOptionData.bReverseDragMode);
		ObscuredPrefs.SetInt("curLanguage", (int)myOptionData.curLanguage);
		ObscuredPrefs.SetInt("curAntiAlias", myOptionData.AAStep);
        ObscuredPrefs.SetInt("curUIMode_DPI", myOptionData.DPI_Mode);

						
		ObscuredPrefs.Save();
	}

	/// <summary>
	/// Reads the options with defaults for first launch, then applies anti-aliasing, shadows, field
	/// of view and language. Language follows the system language only when none is stored: Korean
	/// or Japanese when the system uses them, otherwise English.
	/// </summary>
	public void LoadFile_Setup()
	{
		myOptionData.bPurchased = ObscuredPrefs.GetBool("UserTier", false);
		myOptionData.FOV = ObscuredPrefs.GetFloat("CameraFOV", 30.0f);
		myOptionData.bHasShadow = ObscuredPrefs.GetBool("Shadow", true);
		myOptionData.sliderPower = ObscuredPrefs.GetFloat("SliderForce", 5.0f);
		myOptionData.sliderAcce = ObscuredPrefs.GetFloat("SliderAcce", 1.7f);
		myOptionData.cntRunApp = ObscuredPrefs.GetInt("CountRuntime", 1);
		myOptionData.bReverseDragMode = ObscuredPrefs.GetBool("ReverseDrag", true);

		myOptionData.AAStep = ObscuredPrefs.GetInt("curAntiAlias", 0);
        myOptionData.DPI_Mode = ObscuredPrefs.GetInt("curUIMode_DPI", 0);

		UnityEngine.QualitySettings.antiAliasing = myOptionData.AAStep;
        
		if (myOptionData.bHasShadow)
		{
			instance.ToggleShadow(1);
		}
		else
		{
			instance.ToggleShadow(0);
		}

		UnityEngine.Camera.main.fieldOfView = myOptionData.FOV;

		int curLanguageIndex = ObscuredPrefs.GetInt("curLanguage", -1);
		if (curLanguageIndex == -1)
		{
			if (Application.systemLanguage == SystemLanguage.Korean)
			{
				myOptionData.curLanguage = poserLanguage.Korean;
			}
			else if (Application.systemLanguage == SystemLanguage.Japanese)
			{
				myOptionData.curLanguage = poserLanguage.Japanese;
			}
			else
			{
				myOptionData.curLanguage = poserLanguage.English;
			}
		}
		else
		{
			myOptionData.curLanguage = (poserLanguage)curLanguageIndex;
		}
		RefreshAllText();

        

        // Rewarded ads are set up only for users who have not purchased.
        if (IsPurchaseUser() == false)
        { 
			PoserRewardAdManager.Initialize();
        }
	}

	/// <summary>
	/// Restores field of view 30, shadows on, default slider values and reverse drag off, then
	/// saves.
	/// </summary>
	public void SetDefaultOption()
	{
		UnityEngine.Camera.main.fieldOfView = 30.0f;
		instance.ToggleShadow(1);

		myOptionData.sliderPower = 5.0f;
		myOptionData.sliderAcce = 1.7f;
		myOptionData.resolutionType = 0;

		myOptionData.FOV = 30.0f;
		myOptionData.bReverseDragMode = false;
		SaveFile_Setup();
	}

	/// <summary>
	/// Returns the left-hand finger joints of a hand preset for a model type. The types do not map
	/// to arrays in numeric order: 2 uses Model4, 3 and 8 use Model3, 4 and 5 share Model5, 0 uses
	/// Model1, 1, 6 and 7 use Model2, 9 uses Model6, and any other type returns null.
	/// </summary>
	public List<GameObject> GetHandPosePreset( int _modelIndex , int _handIndex )
	{
        if (_modelIndex == 0)
        {
            return Model1_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 1)
        {
            return Model2_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 2)
        {
            return Model4_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 3)
        {
            return Model3_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 4 || _modelIndex == 5)
        {
            return Model5_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 6 || _modelIndex == 7)
        {
            return Model2_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 8 )
        {
            return Model3_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }
        else if (_modelIndex == 9 )
        {
            return Model6_HandPosePreset[_handIndex].GetComponent<poserFingerPresetController>().myLeftFingerJoints;
        }

        return null;
    }

	public void VisibleUndoGroup( bool _bOn )
	{
		uiGroupWorkHistory.SetActive( _bOn );
	}


    /// <summary>
    /// Shows or hides the lower main menu together with the undo and redo group.
    /// </summary>
    public void ShowUnderMainMenu(bool _bOn)
    {
        underMainMenu.SetActive(_bOn);
        uiGroupWorkHistory.SetActive(_bOn);
    }


    /// <summary>
    /// Restores the menu and records one hand step if the pose differs from the one saved when the
    /// popup opened.
    /// </summary>
    public void CloseHandPresetPopup()
    {
        this.ShowUnderMainMenu(true);

        if (curSelectedHandSide == 0)
        {
            if (curSelectedModel.curLeftHandPose != this.prevHandIndex)
            {
                AddWork_ChangeHand(curSelectedModel.uniqueID, this.curSelectedHandSide,this.prevHandIndex, curSelectedModel.curLeftHandPose);
            }
        }
        else
        {
            if (curSelectedModel.curRightHandPose != this.prevHandIndex)
            {
                AddWork_ChangeHand(curSelectedModel.uniqueID, this.curSelectedHandSide, this.prevHandIndex, curSelectedModel.curRightHandPose);
            }
        }
    }

    /// <summary>
    /// Applies a hand pose and records it at once; choosing the pose already set does nothing.
    /// </summary>
    public void SetHandPoseInstant( int _handSide , int _handIndex )
    {
        int prevHandIndex = -1;

        if (_handSide == 0)
        {
            if (this.curSelectedModel.curLeftHandPose == _handIndex)
            {
                return;
            }
            prevHandIndex = this.curSelectedModel.curLeftHandPose;
            this.curSelectedModel.SetHandPresetLeft(_handIndex);
            this.AddWork_ChangeHand( this.curSelectedModel.uniqueID, _handSide, prevHandIndex , this.curSelectedModel.curLeftHandPose );
        }
        else
        {
            if (this.curSelectedModel.curRightHandPose == _handIndex)
            {
                return;
            }

            prevHandIndex = this.curSelectedModel.curRightHandPose;
            this.curSelectedModel.SetHandPresetRight(_handIndex);
            this.AddWork_ChangeHand( this.curSelectedModel.uniqueID, _handSide, prevHandIndex ,this.curSelectedModel.curRightHandPose);
        }
    }

    /// <summary>
    /// Equips a hand prop on the chosen hand, ignoring the prop already equipped there; no history
    /// is recorded.
    /// </summary>
    public void SetHandProp(int _handPropIndex)
    {
        if (curSelectedModel == null)
        {
			toastMessageController.SetText(string.Empty, GetXmlString(5), 2.0f);
            return;
        }

        if (curSelectedHandSide == -1)
        {
			toastMessageController.SetText(string.Empty, GetXmlString(6), 2.0f);
			return;
        }

        if (curSelectedHandSide == 0)
        {
            if (curSelectedModel.myLeftHandController.curPropIndex == _handPropIndex)
            {
                return;
            }
			
			curSelectedModel.SetEquipProp(this.curSelectedHandSide ,_handPropIndex );

        }
        else
        {
            if (curSelectedModel.myRightHandController.curPropIndex == _handPropIndex)
            {
                return;
            }
			curSelectedModel.SetEquipProp(this.curSelectedHandSide, _handPropIndex);

        }
    }


    /// <summary>
    /// Applies a hand pose while the popup is open without recording; CloseHandPresetPopup records
    /// the net change.
    /// </summary>
    public void SetHandPose(int _handIndex)
    {
        if (curSelectedModel == null)
        {
            toastMessageController.SetText(string.Empty, GetXmlString(5), 2.0f);
            return;
        }

        if (curSelectedHandSide == -1)
        {
            toastMessageController.SetText(string.Empty, GetXmlString(6), 2.0f);
			return;
        }

        if (curSelectedHandSide == 0)
        {
            if (curSelectedModel.curLeftHandPose == _handIndex)
            {
                return;
            }
            curSelectedModel.SetHandPresetLeft(_handIndex);
        }
        else
        {
            if (curSelectedModel.curRightHandPose == _handIndex)
            {
                return;
            }
            curSelectedModel.SetHandPresetRight(_handIndex);
        }
	}

    /// <summary>
    /// Records the preset as one step with the snapshot taken when the popup opened, then
    /// autosaves.
    /// </summary>
    public void AcceptModelPreset()
    {
        this.AddWork_PresetChange( this.curSelectedModel.uniqueID, this.currentModelDataBuffer , this.curSelectedModel);
		mainJointController.SetOldPosition();
		SaveFile_AutoWorks();
	}

	/// <summary>
	/// Copies a preset pose from the chosen category's child models onto the selected model without
	/// recording; AcceptModelPreset records it.
	/// </summary>
	public void SetModelPreset(int _tapIndex, int _presetIndex)
	{
		if (curSelectedModel == null)
		{
			toastMessageController.SetText(string.Empty, GetXmlString(2), 2.0f);
			return;
		}
        
        this.curSelectedModel.CopyModelInfo( this.BodyPresetCategory[ _tapIndex ].GetComponent<poserBodyPresetGorupController>().myChildrenPose[_presetIndex].GetComponent<poserModelController>() , true , false );
	}

	public AlmostEngine.Screenshot.ScreenshotManager screenshotManager;

	private bool isHideAllUI;
	/// <summary>
	/// Hides the UI by disabling the UI camera; the next quick tap in updateTouchUP_ModelControl
	/// turns it back on.
	/// </summary>
	public void OnClickHideAllUI()
	{
		UICamera.mainCamera.enabled = false;
		isHideAllUI = true;
	}

	/// <summary>
	/// Captures a PNG with the floor visible and the editing UI hidden; OnEndOfScreenshot restores
	/// the UI when the capture finishes.
	/// </summary>
	public void OnclickTakeScreenShotNormal()
	{
		this.groupLayer2.SetActive(false);
		toastMessageController.gameObject.SetActive(false);
		
		screenshotManager.m_Config.m_ColorFormat = ScreenshotTaker.ColorFormat.RGB;
		screenshotManager.m_Config.m_Format = TextureExporter.ImageFormat.PNG;
		
		// The handler is added per capture and removes itself, so one capture calls it once.
		ScreenshotManager.onCaptureEndDelegate += OnEndOfScreenshot;
		screenshotManager.Capture();
    }


	/// <summary>
	/// Restores what either capture path hid, including the floor, and unsubscribes before showing
	/// the toast.
	/// </summary>
	public void OnEndOfScreenshot()
	{
		this.groupLayer2.SetActive(true);
		this.floorObject.SetActive(true);
		toastMessageController.gameObject.SetActive(true);

		ScreenshotManager.onCaptureEndDelegate -= OnEndOfScreenshot;

		this.toastMessageController.SetText( string.Empty, GetXmlString(20) ,3.0f );
	}

	/// <summary>
	/// Uses RGBA and hides the floor so the PNG has a transparent background.
	/// </summary>
	public void OnClickTakeScreenShotTransparent()
	{
		this.groupLayer2.SetActive(false);
		this.floorObject.SetActive(false);
		toastMessageController.gameObject.SetActive(false);
		
		screenshotManager.m_Config.m_ColorFormat = ScreenshotTaker.ColorFormat.RGBA;
		screenshotManager.m_Config.m_Format = TextureExporter.ImageFormat.PNG;
		
		ScreenshotManager.onCaptureEndDelegate += OnEndOfScreenshot;
		screenshotManager.Capture();
	}

	/// <summary>
	/// Slot chosen in the save, load or delete confirmation; OnPopupMessageYes reads it for popups
	/// 7, 8 and 4.
	/// </summary>
	private int curSelectedSaveSlot = -1;

	public void ConfirmSaveFile(int _targetSlot)
	{
        this.curSelectedSaveSlot = _targetSlot;
		instance.popupManager.InitPopup(7, GetXmlString(4), GetXmlString(21));
	}

	public void ConfirmDeleteFile(int _targetSlot)
	{
        this.curSelectedSaveSlot = _targetSlot;
        instance.popupManager.InitPopup(8, GetXmlString(4), GetXmlString(147));
    }

    public void ConfirmLoadFile(int _targetSlot)
	{
        this.curSelectedSaveSlot = _targetSlot;
		instance.popupManager.InitPopup(4, GetXmlString(4), GetXmlString(22));
	}

	/// <summary>
	/// Persists the purchase, closes the popups and ads and restores the main menu.
	/// </summary>
	public void SuccessPurchase()
	{
		myOptionData.bPurchased = true;

		SaveFile_Setup();

		myPopupUI_ModelSelector.gameObject.SetActive(false);
		
		mySaveLoadPopup.gameObject.SetActive(false);
		mainPopupManager.gameObject.SetActive(false);

		this.handPoseAndPropPopupManager.gameObject.SetActive(false);
		this.modelPosePopupManager.gameObject.SetActive(false);
        
		this.ShowUnderMainMenu(true);

		myAdManager.Hide();

        this.rotaionChecker.SetPurchaseUser();
	}

	/// <summary>
	/// Clears the purchase flag and saves the settings.
	/// </summary>
	public void SetPurchaseUser(bool _bNot)
	{
		myOptionData.bPurchased = false;
		SaveFile_Setup();
	}

	public void RefreshAllText()
	{
		myLabelsManager.ChangeLanguage( myOptionData.curLanguage );
	}

	/// <summary>
	/// Looks up a string in the current language.
	/// </summary>
	public string GetXmlString(int _index)
	{
		return GetXmlString(myOptionData.curLanguage, _index);
	}

	/// <summary>
	/// Linear search of the string table by index; Korean, Japanese and Simplified Chinese have
	/// their own columns and any other language gets English. An unknown index returns an empty
	/// string.
	/// </summary>
	public string GetXmlString(poserLanguage _language, int _index)
	{
		for (int i = 0; i < dbStringAll.Count; i++)
		{
			if (dbStringAll[i].index == _index)
			{
				if (_language == poserLanguage.Korean)
				{
					return dbStringAll[i].str_kr;
				}
				else if (_language == poserLanguage.Japanese)
				{
					return dbStringAll[i].str_jp;
				}
				else if (_language == poserLanguage.SimplifiedChinese)
				{
					return dbStringAll[i].str_cn_kan;
				}
				return dbStringAll[i].str_en;
			}
		}
		return string.Empty;

	}

    /// <summary>
    /// The help link is taken from the string table, so it can differ by language.
    /// </summary>
    public void OnClickOpenHelpURL()
    {
        UnityEngine.Application.OpenURL(GetXmlString(135));
    }

	public int GetCountHandPreset()
	{
		return 28;
	}

	/// <summary>
	/// Drops the selected object onto the floor. Models are lowered by their lowest part and the
	/// move is recorded. Example: y 0.5 with lowest part 0.3 becomes 0.2. Props are lowered by
	/// FindGround without a history step.
	/// </summary>
	public void OnClickFindGround()
	{

		if (myModels_UISelector.GetSelectedCategory() == 0)
		{

			if (curSelectedModel != null)
			{
				float minY = curSelectedModel.GetLowestParts();

				Vector3 v = curSelectedModel.transform.position;
				v.y -= minY;

				AddWork_MoveModel( curSelectedModel.uniqueID , curSelectedModel.transform.position , v , curSelectedModel.transform.eulerAngles,curSelectedModel.transform.eulerAngles );

				curSelectedModel.transform.position = v;
				mainJointController.SetOldPosition();
			}
		}
		else
		{
			if (curSelectedProp != null)
			{
				float minY = curSelectedProp.FindGround();
				curSelectedProp.transform.localPosition = curSelectedProp.transform.localPosition - new Vector3(0, minY, 0);
			}
		}
	}

	/// <summary>
	/// Saves the current hair and glasses so closing the popup can record what changed.
	/// </summary>
	public void OnClickHeadProps()
	{
		if (curSelectedModel == null)
		{
			toastMessageController.SetText(string.Empty, GetXmlString(1), 2.0f);
			return;
		}

		this.prevHair = this.curSelectedModel.EquipHairType;
		this.prevGlasses = this.curSelectedModel.EquipAcceType;

		headPropPopupManager.OpenPopup(curSelectedModel);
	}

	public void SetGlassesProp(int _index)
	{
		if (curSelectedModel != null)
		{
			curSelectedModel.SetGlassesProp(_index);
		}
	}

	public void SetHairProp(int _index)
	{
		if (curSelectedModel != null)
		{
			curSelectedModel.SetHairProp(_index);
		}
	}

	/// <summary>
	/// Hair and glasses are recorded as separate steps, each only when changed, so undoing both
	/// takes two undos.
	/// </summary>
	public void OnCloseHeadPropPopup()
	{
		if (curSelectedModel != null)
		{
			if( prevHair != curSelectedModel.EquipHairType )
			{
				AddWork_ChangeHair( curSelectedModel.uniqueID , prevHair , curSelectedModel.EquipHairType );
			}

			if (prevGlasses != curSelectedModel.EquipAcceType)
			{
				AddWork_ChangeGlasses(curSelectedModel.uniqueID, prevGlasses, curSelectedModel.EquipAcceType);
			}
		}
	}

	public void SetPhysicsHair(bool _bOn)
	{
		if (curSelectedModel != null)
		{
			curSelectedModel.SetHairPhysics( _bOn );
		}
	}

	/// <summary>
	/// Hides or shows the selected model or prop, and closes the joint panel if it was editing that
	/// kind of object.
	/// </summary>
	public void SetVisibleModel(bool _bOn)
	{
		if (myModels_UISelector.GetSelectedCategory() == 0)
		{
			if (curSelectedModel != null)
			{
				curSelectedModel.gameObject.SetActive(_bOn);
				if (mainJointController.isJointMode())
				{
					mainJointController.SetHideAll();
				}
			}
		}
		else
		{
			if (curSelectedProp != null)
			{
				curSelectedProp.gameObject.SetActive(_bOn);

				if (mainJointController.isGlobalPropMode)
				{
					mainJointController.SetHideAll();
				}
			}
		}
	}

	/// <summary>
	/// Returns -1 when there is no such model or it has no physics hair, otherwise 1 for physics on
	/// and 0 for off.
	/// </summary>
	public int GetModelHairPhysicsStatus( int _uniqueID )
	{
		poserModelController myModel = GetModelController(_uniqueID);
		if (myModel == null)
		{
			return -1;
		}

		bool bHasHairPhysics = myModel.myHeadController.bHasPhysicsHair();

		if (bHasHairPhysics == false)
		{
			return -1;
		}

		if (myModel.myHeadController.GetPhysicsState())
		{
			return 1;
		}
		else
		{
			return 0;
		}
	}

	public bool GetPropVisibleStatus( int _uniqueID )
	{
		poserPropController myProp = GetPropController(_uniqueID);
		
		return myProp.gameObject.activeSelf;
	}

	public bool GetModelVisibleStatus(int _uniqueID)
	{
        poserModelController myModel = GetModelController(_uniqueID);

		return myModel.gameObject.activeSelf;
	}

	/// <summary>
	/// Reward type of the video being shown, read back when the reward arrives.
	/// </summary>
	private int currentVideoAdsType = 1;

	public void StartVideoAds( AdRewardType _curRewardType )
	{
		currentVideoAdsType = (int)_curRewardType;
		this.GetComponent<PoserRewardAdManager>().Unity_ShowRewardedVideo();
	}

	/// <summary>
	/// Unlocks a content group for 1200 seconds and refreshes any open popup that shows it.
	/// </summary>
	public void SuccessRewardAds()
	{
		switch( (AdRewardType)currentVideoAdsType )
		{
		case AdRewardType.rewardMovieAds_MainPresetAndProps:

			this.remainFreeTime_PresetAndGlobalProps = 1200.0f;
            
			if( this.modelPosePopupManager.gameObject.activeSelf )
			{
				this.modelPosePopupManager.RefreshThisCategory();
			}

			if( this.myMainPropPopup.gameObject.activeSelf )
			{
				this.myMainPropPopup.RefreshList();
			}
            

			if( this.myPopupUI_ModelSelector.gameObject.activeSelf )
			{
				this.myPopupUI_ModelSelector.Refresh();
			}

			break;

		case AdRewardType.rewardMovieAds_HeadAndHands:

			this.remainFreeTime_HandAndHead = 1200.0f;


			if( this.handPoseAndPropPopupManager.gameObject.activeSelf )
			{
				this.handPoseAndPropPopupManager.RefreshList();
			}


			if( headPropPopupManager.gameObject.activeSelf )
			{
				headPropPopupManager.RefreshList();
			}

			break;
		}
	}

	/// <summary>
	/// Lowers the target frame rate by 20 per second of elapsed time after a touch ends, down to
	/// 20, and holds 60 otherwise. Example: from 60 it reaches 20 after 2 seconds. vSync is turned
	/// off because targetFrameRate has no effect while vSync is on.
	/// </summary>
	public void FixedUpdate()
	{
		if (this.isTouchUpFlag)
		{
			m_curFPS -= Time.deltaTime * 20;
			if( m_curFPS <= m_minFPS )
			{
				m_curFPS = m_minFPS;
			}
		}
		else
		{
			m_curFPS = m_maxFPS;
		}
		
		QualitySettings.vSyncCount = 0;
		Application.targetFrameRate = (int)m_curFPS;


		this.UpdateFreeTime();
	}


	/// <summary>
	/// Counts both unlock timers down in FixedUpdate; a timer can end slightly below zero and then
	/// stops changing.
	/// </summary>
	public void UpdateFreeTime()
	{
		if (this.remainFreeTime_HandAndHead > 0.0f)
		{
			this.remainFreeTime_HandAndHead -= Time.deltaTime;
		}

		if (this.remainFreeTime_PresetAndGlobalProps > 0.0f )
		{
			this.remainFreeTime_PresetAndGlobalProps -= Time.deltaTime;
		}
	}

	public float FreeModeRemainTime_MainPresetAndProps()
	{
		return this.remainFreeTime_PresetAndGlobalProps;
	}

	public float FreeModeRemainTime_HandAndHeads()
	{
		return this.remainFreeTime_HandAndHead;
	}

	private float remainFreeTime_HandAndHead = 0.0f;
	private float remainFreeTime_PresetAndGlobalProps = 0.0f;

	/// <summary>
	/// Mirroring is only for purchased users and is recorded in history.
	/// </summary>
	public void OnClickModelMenu_Symm()
	{
		if (IsPurchaseUser() == false)
		{
			toastMessageController.SetText(string.Empty, GetXmlString(121), 1.5f);
			return;
		}

		if (curSelectedModel != null)
		{
			SetMirrorModel(curSelectedModel.uniqueID, true);
		}
	}

	/// <summary>
	/// Copies the selected model unless the model limit is reached.
	/// </summary>
	public void OnClickModelMenu_CopyPaste()
	{
		if (isLimitLoadModel())
		{
			toastMessageController.SetText(string.Empty, instance.GetXmlString(116), 2.0f);
		}
		else if (curSelectedModel != null)
		{
			GameObject copiedModel = CopyPasteModel(curSelectedModel.uniqueID, false, 0, true);
			if (copiedModel != null)
			{
				toastMessageController.SetText(string.Empty, GetXmlString(188), 1.5f);
			}
		}
	}

	/// <summary>
	/// Copies the selected prop unless the prop limit is reached.
	/// </summary>
	public void OnClickPropMenu_CopyPaste()
	{
		if (isLimitPropCount())
		{
			toastMessageController.SetText(string.Empty, GetXmlString(164), 2.0f);
			return;
		}

		if (curSelectedProp != null)
		{
			CopyPasteProp(curSelectedProp.uniqueID, false, 0, true);
			toastMessageController.SetText(string.Empty, GetXmlString(188), 1.5f);
		}
	}

	public void OnClickPropMenu_Reset()
	{
		ResetAllWork();
	}

	public void OnClickPropMenu_Delete()
	{
		OnClickDeleteModel();
	}

	public void OnClickModelMenu_ChangeModel()
	{
		if (curSelectedModel != null)
		{
			myPopupUI_ModelSelector.openPopup(2);
			modelSubMenuManager.onClickCloseSubMenu();
		}
	}

	public void OnClickModelMenu_ResetPose()
	{
		ResetAllWork();
	}

	public void OnClickModelMenu_DeleteModel()
	{
		OnClickDeleteModel();
	}

	/// <summary>
	/// Opens the sub menu for the selected model or prop depending on the selector category.
	/// </summary>
	public void OnClickOpenModelMenu()
	{
		if (myModels_UISelector.GetSelectedCategory() == 0)
		{
			if (curSelectedModel != null)
			{
				modelSubMenuManager.onOpenSubMenu(0, curSelectedModel.uniqueID);
			}
		}
		else
		{
			if (curSelectedProp != null)
			{
				modelSubMenuManager.onOpenSubMenu(1, curSelectedProp.uniqueID);
			}
		}
	}

	/// <summary>
	/// One undoable step. The meaning of the fields depends on workType: prevVectorPos, for
	/// example, holds a position, a scale, euler angles or packed hair and glasses. Joints are
	/// referenced by name and objects by uniqueID.
	/// </summary>
	public class poserWorkHistoryData
	{
		public HistoryType			workType			= HistoryType.rotateJoint;
		public int					uniqueID;
		public string				targetMainString	= string.Empty;
		public string				targetSubString		= string.Empty;
		public bool					bHasSubJoint;

		public Quaternion			prevRotationMain;
		public Quaternion			prevRotationSub;
		public Quaternion			changedRotationMain;
		public Quaternion			changedRotationSub;

		public Vector3				prevVectorPos;
		public Vector3				changedVectorPos;
		public Vector3				prevVectorScale;
		public Vector3				changedVectorScale;

		/// <summary>
		/// Default -1 for steps that carry no index.
		/// </summary>
		public int					prevIntValue		= -1;
		public int					changedIntValue		= -1;
		public int					prevIntValue2;
		public int					changedIntValue2;

		public poserModelSaveData	prevModelData;
		public poserModelSaveData	changedModelData;
	}

	/// <summary>
	/// Values of curControlMode; CameraMove is the zero value and so the default.
	/// </summary>
	public enum ControlModeType
	{
		CameraMove = 0,
		ModelMove = 1,
	}

	/// <summary>
	/// Step kinds replayed by SetWorkBuffer; a type with no case there falls to its default and
	/// changes nothing.
	/// </summary>
	public enum HistoryType
	{
		selectJoint = 0,
		rotateJoint = 1,
		moveModel = 2,
		setLeftHand = 3,
		setRightHand = 4,
		loadNewModel = 5,
		deleteModel = 6,
		changeModel = 7,
		setPresetModel = 8,
		resetTPose = 9,
		changeLight = 10,
		setHeadProp = 11,
		setGlassesProp = 12,
		hideModel = 13,
		hairPhysics = 14,
		loadNewGlobalProp = 15,
		deleteGlobalProp = 16,
		moveGlobalProp = 17,
		scaleGlobalProp = 18,
		rotateGlobalProp = 19,
		resetGlobalPropAll = 20,
		mirrorPose = 21,
		copyModel = 22,
		copyProp = 23,
		rotateAndScaleJoint = 24,
	}
}
