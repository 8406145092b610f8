using UnityEngine;

public class PoserOptionSliderController : MonoBehaviour
{
	public UILabel labelName;
	public UILabel labelValue;
	public UISlider slider;

	public GameObject myParent = null;
	public int myID = 0;
	public int parentType = 0;

	public float minValue = 3f;
	public float maxValue = 10f;
	public float curValue = 4f;

	// Use this for initialization
	void Start ()
	{}

	// Update is called once per frame
	void Update ()
	{}

	public void Init ( GameObject _parent, int _id, string _name, float _min, float _max, float _cur, int _parentType = 0 )
	{
		parentType = _parentType;

		myParent = _parent;
		myID = _id;
		labelName.text = _name;
		// The label shows _cur at once, as OnValueChange would: a slider already at its new
		// position raises no change.
		labelValue.text = string.Format( "{0:F2}", _cur );

		float bottomFromZero = _max - _min;
		float curFormZero = _cur - _min;

		// Maps _cur into the slider's 0..1 range, e.g. min 3, max 10, cur 4 gives (4-3)/(10-3) ≈
		// 0.14. Equal min and max divide by zero.
		float newSlotValue = curFormZero/bottomFromZero;
	
		minValue = _min;
		maxValue = _max;
		curValue = _cur;
		
		slider.value = newSlotValue;

	}

	public void SetCurrentData( float _current )
	{
		float bottomFromZero = maxValue - minValue;
		float curFormZero = _current - minValue;

		float newSlotValue = curFormZero/bottomFromZero;
		
		curValue = _current;
		slider.value = newSlotValue;
	}

	public void OnValueChange()
	{
		// Converts back from slider 0..1 to min..max, the inverse of the mapping in Init.
		curValue = Mathf.Lerp( minValue, maxValue, slider.value );
		labelValue.text = string.Format( "{0:F2}", curValue );
		
		if ( null == myParent )
			return;

		// parentType 0 routes the change to the owning popup; any other value goes to the main
		// manager.
		if ( parentType == 0 ) // Sub Menu
			myParent.GetComponent<poserMainPopupController>().SetChangeOption_Slider ( myID, curValue );
		else 
			poserMainManager.instance.SetChangeSlider ( myID, curValue );

	}
}
