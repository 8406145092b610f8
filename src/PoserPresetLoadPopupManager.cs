/*
 * Runs the popup for picking a hand or head pose preset. Init creates one slot per
 * GetCountHandPreset entry, while RefreshListOnly recomputes the lock and pro flags on the
 * existing slots. OpenPopup uses Init when the list is empty and RefreshListOnly otherwise, then
 * highlights and applies the current pose through SelectItem. For non-purchasers, slots 0 to 3 are
 * open, 4 to 9 are locked, and 10 and up are locked and pro-only. The hand-and-head free-mode
 * timer lifts only the lock and also drives the countdown on labelWatchAds.
 */
using UnityEngine;
using System.Collections.Generic;

public class poserPresetLoadPopupManager : MonoBehaviour {

	public UIGrid GridController;

	/// <summary>
	/// Set by OpenPopup to the pose it was opened with; SelectItem doesn't change it.
	/// </summary>
	public int curSelectedIndex;
	public UILabel	labelPurchase;
	public UILabel	labelDesc;
	public UILabel	labelTitle;
	public UILabel	labelClosePopup;
	public UILabel	labelWatchAds;

	public List<PoserUIHandElementConroller> myPoseList = new List<PoserUIHandElementConroller>();


	// Use this for initialization
	void Start () {
	
	}

    void FixedUpdate()
    {
        if (poserMainManager.instance.IsPurchaseUser() == true)
        {
        }
        else
        {
            // Same mm:ss countdown as the model popup, reading the hand-and-head timer instead; 61
            // seconds gives "01:01".
            float later = poserMainManager.instance.FreeModeRemainTime_HandAndHeads();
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

    public void OnClickWatchAds()
    {
        // With the timer already running no ad starts; the slots are just refreshed so the unlock
        // takes effect.
        if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() <= 0)
        {
            poserMainManager.instance.StartVideoAds(AdRewardType.rewardMovieAds_HeadAndHands);
        }
        else
        {
            RefreshListOnly();
        }
    }


    // 0 <= x <= 3 무료
    // 4 <= x <= 9 광고
    // 10 <= x Pro
    public void RefreshListOnly()
    {
        for (int i = 0; i < myPoseList.Count; i++)
        {
            bool bLock = false;
            bool bPro = false;
            // Label visibility is set inside the loop, so with an empty list the labels keep their
            // previous state.
            if (poserMainManager.instance.IsPurchaseUser() == false)
            {
                labelWatchAds.gameObject.SetActive(true);

                if (i <= 3)
                {
                    bLock = false;
                }
                else if ( i < 10)
                {
                    bLock = true;
                    bPro = false;
                }
                else
                {
                    bPro = true;
                    bLock = true;
                }

                // free mode
                if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() > 0)
                {
                    // Free mode clears the lock but keeps bPro, so slots 10 and up stay unusable
                    // for non-purchasers.
                    bLock = false;
                }
                labelPurchase.gameObject.SetActive(true);
            }
            else
            {
                labelPurchase.gameObject.SetActive(false);
                labelWatchAds.gameObject.SetActive(false);
            }
            // Reinitialises the existing slot in place rather than recreating it.
            myPoseList[i].Init(this.gameObject, i, bLock, 0, bPro);
        }
    }

    public void Init()
    {
        // clear
        for(int i = 0; i< myPoseList.Count; i++)
        {
            DestroyObject(myPoseList[i].gameObject);
        }
        myPoseList.Clear();

        // Create a new list.
        GameObject resPrefab = Resources.Load("PrefabUI_HandPoseSlot") as GameObject;
        // The slot count is read from poserMainManager on each iteration; the lock tiers match
        // RefreshListOnly.
        for (int i = 0; i<poserMainManager.instance.GetCountHandPreset(); i++)
        {
            GameObject _item = (GameObject)Instantiate(resPrefab);
            _item.transform.parent = GridController.transform;
            _item.transform.localScale = Vector3.one;

            bool bLock = false;
            bool bPro = false;
            if (poserMainManager.instance.IsPurchaseUser() == false)
            {
                if (i <= 3)
                {
                    bLock = false;
                }
                else if ( i < 10)
                {
                    bLock = true;
                    bPro = false;
                }
                else
                {
                    bPro = true;
                    bLock = true;
                }

                // free mode
                if (poserMainManager.instance.FreeModeRemainTime_HandAndHeads() > 0)
                {
                    bLock = false;
                }

                labelPurchase.gameObject.SetActive(true);
                labelWatchAds.gameObject.SetActive(true);
            }
            else
            {
                labelWatchAds.gameObject.SetActive(false);
                labelPurchase.gameObject.SetActive(false);
            }
            
            _item.GetComponent<PoserUIHandElementConroller>().Init(this.gameObject, i, bLock, 0, bPro);
            myPoseList.Add(_item.GetComponent<PoserUIHandElementConroller>());
        }

        GridController.Reposition();
    }

    public void OpenPopup(int curHandSide, int curHandPoseSelected)
    {
        this.gameObject.SetActive(true);

        // Create OnDemand
        if (myPoseList.Count == 0)
        {
            Init();
        }
        else
        {
            RefreshListOnly();
        }

        // popup title and highlight
        if (curHandSide == 0)
        {
            // curHandSide 0 selects one fixed title string, and any other value selects the other.
            labelTitle.gameObject.GetComponent<PoserFixedString>().SetText(29);
        }
        else
        {
            labelTitle.gameObject.GetComponent<PoserFixedString>().SetText(30);
        }

        // Selecting the current pose reapplies it through SetHandPose when its slot is usable.
        SelectItem(curHandPoseSelected);
        curSelectedIndex = curHandPoseSelected;
    }

    public void RefreshList()
    {
        Init();
    }

    public void SelectItem(int _index)
    {
        for (int i = 0; i < myPoseList.Count; i++)
        {
            if (myPoseList[i].myIndex == _index)
            {
                // Select
                myPoseList[i].SetSelect(true);


                // Only Apply When
                // IAP Actived || ( !isLock && !isProOnly)
                if ( myPoseList[i].isLock == false && myPoseList[i].isProOnly == false)
                {
                    // Purchase status isn't checked here; it matters only through the isLock and
                    // isProOnly flags set in Init or RefreshListOnly.
                    poserMainManager.instance.SetHandPose (_index);
                }
                else
                {
                    // locked or pro :: cant apply
                }
            }
            else
            {
                // Deselect
                myPoseList[i].SetSelect(false);
            }
        }
    }

    public void onClickClose()
    {
        // Picks were already applied by SelectItem, so closing only notifies poserMainManager and
        // hides the popup.
        poserMainManager.instance.CloseHandPresetPopup();
        this.gameObject.SetActive (false);
    }
}
