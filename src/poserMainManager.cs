/*
 * Holds a plain settings record and a popup that either loads a new model or swaps the current
 * one. The popup reads the purchase state and a free-period timer from the shared
 * poserMainManager.instance. Each physics step it shows the remaining time as minutes and seconds,
 * or a localized label once the time is used up. openPopup stores the mode, hides the under-menu,
 * unlocks the first four entries and then calls Refresh to apply the purchase-dependent locks.
 * SelectModel acts on the stored mode, then hides the popup and restores the under-menu, as
 * closePopup does.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Data holder for purchase status, lighting, slider, camera and display options; bHasShadow starts
/// true and the other fields start at their type defaults.
/// </summary>
public class poserOptionData
{
    public bool bPurchased;
    public string id_Purchased;
    public string date_Purchased;
    
    public int curMaterial;

    public int curUniqueSeed;
    public int resolutionType;

    public Vector3 lightValue;
    public Vector3 backlightValue;

    public float sliderPower;
    public float sliderAcce;
    public float FOV;
    public int cntRunApp;
    public bool bReverseDragMode;

    public int AAStep;
    public int DPI_Mode;
    public poserLanguage curLanguage;
    public bool bHasShadow = true; 

}

public class poserLoadModelPopupController : MonoBehaviour
{
    public UILabel labelPopupName;
    public UISprite spriteIcon;
    /// <summary>
    /// 0 means loading a new model and any other value means changing the current one; openPopup
    /// sets it and SelectModel reads it.
    /// </summary>
    int currentMode=0;
    public UILabel labelPurchase;
    public UILabel labelPurchaseDesc;
    public UILabel labelWatchAds;
    public PoserUIButtonController_ModelSelect[] myChildren;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }

    public void FixedUpdate()
    {

        if (poserMainManager.instance.IsPurchaseUser() == false)
        {

            if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() > 0.0f)
            {
                float time = poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps();

                // The cast binds before the division, so 125.7 seconds becomes 125, giving 2
                // minutes and 5 seconds, shown as "02:05".
                int MinutesLeft = (int)time / 60;

                int iSecondsLeft = (int)time % 60;


                labelWatchAds.text = string.Format("{0:00}:{1:00}", MinutesLeft, iSecondsLeft);
            }
            else
            {
                labelWatchAds.text = poserMainManager.instance.GetXmlString(146);//광고보기
            }
        }
    }

    public void OnClickWatchAds()
    {
        // Ads only start once the free period has run out; while time remains, the click just
        // reapplies the locks.
        if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() <= 0.0f)
        {
            poserMainManager.instance.StartVideoAds(AdRewardType.rewardMovieAds_MainPresetAndProps);


        }
        else
        {
            Refresh();
        }
    }

    public void Refresh()
    {

        if (poserMainManager.instance.IsPurchaseUser() == true)
        {

            labelWatchAds.gameObject.SetActive(false);
            
            //제품을구입하세요. 문구 off
            labelPurchase.gameObject.SetActive(false);

            labelPurchaseDesc.gameObject.SetActive(false);
    
            //구입가능한거 전부 on
            for (int i = 1; i < 10; ++i)//in our pack.
            {
            
                myChildren[i].SetLock(false);

            }
        }
        else
        {
            labelWatchAds.gameObject.SetActive(true);
            labelPurchaseDesc.gameObject.SetActive(false);
            labelPurchase.gameObject.SetActive(true);

            if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() > 0.0f) {
                // Entries 1 to 4 unlock while free time remains.
                for (int i = 1; i < 5; ++i)//in free period.
                {

                    myChildren[i].SetLock(false);

                }
            }
            else {
                // After the free period ends, only entry 4 is relocked; the other entries keep
                // their current lock state.
                labelWatchAds.gameObject.SetActive(true);
                myChildren[4].SetLock(true);
            }
        }

    }


    //model open , mode 0  ,model change mode 1
    public void openPopup(int _mode)
    {
        poserMainManager.instance.ShowUnderMainMenu(false);

        labelPurchase.gameObject.SetActive(false);
        currentMode = _mode;
        gameObject.SetActive(true);

        if (_mode == 0)
        {
            labelPopupName.gameObject.GetComponent<PoserFixedString>().SetText(31);
            spriteIcon.spriteName = "Img_PoserUI_Icon_ImportModel02";
            spriteIcon.MakePixelPerfect();
        }
        else
        {
            labelPopupName.gameObject.GetComponent<PoserFixedString>().SetText(33);
            spriteIcon.spriteName = "Img_PoserUI_Icon_ModelChange01";
            spriteIcon.MakePixelPerfect();
        }

        // Entries 0 to 3 start unlocked each time the popup opens, and Refresh then adjusts the
        // locks from this starting point.
        for (int i = 0; i < 4; ++i)
        {

            myChildren[i].SetLock(false);

        }

        Refresh();
    }

    public void closePopup()
    {
        poserMainManager.instance.ShowUnderMainMenu(true);
        gameObject.SetActive(false);
    }

    public void SelectModel(int _modelIndex)
    {
        // Matches on myIndex rather than array position, so a model index need not equal its slot.
        int i = -1;
        for (i = 0; i < myChildren.Length; i++)
        {
            if (myChildren[i].myIndex == _modelIndex)
                break;

        }


        // A locked entry ignores the click and leaves the popup open.
        if (myChildren[i].isLock == true)
            return;


        labelPurchaseDesc.gameObject.SetActive(false);
        if (currentMode == 0)
        {
            // When the load limit is reached, a toast shows for 2 seconds and the popup stays
            // open.
            if (poserMainManager.instance.isLimitLoadModel())
            {
                poserMainManager.instance.toastMessageController.SetText(string.Empty, poserMainManager.instance.GetXmlString(116), 2.0f);
                return;
            }

            poserMainManager.instance.LoadNewModel(_modelIndex, false);

            

        }
        else
        {
            poserMainManager.instance.ChangeNewModel(_modelIndex);
        }

        gameObject.SetActive(false);
        poserMainManager.instance.ShowUnderMainMenu(true);
    }
}
