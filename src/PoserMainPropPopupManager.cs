/*
 * Main prop picker popup with two tabs labelled by localized strings 167 and 168: tab 0 holds 12
 * figure props and tab 1 holds 7 normal props. For users who have not purchased, each slot is
 * locked by an ad, by a purchase, or both, depending on the remaining rewarded-ad free time.
 * Unlike direct-apply pickers, selecting a slot does not place anything. SelectItem only switches
 * between the Accept and Purchase labels, and onClickAccept loads the prop through LoadNewProp.
 * OpenPopup builds the tabs on first use through Init, shows tab 0 with no slot selected, and the
 * free-time countdown is redrawn every FixedUpdate.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PoserMainPropPopupManager : MonoBehaviour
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
    /// Open tab: 0 means figure props and any other value means normal props. It stays -1 until
    /// SelectTap runs.
    /// </summary>
    public int curSelectedTap = -1;
    /// <summary>
    /// Slot index used by onClickAccept. OpenPopup sets it to -1 so that nothing loads until a slot
    /// is tapped.
    /// </summary>
    public int curSelectedIndex = -1;

    /// <summary>
    /// Slot controllers for the open tab. Their GameObjects are destroyed whenever SelectTap or
    /// Init rebuilds the grid.
    /// </summary>
    public List<PoserUIHandElementConroller> myPropList = new List<PoserUIHandElementConroller>();
    /// <summary>
    /// Tab buttons built by Init. OpenPopup treats an empty list as meaning Init has not run.
    /// </summary>
    public List<PoserTapElementController> myTapList = new List<PoserTapElementController>();

    public bool bChangeThisPopup = false;

    /// <summary>
    /// Set by SelectTap so that LateUpdate repositions the grid and resets the scroll once.
    /// </summary>
    public bool reserveRefresh = false;

    public UILabel labelWatchAds;

    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate()
    {
        // The countdown is shown only to users who have not purchased. This popup reads the main
        // preset and prop timer, not the hand and head timer.
        if (poserMainManager.instance.IsPurchaseUser() == false)
        {
            float _getTime = poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps();
            if (_getTime > 0)
            {
                // The int cast applies first, so 59.9 seconds becomes 59, giving minutes 0 and
                // seconds 59, shown as "00:59".
                int minutes = (int)_getTime / 60;
                int seconds = ((int)_getTime) % 60;

                labelWatchAds.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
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
        // the locks reflect the remaining time.
        if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() <= 0)
        {
            poserMainManager.instance.StartVideoAds(AdRewardType.rewardMovieAds_MainPresetAndProps);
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
    /// Rebuilds the slots for a tab from one shared prefab, highlights the tab button and the
    /// _defaultSelect slot, and hides Accept until SelectItem finds an unlocked slot.
    /// </summary>
    public void SelectTap(int _tapIndex, int _defaultSelect = 0, int _modelType = 0)
    {
        curSelectedTap = _tapIndex;

        GameObject res = Resources.Load("PrefabUI_PropsSlot") as GameObject;

        // Old slots go through Unity's deferred Destroy, so a second layout pass is reserved
        // through reserveRefresh.
        for (int i = 0; i < myPropList.Count; i++)
        {
            GameObject.DestroyObject(myPropList[i].gameObject);
        }

        myPropList.Clear();

        int _count = 3;

        string _modelName = string.Empty;
        if (_tapIndex == 0)
        {
            _count = 12;

            for (int i = 0; i < _count; i++)
            {
                GameObject _newEl = GameObject.Instantiate(res) as GameObject;
                _newEl.transform.parent = GridController.transform;
                _newEl.transform.localScale = Vector3.one;

                // Slot ids start at 1, so figure ids run from 1 to 12, while the lock rules below
                // test the 0-based i.
                int _id = i + 1;

                bool _isLockWatchAdsCheck = false;
                bool _isLockPurchaseCheck = false;

                if (poserMainManager.instance.IsPurchaseUser() == false)
                {
                    // During free time, ids 1 to 8 are free and ids 9 to 12 need both an ad and a
                    // purchase.
                    if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() > 0)
                    {
                        if (i < 8)
                        {
                            _isLockWatchAdsCheck = false;
                        }
                        else
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = true;
                        }
                    }
                    else
                    {
                        // Without free time, ids 1 and 2 are free, ids 3 to 8 need an ad, and ids
                        // 9 to 12 also need a purchase.
                        if (i <= 1)
                        {
                            _isLockWatchAdsCheck = false;
                            _isLockPurchaseCheck = false;
                        }
                        else if (i < 8)
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = false;
                        }
                        else
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = true;
                        }
                    }

                    labelWatchAds.gameObject.SetActive(true);
                }
                else
                {
                    labelWatchAds.gameObject.SetActive(false);
                }

                _newEl.GetComponent<PoserUIHandElementConroller>().InitMainProps(gameObject, _tapIndex, _id, _isLockWatchAdsCheck, "Prop_figure_", _isLockPurchaseCheck);
                myPropList.Add(_newEl.GetComponent<PoserUIHandElementConroller>());
            }
        }
        else
        {
            // The normal prop tab has 7 slots with ids 1 to 7.
            _count = 7;
            _modelName = "Prop_Normal_";

            for (int i = 0; i < _count; i++)
            {
                GameObject _newEl = GameObject.Instantiate(res) as GameObject;
                _newEl.transform.parent = GridController.transform;
                _newEl.transform.localScale = Vector3.one;

                int _id = i + 1;

                bool _isLockWatchAdsCheck = false;
                bool _isLockPurchaseCheck = false;

                if (poserMainManager.instance.IsPurchaseUser() == false)
                {
                    // Ids 4 to 7 are purchase-locked for users who have not purchased, whatever
                    // the free time.
                    if (i > 2)
                    {
                        _isLockPurchaseCheck = true;
                    }

                    if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() > 0)
                    {
                        if (i <= 2)
                        {
                            _isLockWatchAdsCheck = false;
                        }
                    }
                    else
                    {
                        // Without free time, even ids 1 to 3 need an ad, so no slot on this tab is
                        // free. During free time, ids 1 to 3 are free.
                        if (i <= 2)
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = false;
                        }
                        else
                        {
                            _isLockWatchAdsCheck = true;
                            _isLockPurchaseCheck = true;
                        }


                    }

                    labelWatchAds.gameObject.SetActive(true);
                }                
                else
                {
                    labelWatchAds.gameObject.SetActive(false);
                }

                _newEl.GetComponent<PoserUIHandElementConroller>().InitMainProps(gameObject, _tapIndex, _id, _isLockWatchAdsCheck, _modelName, _isLockPurchaseCheck);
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

        SelectItemOnly(curSelectedIndex);
        // Accept stays hidden until SelectItem finds an unlocked, non-pro slot.
        labelAccept.gameObject.SetActive(false);

        reserveRefresh = true;
    }

    /// <summary>
    /// Destroys all slots and tabs, builds exactly two tab buttons labelled with localized strings
    /// 167 and 168, then calls SelectTap for the requested tab.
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

            _newEl.GetComponent<PoserTapElementController>().Init(gameObject, poserMainManager.instance.GetXmlString(167 + i), i, false, 2);

            myTapList.Add(_newEl.GetComponent<PoserTapElementController>());
        }


        TapGrid.Reposition();

        SelectTap(_selectedTap, _selectID, _selectModelType);

        // Purchasers get the purchase label hidden. For users who have not purchased, it keeps
        // whatever state it already had.
        if(poserMainManager.instance.IsPurchaseUser())
        {
            labelPurchase.gameObject.SetActive(false);
        }
        else
        {
        }
    }

    public void OpenPopup()
    {
        poserMainManager.instance.ShowUnderMainMenu(false);

        gameObject.SetActive(true);

        bChangeThisPopup = false;

        // Init runs only on the first open. Later opens rebuild only the slots, always on tab 0.
        if (myTapList.Count == 0)
        {
            Init(0, 0, 0);
        }
        else
        {
            SelectTap(0, 0, 0);
        }

        // Overrides the 0 that SelectTap set, so no slot is preselected and onClickAccept ignores
        // clicks until a slot is tapped.
        curSelectedIndex = -1;
        labelAccept.gameObject.SetActive(false);

        RefreshText();
        SelectItemOnly(curSelectedIndex);
    }

    public void RefreshText()
    {
        for (int i = 0; i < myTapList.Count; i++)
        {
            // Re-reads the localized tab labels so they follow any language change while the tabs
            // are kept.
            myTapList[i].Init(gameObject, poserMainManager.instance.GetXmlString(167 + i), i, false, 2);
        }
    }

    public void RefreshList()
    {
        // Rebuilds the tabs and the current tab's slots with slot 0 as the default, refreshing
        // lock states after free time changes.
        Init(curSelectedTap, 0, 0);
    }

    #region Slot Functions

    /// <summary>
    /// Moves the highlight to the slot whose myIndex matches, without touching the Accept or
    /// Purchase labels.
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
    /// The tapped slot is highlighted even when locked. Its lock state then decides whether Accept
    /// or Purchase is shown.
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
                    labelAccept.gameObject.SetActive(true);
                    labelPurchase.gameObject.SetActive(false);
                }
                else
                {
                    labelAccept.gameObject.SetActive(false);
                    labelPurchase.gameObject.SetActive(true);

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
        poserMainManager.instance.ShowUnderMainMenu(true);
        gameObject.SetActive(false);
    }

    public void onClickAccept()
    {
        if (curSelectedIndex < 0)
        {
            return;
        }
        // Loads the prop for the open tab and the selected slot. This is the only place a prop
        // from this popup is applied.
        poserMainManager.instance.LoadNewProp(curSelectedTap, curSelectedIndex, false, 0);
    }

    public void onClickTap(int _tapIndex)
    {
        // Switching tabs resets the selection to 0 instead of reading anything the model currently
        // uses.
        SelectTap(_tapIndex);
    }
    #endregion
}
