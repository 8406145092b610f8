/*
 * Drives a save/load popup over a grid of slot controllers. InitPopup opens it in load or save
 * mode, gathers the slots from the grid if it has none yet, hides every action label and sets the
 * title. OnClickSlot then marks one slot as selected and shows the labels that fit the mode,
 * whether the slot is locked and whether it holds saved data. The delete, load and save handlers
 * pass curSelectedID to poserMainManager, which confirms or performs the action. RefreshAll
 * re-reads every slot and replays the current selection.
 */
using UnityEngine;

public class PoserSaveLoadPopupManager : MonoBehaviour
{

	public UILabel labelTitle;
	public UISprite iconTitle;
	public UILabel labelClose;
	public UILabel labelDeleteCurrent;
	public UILabel labelLoadCurrent;
	public UILabel labelSaveCurrent;
	public UILabel labelDescription;
	public UILabel labelPurchase;
	public UILabel labelPurchaseDesc;
	public UIGrid rootGrid;

	public poserSaveSlotElementController[]	myChildren;

	// 무료 광고용
	public UILabel labelLoadCurrent_FreeMode;
	public UISprite spriteLoadCurrent_FreeModeIcon;

	public bool bModeLoad = true; // 사실 디폴트 값은 false 여야 함. 그러나, 첫 진입시에는 true 가 기본
	/// <summary>
	/// A value of -1 means no slot is selected, and InitPopup resets it to that. The delete, load
	/// and save handlers index myChildren with it, so they need a slot to have been picked first.
	/// </summary>
	public int curSelectedID = -1;

	// Use this for initialization
	void Start ()
	{}

	public void FixedUpdate()
	{
		if ( bModeLoad )
		{
		}
	}

	public void OnClickWatchAdsAfterLoad()
	{

	}

	public void RefreshThis ()
	{

	}

	// 광고 보여줄지 결정 
	public void ShowLoadButton( bool _bShow )
	{
		// In both cases the free-mode label ends hidden; only the plain load label is ever
		// switched on.
		if ( false == _bShow )
		{
			labelLoadCurrent_FreeMode.gameObject.SetActive ( false );
			labelLoadCurrent.gameObject.SetActive ( false );
		}
		else
		{
			// 유로, 무로 상관 없이 동일하게 처리 
			labelLoadCurrent.gameObject.SetActive ( true );
			labelLoadCurrent_FreeMode.gameObject.SetActive ( false );
		}
	}

	public void InitPopup( bool isLoadMode )
	{

		poserMainManager.instance.ShowUnderMainMenu ( false );

		bModeLoad = isLoadMode;
		curSelectedID = -1;

		gameObject.SetActive ( true );

		// 아직 초기화가 되지 않았다면 
		if ( 0 == myChildren.Length )
		{
			// Slots are gathered only while the array is empty; later opens reuse the array and
			// just re-Init each slot.
			myChildren = rootGrid.GetComponentsInChildren<poserSaveSlotElementController> ();
		}

		for ( int i = 0; i < myChildren.Length; i++ )
		{
			// Each slot receives this popup object and its index in the array; OnClickSlot and the
			// action handlers use that same index as the slot ID.
			myChildren[i].Init( gameObject, i );
		}

		RefreshThis ();

		// Every action label starts hidden, so nothing can be acted on until a slot is chosen.
		labelLoadCurrent.gameObject.SetActive ( false );
		labelDeleteCurrent.gameObject.SetActive ( false );
		labelDescription.gameObject.SetActive ( false );
		labelSaveCurrent.gameObject.SetActive ( false );
		labelLoadCurrent_FreeMode.gameObject.SetActive ( false );
		labelPurchase.gameObject.SetActive ( false );
		labelPurchaseDesc.gameObject.SetActive ( false );

		// 제목 설정 
		if ( true == isLoadMode )
		{
			labelTitle.gameObject.GetComponent<PoserFixedString>().SetText ( 35 );
			iconTitle.spriteName  = "Img_PoserUI_Icon_LoadPose01";
			iconTitle.MakePixelPerfect();
		}
		else
		{

			labelTitle.gameObject.GetComponent<PoserFixedString>().SetText ( 34 );
			iconTitle.spriteName  = "Img_PoserUI_Icon_SavePose01";
			iconTitle.MakePixelPerfect();
		}

	}

