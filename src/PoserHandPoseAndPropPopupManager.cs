/*
 * Hand pose and hand prop picker popup with two tabs, tab 0 for hand poses and tab 1 for hand
 * props, each showing a scrolling grid of slot prefabs. For users who have not purchased, each
 * slot is marked as locked by an ad, by a purchase, or both, depending on the remaining free time
 * from rewarded ads. OpenPopup is the entry point: it builds the tab buttons once through Init,
 * then goes through SelectTap, which rebuilds the slots and highlights the slot the model already
 * uses. Tapping an unlocked slot calls SelectItem, which applies the pose or prop through
 * poserMainManager right away. The free-time countdown is redrawn every FixedUpdate, and the grid
 * is laid out again in LateUpdate whenever SelectTap sets reserveRefresh.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class PoserHandPoseAndPropPopupManager : MonoBehaviour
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
    /// Open tab: 0 means hand poses and any other value means hand props. It stays -1 until
    /// SelectTap runs.
    /// </summary>
    public int curSelectedTap = -1;
    /// <summary>
    /// Slot index that is highlighted and sent by onClickAccept. A negative value makes
    /// onClickAccept return without doing anything.
    /// </summary>
    public int curSelectedIndex = -1;

    /// <summary>
    /// Slot controllers for the open tab. SelectTap and Init destroy each entry's GameObject before
    /// clearing the list, so this list owns those objects.
    /// </summary>
    public List<PoserUIHandElementConroller> myPropList = new List<PoserUIHandElementConroller>();
    /// <summary>
    /// Tab buttons built by Init. OpenPopup treats an empty list as the sign that Init has not run
    /// yet.
    /// </summary>
    public List<PoserTapElementController> myTapList = new List<PoserTapElementController>();

    public bool bChangeThisPopup = false;

    /// <summary>
    /// Set by SelectTap so that LateUpdate repositions the grid and resets the scroll once, then
    /// clears the flag.
    /// </summary>
    public bool reserveRefresh = false;

    /// <summary>
    /// Model whose hand state supplies the default selection. onClickTap reads it, so OpenPopup
    /// must run before any tab is tapped.
    /// </summary>
    public poserModelController targetModel = null;

    public UILabel labelWatchAds;

    /// <summary>
    /// Set by OpenPopup: 0 selects the left hand, and any other value selects the right hand.
    /// </summary>
    public int curHandSide = 0;

    // Use this for initialization
    void Start()
    {
    }

    void FixedUpdate()
    {
        // Only users who have not purchased get the countdown. For purchasers the label text is
        // left untouched.
        if (poserMainManager.instance.IsPurchaseUser() == false)
        {
            float _getTime = poserMainManager.instance.FreeModeRemainTime_HandAndHeads();
            if (_getTime > 0)
            {
                // The int cast applies before the division, so 125.7 seconds becomes 125, giving
                // minutes 2 and seconds 5, shown as "02:05".
                int minutes = (int)_getTime / 60;
                int seconds = ((int)_getTime) % 60;

                labelWatchAds.text = string.Format("{0:00}:{1:00}", minutes, seconds);
            }
            else
            {
                // When no free time is left, the label shows localized string 146 instead of a
                // countdown.
                labelWatchAds.text = poserMainManager.instance.GetXmlString(146);
            }
        }
        else
        {

        }
    }

    public void OnClickVideoAds()
    {
        // A rewarded video starts only once free time is used up. While time remains, the list is
        // rebuilt instead, so slot locks match the current time.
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
        // Second layout pass for slots created by SelectTap, which already laid the grid out once
        // when it built them.
        if (reserveRefresh == true)
        {
            GridController.Reposition();
            scrollMain.ResetPosition();
            reserveRefresh = false;
        }
    }

    /// <summary>
    /// Rebuilds the slot grid for a tab, highlights the matching tab button and highlights
    /// _defaultSelect. It only highlights and does not apply the pose or prop to the model.
    /// </summary>
    public void SelectTap(int _tapIndex, int _defaultSelect = 0)
    {
        curSelectedTap = _tapIndex;

        for (int i = 0; i < myPropList.Count; i++)
        {
            // The old slots are destroyed with Unity's deferred Destroy, which is why a second
            // layout pass is reserved through reserveRefresh.
            GameObject.DestroyObject(myPropList[i].gameObject);
        }
        myPropList.Clear();

        if (_tapIndex == 0)
        {
            GameObject res = Resources.Load("PrefabUI_HandPoseSlot") as GameObject;

            // The hand pose slot count comes from poserMainManager, and each slot id equals its
            // 0-based loop index.
            int _count = poserMainManager.instance.GetCountHandPreset();

            for (int i = 0; i < _count; i++)
            {
                int _id = i;
                GameObject _newEl = GameObject.Instantiate(res) as GameObject;
                _newEl.transform.parent = GridController.transform;
                _newEl.transform.localScale = Vector3.one;

                bool _isAdsLocked = false;
                bool _isPurchaseLocked = false;

                // Rule for users who have not purchased: ids 0 to 3 are free, ids 4 to 17 need an
                // ad, and ids 18 and up need both an ad and a purchase.
                if (poserMainManager.instance.IsPurchaseUser() == false)
                {
                    if (_id <= 3)
                    {
                        _isAdsLocked = false;
                    }
                    else if (_id < 18)
                    {
                        _isAdsLocked = true;
                        _isPurchaseLocked = false;
                    }
                    else
                    {
                        _isPurchaseLocked = true;
                        _isAdsLocked = true;
                    }

                    // Remaining free time lifts only the ad lock. For example, id 10 becomes free
                    // during free time, while id 20 stays purchase-locked.
                    if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() > 0)
                    {
                        _isAdsLocked = false;
                    }

                    // Label visibility is set inside the loop, so with zero presets neither label
                    // is touched.
                    labelPurchase.gameObject.SetActive(true);
                    labelWatchAds.gameObject.SetActive(true);


                }
                else
                {
                    labelWatchAds.gameObject.SetActive(false);
                    labelPurchase.gameObject.SetActive(false);
                }

                _newEl.GetComponent<PoserUIHandElementConroller>().Init(gameObject, _id, _isAdsLocked, PoserUIHandElementConroller.PoserUIType.POSERUIHAND, _isPurchaseLocked);
                myPropList.Add(_newEl.GetComponent<PoserUIHandElementConroller>());
            }
        }
        else
        {
            // The prop tab always has 9 slots with ids 0 to 8, built from a different prefab than
            // the pose tab.
            GameObject res = Resources.Load("PrefabUI_ModelPoseSlot") as GameObject;

            for (int i = 0; i < 9; i++)
            {
                int _id = i;
                GameObject _newEl = GameObject.Instantiate(res) as GameObject;
                _newEl.transform.parent = GridController.transform;
                _newEl.transform.localScale = Vector3.one;

                bool _isAdsLocked = false;
                bool _isPurchaseLocked = false;

                if (poserMainManager.instance.IsPurchaseUser() == false)
                {
                    // Ids 5 to 8 are purchase-locked for users who have not purchased, whatever
                    // the free time.
                    if (_id >= 5)
                    {
                        _isPurchaseLocked = true;
                    }

                    if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() > 0)
                    {
                        if (_id < 5)
                        {
                            _isAdsLocked = false;
                        }
                    }
                    else
                    {
                        // Without free time, ids 0 and 1 are free and ids 2 to 4 need an ad.
                        // During free time, ids 0 to 4 are all free.
                        if (_id <= 1)
                        {
                            _isAdsLocked = false;
                            _isPurchaseLocked = false;
                        }
                        else if (_id < 5)
                        {
                            _isAdsLocked = true;
                            _isPurchaseLocked = false;
                        }
                    }

                    labelWatchAds.gameObject.SetActive(true);
                }
                else
                {
                    labelWatchAds.gameObject.SetActive(false);
                }

                _newEl.GetComponent<PoserUIHandElementConroller>().InitPropElement(gameObject, _tapIndex, _id, _isAdsLocked, "Prop_Hands_", _isPurchaseLocked);
                // The type is set after InitPropElement so that prop slots report the same hand UI
                // type as the pose slots.
                _newEl.GetComponent<PoserUIHandElementConroller>().myType = PoserUIHandElementConroller.PoserUIType.POSERUIHAND;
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
        // The default slot is only highlighted here. SetHandPose and SetHandProp are called only
        // by SelectItem, so opening a tab never changes the model.
        curSelectedIndex = _defaultSelect;

        SelectItemOnly(curSelectedIndex);

        reserveRefresh = true;
    }

    /// <summary>
    /// Destroys all slots and tabs, builds exactly two tab buttons labelled with localized strings
    /// 38 and 37, then calls SelectTap for the requested tab and slot.
    /// </summary>
    public void Init(int _selectedTap = 0, int _selectID = 0)
    {
        for (int i = 0; i < myPropList.Count; i++)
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

            if (i == 0)
            {
                _newEl.GetComponent<PoserTapElementController>().Init(gameObject, poserMainManager.instance.GetXmlString(38), i, false, 3);
            }
            else
            {
                _newEl.GetComponent<PoserTapElementController>().Init(gameObject, poserMainManager.instance.GetXmlString(37), i, false, 3);

            }
            myTapList.Add(_newEl.GetComponent<PoserTapElementController>());
        }


        TapGrid.Reposition();

        // The tabs must exist before SelectTap runs, so that SelectTap can mark the selected tab.
        SelectTap(_selectedTap, _selectID);

        // Purchasers get the purchase label hidden. For users who have not purchased, its
        // visibility is left to what SelectTap set on the pose tab.
        if (poserMainManager.instance.IsPurchaseUser())
        {
            labelPurchase.gameObject.SetActive(false);
        }
        else
        {

        }
    }

    public void OpenPopup(poserModelController _targetModel, int handSide = 0)
    {
        curHandSide = handSide;

        poserMainManager.instance.ShowUnderMainMenu(false);
        targetModel = _targetModel;

        gameObject.SetActive(true);

        bChangeThisPopup = false;
        int _selectedID = 0;
        // The default slot and the title come from the chosen hand: 0 uses the left-hand pose and
        // string 29, and any other value uses the right-hand pose and string 30.
        if (handSide == 0)
        {
            _selectedID = _targetModel.curLeftHandPose;
            labelTitle.gameObject.GetComponent<PoserFixedString>().SetText(29);
        }
        else
        {
            _selectedID = _targetModel.curRightHandPose;
            labelTitle.gameObject.GetComponent<PoserFixedString>().SetText(30);

        }

        // Init runs only on the first open. Later opens reuse the tab buttons and rebuild only the
        // slots, always starting on tab 0.
        if (myTapList.Count == 0)
        {
            Init(0, _selectedID);
        }
        else
        {
            SelectTap(0, _selectedID);
        }

        curSelectedIndex = _selectedID;
        RefreshText();
        SelectItemOnly(curSelectedIndex);
    }

    public void RefreshText()
    {
        // Indexes 0 and 1 are read directly; this holds because Init always creates exactly two
        // tabs.
        if (myTapList.Count > 0)
        {
            myTapList[0].Init(gameObject, poserMainManager.instance.GetXmlString(38), 0, false, 3);
            myTapList[1].Init(gameObject, poserMainManager.instance.GetXmlString(37), 1, false, 3);
        }
    }

    public void RefreshList()
    {
        // Rebuilds the tabs and the current tab's slots with slot 0 as the selection. It is used
        // to refresh lock states after free time changes.
        Init(curSelectedTap, 0);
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
    /// For a locked or pro-only slot, curSelectedIndex still changes and every other slot is
    /// deselected, but the chosen slot is neither highlighted nor applied.
    /// </summary>
    public void SelectItem(int _index)
    {
        curSelectedIndex = _index;

        for (int i = 0; i < myPropList.Count; i++)
        {
            if (myPropList[i].myIndex == _index)
            {
                if (myPropList[i].isLock == false && myPropList[i].isProOnly == false)
                {
                    myPropList[i].SetSelect(true);
                    if (curSelectedTap == 0)
                    {
                        // Tab 0 applies a hand pose; any other tab applies a hand prop. The same
                        // index is used for either.
                        poserMainManager.instance.SetHandPose(_index);
                    }
                    else
                    {
                        poserMainManager.instance.SetHandProp(_index);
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
        // Restores the main menu hidden by OpenPopup before hiding this popup and notifying
        // poserMainManager.
        poserMainManager.instance.ShowUnderMainMenu(true);
        gameObject.SetActive(false);
        poserMainManager.instance.CloseHandPresetPopup();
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
        // The default selection follows what the target model currently uses on the chosen hand.
        // On the prop tab, that is the prop index from that hand's controller.
        if (_tapIndex == 0)
        {
            if (curHandSide == 0)
            {
                SelectTap(_tapIndex, targetModel.curLeftHandPose);
            }
            else
            {
                SelectTap(_tapIndex, targetModel.curRightHandPose);
            }
        }
        else
        {
            if (curHandSide == 0)
            {

                SelectTap(_tapIndex, targetModel.myLeftHandController.curPropIndex);
            }
            else
            {
                SelectTap(_tapIndex, targetModel.myRightHandController.curPropIndex);
            }
        }
    }
    #endregion
}
