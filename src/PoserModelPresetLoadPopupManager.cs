/*
 * Runs the popup for picking a body or model preset. Init builds one tab per entry of
 * poserMainManager.instance.BodyPresetCategory. SelectTap fills the grid with that category's
 * poses and marks each as locked or pro-only, and SelectItem applies a pick through
 * SetModelPreset. Lock state depends on purchase status and the free-mode timer, so
 * OnClickWatchAds and the refresh methods rebuild the slots. bChangeThisPopup records whether any
 * preset was applied since OpenPopup, and onClickClose commits with AcceptModelPreset only in that
 * case.
 */
using UnityEngine;
using System.Collections.Generic;

public class poserModelPresetLoadPopupManager : MonoBehaviour {

	public UIGrid GridController;
	public UILabel	labelPurchase;
	public UILabel	labelDesc;
	public UILabel	labelTitle;
	public UILabel	labelClosePopup;
	public UILabel	labelAccept;
	public UILabel	labelWatchAds;


	public UIScrollView		scrollMain;
	public UIGrid TapGrid;
	public UIScrollView		scrollTap;

	/// <summary>
	/// Set by SelectItem when a preset is applied and cleared by OpenPopup; onClickClose reads it
	/// to decide whether to call AcceptModelPreset.
	/// </summary>
	public bool				bChangeThisPopup	= false;

	/// <summary>
	/// Position in BodyPresetCategory and myTapList; stays -1 until SelectTap first runs.
	/// </summary>
	public int				curSelectedTap		= -1;
	/// <summary>
	/// -1 means no pose is picked, and onClickAccept ignores clicks in that state.
	/// </summary>
	public int				curSelectedIndex	= -1;

	public List<PoserUIHandElementConroller>	myPoseList		= new List<PoserUIHandElementConroller>();
	public List<PoserTapElementController>		myTapList		= new List<PoserTapElementController>();


	// Use this for initialization
	void Start () {
	
	}

    //Actions
    public void OnClickWatchAds()
    {
        // While the free-mode timer is running no ad is started; the current tab is rebuilt
        // instead, which reruns the unlock step in SelectTap.
        if (poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() > 0)
        {
            RefreshThisCategory();
            
            return;
        }

        poserMainManager.instance.StartVideoAds(AdRewardType.rewardMovieAds_MainPresetAndProps);

    }

    void FixedUpdate()
    {
        // Purchase users get no label update here; SelectTap hides the label for them.
        if (poserMainManager.instance.IsPurchaseUser() == true)
        {
        }
        else
        {
            // Remaining seconds become mm:ss: 125.7 truncates to 125, giving 2 and 5, shown as
            // "02:05". At zero or below, the label shows the string that GetXmlString returns.
            float later = poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps();
            if (later > 0)
            {
                int mi = (int)later / 60;
                int s = (int)later % 60;
                labelWatchAds.text = string.Format("{0:00}:{1:00}", mi, s);
            }
            else
            {
                labelWatchAds.text = poserMainManager.instance.GetXmlString(146);
            }
        }
    }

    /// <summary>
    /// Second layout pass requested by SelectTap through reserveRefresh; it runs once and then
    /// clears the flag.
    /// </summary>
    void LateUpdate()
    {
        if ( reserveRefresh == true)
        {
            GridController.Reposition();
            scrollMain.ResetPosition();
            reserveRefresh = false;
        }
    }
	