	public void OnClickSlot( int _slotID )
	{
		// 각각 설정 
		for ( int i = 0; i < myChildren.Length; i++ )
		{
			if ( i == _slotID )
			{
				myChildren[i].SelectThis ( true );
			}
			else
			{
				myChildren[i].SelectThis ( false );
			}
		}

		curSelectedID = _slotID;

		// 저장 모드 일 경우 
		if ( false == bModeLoad )
		{
			// 잠금 슬롯 
			if ( false == myChildren[_slotID].isLockSlot )
			{
				labelPurchase.gameObject.SetActive ( false );
				labelPurchaseDesc.gameObject.SetActive ( false );
				labelLoadCurrent.gameObject.SetActive ( false );
				labelSaveCurrent.gameObject.SetActive ( true );

				if ( myChildren[_slotID].isSaveData() )
				{
					labelDescription.text = myChildren[_slotID].myDesc;
					labelDescription.gameObject.SetActive ( true );
				}
				else
				{
					labelDescription.gameObject.SetActive ( false );
				}
			}
			else
			{
				labelDescription.gameObject.SetActive ( false );
				labelLoadCurrent.gameObject.SetActive ( false );
				labelSaveCurrent.gameObject.SetActive ( false );
				
				labelPurchase.gameObject.SetActive ( true );
				labelPurchaseDesc.gameObject.SetActive ( true );
			}
		}
		// 로드 모드 일 경우, 잠금 슬롯도 터치 가능 
		else
		{
			// Load mode: a locked slot can still be picked but only shows the purchase labels. An
			// unlocked slot shows Load and Delete only when it holds data.
			if ( myChildren[_slotID].isLockSlot )
			{
				labelDescription.gameObject.SetActive ( false );
				labelLoadCurrent.gameObject.SetActive ( false );
				labelSaveCurrent.gameObject.SetActive ( false );

				ShowLoadButton ( false );
				
				labelPurchase.gameObject.SetActive ( true );
				labelPurchaseDesc.gameObject.SetActive ( true );

				labelDeleteCurrent.gameObject.SetActive ( false );
			}
			else
			{
				labelPurchase.gameObject.SetActive ( false );
				labelPurchaseDesc.gameObject.SetActive ( false );


				if ( myChildren[_slotID].isSaveData() )
				{
					labelDescription.text = myChildren[_slotID].myDesc;
					labelDescription.gameObject.SetActive ( true );
					labelDeleteCurrent.gameObject.SetActive ( true );
					
					ShowLoadButton ( true );
					
				}
				else
				{
					labelDescription.gameObject.SetActive ( false );
					labelDeleteCurrent.gameObject.SetActive ( false );
					ShowLoadButton ( false );
				}
			}

		}
	}

	public void OnClickDeleteSelectSlot()
	{
		// Delete and load act only on slots that hold saved data.
		if ( myChildren[curSelectedID].isSaveData() )
		{
			poserMainManager.instance.ConfirmDeleteFile ( curSelectedID );
		}
	}

	public void OnClickPurchase()
	{
	}

	public void OnClickLoadSelectedSlot()
	{
		if ( myChildren[curSelectedID].isSaveData() )
		{
			poserMainManager.instance.ConfirmLoadFile ( curSelectedID );
		}

	}

	public void OnClickSaveSelectedSlot()
	{
		// A slot that already holds data goes through ConfirmSaveFile first; an empty slot is
		// saved directly by SaveFile_ProjectData.
		if ( myChildren[curSelectedID].isSaveData() )
		{
			poserMainManager.instance.ConfirmSaveFile ( curSelectedID );
		}
		else
		{
			poserMainManager.instance.SaveFile_ProjectData ( curSelectedID );
		} 

	}
	
	// 전체 리프레쉬 
	public void RefreshAll()
	{
		for ( int i = 0; i < myChildren.Length; i++ )
		{
			myChildren[i].Refresh(); 
		}

		// Replaying the current selection updates the labels from the refreshed slot data.
		OnClickSlot ( curSelectedID );

	}
	public void RefreshSlotInfo( int _slot)
	{
		myChildren[_slot].Refresh ();
	}

	// 닫기
	public void OnClickClose()
	{
		// This restores the main menu that InitPopup hid.
		poserMainManager.instance.ShowUnderMainMenu ( true );

		gameObject.SetActive ( false );
	}
}
