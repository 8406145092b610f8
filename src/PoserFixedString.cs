using UnityEngine;


//The TextLabelUpdater.cs is for text translation
//This PoserFixedString.cs is for default text Upadate

public class PoserFixedString : MonoBehaviour {

	//String table index.
	//If you won't need translation, then index is -1
	public int textIndex;

	public UILabel labelText = null;

	// Use this for initialization
	void Awake () {
		if (labelText == null) {
			labelText = GetComponent<UILabel>();
		}
	}
	
	// Use this for initialization
	void Start () {

	}

	/// <summary>
	/// Unlike ChangeLanguage, labelText is not null-checked here and the font is not changed.
	/// </summary>
	public void SetText(int _index) {
		textIndex = _index;
		labelText.text = poserMainManager.instance.GetXmlString(_index);
	}

	//new language
	public void ChangeLanguage(poserLanguage _newLanguageType) {

		if (labelText == null) {
			labelText = GetComponent<UILabel>();
		}

		if (labelText == null) {
			return;
		}


		labelText.trueTypeFont = poserMainManager.instance.GetFont(_newLanguageType);

		// A negative index means no translation: the font still switches, but the text stays as it
		// is.
		if (textIndex < 0) {
			return;
		}

		labelText.text = poserMainManager.instance.GetXmlString(textIndex);
	}


}