    public bool reserveRefresh = false;
    //Set all list in this taps
    public void SelectTap(int _tapIndex)
    {
        curSelectedTap = _tapIndex;
        
        // destroy exist item
        GameObject resPrefab = Resources.Load("PrefabUI_ModelPoseSlot") as GameObject;
        // Old slots are removed with the deferred DestroyObject, so they can still be children of
        // the grid during the Reposition call below; the LateUpdate pass lays the grid out again.
        for (int i=0; i<myPoseList.Count; i++)
        {
            GameObject.DestroyObject(myPoseList[i].gameObject);            
        }
        myPoseList.Clear();

        // Create item from Element Object.
		int ChildrenCount = poserMainManager.instance.BodyPresetCategory[_tapIndex].GetComponent<poserBodyPresetGorupController>().myChildrenPose.Count;
		// Pose count and icon name come from the poserBodyPresetGorupController on the chosen
		// category object, so _tapIndex must lie within BodyPresetCategory.
		string iconFileName = poserMainManager.instance.BodyPresetCategory [_tapIndex].GetComponent<poserBodyPresetGorupController> ().iconName;
        for (int i = 0; i<ChildrenCount; i++)
        {
			GameObject _item = (GameObject)Instantiate(resPrefab);
            _item.transform.parent = GridController.transform;
            _item.transform.localScale = Vector3.one;

            bool bLock = false;
            bool bPro = false;
            // Purchase users keep every slot unlocked and non-pro.
            if( poserMainManager.instance.IsPurchaseUser() == true )
            {
                labelWatchAds.gameObject.SetActive(false);
            }
            else
            {
                // For non-purchasers, tab 0 leaves slots 0 to 3 open, locks 4 and up, and marks 12
                // and up pro. Tabs 1 to 3 lock every slot, with pro from 12. Tabs 4 and 5 lock
                // every slot, with pro from 10. Later tabs mark every slot pro but leave bLock
                // false.
                if(_tapIndex == 0)  // 0번첫째 사람은.
                {
                    if (i < 4)  // 0~3 무료.
                    {
                        bLock = false;
                    }
                    else // 4~n광고
                    {
                        bLock = true;

                        if (i >= 12) // 12~n pro
                            bPro = true;
                    }
                }
                else if (_tapIndex <= 3) // 남자, 여자, 기타 
                {
                    bLock = true;

                    if (i < 12)
                        bPro = false;
                    else
                        bPro = true;

                }
                else if (_tapIndex <= 5) // 고양이 또는 강아지.
                {
                    bLock = true;

                    if (i < 10)
                        bPro = false;
                    else
                        bPro = true;
                }
                else
                {
                    bPro = true;
                }
            }

            // free mode
            if(poserMainManager.instance.FreeModeRemainTime_MainPresetAndProps() > 0)
            {
                // An active free-mode timer clears bLock for everyone but leaves bPro, so pro-only
                // slots still can't be applied by non-purchasers.
                bLock = false;
            }

            _item.GetComponent<PoserUIHandElementConroller>().InitModelPose(this.gameObject, _tapIndex, i, bLock, iconFileName, bPro);
            myPoseList.Add(_item.GetComponent<PoserUIHandElementConroller>());
        }

        // Tap Select.
        for ( int i = 0; i < myTapList.Count; i++)
        {
            // Only the tab whose position equals _tapIndex is highlighted.
            if (i == _tapIndex)
            {
                myTapList[i].SetSelect(true);
            }
            else
            {
                myTapList[i].SetSelect(false);
            }
        }

        GridController.Reposition();
        scrollMain.ResetPosition();

        // Each tab starts with nothing picked. SelectItem(-1) deselects every slot whose myIndex
        // isn't -1 and applies no preset.
        curSelectedIndex = -1;
        SelectItem(-1);
        reserveRefresh = true;

    }

    //Init All Tap Object
    public void Init(int _selectedTap = 0)
    {
        // clear scroll
        for(int i = 0; i< myPoseList.Count; i++)
        {
            DestroyObject(myPoseList[i].gameObject);
        }
        myPoseList.Clear();
        
        // clear tap
        for (int i = 0; i < myTapList.Count; i++)
        {
            // Tabs are destroyed immediately, unlike pose slots, so TapGrid.Reposition below lays
            // out only the new tabs.
            DestroyImmediate(myTapList[i].gameObject);
        }
        myTapList.Clear();
        
        int categoryCount = poserMainManager.instance.BodyPresetCategory.Length;
        // Create a new list.
        GameObject resPrefab = Resources.Load("PoseTabElement") as GameObject;
        for (int i = 0; i< categoryCount; i++)
        {
            GameObject _item = (GameObject) Instantiate(resPrefab);
            _item.transform.parent = this.TapGrid.transform;
            _item.transform.localScale = Vector3.one;
            // Each tab's caption is the string at its category's categoryStringIndex, and the tab
            // gets its position i as its index.
            int nIndex = poserMainManager.instance.BodyPresetCategory[i].GetComponent<poserBodyPresetGorupController>().categoryStringIndex;
            _item.GetComponent<PoserTapElementController>().Init(this.gameObject, poserMainManager.instance.GetXmlString(nIndex), i);
            myTapList.Add(_item.GetComponent<PoserTapElementController>());
        }
        TapGrid.Reposition();

        // Select Default Item
        SelectTap(_selectedTap);

        scrollMain.ResetPosition();

        // Check Pro User
        if (poserMainManager.instance.IsPurchaseUser())
        {
            // labelDesc is hidden in both cases; labelPurchase shows only for non-purchasers.
            labelPurchase.gameObject.SetActive(false);
            labelDesc.gameObject.SetActive(false);
        }
        else
        {
            labelPurchase.gameObject.SetActive(true);
            labelDesc.gameObject.SetActive(false);
        }

        curSelectedIndex = -1;
        SelectItem(-1);
    }

