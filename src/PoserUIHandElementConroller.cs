/*
 * Drives one icon cell in a poser picker popup. One of four Init methods fills in the icon, index
 * and lock state, and a tap is sent back to the popup that built the cell. Each Init records
 * myType and the parent object, and OnClickThis later uses myType to choose which manager
 * component to fetch from that parent and pass myIndex to. In every Init the pro-only badge and
 * the plain lock badge are never shown together, and the selection highlight starts hidden until
 * SetSelect turns it on.
 */
using UnityEngine;

public class PoserUIHandElementConroller : MonoBehaviour
{
    /// <summary>
    /// Item index passed to the parent manager's SelectItem; it also sets the icon's sprite number.
    /// </summary>
    public int myIndex;
    public UISprite spriteIcon;
    public UISprite spriteSelector;
    public UISprite spriteLock;
    public UISprite spriteLock_ProOnly;
    public GameObject parentObject;
    public bool isLock = true;

    public bool isProOnly;
    public int myType; // 0 : posepreset // 1 : modelpose // 2 : headProp // 3: mainProp // 4: handPoseAndProp
    /// <summary>
    /// Matches myType value 4, the hand pose and prop case in OnClickThis.
    /// </summary>
    public static class PoserUIType { public const int POSERUIHAND = 4; }

    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }

    /// <summary>
    /// Sets up a main prop cell (myType 3). The icon name is the prefix plus the index padded to
    /// two digits, so prefix P and index 7 give P07. The prefix is joined into the format string
    /// itself, so any braces in it would be read as format items.
    /// </summary>
    public void InitMainProps(GameObject _parent, int _tapIndex, int _index, bool _isLock, string _iconName, bool _isProOnly)
    {
        myType = 3;
        parentObject = _parent;
        myIndex = _index;
        spriteIcon.spriteName = string.Format(_iconName + "{0:00}", _index);
        spriteIcon.MakePixelPerfect();
        isLock = _isLock;
        isProOnly = _isProOnly;
        // Pro-only takes priority over the lock flag: the pro badge shows and the plain lock stays
        // hidden.
        if(isProOnly)
        {
            spriteLock_ProOnly.gameObject.SetActive(true);
            spriteLock.gameObject.SetActive(false);
        }
        else
        {
            spriteLock_ProOnly.gameObject.SetActive(false);
            // Locked items are greyed and show the lock badge; unlocked ones are set back to
            // white, which undoes any earlier grey tint.
            if (_isLock == true)
            {
                spriteIcon.color = Color.gray;
                spriteLock.gameObject.SetActive(true);
            }
            else
            {

                spriteIcon.color = Color.white;
                spriteLock.gameObject.SetActive(false);
            }
        }
        
        spriteSelector.enabled = false;
    }
    /// <summary>
    /// Same setup as InitMainProps, but it tags the cell as a head prop (myType 2), so taps go to
    /// poserHeadPropPopupManager.
    /// </summary>
    public void InitPropElement(GameObject _parent, int _tapIndex, int _index,  bool _isLock, string _iconName, bool _isProOnly)
    {
        myType = 2;
        parentObject = _parent;
        myIndex = _index;
        spriteIcon.spriteName = string.Format(_iconName + "{0:00}", _index);
        spriteIcon.MakePixelPerfect();
        isLock = _isLock;
        isProOnly = _isProOnly;
        if (isProOnly)
        {
            spriteLock_ProOnly.gameObject.SetActive(true);
            spriteLock.gameObject.SetActive(false);
        }
        else
        {
            spriteLock_ProOnly.gameObject.SetActive(false);
            if (_isLock == true)
            {
                spriteIcon.color = Color.gray;
                spriteLock.gameObject.SetActive(true);
            }
            else
            {
                spriteIcon.color = Color.white;
                spriteLock.gameObject.SetActive(false);
            }
        }

        spriteSelector.enabled = false;
    }

    /// <summary>
    /// Model pose cell (myType 1). Unlike the other Init methods, the sprite number is one above
    /// the index, so index 0 shows icon 01 while SelectItem still receives 0.
    /// </summary>
    public void InitModelPose(GameObject _parent, int _tapIndex, int _index, bool _isLock, string _iconName, bool _isProOnly)
    {
        spriteLock.gameObject.SetActive(false);
        myType = 1;
        parentObject = _parent;
        myIndex = _index;
        spriteIcon.spriteName = string.Format(_iconName + "{0:00}", (_index+1));
        spriteIcon.MakePixelPerfect();
        isLock = _isLock;
        isProOnly = _isProOnly;
        if (isProOnly)
        {
            spriteLock_ProOnly.gameObject.SetActive(true);
            spriteLock.gameObject.SetActive(false);
        }
        else
        {
            spriteLock_ProOnly.gameObject.SetActive(false);
            if (_isLock == true)
            {
                spriteIcon.color = Color.gray;
                spriteLock.gameObject.SetActive(true);
            }
            else
            {
                spriteIcon.color = Color.white;
                spriteLock.gameObject.SetActive(false);
            }
        }

        spriteSelector.enabled = false;
    }

    /// <summary>
    /// Hand pose cell with a fixed sprite prefix. With the defaults it gets myType 0, so a caller
    /// that wants the hand pose and prop dispatch has to pass 4.
    /// </summary>
    public void Init(GameObject _parent, int _index,  bool _isLock, int _elementType=0,bool _isProOnly = false)
    {
        myType = _elementType;
        parentObject = _parent;
        myIndex = _index;
        spriteIcon.spriteName = string.Format("Img_PoserUI_Icon_HandPose_{0:00}", _index); 
        spriteIcon.MakePixelPerfect();
        isLock = _isLock;
        isProOnly = _isProOnly;
        if(isProOnly)
        {
            spriteLock_ProOnly.gameObject.SetActive(true);
            spriteLock.gameObject.SetActive(false);
        }
        else if (_isLock == true)
        {
            spriteIcon.color = Color.gray;
            spriteLock.gameObject.SetActive(true);
            spriteLock_ProOnly.gameObject.SetActive(false);
        }
        else
        {
            spriteIcon.color = Color.white;
            spriteLock.gameObject.SetActive(false);
            spriteLock_ProOnly.gameObject.SetActive(false);
        }

        spriteSelector.enabled = false;
    }

    public void SetSelect(bool bToggle)
    {
        spriteSelector.enabled = bToggle;
    }

    /// <summary>
    /// Sends the tap to the parent's manager chosen by myType. That component has to be on
    /// parentObject, and a myType outside 0 to 4 makes the tap do nothing.
    /// </summary>
    public void OnClickThis()
    {
        if(myType==0)
        {
            parentObject.GetComponent<poserPresetLoadPopupManager>().SelectItem(myIndex);
        }

        else if (myType == 1)
        {
            parentObject.GetComponent<poserModelPresetLoadPopupManager>().SelectItem(myIndex);
        }

        else if (myType == 2)
        {
            parentObject.GetComponent<poserHeadPropPopupManager>().SelectItem(myIndex);
        }

        else if (myType == 3)
        {
            parentObject.GetComponent<PoserMainPropPopupManager>().SelectItem(myIndex);
        }

        else if (myType == 4)
        {
            parentObject.GetComponent<PoserHandPoseAndPropPopupManager>().SelectItem(myIndex);
        }
    }
}
