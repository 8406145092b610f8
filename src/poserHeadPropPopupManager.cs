/*
 * Head prop picker popup for one model. Tab 0 lists hair styles, whose icon prefix and slot count
 * depend on the model type; tab 1 lists four glasses. For users who have not purchased, slots are
 * locked by an ad, by a purchase, or both, using the same free-time timer and ad reward as the
 * hand popup. OpenPopup stores the target model and opens tab 0 on its equipped hair. Tapping an
 * unlocked slot applies it at once through SetHairProp or SetGlassesProp. The countdown is redrawn
 * every FixedUpdate, and the grid is laid out again in LateUpdate when SelectTap sets
 * reserveRefresh.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class poserHeadPropPopupManager : MonoBehaviour
{
    public UIGrid GridController;

    public UILabel labelPurchase;
    public UILabel labelDesc;
    public UILabel labelTitle;
    public UILabel labelClosePopup;
    public UILabel labelAccept;

    public UIScrollView scrollMain;
    public UIGrid TapGrid;
    public UIScrollView scrollTap;

    /// <summary>
    /// Open tab: 0 means hair and any other value means glasses. It stays -1 until SelectTap runs.
    /// </summary>
    public int curSelectedTap = -1;
    /// <summary>
    /// Highlighted slot index. onClickAccept ignores negative values.
    /// </summary>
    public int curSelectedIndex = -1;

    /// <summary>
    /// Slot controllers for the open tab. Their GameObjects are destroyed each time SelectTap or
    /// Init rebuilds the grid.
    /// </summary>
    public List<PoserUIHandElementConroller> myPropList = new List<PoserUIHandElementConroller>();
    /// <summary>
    /// Tab buttons built by Init. OpenPopup uses an empty list to decide whether Init has to run.
    /// </summary>
    public List<PoserTapElementController> myTapList = new List<PoserTapElementController>();

    public bool bChangeThisPopup = false;

    /// <summary>
    /// Set by SelectTap so that LateUpdate repositions the grid and resets the scroll once.
    /// </summary>
    public bool reserveRefresh = false;

    /// <summary>
    /// Model set by OpenPopup. Its modelID chooses the hair icons, and onClickTap reads its
    /// equipped hair and accessory.
    /// </summary>
    public poserModelController targetModel = null;

    public UILabel labelWatchAds;

    private int curSelectedModelID = 0;

    // Use this for initialization
    void Start()
    {
        

    }

    void FixedUpdate()
    {
        // The countdown is shown only to users who have not purchased.
        if (poserMainManager.instance.IsPurchaseUser() == false)
        {
            float _getTime = poserMainManager.instance.FreeModeRemainTime_HandAndHeads();
            if (_getTime > 0)
            {
                // The int cast applies first, and minutes are not wrapped into hours, so 3600
                // seconds gives minutes 60 and seconds 0, shown as "60:00".
                int minutes = (int)_getTime / 60;
                int seconds = ((int)_getTime) % 60;

                labelWatchAds.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // When no free time is left, the label shows localized string 146.
                labelWatchAds.text = poserMainManager.instance.GetXmlString(146);
            }
        }
        else
        {
        }
    }

    public void OnClickVideoAds()
    {
        // A rewarded video starts only when free time is used up. Otherwise the list is rebuilt so
        // the locks match the remaining time.
        if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() <= 0)
        {
            poserMainManager.instance.StartVideoAds(AdRewardType.rewardMovieAds_HeadAndHands);
        }
        else
        {
            RefreshList();
        }
    }

    void LateUpdate()
    {
        // Lays the grid out again after SelectTap has replaced the slots.
        if (reserveRefresh == true)
        {
            GridController.Reposition();
            scrollMain.ResetPosition();
            reserveRefresh = false;
        }
    }

    /// <summary>
    /// Rebuilds the slots for a tab, highlights the tab button and the _defaultSelect slot.
    /// _modelType chooses the hair icon set and the hair slot count.
    /// </summary>
    public void SelectTap(int _tapIndex, int _defaultSelect = 0, int _modelType = 0)
    {
        curSelectedTap = _tapIndex;

        GameObject res = Resources.Load("PrefabUI_HandPoseSlot") as GameObject;

        for (int i = 0; i < myPropList.Count; i++)
        {
            // Old slots go through Unity's deferred Destroy, so a second layout pass is reserved
            // through reserveRefresh.
            GameObject.DestroyObject(myPropList[i].gameObject);
        }

        myPropList.Clear();

        int _count = 3;

        string _modelName = string.Empty;
        if (_tapIndex == 0)
        {
			// Hair slots default to 4. Model types 4 and 5 get 5 slots and type 9 gets 6; types
			// not listed keep 4 slots and get no hair prefix.
			_count = 4;

            switch (_modelType)
            {
                case 0:
                    _modelName = "Img_PoserUI_Icon_Poseset_Hair_Male_Standard_";
                    break;
                case 1:
                case 6:
                case 7:
                    _modelName = "Img_PoserUI_Icon_Poseset_Hair_Female_Standard_";
                    break;
                case 2:
                    _modelName = "Img_PoserUI_Icon_Poseset_Hair_Male_Shorty_";
                    break;
                case 3:
                case 8:
                    _modelName = "Img_PoserUI_Icon_Poseset_Hair_Female_Shorty_";
                    break;
                case 4:
                case 5:
                    _modelName = "Img_PoserUI_Icon_Poseset_Hair_Tiny_";
                    _count = 5;
                    break;
                case 9:
                    _modelName = "Img_PoserUI_Icon_Poseset_Hair_Male_Superhero_";
                    _count = 6;
                    break;
            }

            for (int i = 0; i < _count; i++)
            {
                GameObject _newEl = GameObject.Instantiate(res) as GameObject;
                _newEl.transform.parent = GridController.transform;
                _newEl.transform.localScale = Vector3.one;

                int _id = i;

                bool _isLockWatchAdsCheck = false;
                bool _isLockPurchaseCheck = false;

                if (poserMainManager.instance.IsPurchaseUser() == false)
                {
                    // Hair ids 3 and up are purchase-locked. For example, model type 9 has ids 0
                    // to 5, so ids 3 to 5 need a purchase.
                    if (_id >= 3)
                    {
                        _isLockPurchaseCheck = true;
                    }

                    if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() > 0)
                    {
                        if (_id < 3)
                        {
                            _isLockWatchAdsCheck = false;
                        }
                    }
                    else
                    {
                        // Without free time, id 0 is free and ids 1 and 2 need an ad. During free
                        // time, ids 0 to 2 are all free.
                        if (_id == 0)
                        {
                            _isLockWatchAdsCheck = false;
                            _isLockPurchaseCheck = false;
                        }
                        else if (_id <= 2)
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = false;
                        }
                    }

                    labelWatchAds.gameObject.SetActive(true);
                }
                else
                {
                    labelWatchAds.gameObject.SetActive(false);
                }

                // Hair slot 0 always uses the glasses icon name instead of the model's hair
                // prefix.
                if (_id == 0)
                {
                    _newEl.GetComponent<PoserUIHandElementConroller>().InitPropElement(gameObject, _tapIndex, _id, _isLockWatchAdsCheck, "Img_PoserUI_Icon_Prop_Glasses", _isLockPurchaseCheck);
                }
                else
                {
                    _newEl.GetComponent<PoserUIHandElementConroller>().InitPropElement(gameObject, _tapIndex, _id, _isLockWatchAdsCheck, _modelName, _isLockPurchaseCheck);
                }
                myPropList.Add(_newEl.GetComponent<PoserUIHandElementConroller>());
            }
        }
        else
        {
			_count = 4;

            _modelName = "Img_PoserUI_Icon_Prop_Glasses";

            // The glasses tab always has 4 slots with ids 0 to 3, all sharing one icon name.
            for (int i = 0; i < 4; i++)
            {
                GameObject _newEl = GameObject.Instantiate(res) as GameObject;
                _newEl.transform.parent = GridController.transform;
                _newEl.transform.localScale = Vector3.one;

                int _id = i;

                bool _isLockWatchAdsCheck = false;
                bool _isLockPurchaseCheck = false;

                if (poserMainManager.instance.IsPurchaseUser() == false)
                {
                    // Ids 2 and 3 are purchase-locked for users who have not purchased, whatever
                    // the free time.
                    if (_id >= 2)
                    {
                        _isLockPurchaseCheck = true;
                    }

                    if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() > 0)
                    {
                        if (_id < 2)
                        {
                            _isLockWatchAdsCheck = false;
                        }
                    }
                    else
                    {
                        // Without free time, id 0 is free and id 1 needs an ad. During free time,
                        // ids 0 and 1 are free.
                        if (_id == 0)
                        {
                            _isLockWatchAdsCheck = false;
                            _isLockPurchaseCheck = false;
                        }
                        else if (_id == 1)
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = false;
                        }
                    }

                    labelWatchAds.gameObject.SetActive(true);
                }
                else
                {
                    labelWatchAds.gameObject.SetActive(false);
                }

                _newEl.GetComponent<PoserUIHandElementConroller>().InitPropElement(gameObject, _tapIndex, _id, _isLockWatchAdsCheck, _modelName, _isLockPurchaseCheck);
                myPropList.Add(_newEl.GetComponent<PoserUIHandElementConroller>());
            }
        }

        // Only the tab button whose index equals _tapIndex is shown as selected.
        for (int j = 0; j < myTapList.Count; j++)
        {
            if (j == _tapIndex)
            {
                myTapList[j].SetSelect(true);
            }
            else
            {
                myTapList[j].SetSelect(false);
            }
        }

        GridController.Reposition();
        scrollMain.ResetPosition();
        curSelectedIndex = _defaultSelect;

        // Only highlights the slot. Hair and glasses are applied only by SelectItem.
        SelectItemOnly(curSelectedIndex);

        reserveRefresh = true;
    }

    /// <summary>
    /// Destroys all slots and tabs, builds two tab buttons labelled with localized strings 144 and
    /// 145, then calls SelectTap with the requested tab, slot and model type.
    /// </summary>
    public void Init(int _selectedTap = 0, int _selectID = 0, int _selectModelType = 0)
    {
        for(int i = 0; i < myPropList.Count; i++)
        {
            GameObject.DestroyObject(myPropList[i].gameObject);
        }
        myPropList.Clear();
        for (int i = 0; i < myTapList.Count; i++)
        {
            GameObject.DestroyObject(myTapList[i].gameObject);
        }
        myTapList.Clear();

        int _count = 2;
        GameObject res = Resources.Load("PoseTabElement") as GameObject;
        for (int i = 0; i < _count; i++)
        {
            GameObject _newEl = GameObject.Instantiate(res) as GameObject;
            _newEl.transform.parent = TapGrid.transform;
            _newEl.transform.localScale = Vector3.one;

            _newEl.GetComponent<PoserTapElementController>().Init(gameObject, poserMainManager.instance.GetXmlString(144 + i), i, false, 1);

            myTapList.Add(_newEl.GetComponent<PoserTapElementController>());
        }


        TapGrid.Reposition();

        SelectTap(_selectedTap, _selectID, _selectModelType);

        // Purchasers get the purchase label hidden. For users who have not purchased, it keeps its
        // current state.
        if (poserMainManager.instance.IsPurchaseUser())
        {
            labelPurchase.gameObject.SetActive(false);
        }
        else
        {
        }
    }

    public void OpenPopup(poserModelController _targetModel)
    {
        poserMainManager.instance.ShowUnderMainMenu(false);
        targetModel = _targetModel;

        gameObject.SetActive(true);

        bChangeThisPopup = false;

        // Init runs only on the first open. Both branches open tab 0 with the equipped hair as the
        // default slot and modelID as the model type.
        if (myTapList.Count == 0)
        {
            Init(0, _targetModel.EquipHairType, _targetModel.modelID);
        }
        else
        {
            SelectTap(0, _targetModel.EquipHairType, _targetModel.modelID);
        }
        
        curSelectedIndex = _targetModel.EquipHairType;

        RefreshText();
        SelectItemOnly(curSelectedIndex);
    }

    public void RefreshText()
    {
        for (int i = 0; i < myTapList.Count; i++)
        {
            // Re-reads the localized tab labels while keeping the existing tab buttons.
            myTapList[i].Init(gameObject, poserMainManager.instance.GetXmlString(144 + i), i, false, 1);
        }
    }


    public void RefreshList()
    {
        // Before any OpenPopup, model type 0 is used, which selects the male standard hair icons.
        if (targetModel == null)
        {
            Init(curSelectedTap, 0, 0);
        }
        else
        {
            Init(curSelectedTap, 0, targetModel.modelID);
        }
    }

    #region Slot Functions

    /// <summary>
    /// Moves the highlight to the slot whose myIndex matches, without checking locks or applying
    /// anything.
    /// </summary>
    public void SelectItemOnly(int _index)
    {
        curSelectedIndex = _index;

        for (int i = 0; i < myPropList.Count; i++)
        {
            if (myPropList[i].myIndex == _index)
            {
                myPropList[i].SetSelect(true);
            }
            else
            {
                myPropList[i].SetSelect(false);
            }
        }
    }

    /// <summary>
    /// The tapped slot is highlighted even when locked, but it is applied only when it is neither
    /// locked nor pro-only.
    /// </summary>
    public void SelectItem(int _index)
    {
        curSelectedIndex = _index;

        for (int i = 0; i < myPropList.Count; i++)
        {
            if (myPropList[i].myIndex == _index)
            {
                myPropList[i].SetSelect(true);

                if (myPropList[i].isLock == false && myPropList[i].isProOnly == false)
                {
                    if (curSelectedTap == 0)
                    {
                        // Tab 0 applies hair; any other tab applies glasses, using the same slot
                        // index.
                        poserMainManager.instance.SetHairProp(_index);
                    }
                    else
                    {
                        poserMainManager.instance.SetGlassesProp(_index);
                    }
                }
            }
            else
            {
                myPropList[i].SetSelect(false);
            }
        }
    }
    #endregion

    #region Popup Order Functions
    public void onClickClose()
    {
        // Restores the main menu hidden by OpenPopup, hides this popup, then notifies
        // poserMainManager.
        poserMainManager.instance.ShowUnderMainMenu(true);
        gameObject.SetActive(false);
        poserMainManager.instance.OnCloseHeadPropPopup();
    }

    public void onClickAccept()
    {
        if (curSelectedIndex < 0)
        {
            return;
        }


        // Sends the open tab and the selected slot as a preset. Nothing is sent while no slot is
        // selected.
        poserMainManager.instance.SetModelPreset(curSelectedTap, curSelectedIndex);
    }

    public void onClickTap(int _tapIndex)
    {
        // The default selection is the model's equipped hair on tab 0 and its equipped accessory
        // otherwise. This needs targetModel, which OpenPopup sets.
        SelectTap(_tapIndex, _tapIndex == 0 ? targetModel.EquipHairType : targetModel.EquipAcceType, targetModel.modelID);
    }

    #endregion

}
