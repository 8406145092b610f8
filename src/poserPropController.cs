using UnityEngine;

public class poserPropController : MonoBehaviour
{
	public Material[] materialType;
	public PoserPropsType propType;
	public MeshRenderer myRenderer;
	bool isSelected;		// 피킹 선택 여부

	public int uniqueID;
	public int propID;
	public int propCategory;
	/// <summary>
	/// 0 means a global prop. Otherwise this is the unique ID of the model that owns this hand
	/// prop.
	/// </summary>
	public int parentModelUniqueID; // 내가 핸드프랍일 경우 특정 동작 모델에서 발생, 0이면 글로벌

	// 핸드 좌표 정보 
	public Vector3 defaultPosition;
	public Vector3 defaultRotation;
	public Vector3 defaultScale;

	// Use this for initialization
	void Start ()
	{

	}

	// Update is called once per frame
	void Update ()
	{
	}

	// 핸드프랍을 초기화
	public void InitHandProp ( int _parentModelUniqueID, int _propID, int _attachPosition, Vector3 _DefaultPosition, Vector3 _defaultRotation, Vector3 _defaultScale, bool _isSelect = false )
	{
		parentModelUniqueID = _parentModelUniqueID;
		propID = _propID;

		// 핸드 위치 정보 저장 
		defaultPosition = _DefaultPosition;
		defaultRotation = _defaultRotation;
		defaultScale = _defaultScale;

		// 손 좌표 선언
		if ( 0 == _attachPosition )
			propType = PoserPropsType.leftHand;
		else
			propType = PoserPropsType.rightHand;
		
		gameObject.transform.localPosition = _DefaultPosition;
		gameObject.transform.localEulerAngles = defaultRotation;			
		gameObject.transform.localScale = defaultScale;
		
		SetSelect( _isSelect );
	}

	// 현재 위치값으로 크기, 각도, 포지션 리셋
	public void ResetScale()
	{		gameObject.transform.localScale = defaultScale;	    }
	public void ResetRotate()
	{		gameObject.transform.localEulerAngles = defaultRotation;	    }
	public void ResetPosition()
	{		gameObject.transform.localPosition = defaultPosition;    }

	// 한꺼번에 리셋 
	public void ResetAll()
	{
		gameObject.transform.localScale = defaultScale;	
		gameObject.transform.localPosition = defaultPosition;
		gameObject.transform.localEulerAngles = defaultRotation;
	}

	// 글로벌 모델링 초기화
	public void InitGlobalProp ( int _categoryID, int _propID, int _propUniqueID, bool _bSelect = false )
	{
		propType = PoserPropsType.global;
		propCategory = _categoryID;
		propID = _propID;

		SetSelect( _bSelect );
	}

	public float FindGround()
	{
		 
		// Uses world-space collider bounds, so the value is the world Y of the lowest point and
		// needs a MeshCollider on this object.
		Vector3 bottom = GetComponent< MeshCollider>().bounds.min;

		return bottom.y;
	}

	// 컨트롤 모듈에서 선택가능한 포즈 모델일 경우 메터리얼 변경 
	public void SetSelect( bool _bOn)
	{
		// materialType must hold at least two entries: index 0 is unselected, index 1 is selected.
		if ( _bOn )	myRenderer.material = materialType[1];
		else	myRenderer.material = materialType[0];
		isSelected = _bOn;
	}

	public void RemoveMe()
	{
		// Removal goes through the gesture script, which must be present on this object.
		GetComponent<DigitalRubyShared.FingersPanRotateScaleScript>().DestroyThis();
	}

}
