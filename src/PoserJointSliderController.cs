/*
 * Drives a panel of four sliders that recentre on release and edit whatever is selected: a model's
 * joint rotation or scale, a hand-held or scene prop's transform, a light's direction and
 * intensity, the orbit camera, or a whole model's placement. One of the SetData methods picks the
 * mode by setting the flags isModelMover, isGlobalPropMode, isHandPropMode, isLightMode and
 * isScaleParts, assigns targetJoint or targetModel, and lays out labels and the slider count. Each
 * frame Update routes to that mode's update method, which turns each slider's distance from 0.5
 * into a rate shaped by the user's acceleration exponent and power and applies it scaled by frame
 * time; step-snap variants instead fill a shared counter and jump in fixed steps. When the press
 * ends, Update recentres the sliders and, if isChangeValue was set, sends the stored baseline and
 * the new state to poserMainManager's undo history, then moves the baseline to the current value.
 */
using UnityEngine;
using UnityEngine.UI;

public class PoserJointSliderController : MonoBehaviour
{

    /// <summary>
    /// Each slider is read as an offset from its centre 0.5, and which transform axis it drives
    /// depends on the mode. For props, X moves along world X, but for a whole model, X moves along
    /// the model's up axis.
    /// </summary>
    public UISlider sliderXAxis;
    public UISlider sliderYAxis;
    public UISlider sliderZAxis;
    public UISlider sliderWAxis;

    public UILabel labelJointName;

    /// <summary>
    /// Share of the main joint's Y-axis turn passed on to the sub joint each frame. SetData
    /// overwrites this default. A value of exactly 0 instead gives the sub joint its own W slider
    /// about SubJointAxis.
    /// </summary>
    private float subJointForce = 0.6666f;

    /// <summary>
    /// Model ID sent with every joint history entry and matched by CheckSelectedJoint. It is set by
    /// SetData, and OnClickMirrorJoint also passes it when mirroring a whole model.
    /// </summary>
    public int curSelectedModelID;

    /// <summary>
    /// The object every non-model mode edits: the selected joint in joint mode, the prop's own
    /// object in both prop modes, and the light or camera object in light mode. The mirror fields
    /// are null when the joint has no left/right counterpart.
    /// </summary>
    public GameObject targetJoint;
    public GameObject targetSubJoint;
    public GameObject targetMirrorJoint;
    public GameObject targetMirrorSubJoint;

    public UILabel labelXName;
    public UILabel labelYName;
    public UILabel labelZName;
    public UILabel labelWName;
    public UIButton buttonResetJoint;
    public UIButton buttonMirrorJoint;
    public UIButton buttonHandPose;
    public UIButton buttonCamLeft;
    public UIButton buttonCamFoward;
    public UIButton buttonCamRight;
    public UIButton buttonHeadProp;

    public UIButton buttonStepSnapRot;
    public UIButton buttonStepSnapMove;

    /// <summary>
    /// Set by any update method as soon as slider input changes something, and cleared on touch-up
    /// after history is written. It alone decides whether a release records an undo entry.
    /// </summary>
    private bool isChangeValue;

    /// <summary>
    /// Start-of-drag rotation for the main joint, passed to the undo history. It is refreshed after
    /// every recorded change so melronex drag starts from the new pose.
    /// </summary>
    private Quaternion targetJointPrevValue = Quaternion.identity;
    /// <summary>
    /// Start-of-drag local rotation of the sub joint. It is only refreshed while targetSubJoint is
    /// not null, so it can hold a stale value for joints without one.
    /// </summary>
    private Quaternion targetSubJointPrevValue = Quaternion.identity;

    public bool isLightMode;
    public int lightID;

    /// <summary>
    /// Baseline local Euler angles of the current light. On release it is compared against the
    /// light's angles to build a light history entry, then set to them.
    /// </summary>
    public Vector3 prevLightValue = Vector3.zero;
    /// <summary>
    /// Baselines for the whole model or the global prop. Model mode uses position and rotation
    /// only; prop mode uses all three.
    /// </summary>
    private Vector3 prevPositionValue = Vector3.zero;
    private Vector3 prevRotationValue = Vector3.zero;
    private Vector3 prevScaleValue = Vector3.zero;

    private Vector2 limitAngleX;
    private Vector2 limitAngleY;
    private Vector2 limitAngleZ;
    private Vector2 limitAngleW;

    private Vector2 unlimitVector = new Vector2(1000.0f, 1000.0f);

    /// <summary>
    /// Guide reparented onto the selected joint by SetData and turned to the axis of the slider
    /// being dragged. SubAxisGuide does the same for the sub joint.
    /// </summary>
    public GameObject AxisGuide;

    public GameObject SubAxisGuide;

    private Vector3 SubJointAxis = Vector3.up; //지오메트리 타입에 따라 달라짐. 굳이 다시 설정할 필요 없다면 기본값인 Y축임.

    public UISprite spriteBackground;
    public UISprite spriteTitleIcon;

    /// <summary>
    /// True while the panel moves a whole model. targetModel is only read while this is set.
    /// </summary>
    private bool isModelMover;
    private poserModelController targetModel;

    /// <summary>
    /// Start-of-drag local scale of a scale-part joint, recorded together with targetJointPrevValue
    /// in AddWork_RotateAndScaleJoint.
    /// </summary>
    private Vector3 targetJointPrevScale = Vector3.one;

    /// <summary>
    /// Sizes are set by SetSliderSize. The touch area is kept a few units larger than the visible
    /// background in both layouts.
    /// </summary>
    public UIWidget mainBackground;
    public UIWidget mainBackground_TouchArea;
    public GameObject lightGizmo;

    public GameObject objSwitchButton; //translate/scale/rotate switch button

    public bool isGlobalPropMode;
    public int modeTypePropControl; //0=position/1=scale/2=rotation
    public Vector3 defaultLight = Vector3.zero;

    private Vector3 defaultScaleValue;
    private Vector3 defaultRotateValuve;

    /// <summary>
    /// Step-snap toggles. Rotation then jumps in 15-degree steps and movement in 0.5-unit steps
    /// instead of moving at continuous rates. The buttons only flip these flags.
    /// </summary>
    private bool isStepSnapRot;
    private bool isStepSnapMove;

    /// <summary>
    /// stepSnapValue collects rate times frame time toward the next step and is shared by every
    /// axis. stepSnapDelay is a pause in seconds, set to 0.1 after each step, during which
    /// updatePropControl and updateModelMover return early.
    /// </summary>
    private float stepSnapValue;
    private float stepSnapDelay;

    public poserPropController targetProp;
    public bool isHandPropMode;
    /// <summary>
    /// ID passed with every global prop history entry and with each reset of a global prop.
    /// </summary>
    public int curSelectedProp_UniqueID;

    /// <summary>
    /// True for hand and head joints. The W slider then scales the joint uniformly instead of
    /// turning a sub joint, and history entries carry scale as well as rotation.
    /// </summary>
    private bool isScaleParts;
    private void Awake()
    {
    }
    private void Start()
    {
       
        unlimitVector = new Vector2(1000.0f, 1000.0f);
 
    }

    /// <summary>
    /// Uses activeSelf, so the panel counts as alive when its own object is active even if a parent
    /// is inactive.
    /// </summary>
    public bool isAlive()
    {
        return this.gameObject.activeSelf;
    }

    /// <summary>
    /// Hides the panel and its extra widgets. Deactivating the object last also stops Update, so no
    /// slider input is applied until one of the SetData methods shows the panel again.
    /// </summary>
    public void SetHideAll()
    {
        poserMainManager.instance.ResetAxisGuide();
        buttonHandPose.gameObject.SetActive(false);
        buttonHeadProp.gameObject.SetActive(false);
        lightGizmo.gameObject.SetActive(false);
        this.gameObject.SetActive(false);
    }


