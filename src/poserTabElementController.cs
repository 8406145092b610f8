using UnityEngine;

/// <summary>
/// One icon of the loaded-objects bar. Category 0 is a model (type = model type), 1 a global
/// prop (type = prop index). A click selects the object; a second click within
/// DoubleClickTime also moves the camera to it.
/// </summary>
public class poserTabElementController : MonoBehaviour {
	public UILabel		labelName;
	public GameObject	objFocus;

	public int			uniqueID;
	public int			Category;
	public int			myType;

	private PoserUISelectorController	myParent;
	private const float	DoubleClickTime	= 0.3f;
	private float		lastClickTime	= -1000.0f;

	public void Init(PoserUISelectorController _parent, int _category, int _type, int _uniqueID)
	{
		myParent = _parent;
		Category = _category;
		myType = _type;
		uniqueID = _uniqueID;

		// Models show their type name, props the common objects name (as the name tag does).
		if (_category == 0)
		{
			labelName.text = poserMainManager.instance.GetXmlString(poserMainManager.instance.GetModelNameIndex(_type));
		}
		else
		{
			labelName.text = poserMainManager.instance.GetXmlString(168);
		}
	}

	public void SetFocus(bool _bFocus)
	{
		objFocus.SetActive(_bFocus);
	}

	// NGUI sends OnClick to the clicked object.
	void OnClick()
	{
		if (Time.time - lastClickTime <= DoubleClickTime)
		{
			lastClickTime = -1000.0f;
			myParent.OnDoubleClickElement(Category, uniqueID);
		}
		else
		{
			lastClickTime = Time.time;
			myParent.OnClickElement(Category, uniqueID);
		}
	}
}
