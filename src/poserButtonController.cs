using UnityEngine;

public class PoserButtonController : MonoBehaviour
{

    public UILabel labelIconName;
    public UISprite spriteIcon;

    /// <summary>
    /// Stays -1 unless set in the inspector, and is passed on unchanged.
    /// </summary>
    public int buttonIndex = -1;


    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    private void SetIcon()
    {

    }

    public void OnClickThis()
    {
        poserMainManager.instance.OnClickMainMenuButton(buttonIndex);
    }
}