    // Open This Popup.
    public void OpenPopup()
    {
        // Hides the main menu underneath; onClickClose shows it again.
        poserMainManager.instance.ShowUnderMainMenu(false);
        this.gameObject.SetActive(true);
        bChangeThisPopup = false;
        // Slots are built only on the first open; later opens keep the existing slots and the
        // selected tab.
        if (myPoseList.Count == 0)
        {
            Init();
        }

        curSelectedIndex = -1;

        RefreshText();
    }



    // Refresh Control Text
    public void RefreshText()
    {
        // Re-reads each tab caption. Tab i reads BodyPresetCategory entry i, so myTapList must
        // have been built from that array in the same order.
        for (int i = 0; i < myTapList.Count; i++)
        {
            int nIndex = poserMainManager.instance.BodyPresetCategory[i].GetComponent<poserBodyPresetGorupController>().categoryStringIndex;
            myTapList[i].Init(this.gameObject, poserMainManager.instance.GetXmlString(nIndex), i);
        }
    }

    // Refresh List
    public void RefreshList()
    {
        // Rebuilds all tabs and slots, then returns to the tab that was showing.
        Init(curSelectedTap);
    }

    // refresh this category only.
    public void RefreshThisCategory()
    {
        SelectTap(curSelectedTap);
    }

    // Select Hand item.
    public void SelectItem(int _index)
    {
        curSelectedIndex = _index;

        for (int i = 0; i < myPoseList.Count; i++)
        {
            // The matching slot is highlighted even when the pick can't be applied. Purchase users
            // apply any pick; others apply it only when the slot is neither pro-only nor locked,
            // and labelPurchase stays visible for them either way.
            if (myPoseList[i].myIndex == _index)
            {
                // Select
                myPoseList[i].SetSelect(true);


                // Only Apply When
                // IAP Actived || ( !isLock && !isProOnly)
                if (poserMainManager.instance.IsPurchaseUser())
                {
                    labelPurchase.gameObject.SetActive(false);
                    labelDesc.gameObject.SetActive(false);

                    poserMainManager.instance.SetModelPreset(curSelectedTap, curSelectedIndex);
                    bChangeThisPopup = true;
                }
                else
                {
                    labelPurchase.gameObject.SetActive(true);
                    if (myPoseList[i].isProOnly == false)
                    {
                        if (myPoseList[i].isLock == false)
                        {
                            poserMainManager.instance.SetModelPreset(curSelectedTap, curSelectedIndex);
                            bChangeThisPopup = true;
                        }
                    }
                }
            }
            else
            {
                // Deselect
                myPoseList[i].SetSelect(false);
            }

        }
    }

    // Close Button
    public void onClickClose()
    {
        poserMainManager.instance.ShowUnderMainMenu(true);
        // Commits only if SelectItem applied a preset during this opening.
        if (bChangeThisPopup == true)
        {
            // Save This Popup.
            poserMainManager.instance.AcceptModelPreset();
        }
        
        this.gameObject.SetActive(false);
    }

    // Accept Button
    public void onClickAccept()
    {
        // -1 is the no-selection state that SelectTap and Init set.
        if (curSelectedIndex < 0)
        {
            return;
        }

        // Reapplies the current pick without checking the lock or pro flags.
        poserMainManager.instance.SetModelPreset(curSelectedTap, curSelectedIndex);
    }

    public void onClickTap(int _tapIndex)
    {
        SelectTap(_tapIndex);
    }
}