    /// <summary>
    /// True only when the panel is neither in light mode nor moving a model. Prop modes also return
    /// true, because their flags are not checked here.
    /// </summary>
    public bool isJointMode()
    {
        if (isLightMode == false && isModelMover == false)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Polls global input, so releasing the mouse or the first finger anywhere on screen counts,
    /// not only over a slider. Only touches[0] is checked, so another finger lifting while the
    /// first stays down returns false.
    /// </summary>
    public bool isTouchUP()
    {
        if (Input.GetMouseButtonUp(0))
            return true;

        if (Input.touchCount > 0 && Input.touches[0].phase == TouchPhase.Ended)
            return true;

        return false;
    }
    /// <summary>
    /// Captures the undo baseline of the object on the panel: the model in model-mover mode, else
    /// the prop, the light or the joint. Hand props record no history. A hidden panel takes its
    /// baseline when it is shown again.
    /// </summary>
    public void SetOldPosition()
    {
        if (isAlive() == false)
            return;

        if (isModelMover)
        {
            prevPositionValue = targetModel.transform.position;
            prevRotationValue = targetModel.transform.eulerAngles;
        }
        else if (isGlobalPropMode)
        {
            // Prop baselines are taken in world position and world Euler angles, which is what
            // AddWorkHistory_Prop compares against on release.
            prevPositionValue = targetJoint.transform.position;
            prevScaleValue = targetJoint.transform.localScale;
            prevRotationValue = targetJoint.transform.eulerAngles;
        }
        else if (isLightMode)
        {
            prevLightValue = targetJoint.transform.localEulerAngles;
        }
        else if (isHandPropMode == false)
        {
            // The sub joint value is only stored when a sub joint exists, because RefreshPrevValue
            // drops its second argument otherwise.
            RefreshPrevValue(targetJoint.transform.localRotation, targetSubJoint != null ? targetSubJoint.transform.localRotation : Quaternion.identity);
            targetJointPrevScale = targetJoint.transform.localScale;
        }
    }

    /// <summary>
    /// Writes one history entry for each changed component: position, scale and rotation. The
    /// baselines are then set to the current values so melronex drag records only new changes.
    /// Values are compared in world position and world euler angles, with Vector3 != using Unity's
    /// approximate equality.
    /// </summary>
    void AddWorkHistory_Prop()
    {
        if (prevPositionValue != targetJoint.transform.position)
        {
            poserMainManager.instance.endMoveProp(curSelectedProp_UniqueID, prevPositionValue, targetJoint.transform.position);
        }

        if (prevScaleValue != targetJoint.transform.localScale)
        {
            poserMainManager.instance.endScaleProp(curSelectedProp_UniqueID, prevScaleValue, targetJoint.transform.localScale);
        }

        if (prevRotationValue != targetJoint.transform.eulerAngles)
        {
            poserMainManager.instance.endRotProp(curSelectedProp_UniqueID, prevRotationValue, targetJoint.transform.eulerAngles);
        }

        prevPositionValue = targetJoint.transform.position;
        prevScaleValue = targetJoint.transform.localScale;
        prevRotationValue = targetJoint.transform.eulerAngles;
    }

    /// <summary>
    /// Runs once per frame while the panel is active. Touch-up handling comes first: the sliders
    /// return to 0.5 before the mode's update method reads them, so the release frame applies no
    /// motion. History is then written from the baselines of whichever mode is set.
    /// </summary>
    void Update()
    {

        if (isTouchUP() == true)
        {
            // Exactly 0.5 is treated as no input by every update method. Resetting all four here
            // makes the sliders act as return-to-centre joysticks.
            sliderXAxis.value = 0.5f;
            sliderYAxis.value = 0.5f;
            sliderZAxis.value = 0.5f;
            sliderWAxis.value = 0.5f;

            // Clears any partial step and delay so melronex drag starts fresh.
            stepSnapValue = 0.0f;
            stepSnapDelay = 0.0f;

            if (isModelMover)
            {
                if (isChangeValue == true)
                {
                    // Only the old position and rotation are passed to endMoveModel. The baselines
                    // then move to the model's current pose, so a second drag records from where
                    // this one ended.
                    poserMainManager.instance.endMoveModel(prevPositionValue, prevRotationValue);
                    prevPositionValue = targetModel.transform.position;
                    prevRotationValue = targetModel.transform.eulerAngles;
                }
            }
            else
            {
                if (isGlobalPropMode)
                {
                    if (isChangeValue == true)
                    {
                        AddWorkHistory_Prop();
                    }
                }
                else
                {
                    // Hand props have no branch here, so their changes leave no history entry.
                    // isChangeValue is still cleared below.
                    if (isHandPropMode == false)
                    {
                        if (isLightMode == false)
                        {
                            if (isChangeValue == true)
                            {
                                // Scale-part joints record the main joint's rotation and scale.
                                // Other joints record the main and sub rotations together as one
                                // entry.
                                if (isScaleParts == true)
                                {
                                    poserMainManager.instance.AddWork_RotateAndScaleJoint(curSelectedModelID, targetJointPrevValue, targetJointPrevScale, targetJoint);
                                    // Becomes the baseline for melronex drag. Without this, the
                                    // next undo would jump back to the pose from before this drag.
                                    targetJointPrevValue = targetJoint.transform.localRotation;
                                    targetJointPrevScale = targetJoint.transform.localScale;
                                }
                                else
                                {
                                    poserMainManager.instance.AddWork_RotateJoint(curSelectedModelID, targetJointPrevValue, targetSubJointPrevValue, targetJoint, targetSubJoint);
                                    targetJointPrevValue = targetJoint.transform.localRotation;
                                    if (targetSubJoint != null)
                                    {
                                        targetSubJointPrevValue = targetSubJoint.transform.localRotation;
                                    }
                                }
                            }
                        }
                        else if (isChangeValue == true)
                        {
                            if (lightID < 2)
                            { //카메라는 스크롤 값을 조작하면 안되므로 예외입니다. 뷰어상에서 이벤트로 조작합니다.
                                poserMainManager.instance.AddWork_ChangeLight(lightID, prevLightValue, targetJoint.transform.localEulerAngles);
                                prevLightValue = targetJoint.transform.localEulerAngles;
                            }
                        }
                    }

                }
            }

            // Cleared for every mode, including hand props and the camera, so the next drag starts
            // with no pending change.
            isChangeValue = false;
        }

        // Mode dispatch. Model mover is checked before the prop flags. The camera, light ID 2 in
        // light mode, uses gesture control. Joints and lights 0 and 1 both end in
        // updateRotateValue.
        if (isModelMover)
        {
            updateModelMover();
        }
        else if(isGlobalPropMode)
        {
            updatePropControl();
        }
        else
        {
            if (isHandPropMode)
            {
                updatePropControl();
            }
            else
            {
                if (lightID == 2 && isLightMode)
                {
                    updateCameraGesture();
                }
                else
                {
                    updateRotateValue();
                }
            }
        }
    }

    /// <summary>
    /// Moves the prop along world axes. X below 0.5 moves +X and above moves −X; Y below moves down
    /// and above up; Z below moves +Z and above −Z. The rate per second is (2·|v−0.5|)^sliderAcce ·
    /// sliderPower. At full deflection the base is 1, so the rate is exactly sliderPower whatever
    /// the exponent.
    /// </summary>
    public void updatePropControl_move()
    {
        float adjustValue = 0.0f;

        // In step mode each axis adds its rate times frame time to stepSnapValue, and at 0.5 the
        // prop jumps 0.5 units, the counter resets and a 0.1 s pause starts. With sliderPower 2 at
        // full deflection the counter gains 2 per second, so a step fires every 0.25 s plus the
        // pause, about one step per 0.35 s.
        if (isStepSnapMove)
        {
            if (sliderXAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderXAxis.value) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                // All axes feed the same counter. Two axes held together reach the threshold
                // sooner, and only the axis whose addition crosses 0.5 takes the step.
                if (stepSnapValue >= 0.5f)
                {
                    // isChangeValue is set only when a step fires. A drag released before the
                    // counter reaches 0.5 therefore moves nothing and records nothing.
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;

                    targetJoint.transform.position += Vector3.right * 0.5f;
                }
            }
            else if (sliderXAxis.value > 0.5f)
            {
                adjustValue = (sliderXAxis.value - 0.5f) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 0.5f)
                {
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;

                    targetJoint.transform.position -= Vector3.right * 0.5f;
                }
            }

            if (sliderYAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderYAxis.value) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 0.5f)
                {
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;

                    targetJoint.transform.position += Vector3.down * 0.5f;
                }
            }
            else if (sliderYAxis.value > 0.5f)
            {
                adjustValue = (sliderYAxis.value - 0.5f) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 0.5f)
                {
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;

                    targetJoint.transform.position += Vector3.up * 0.5f;
                }
            }

            if (sliderZAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderZAxis.value) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 0.5f)
                {
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;

                    targetJoint.transform.position += Vector3.forward * 0.5f;
                }
            }
            else if (sliderZAxis.value > 0.5f)
            {
                adjustValue = (sliderZAxis.value - 0.5f) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 0.5f)
                {
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;

                    targetJoint.transform.position -= Vector3.forward * 0.5f;
                }
            }

        }
        else
        {

            // Continuous mode moves by rate × Time.deltaTime each frame, so the speed does not
            // depend on frame rate.
            if (sliderXAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderXAxis.value) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                isChangeValue = true;
                targetJoint.transform.position += Vector3.right * adjustValue * Time.deltaTime;
            }
            else if (sliderXAxis.value > 0.5f)
            {
                adjustValue = (sliderXAxis.value - 0.5f) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                // Negating the rate for the upper half lets the same += line move the prop the
                // opposite way.
                adjustValue = -adjustValue;
                isChangeValue = true;
                targetJoint.transform.position += Vector3.right * adjustValue * Time.deltaTime;
            }

            if (sliderYAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderYAxis.value) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                isChangeValue = true;
                targetJoint.transform.position += Vector3.down * adjustValue * Time.deltaTime;
            }
            else if (sliderYAxis.value > 0.5f)
            {
                adjustValue = (sliderYAxis.value - 0.5f) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                adjustValue = -adjustValue;
                isChangeValue = true;
                targetJoint.transform.position += Vector3.down * adjustValue * Time.deltaTime;
            }

            if (sliderZAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderZAxis.value) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                isChangeValue = true;
                targetJoint.transform.position += Vector3.forward * adjustValue * Time.deltaTime;
            }
            else if (sliderZAxis.value > 0.5f)
            {
                adjustValue = (sliderZAxis.value - 0.5f) * 2f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                adjustValue = -adjustValue;
                isChangeValue = true;
                targetJoint.transform.position += Vector3.forward * adjustValue * Time.deltaTime;
            }
        }
    }

    /// <summary>
    /// Scales the prop's local scale: W drives X, X drives Y, Y drives Z, and Z scales all three
    /// together. Below 0.5 shrinks and above grows, at half the move rate. At full deflection the
    /// change is sliderPower × 0.5 per second, for example 0.5 per second with power 1.
    /// </summary>
    public void updatePropControl_scale()
    {
        float adjustValue = 0.0f;

        if (sliderWAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderWAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
            // Subtracting a positive amount shrinks. The upper branch negates the amount, so the
            // same subtraction grows the prop.
            targetJoint.transform.localScale -= new Vector3(adjustValue * Time.deltaTime * 0.5f, 0.0f, 0.0f);
        }
        else if (sliderWAxis.value > 0.5f)
        {
            adjustValue = (sliderWAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(adjustValue * Time.deltaTime * 0.5f, 0.0f, 0.0f);
        }

        if (sliderXAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderXAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(0.0f,  adjustValue * Time.deltaTime * 0.5f, 0.0f);
        }
        else if (sliderXAxis.value > 0.5f)
        {
            adjustValue = (sliderXAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(0.0f, adjustValue * Time.deltaTime * 0.5f, 0.0f);
        }

        if (sliderYAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderYAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(0.0f, 0.0f, adjustValue * Time.deltaTime * 0.5f);
        }
        else if (sliderYAxis.value > 0.5f)
        {
            adjustValue = (sliderYAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(0.0f, 0.0f, adjustValue * Time.deltaTime * 0.5f);
        }

        if (sliderZAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderZAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(adjustValue * Time.deltaTime * 0.5f, adjustValue * Time.deltaTime * 0.5f, adjustValue * Time.deltaTime * 0.5f);
        }
        else if (sliderZAxis.value > 0.5f)
        {
            adjustValue = (sliderZAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetJoint.transform.localScale -= new Vector3(adjustValue * Time.deltaTime * 0.5f, adjustValue * Time.deltaTime * 0.5f, adjustValue * Time.deltaTime * 0.5f);
        }
    }

    /// <summary>
    /// Shared by hand and global prop modes. While stepSnapDelay is positive, the frame only counts
    /// it down, so no input is read during the 0.1 s pause after a snap step. After that,
    /// modeTypePropControl 0, 1 or 2 picks move, scale or rotate, and any other value does nothing.
    /// </summary>
    public void updatePropControl()
    {
        if (stepSnapDelay > 0.0f)
        {
            stepSnapDelay -= Time.deltaTime;
            return;
        }

        if (modeTypePropControl == 0)
        {
            updatePropControl_move();
        }
        else if (modeTypePropControl == 1)
        {
            updatePropControl_scale();

        }
        else if(modeTypePropControl == 2)
        {
            updatePropControl_Rotate();
        }
    }

    /// <summary>
    /// Moves the model along its own axes in 0.5-unit steps. W below 0.5 goes along its right axis
    /// and above against it. X below goes down its up axis and above up. Y below goes backward and
    /// above forward. As with prop steps, all axes share stepSnapValue and the 0.1 s pause.
    /// </summary>
    public void updateModelMover_StepMover()
    {
        float adjustValue = 0.0f;

        if (sliderWAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderWAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            stepSnapValue += adjustValue * Time.deltaTime;

            if (stepSnapValue >= 0.5f)
            {
                isChangeValue = true;
                stepSnapDelay = 0.1f;
                stepSnapValue = 0.0f;

                // Uses the model's transform.right rather than world right, so a turned model
                // moves relative to the way it faces.
                targetModel.transform.position += targetModel.transform.right * 0.5f;

            }
        }
        else if (sliderWAxis.value > 0.5f)
        {
            adjustValue = (sliderWAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            stepSnapValue += adjustValue * Time.deltaTime;

            if (stepSnapValue >= 0.5f)
            {
                isChangeValue = true;
                stepSnapDelay = 0.1f;
                stepSnapValue = 0.0f;

                targetModel.transform.position -= targetModel.transform.right * 0.5f;
            }
        }

        if (sliderXAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderXAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            stepSnapValue += adjustValue * Time.deltaTime;

            if (stepSnapValue >= 0.5f)
            {
                isChangeValue = true;
                stepSnapDelay = 0.1f;
                stepSnapValue = 0.0f;

                targetModel.transform.position -= targetModel.transform.up * 0.5f;
            }
        }
        else if (sliderXAxis.value > 0.5f)
        {
            adjustValue = (sliderXAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            stepSnapValue += adjustValue * Time.deltaTime;

            if (stepSnapValue >= 0.5f)
            {
                isChangeValue = true;
                stepSnapDelay = 0.1f;
                stepSnapValue = 0.0f;

                targetModel.transform.position += targetModel.transform.up * 0.5f;
            }
        }

        if (sliderYAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderYAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            stepSnapValue += adjustValue * Time.deltaTime;

            if (stepSnapValue >= 0.5f)
            {
                isChangeValue = true;
                stepSnapDelay = 0.1f;
                stepSnapValue = 0.0f;

                targetModel.transform.position -= targetModel.transform.forward * 0.5f;
            }
        }
        else if (sliderYAxis.value > 0.5f)
        {
            adjustValue = (sliderYAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            stepSnapValue += adjustValue * Time.deltaTime;

            if (stepSnapValue >= 0.5f)
            {
                isChangeValue = true;
                stepSnapDelay = 0.1f;
                stepSnapValue = 0.0f;

                targetModel.transform.position += targetModel.transform.forward * 0.5f;
            }
        }
    }

    /// <summary>
    /// Continuous version of the same mapping along the model's right, up and forward axes. The up
    /// and forward terms use negated axes times a rate that is itself negated for the upper half,
    /// so X above 0.5 moves up and Y above 0.5 moves forward.
    /// </summary>
    public void updateModelMover_NormalMove()
    {
        float adjustValue = 0.0f;
        if (sliderWAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderWAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
            targetModel.transform.position += targetModel.transform.right * adjustValue * Time.deltaTime;
        }
        else if (sliderWAxis.value > 0.5f)
        {
            adjustValue = (sliderWAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetModel.transform.position += targetModel.transform.right * adjustValue * Time.deltaTime;
        }

        if (sliderXAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderXAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
            targetModel.transform.position += -targetModel.transform.up * adjustValue * Time.deltaTime;
            
        }
        else if (sliderXAxis.value > 0.5f)
        {
            adjustValue = (sliderXAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetModel.transform.position += -targetModel.transform.up * adjustValue * Time.deltaTime;
           
        }

        if (sliderYAxis.value < 0.5f)
        {
            adjustValue = (0.5f - sliderYAxis.value) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
            targetModel.transform.position += -targetModel.transform.forward * adjustValue * Time.deltaTime;
        }
        else if (sliderYAxis.value > 0.5f)
        {
            adjustValue = (sliderYAxis.value - 0.5f) * 2f;
            adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue = -adjustValue;
            isChangeValue = true;
            targetModel.transform.position += -targetModel.transform.forward * adjustValue * Time.deltaTime;

        }
    }

    /// <summary>
    /// In model mode this runs the pause check, then movement, then yaw. The pause returns before
    /// both. Yaw uses factor 14, so full deflection gives a base of 7 and a rate of 7^sliderAcce ×
    /// sliderPower degrees per second, for example 7 degrees per second with exponent 1 and power
    /// 1.
    /// </summary>
    public void updateModelMover()
    {
        float adjustValue = 0.0f;

        if (stepSnapDelay > 0.0f)
        {
            stepSnapDelay -= Time.deltaTime;
            return;
        }

        if (isStepSnapMove)
        {
            updateModelMover_StepMover();
        }
        else
        {
            updateModelMover_NormalMove();
        }

        // Step yaw: below 0.5 the counter climbs to +15, and above 0.5 it falls to −15. Each
        // crossing turns the model 15 degrees. The counter is the same one the step mover used
        // earlier in this frame.
        if (isStepSnapRot)
        {
            if (sliderZAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderZAxis.value) * 14f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15f)
                {
                    // Adding to the y Euler angle turns the model about world Y even when it is
                    // tilted, because Unity applies the Y angle last.
                    targetModel.transform.eulerAngles += new Vector3(0.0f, 15.0f, 0.0f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }
            else if (sliderZAxis.value > 0.5f)
            {
                adjustValue = (sliderZAxis.value - 0.5f) * 14f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue -= adjustValue * Time.deltaTime;

                if (stepSnapValue <= -15.0f)
                {
                    targetModel.transform.eulerAngles += new Vector3(0.0f, -15.0f, 0.0f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }

        }
        else
        {
            if (sliderZAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderZAxis.value) * 14f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                targetModel.transform.eulerAngles += new Vector3(0.0f, adjustValue * Time.deltaTime, 0.0f);
                isChangeValue = true;
            }
            else if (sliderZAxis.value > 0.5f)
            {
                adjustValue = (sliderZAxis.value - 0.5f) * 14f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                adjustValue = -adjustValue;

                targetModel.transform.eulerAngles += new Vector3(0.0f, adjustValue * Time.deltaTime, 0.0f);
                isChangeValue = true;
            }
        }
    }
    /// <summary>
    /// Drives the orbit camera instead of a transform. W and X give the two pan velocities with
    /// factor 3, so full deflection gives a base of 1.5. Y and Z give movement with factor 2 and
    /// are scaled by frame time before the call, while the pan values are passed unscaled. Each
    /// value is positive on a slider's lower half.
    /// </summary>
    public void updateCameraGesture()
    {
        float adjustValue_R = 0.0f;
        float adjustValue_A = 0.0f;

        if (sliderWAxis.value < 0.5f)
        {
            adjustValue_R = (0.5f - sliderWAxis.value) * 3f;
            adjustValue_R = Mathf.Pow(adjustValue_R, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
        }
        else if (sliderWAxis.value > 0.5f)
        {
            adjustValue_R = (sliderWAxis.value - 0.5f) * 3f;
            adjustValue_R = Mathf.Pow(adjustValue_R, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            adjustValue_R = -adjustValue_R;
            isChangeValue = true;
        }

        if (sliderXAxis.value < 0.5f)
        {
            adjustValue_A = (0.5f - sliderXAxis.value) * 3f;
            adjustValue_A = Mathf.Pow(adjustValue_A, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
        }
        else if (sliderXAxis.value > 0.5f)
        {
            adjustValue_A = (sliderXAxis.value - 0.5f) * 3f;
            adjustValue_A = Mathf.Pow(adjustValue_A, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
            adjustValue_A = -adjustValue_A;

        }

        float adjustValue_E = 0.0f;
        float adjustValue_Z = 0.0f;

        if (sliderYAxis.value < 0.5f)
        {
            adjustValue_E = (0.5f - sliderYAxis.value) * 2f;
            adjustValue_E = Mathf.Pow(adjustValue_E, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
        }
        else if (sliderYAxis.value > 0.5f)
        {
            adjustValue_E = (sliderYAxis.value - 0.5f) * 2f;
            adjustValue_E = Mathf.Pow(adjustValue_E, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
            adjustValue_E = -adjustValue_E;
        }

        if (sliderZAxis.value < 0.5f)
        {
            adjustValue_Z = (0.5f - sliderZAxis.value) * 2f;
            adjustValue_Z = Mathf.Pow(adjustValue_Z, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

            isChangeValue = true;
        }
        else if (sliderZAxis.value > 0.5f)
        {
            adjustValue_Z = (sliderZAxis.value - 0.5f) * 2f;
            adjustValue_Z = Mathf.Pow(adjustValue_Z, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            isChangeValue = true;
            adjustValue_Z = -adjustValue_Z;
        }

        // isChangeValue stays true from the first deflection until touch-up. The zero checks below
        // therefore decide which of the two camera calls is made each frame.
        if (isChangeValue)
        {
            if (adjustValue_R != 0.0f || adjustValue_A != 0.0f)
            {
                poserMainManager.instance.gestureCameraConroller.SetMenualPanVelocity(adjustValue_R, adjustValue_A);
            }

            if (adjustValue_E != 0.0f || adjustValue_Z != 0.0f)
            {
                poserMainManager.instance.gestureCameraConroller.CameraMoveManual(adjustValue_E * Time.deltaTime, adjustValue_Z * Time.deltaTime);
            }
        }
    }

    /// <summary>
    /// Rotates the prop about its own local axes, since Transform.Rotate works in self space by
    /// default. Factor 10 gives a base of 5 at full deflection, so the rate is 5^sliderAcce ×
    /// sliderPower degrees per second. Step mode instead turns 15 degrees each time the shared
    /// counter reaches 15.
    /// </summary>
    public void updatePropControl_Rotate()
    {
        float adjustValue = 0.0f;

        // In step mode both halves of each slider add a positive amount to the counter. The
        // direction comes only from the sign of the 15-degree turn.
        if (isStepSnapRot)
        {
            if (sliderXAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderXAxis.value) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15.0f)
                {
                    targetJoint.transform.Rotate(Vector3.right * 15f);
  
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }
            else if (sliderXAxis.value > 0.5f)
            {
                adjustValue = (sliderXAxis.value - 0.5f) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15.0f)
                {
                    targetJoint.transform.Rotate(Vector3.left * 15f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }

            if (sliderYAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderYAxis.value) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15.0f)
                {
                    targetJoint.transform.Rotate(Vector3.up * 15f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }
            else if (sliderYAxis.value > 0.5f)
            {
                adjustValue = (sliderYAxis.value - 0.5f) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15.0f)
                {
                    targetJoint.transform.Rotate(Vector3.up * -15f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }

            if (sliderZAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderZAxis.value) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15.0f)
                {
                    targetJoint.transform.Rotate(Vector3.forward * 15f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }
            else if (sliderZAxis.value > 0.5f)
            {
                adjustValue = (sliderZAxis.value - 0.5f) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;

                stepSnapValue += adjustValue * Time.deltaTime;

                if (stepSnapValue >= 15.0f)
                {
                    targetJoint.transform.Rotate(Vector3.forward * -15f);
                    isChangeValue = true;
                    stepSnapDelay = 0.1f;
                    stepSnapValue = 0.0f;
                }
            }
        }
        else
        {
            if (sliderXAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderXAxis.value) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.right * adjustValue * Time.deltaTime);
                isChangeValue = true;
            }
            else if (sliderXAxis.value > 0.5f)
            {
                adjustValue = (sliderXAxis.value - 0.5f) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.right * -adjustValue * Time.deltaTime);
                isChangeValue = true;
            }

            if (sliderYAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderYAxis.value) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.up * adjustValue * Time.deltaTime);

                isChangeValue = true;
            }
            else if (sliderYAxis.value > 0.5f)
            {
                adjustValue = (sliderYAxis.value - 0.5f) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.up * -adjustValue * Time.deltaTime);

                isChangeValue = true;
            }

            if (sliderZAxis.value < 0.5f)
            {
                adjustValue = (0.5f - sliderZAxis.value) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.forward * adjustValue * Time.deltaTime);

                isChangeValue = true;
            }
            else if (sliderZAxis.value > 0.5f)
            {
                adjustValue = (sliderZAxis.value - 0.5f) * 10f;
                adjustValue = Mathf.Pow(adjustValue, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.forward * -adjustValue * Time.deltaTime);
                isChangeValue = true;
            }
        }
    }
    /// <summary>
    /// Handles joints and lights 0 and 1. It first shows one axis guide for the first off-centre
    /// slider, then rotates targetJoint locally: X about its X axis, Y about Y, and Z about Z for
    /// joints or light intensity for lights. Finally W either scales a scale-part joint or turns
    /// the sub joint. Rotation rates use factor 10, as in prop rotation.
    /// </summary>
    public void updateRotateValue()
    {
        // Both guides are hidden every frame and shown again only while a slider is off centre, so
        // they vanish as soon as Update recentres the sliders.
        SubAxisGuide.SetActive(false);
        AxisGuide.SetActive(false);

        if (isLightMode == false)
        {
            // Sliders are checked in X, Y, Z, W order and only the first off-centre one gets a
            // guide, even when several are held at once.
            if (sliderXAxis.value != 0.5f)
            {
                AxisGuide.SetActive(true);
                AxisGuide.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
            }
            else if (sliderYAxis.value != 0.5f)
            {
                AxisGuide.SetActive(true);
                AxisGuide.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
            }
            else if (sliderZAxis.value != 0.5f)
            {
                AxisGuide.SetActive(true);
                AxisGuide.transform.localEulerAngles = new Vector3(90.0f, 0.0f, 0.0f);
            }
            else if (sliderWAxis.value != 0.5f)
            {
                // Scale-part joints get no guide for W, because W scales rather than rotates them.
                // The sub-axis guide is turned 90 degrees about Z only when SubJointAxis is
                // exactly Vector3.right; any other axis gets the upright orientation.
                if (isScaleParts == false)
                {
                    SubAxisGuide.SetActive(true);
                    if (SubJointAxis == Vector3.right)
                    {
                        SubAxisGuide.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 90.0f);
                    }
                    else
                    {
                        SubAxisGuide.transform.localEulerAngles = new Vector3(0.0f, 0.0f, 0.0f);
                    }
                }
            }
        }

        float adjustValue = 0.0f;
        if (sliderXAxis.value < 0.5f)
        {
            float adjustValue_main = (0.5f - sliderXAxis.value) * 10f;
            adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            targetJoint.transform.Rotate(Vector3.right * adjustValue_main * Time.deltaTime);
            isChangeValue = true;
        }
        else if (sliderXAxis.value > 0.5f)
        {
            float adjustValue_main = (sliderXAxis.value - 0.5f) * 10f;
            adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            targetJoint.transform.Rotate(Vector3.right * -adjustValue_main * Time.deltaTime);
            isChangeValue = true;
        }

        if (sliderYAxis.value < 0.5f)
        {
            float adjustValue_main = (0.5f - sliderYAxis.value) * 10f;
            adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            targetJoint.transform.Rotate(Vector3.up * adjustValue_main * Time.deltaTime);

            // The signed Y rate is kept in adjustValue so that a sub joint with a nonzero
            // subJointForce can follow the main joint's Y turn further down.
            adjustValue = adjustValue_main;
            isChangeValue = true;
        }
        else if (sliderYAxis.value > 0.5f)
        {
            float adjustValue_main = (sliderYAxis.value - 0.5f) * 10f;
            adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
            targetJoint.transform.Rotate(Vector3.up * -adjustValue_main * Time.deltaTime);
            
            adjustValue = -adjustValue_main;
            isChangeValue = true;
        }

        // Light intensity changes linearly at 2 × |v−0.5| per second, without the acceleration
        // curve, and is clamped to 0–1.2. Starting from 0.7 at full upward deflection, it reaches
        // 1.2 after 0.5 s. These branches do not set isChangeValue themselves.
        if (isLightMode == true)
        {
            if (sliderZAxis.value < 0.5f)
            {
                float adjustValue_main = (0.5f - sliderZAxis.value) * 2f;
                targetJoint.GetComponent<Light>().intensity -= adjustValue_main * Time.deltaTime;
                if (targetJoint.GetComponent<Light>().intensity < 0.0f)
                {
                    targetJoint.GetComponent<Light>().intensity = 0.0f;
                }
            }
            else if (sliderZAxis.value > 0.5f)
            {
                float adjustValue_main = (sliderZAxis.value - 0.5f) * 2f;
                targetJoint.GetComponent<Light>().intensity += adjustValue_main * Time.deltaTime;
                if (targetJoint.GetComponent<Light>().intensity > 1.2f)
                {
                    targetJoint.GetComponent<Light>().intensity = 1.2f;
                }
            }
        }
        else
        {
            if (sliderZAxis.value < 0.5f)
            {
                float adjustValue_main = (0.5f - sliderZAxis.value) * 10f;
                adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.forward * adjustValue_main * Time.deltaTime);

                isChangeValue = true;
            }
            else if (sliderZAxis.value > 0.5f)
            {
                float adjustValue_main = (sliderZAxis.value - 0.5f) * 10f;
                adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                targetJoint.transform.Rotate(Vector3.forward * -adjustValue_main * Time.deltaTime);
                isChangeValue = true;
            }
        }

        // Uniform scale uses |v−0.5| with no multiplier, so full deflection gives 0.5^sliderAcce ×
        // sliderPower × 0.5 per second, for example 0.25 per second with exponent 1 and power 1.
        // The result is clamped to 0.7–2.5 by checking only the x component and then setting all
        // three components to the bound.
        if (isScaleParts)
        {
            if (sliderWAxis.value < 0.5f)
            {
                float adjustValue_main = 0.5f - sliderWAxis.value;
                adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower * Time.deltaTime * 0.5f;
                targetJoint.transform.localScale -= new Vector3(adjustValue_main, adjustValue_main, adjustValue_main);

                if (targetJoint.transform.localScale.x <= 0.7f)
                {
                    targetJoint.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                }
                isChangeValue = true;
            }
            else if (sliderWAxis.value > 0.5f)
            {
                float adjustValue_main = sliderWAxis.value - 0.5f;
                adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower * Time.deltaTime * 0.5f;
                targetJoint.transform.localScale += new Vector3(adjustValue_main, adjustValue_main, adjustValue_main);
                isChangeValue = true;

                if (targetJoint.transform.localScale.x > 2.5f)
                {
                    targetJoint.transform.localScale = new Vector3(2.5f, 2.5f, 2.5f);
                }
            }
        }
        else
        {
            if (targetSubJoint != null)
            {
                // With a force of exactly 0, the sub joint has its own W slider and turns about
                // SubJointAxis at the main rotation rate. With any other force, it turns about its
                // Y axis by subJointForce times the main Y rate. With the default 0.6666, a main
                // turn of 9 degrees per second turns the sub joint about 6 degrees per second.
                if (subJointForce == 0.0f)
                {
                    if (sliderWAxis.value < 0.5f)
                    {
                        float adjustValue_main = (0.5f - sliderWAxis.value) * 10f;
                        adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                        targetSubJoint.transform.Rotate(SubJointAxis * adjustValue_main * Time.deltaTime);
                        isChangeValue = true;
                    }
                    else if (sliderWAxis.value > 0.5f)
                    {
                        float adjustValue_main = (sliderWAxis.value - 0.5f) * 10f;
                        adjustValue_main = Mathf.Pow(adjustValue_main, poserMainManager.instance.myOptionData.sliderAcce) * poserMainManager.instance.myOptionData.sliderPower;
                        targetSubJoint.transform.Rotate(SubJointAxis * -adjustValue_main * Time.deltaTime);
                        isChangeValue = true;
                    }
                }
                else
                {
                    if (adjustValue != 0.0f)
                    {
                        // The follow turn is always about Vector3.up; SubJointAxis only applies in
                        // the zero-force branch above.
                        targetSubJoint.transform.Rotate(Vector3.up * adjustValue * Time.deltaTime * subJointForce);
                        isChangeValue = true;
                    }
                }
            }

            // For lights 0 and 1 the gizmo copies the light's local rotation, so it shows the
            // light's new direction while the slider is held.
            if (isChangeValue)
            {
                if (isLightMode == true && lightID != 2)
                {
                    lightGizmo.transform.localRotation = targetJoint.transform.localRotation;
                }
            }
        }
    }

    /// <summary>
    /// Called by the switch button with 0, 1 or 2 for move, scale or rotate.
    /// </summary>
    public void OnClickSwitchButton(int _value)
    {
       SetSwitchMode(_value);
    }


    /// <summary>
    /// Switches a prop panel between move (0), scale (1) and rotate (2). Every slider is first
    /// restored to full opacity and enabled, baselines are read from the target's local transform,
    /// and the sliders are recentred. The chosen mode then sets the slider count, labels and
    /// step-snap button. modeTypePropControl is stored last, so updatePropControl uses the new mode
    /// from then on.
    /// </summary>
    public void SetSwitchMode(int _targetMode)
    {
        Color colorNotLimit = new Color(1f, 1f, 1f, 1f);
        Color colorNoShow = new Color(1f, 1f, 1f, 0.2f);

        sliderXAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderXAxis.enabled = true;
    
        sliderYAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderYAxis.enabled = true;
    
        sliderZAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderZAxis.enabled = true;
    
        sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderWAxis.enabled = true;




        // These must be captured before sliders reset so melronex touch-up compares against the
        // state at the moment of switching.
        prevPositionValue = targetJoint.transform.localPosition;
        prevScaleValue = targetJoint.transform.localScale;
        prevRotationValue = targetJoint.transform.localEulerAngles;

        sliderXAxis.value = 0.5f;
        sliderYAxis.value = 0.5f;
        sliderZAxis.value = 0.5f;
        sliderWAxis.value = 0.5f;
        switch (_targetMode)
        {
            case 0:
                SetSliderSize(3);
                sliderWAxis.gameObject.SetActive(false);
                labelXName.gameObject.GetComponent<PoserFixedString>().SetText(124);
                labelYName.gameObject.GetComponent<PoserFixedString>().SetText(125);
                labelZName.gameObject.GetComponent<PoserFixedString>().SetText(141);
                labelJointName.gameObject.GetComponent<PoserFixedString>().SetText(158);
                buttonStepSnapRot.gameObject.SetActive(false);
                buttonStepSnapMove.gameObject.SetActive(true);
                RefreshStepSnapButton();
                break;
            case 1:
                // Hand props can only be scaled uniformly. X, Y and W are dimmed to alpha 0.2 and
                // disabled, leaving Z, which scales all three axes in updatePropControl_scale. W
                // is also hidden, as in the three-slider layout.
                if (isHandPropMode)
                {
                    SetSliderSize(3);
                    sliderWAxis.gameObject.SetActive(false);
                    labelWName.gameObject.GetComponent<PoserFixedString>().SetText(169);
                    labelXName.gameObject.GetComponent<PoserFixedString>().SetText(170);
                    labelYName.gameObject.GetComponent<PoserFixedString>().SetText(171);
                    labelZName.gameObject.GetComponent<PoserFixedString>().SetText(172);
                    labelJointName.gameObject.GetComponent<PoserFixedString>().SetText(159);

                    sliderXAxis.GetComponent<UISprite>().color = colorNoShow;
                    sliderXAxis.enabled = false;

                    sliderYAxis.GetComponent<UISprite>().color = colorNoShow;
                    sliderYAxis.enabled = false;

                    sliderWAxis.GetComponent<UISprite>().color = colorNoShow;
                    sliderWAxis.enabled = false;
                }
                else
                {
                    SetSliderSize(4);
                    sliderWAxis.gameObject.SetActive(true);
                    labelWName.gameObject.GetComponent<PoserFixedString>().SetText(169);
                    labelXName.gameObject.GetComponent<PoserFixedString>().SetText(170);
                    labelYName.gameObject.GetComponent<PoserFixedString>().SetText(171);
                    labelZName.gameObject.GetComponent<PoserFixedString>().SetText(172);
                    labelJointName.gameObject.GetComponent<PoserFixedString>().SetText(159);
                }
                buttonStepSnapRot.gameObject.SetActive(false);
                buttonStepSnapMove.gameObject.SetActive(false);
                break;
            case 2:
                SetSliderSize(3);
                sliderWAxis.gameObject.SetActive(false);
                labelXName.gameObject.GetComponent<PoserFixedString>().SetText(42);
                labelYName.gameObject.GetComponent<PoserFixedString>().SetText(43);
                labelZName.gameObject.GetComponent<PoserFixedString>().SetText(44);
                labelJointName.gameObject.GetComponent<PoserFixedString>().SetText(160);
                buttonStepSnapRot.gameObject.SetActive(true);
                RefreshStepSnapButton();
                break;
        }

        modeTypePropControl = _targetMode;
    }

    /// <summary>
    /// Shows the panel for a prop held in a hand. targetJoint becomes the prop's own object, so the
    /// prop update methods move it directly, and Update never writes history for this mode. The
    /// switch button is given the current modeTypePropControl, so the last chosen move, scale or
    /// rotate mode carries over between selections.
    /// </summary>
    public void SetDataForHandProps(poserPropController _selectedProp)
    {
        isScaleParts = false;

        // Three-slider prop layouts put the step-snap move button at x -209. SetDataForModel
        // places it at -344 beside its four-slider layout.
        buttonStepSnapMove.gameObject.transform.localPosition = new Vector3(-209, -745, 0);

        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }

        isHandPropMode = true;
        buttonCamLeft.gameObject.SetActive(false);
        buttonCamFoward.gameObject.SetActive(false);
        buttonCamRight.gameObject.SetActive(false);

        buttonMirrorJoint.gameObject.SetActive(false);


        targetProp = _selectedProp;


        buttonHandPose.gameObject.SetActive(false);
        buttonResetJoint.gameObject.SetActive(true);

        poserMainManager.instance.ResetAxisGuide();



        objSwitchButton.gameObject.SetActive(true);
        objSwitchButton.gameObject.GetComponent<PoserSwitchButton>().SetInit(this.gameObject, modeTypePropControl);

        isGlobalPropMode = false;
        isLightMode = false;
        isModelMover = false;

        lightGizmo.gameObject.SetActive(false);
        lightID = 0;

        targetJoint = _selectedProp.gameObject;
        targetProp = _selectedProp;

        spriteBackground.spriteName = "Img_PoserUI_TransformScroll_background05";
        spriteTitleIcon.spriteName = "Img_PoserUI_Icon_Objects_small";


        SetSwitchMode(modeTypePropControl);
    }

    /// <summary>
    /// Shows the panel for a prop placed in the scene, identified by _propUniqueID in history
    /// entries. All other mode flags are cleared, so only isGlobalPropMode is set and Update
    /// records prop history on release.
    /// </summary>
    public void SetDataForGlobalProps( int  _propUniqueID, GameObject _propObj)
    {
        buttonStepSnapMove.gameObject.transform.localPosition = new Vector3(-209, -745, 0);

        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }

        isHandPropMode = false;
        poserMainManager.instance.ResetAxisGuide();



        objSwitchButton.gameObject.SetActive(true);
        objSwitchButton.gameObject.GetComponent<PoserSwitchButton>().SetInit(this.gameObject, modeTypePropControl);


        spriteBackground.spriteName = "Img_PoserUI_TransformScroll_background05";
        spriteTitleIcon.spriteName = "Img_PoserUI_Icon_Objects_small";
        spriteTitleIcon.MakePixelPerfect();

        buttonHandPose.gameObject.SetActive(false);
        buttonCamLeft.gameObject.SetActive(false);
        buttonCamFoward.gameObject.SetActive(false);
        buttonCamRight.gameObject.SetActive(false);
        buttonResetJoint.gameObject.SetActive(true);
        buttonMirrorJoint.gameObject.SetActive(false);

        isScaleParts = false;
        isGlobalPropMode = true;
        isLightMode = false;
        isModelMover = false;

        lightGizmo.gameObject.SetActive(false);
        lightID = 0;

        isHandPropMode = false;




        targetJoint = _propObj;
        curSelectedProp_UniqueID = _propUniqueID;

        prevPositionValue = _propObj.transform.position;
        prevRotationValue = _propObj.transform.eulerAngles;
        prevScaleValue = _propObj.transform.localScale;


        SetSwitchMode(modeTypePropControl);
    }

    /// <summary>
    /// Shows the panel for moving and turning a whole model with four sliders: W, X and Y move
    /// along the model's axes and Z turns it. Baselines are the model's world position and Euler
    /// angles, which endMoveModel receives on release or reset. Both step-snap buttons are shown.
    /// </summary>
    public void SetDataForModel(poserModelController _targetModel, string _name)
    {
        objSwitchButton.SetActive(false);
        isGlobalPropMode = false;
        isHandPropMode = false;
        poserMainManager.instance.ResetAxisGuide();
        if ( this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
            
        }

        targetModel = _targetModel;

        // Taken before the mode flags switch, so the first drag after selecting the model records
        // from its pose at selection time.
        prevPositionValue = _targetModel.transform.position;
        prevRotationValue = _targetModel.transform.eulerAngles;

        spriteBackground.spriteName = "Img_PoserUI_TransformScroll_background04";
        spriteTitleIcon.spriteName = "Img_PoserUI_Icon_ModelSelected01";
        spriteTitleIcon.MakePixelPerfect();

        sliderXAxis.value = 0.5f;
        sliderYAxis.value = 0.5f;
        sliderZAxis.value = 0.5f;
        sliderWAxis.value = 0.5f;

        isScaleParts = false;
        labelJointName.text = _name;

        isLightMode = false;

        lightGizmo.SetActive(false);

        isModelMover = true;


        buttonResetJoint.gameObject.SetActive(true);
        buttonCamFoward.gameObject.SetActive(false);
        buttonCamLeft.gameObject.SetActive(false);
        buttonCamRight.gameObject.SetActive(false);

        buttonMirrorJoint.gameObject.SetActive(false);
        //Part 1
        Color colorNotLimit = new Color(1f, 1f, 1f, 1f);


        sliderXAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderXAxis.enabled = true;
        labelXName.gameObject.GetComponent<PoserFixedString>().SetText(125);

        sliderYAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderYAxis.enabled = true;
        labelYName.gameObject.GetComponent<PoserFixedString>().SetText(141);

        sliderZAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderZAxis.enabled = true;
        labelZName.gameObject.GetComponent<PoserFixedString>().SetText(43);

        sliderWAxis.gameObject.SetActive(true);
        sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderWAxis.enabled = true;
        labelWName.gameObject.GetComponent<PoserFixedString>().SetText(124);

        SetSliderSize(4);
        buttonStepSnapRot.gameObject.SetActive(true);



        buttonStepSnapMove.gameObject.transform.localPosition = new Vector3(-344, -745, 0);


        buttonStepSnapMove.gameObject.SetActive(true);
        



    }

    /// <summary>
    /// Any value other than 3 gives the wide four-slider layout. The background widens from 422 to
    /// 546 and the touch area from 430 to 552, with the title icon and name shifted left to match.
    /// </summary>
    public void SetSliderSize(int _slot = 3)
    {
        if (_slot == 3)
        {
            //Set Size
            spriteTitleIcon.gameObject.transform.localPosition = new Vector3(-368, -30, 0);
            labelJointName.gameObject.transform.localPosition = new Vector3(-333, -34, 0);
            mainBackground.width = 422;
            mainBackground.height = 854;


            mainBackground_TouchArea.width = 430;
            mainBackground_TouchArea.height = 860;
        }
        else
        {
            spriteTitleIcon.gameObject.transform.localPosition = new Vector3(-478, -30, 0);
            labelJointName.gameObject.transform.localPosition = new Vector3(-433, -34, 0);
            mainBackground.width = 546;
            mainBackground.height = 854;

            mainBackground_TouchArea.width = 552;
            mainBackground_TouchArea.height = 860;
        }
    }
    /// <summary>
    /// Shows the panel for light 0, light 1 or the camera (ID 2). For the lights, X and Y rotate, Z
    /// changes intensity, and the gizmo is shown and aligned. For the camera, four sliders drive
    /// updateCameraGesture, and the reset button gives way to three camera view buttons.
    /// _defaultValue holds the angles that OnClickResetJoint restores.
    /// </summary>
    public void SetDataForLight(string _name, GameObject _targetLight, Vector3 _defaultValue, int _lightID)
    {

        buttonStepSnapMove.gameObject.SetActive(false);
        buttonStepSnapRot.gameObject.SetActive(false);

        isGlobalPropMode = false;
        isHandPropMode = false;
        objSwitchButton.SetActive(false);
        poserMainManager.instance.ResetAxisGuide();

        isModelMover = false;
        if (_lightID == 2)
        {
            spriteBackground.spriteName = "Img_PoserUI_TransformScroll_background02";
            spriteTitleIcon.spriteName = "Img_PoserUI_Icon_CameraSelected02";
            lightGizmo.SetActive(false);
        }
        else
        {
            spriteBackground.spriteName = "Img_PoserUI_TransformScroll_background03";
            if (_lightID == 0)
            {
                spriteTitleIcon.spriteName = "Img_PoserUI_Icon_Light_small_01";
                
            }
            else
            {
                spriteTitleIcon.spriteName = "Img_PoserUI_Icon_Light_small_02";
            }

            lightGizmo.SetActive(true);
            lightGizmo.transform.localRotation = _targetLight.transform.localRotation;
        }
        spriteTitleIcon.MakePixelPerfect();

        sliderXAxis.value = 0.5f;
        sliderYAxis.value = 0.5f;
        sliderZAxis.value = 0.5f;
        sliderWAxis.value = 0.5f;

        poserMainManager.instance.ResetAxisGuide();

        Color colorNotLimit = new Color(1f, 1f, 1f, 1f);
        Color colorNoShow = new Color(1f, 1f, 1f, 0.2f);

        // Update reads lightID both to route ID 2 to camera gestures and to leave camera changes
        // out of history.
        lightID = _lightID;

        limitAngleX = unlimitVector;
        limitAngleY = unlimitVector;
        limitAngleZ = unlimitVector;
        limitAngleW = unlimitVector;

        isScaleParts = false;
        isLightMode = true;

        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
            
        }
        targetJoint = _targetLight;
        // Clearing the sub and mirror joints keeps updateRotateValue and OnClickMirrorJoint from
        // acting on parts of the previously selected joint.
        targetSubJoint = null;
        targetMirrorJoint = null;

        labelJointName.text = _name;
        defaultLight = _defaultValue;


        buttonHandPose.gameObject.SetActive(false);
        buttonHeadProp.gameObject.SetActive(false);
        buttonMirrorJoint.gameObject.SetActive(false);


        // Light baseline in local Euler angles, the same space AddWork_ChangeLight receives on
        // release.
        prevLightValue = _targetLight.transform.localEulerAngles;

        if (lightID == 2)
        {
            buttonResetJoint.gameObject.SetActive(false);
            buttonCamFoward.gameObject.SetActive(true);
            buttonCamLeft.gameObject.SetActive(true);
            buttonCamRight.gameObject.SetActive(true);

            //Part 1
            sliderXAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderXAxis.enabled = true;


            sliderYAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderYAxis.enabled = true;


            sliderZAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderZAxis.enabled = true;

            //Part 2
            sliderWAxis.gameObject.SetActive(true);
            sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderWAxis.enabled = true;
            labelWName.gameObject.GetComponent<PoserFixedString>().SetText(148);
            labelXName.gameObject.GetComponent<PoserFixedString>().SetText(149);
            labelYName.gameObject.GetComponent<PoserFixedString>().SetText(124);
            labelZName.gameObject.GetComponent<PoserFixedString>().SetText(125);
            
            SetSliderSize(4);



        }
        else
        {
            buttonResetJoint.gameObject.SetActive(true);
            buttonCamFoward.gameObject.SetActive(false);
            buttonCamLeft.gameObject.SetActive(false);
            buttonCamRight.gameObject.SetActive(false);
            //Part 1
            sliderXAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderXAxis.enabled = true;
            labelXName.gameObject.GetComponent<PoserFixedString>().SetText(42);

            sliderYAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderYAxis.enabled = true;
            labelYName.gameObject.GetComponent<PoserFixedString>().SetText(43);

            sliderZAxis.GetComponent<UISprite>().color = colorNotLimit;
            sliderZAxis.enabled = true;
            labelZName.gameObject.GetComponent<PoserFixedString>().SetText(134);

            sliderWAxis.gameObject.SetActive(false);
            SetSliderSize(3);
        }
    }

    /// <summary>
    /// Shows the panel for one joint of model _modelUniqueID. It reparents the axis guides onto the
    /// joint and sub joint, stores the joint, sub joint and mirror pair with the sub-joint force
    /// and axis, and takes rotation and scale baselines. It then adjusts the slider set from the
    /// joint's name. Name checks use Contains, so any joint whose name includes the text matches,
    /// and later checks override earlier W-slider setup.
    /// </summary>
    public void SetData(int _modelUniqueID, string _nameJoint, GameObject _joint, GameObject _subJoint, GameObject _mirrorJoint, float _subJointYValue, GameObject _mirrorSubJoint, Vector3 _subJointDir)
    {
        // The scale baseline is taken before isScaleParts is known, so it is ready if a name check
        // below turns scaling on.
        targetJointPrevScale = _joint.transform.localScale;
        isScaleParts = false;

        buttonStepSnapRot.gameObject.SetActive(false);
        buttonStepSnapMove.gameObject.SetActive(false);

        isGlobalPropMode = false;
        isHandPropMode = false;
        objSwitchButton.SetActive(false);
        isModelMover = false;

        spriteBackground.spriteName = "Img_PoserUI_TransformScroll_background01";
        spriteTitleIcon.spriteName = "Img_PoserUI_Icon_JointSelected01";
        spriteTitleIcon.MakePixelPerfect();


        buttonResetJoint.gameObject.SetActive(true);
        buttonCamFoward.gameObject.SetActive(false);
        buttonCamLeft.gameObject.SetActive(false);
        buttonCamRight.gameObject.SetActive(false);
        objSwitchButton.SetActive(false);
        // Parenting the guide with an identity local transform makes the rotations set in
        // updateRotateValue relative to the joint's own axes.
        AxisGuide.transform.parent = _joint.transform;
        AxisGuide.transform.localScale = Vector3.one;
        AxisGuide.transform.localRotation = Quaternion.identity;
        AxisGuide.transform.localPosition = Vector3.zero;
        AxisGuide.SetActive(false);
        SubAxisGuide.SetActive(false);
        lightGizmo.SetActive(false);
        // A Unity object converts to false when null or destroyed, so the sub guide is only moved
        // when a sub joint exists.
        if (_subJoint)
        {
            SubAxisGuide.transform.parent = _subJoint.transform;
            SubAxisGuide.transform.localScale = Vector3.one;
            SubAxisGuide.transform.localRotation = Quaternion.identity;
            SubAxisGuide.transform.localPosition = Vector3.zero;
        }

        labelXName.gameObject.GetComponent<PoserFixedString>().SetText(42);
        labelYName.gameObject.GetComponent<PoserFixedString>().SetText(43);
        labelZName.gameObject.GetComponent<PoserFixedString>().SetText(44);
        sliderXAxis.value = 0.5f;
        sliderYAxis.value = 0.5f;
        sliderZAxis.value = 0.5f;
        sliderWAxis.value = 0.5f;

        curSelectedModelID = _modelUniqueID;
        isLightMode = false;
        if (this.gameObject.activeSelf == false)
        {
            this.gameObject.SetActive(true);
        }

        labelJointName.text = _nameJoint;

        targetJoint = _joint;
        targetSubJoint = _subJoint;
        subJointForce = _subJointYValue;
        targetMirrorJoint = _mirrorJoint;
        targetMirrorSubJoint = _mirrorSubJoint;

        if (targetMirrorJoint == null) //반대 짝이 없으므로 버튼 제거
        {
            buttonMirrorJoint.gameObject.SetActive(false);
        }
        else
        {
            buttonMirrorJoint.gameObject.SetActive(true);
        }

        Color colorNotLimit = new Color(1f, 1f, 1f, 1f);
        Color colorNoLimit = new Color(1f, 1f, 1f, 0.2f);



        // Rotation baseline for the main joint. The sub joint's baseline follows below only when
        // one exists.
        targetJointPrevValue = targetJoint.transform.localRotation;
        //part 2
        if (targetSubJoint == null)
        {
            sliderWAxis.GetComponent<UISprite>().color = colorNoLimit;
            sliderWAxis.enabled = false;
            sliderWAxis.gameObject.SetActive(false);
            SetSliderSize(3);
        }
        else
        {
            targetSubJointPrevValue = targetSubJoint.transform.localRotation;

            // Only a zero force gets an independent W slider. A nonzero force hides W, because the
            // sub joint then follows the Y slider instead.
            if (subJointForce == 0.0f)
            {
                sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
                sliderWAxis.enabled = true;
                labelWName.gameObject.GetComponent<PoserFixedString>().SetText(45);
                sliderWAxis.gameObject.SetActive(true);
                SetSliderSize(4);
            }
            else
            {
                sliderWAxis.GetComponent<UISprite>().color = colorNoLimit;
                sliderWAxis.enabled = false;
                sliderWAxis.gameObject.SetActive(false);
                SetSliderSize(3);
            }
        }

        //Part 1
        sliderXAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderXAxis.enabled = true;

        sliderYAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderYAxis.enabled = true;

        sliderZAxis.GetComponent<UISprite>().color = colorNotLimit;
        sliderZAxis.enabled = true;

        // Forearm joints keep only the Z slider, and leg joints keep only X. Disabled sliders are
        // dimmed to alpha 0.2 and stop taking input.
        if (_joint.name.Contains("RightForeArm") || _joint.name.Contains("LeftForeArm"))
        {
            sliderXAxis.GetComponent<UISprite>().color = colorNoLimit;
            sliderXAxis.enabled = false;

            sliderYAxis.GetComponent<UISprite>().color = colorNoLimit;
            sliderYAxis.enabled = false;
        }

        if (_joint.name.Contains("LeftLeg") || _joint.name.Contains("RightLeg"))
        {
            sliderYAxis.GetComponent<UISprite>().color = colorNoLimit;
            sliderYAxis.enabled = false;

            sliderZAxis.GetComponent<UISprite>().color = colorNoLimit;
            sliderZAxis.enabled = false;
        }

        buttonHeadProp.gameObject.SetActive(false);

        if (_joint.name.Contains("RightFoot") || _joint.name.Contains("LeftFoot"))
        {
            labelWName.gameObject.GetComponent<PoserFixedString>().SetText(46);
        }


        // Hands and heads use W as a uniform scale slider and set isScaleParts, replacing any
        // sub-joint W setup above. curSelectedHandSide is 0 or 1 for a hand and -1 otherwise.
        // OnClickResetJoint and OnClickMirrorJoint read it to pick which hand pose to reset or
        // mirror.
        if (_joint.name.Contains("LeftHand"))
        {
            poserMainManager.instance.curSelectedHandSide = 0;

            buttonHandPose.gameObject.SetActive(true);


            SetSliderSize(4);
            {
                sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
                sliderWAxis.enabled = true;

                sliderWAxis.gameObject.SetActive(true);
                labelWName.text = poserMainManager.instance.GetXmlString(199);
                isScaleParts = true;
            }
        }
        else if (_joint.name.Contains("RightHand"))
        {
            poserMainManager.instance.curSelectedHandSide = 1;
            buttonHandPose.gameObject.SetActive(true);
            SetSliderSize(4);
            {
                sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
                sliderWAxis.enabled = true;

                sliderWAxis.gameObject.SetActive(true);
                labelWName.text = poserMainManager.instance.GetXmlString(199);
                isScaleParts = true;
            }

        }
        else
        {
            poserMainManager.instance.curSelectedHandSide = -1;
            buttonHandPose.gameObject.SetActive(false);

            if (_joint.name.Contains("Head"))
            {
                buttonHeadProp.gameObject.SetActive(true);

                SetSliderSize(4);
                {
                    sliderWAxis.GetComponent<UISprite>().color = colorNotLimit;
                    sliderWAxis.enabled = true;

                    sliderWAxis.gameObject.SetActive(true);
                    labelWName.text = poserMainManager.instance.GetXmlString(199);
                    isScaleParts = true;
                }
            }
        }

        // Set last. updateRotateValue and the sub guide's orientation read it from the next frame.
        SubJointAxis = _subJointDir;
    }

    /// <summary>
    /// Maps an angle to a 0–1 slider position that runs from 1 at _min to 0 at _max, after shifting
    /// it by one turn if it lies outside the range. For _min -90 and _max 90, 270 becomes -90 and
    /// maps to 1, and 0 maps to 0.5. Only one shift is made. Equal bounds give a zero divisor,
    /// which in float math yields infinity or NaN rather than an exception.
    /// </summary>
    public float GetSliderValue(float _curValue, float _min, float _max)
    {
        if (_curValue < _min)
        {
            _curValue += 360.0f;
        }

        if (_curValue > _max)
        {
            _curValue -= 360.0f;
        }

        float valuA = (_max - _curValue);
        float valuB = (_max - _min);

        float result = valuA / valuB;

        return result;
    }

    public bool CheckSelectedJoint(int _uniqueID, GameObject mainJoint, GameObject subJoint)
    {
        // True only outside light mode, when mainJoint is the current target and _uniqueID is the
        // current model.
        if (isLightMode == true)
        {
            return false;
        }

        if (targetJoint == mainJoint && curSelectedModelID == _uniqueID)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Lets outside undo/redo update the drag baselines so melronex record starts from the restored
    /// pose.
    /// </summary>
    public void RefreshPrevValue(Quaternion _mainValue, Quaternion _subValue)
    {
        targetJointPrevValue = _mainValue;
        // With no sub joint selected, the second value is dropped and the stored sub baseline
        // stays as it was.
        if (targetSubJoint != null)
        {
            targetSubJointPrevValue = _subValue;
        }
    }

    /// <summary>
    /// Sprite 01 marks a toggle that is on and 02 one that is off. Setting normalSprite as well as
    /// the current sprite makes the button's idle state show the same image.
    /// </summary>
    public void RefreshStepSnapButton()
    {
        if (isStepSnapRot == true)
        {
            buttonStepSnapRot.gameObject.GetComponent<UISprite>().spriteName = "Img_PoserUI_StepSnap01";
            buttonStepSnapRot.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            buttonStepSnapRot.normalSprite = "Img_PoserUI_StepSnap01";
        }
        else
        {
            buttonStepSnapRot.gameObject.GetComponent<UISprite>().spriteName = "Img_PoserUI_StepSnap02";
            buttonStepSnapRot.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            buttonStepSnapRot.normalSprite = "Img_PoserUI_StepSnap02";
        }

        
        if (isStepSnapMove == true)
        {
            buttonStepSnapMove.gameObject.GetComponent<UISprite>().spriteName = "Img_PoserUI_StepSnap01";
            buttonStepSnapMove.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            buttonStepSnapMove.normalSprite = "Img_PoserUI_StepSnap01";
        }
        else
        {
            buttonStepSnapMove.gameObject.GetComponent<UISprite>().spriteName = "Img_PoserUI_StepSnap02";
            buttonStepSnapMove.gameObject.GetComponent<UISprite>().MakePixelPerfect();
            buttonStepSnapMove.normalSprite = "Img_PoserUI_StepSnap02";
        }
    }

    /// <summary>
    /// Toggles step moves, shows a 2.5 s toast for the new state, and redraws both toggle buttons.
    /// The rotate toggle below works the same way with its own strings.
    /// </summary>
    public void OnClickStepSnapMove()
    {
        if (isStepSnapMove == false)
        {
            isStepSnapMove = true;
            poserMainManager.instance.toastMessageController.SetText(string.Empty, poserMainManager.instance.GetXmlString(195), 2.5f);
        }
        else
        {
            isStepSnapMove = false;
            poserMainManager.instance.toastMessageController.SetText(string.Empty, poserMainManager.instance.GetXmlString(196), 2.5f);
        }

        RefreshStepSnapButton();
    }

    public void OnClickStepSnap()
    {
        if (isStepSnapRot == false)
        {
            isStepSnapRot = true;
            poserMainManager.instance.toastMessageController.SetText(string.Empty, poserMainManager.instance.GetXmlString(193), 2.5f);
        }
        else
        {
            isStepSnapRot = false;
            poserMainManager.instance.toastMessageController.SetText(string.Empty, poserMainManager.instance.GetXmlString(194), 2.5f);
        }

        RefreshStepSnapButton();
    }

    /// <summary>
    /// Puts the current target back to its default and, except for hand props, records the change.
    /// Global props reset only the active mode's component. Joints reset rotation to zero and scale
    /// to one, plus the sub joint's rotation. Models go to the origin facing zero. Lights go to
    /// intensity 0.7 and the stored default angles. The closing SetOldPosition rebases the
    /// baselines on the reset values.
    /// </summary>
    public void OnClickResetJoint()
    {
        if(isGlobalPropMode == true)
        {
            // Each branch records from the stored baseline to the default value. SetOldPosition
            // then captures the new state before returning, so the next drag records from the
            // default.
            if (modeTypePropControl == 0)
            {
                poserMainManager.instance.endMoveProp(curSelectedProp_UniqueID, prevPositionValue, Vector3.zero);
                targetJoint.transform.localPosition = Vector3.zero;
            }
            else if(modeTypePropControl == 1)
            {
                targetJoint.transform.localScale = Vector3.one;
                poserMainManager.instance.endScaleProp(curSelectedProp_UniqueID, prevScaleValue, Vector3.one);
            }
            else
            {
                targetJoint.transform.localRotation = Quaternion.identity;
                poserMainManager.instance.endRotProp(curSelectedProp_UniqueID, prevRotationValue, Vector3.zero);
            }

            SetOldPosition();
            return;
        }


        // Hand props delegate to the prop's own reset methods and return without a history entry
        // or a baseline update.
        if ( isHandPropMode == true)
        {
            if (modeTypePropControl == 0)
            {
                targetProp.ResetPosition();
            }
            else if (modeTypePropControl == 1)
            {
                targetProp.ResetScale();
            }
            else
            {
                targetProp.ResetRotate();
            }

            return;
        }

        if (isLightMode)
        {
            // Intensity is reset but not recorded; only the angles go into the light history
            // entry.
            targetJoint.GetComponent<Light>().intensity = 0.7f;
            targetJoint.transform.localEulerAngles = defaultLight;
            poserMainManager.instance.AddWork_ChangeLight(lightID , prevLightValue, defaultLight);

        }
        else if (isModelMover)
        {
            targetModel.transform.position = Vector3.zero;
            targetModel.transform.eulerAngles = Vector3.zero;

            poserMainManager.instance.endMoveModel(prevPositionValue, prevRotationValue);
            
            prevPositionValue = targetModel.transform.position;
            prevRotationValue = targetModel.transform.localEulerAngles;


        }
        else
        {
            // Baselines are captured from the pose just before zeroing, so the history entry
            // undoes back to that pose.
            targetJointPrevValue = targetJoint.transform.localRotation;
            targetJointPrevScale = targetJoint.transform.localScale;
            targetJoint.transform.localEulerAngles = Vector3.zero;
            targetJoint.transform.localScale = Vector3.one;

            if (targetSubJoint != null)
            {
                targetSubJointPrevValue = targetSubJoint.transform.localRotation;
                targetSubJoint.transform.localEulerAngles = Vector3.zero;
            }

            if (isScaleParts == true)
            {
                poserMainManager.instance.AddWork_RotateAndScaleJoint(curSelectedModelID, targetJointPrevValue, targetJointPrevScale, targetJoint);
            }
            else
            {
                poserMainManager.instance.AddWork_RotateJoint(curSelectedModelID, targetJointPrevValue, targetSubJointPrevValue, targetJoint, targetSubJoint);
            }

            // A value of -1 means no hand is selected. Otherwise that hand side and 0 are passed
            // to SetHandPoseInstant.
            if (poserMainManager.instance.curSelectedHandSide != -1)
            {
                poserMainManager.instance.SetHandPoseInstant(poserMainManager.instance.curSelectedHandSide, 0);
            }
        }

        SetOldPosition();
    }

    /// <summary>
    /// Each button passes a fixed view index to resetOrbitCamera: 0 from OnClickResetCameraFoward,
    /// 1 from Left and 2 from Right.
    /// </summary>
    public void OnClickResetCameraLeft()
    {
         poserMainManager.instance.resetOrbitCamera(1);
    }
    public void OnClickResetCameraRight()
    {
        poserMainManager.instance.resetOrbitCamera(2);
    }
    public void OnClickResetCameraFoward()
    {
        poserMainManager.instance.resetOrbitCamera(0);
    }
    /// <summary>
    /// In model mode, asks the manager to mirror the whole model. Global props return at once.
    /// Otherwise the selected joint's pose is copied, mirrored, onto its counterpart and recorded
    /// as a change to the counterpart. Nothing happens when targetMirrorJoint is null, which
    /// SetData allows for joints without a counterpart.
    /// </summary>
    public void OnClickMirrorJoint()
    {
        if (isModelMover)
        {
            poserMainManager.instance.SetMirrorModel(curSelectedModelID, true);
        }
        else if (isGlobalPropMode == true)
        {
            return; //계산 낭비 방지
        }
        else
        {
            if (targetMirrorJoint != null)
            {
                Quaternion prevMain = Quaternion.identity;
                Quaternion prevSub = Quaternion.identity;
                Vector3 prevScale = targetMirrorJoint.transform.localScale;

                prevMain = targetMirrorJoint.transform.localRotation;


                // Negating x and w gives the same rotation as negating y and z, since q and −q are
                // one rotation. That is the rotation reflected across the plane normal to local X:
                // a turn about X is kept, and turns about Y and Z are reversed.
                targetMirrorJoint.transform.localRotation = new Quaternion(targetJoint.transform.localRotation.x * -1,
                                                                 targetJoint.transform.localRotation.y,
                                                                 targetJoint.transform.localRotation.z,
                                                                 targetJoint.transform.localRotation.w * -1);


                // The sub joint is mirrored through Euler angles by flipping only its Y angle.
                // prevSub stays the identity when there is no sub joint.
                if (targetSubJoint != null)
                {
                    prevSub = targetMirrorSubJoint.transform.localRotation;

                    targetMirrorSubJoint.transform.localEulerAngles = new Vector3(targetSubJoint.transform.localEulerAngles.x,
                                                                         targetSubJoint.transform.localEulerAngles.y * -1,
                                                                         targetSubJoint.transform.localEulerAngles.z);
                }

                // Scale parts copy the scale directly. History for the counterpart is recorded
                // with its own previous rotation and scale captured above.
                if (isScaleParts == true)
                {
                    targetMirrorJoint.transform.localScale= targetJoint.transform.localScale;
                    poserMainManager.instance.AddWork_RotateAndScaleJoint(curSelectedModelID, prevMain, prevScale, targetMirrorJoint);
                }
                else
                {
                    poserMainManager.instance.AddWork_RotateJoint(curSelectedModelID, prevMain, prevSub, targetMirrorJoint, targetMirrorSubJoint);
                }

                // When a hand is selected, the manager also mirrors that hand's pose, given the
                // side index.
                if (poserMainManager.instance.curSelectedHandSide == 0)
                {
                    poserMainManager.instance.SetHandPoseMirror(0);
                }
                else if (poserMainManager.instance.curSelectedHandSide == 1)
                {
                    poserMainManager.instance.SetHandPoseMirror(1);
                }
            }
        }

       
    }
}
