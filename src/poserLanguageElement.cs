using UnityEngine;

[System.Serializable]
public class PoserLanguageElement : MonoBehaviour
{
    public poserMainPopupController myParent;

    public int myIndex;

    public UISprite spriteSelector;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnClickThis()
    {
        myParent.OnClickSetLanguage(myIndex);
    }

    public void SetSelect(bool _isOn)
    {
        spriteSelector.gameObject.SetActive(_isOn);
    }
}
