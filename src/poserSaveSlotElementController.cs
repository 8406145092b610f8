/*
 * Drives one save-slot entry in a list. Init stores the slot id and parent, loads the slot's
 * thumbnail, and locks every slot above 1 for non-purchasers. LoadFile_ProjectData_Thumbnail reads
 * ObscuredPrefs keys prefixed with the slot id. A stored version below 100 counts as no save;
 * otherwise the description and PNG thumbnail are loaded, with a placeholder sprite when no image
 * shows. Clicks go to the parent's PoserSaveLoadPopupManager with the slot id.
 */
using System;

using CodeStage.AntiCheat.ObscuredTypes;

using UnityEngine;

using Object = UnityEngine.Object;

public class poserSaveSlotElementController : MonoBehaviour
{
	public GameObject		myParent;

	public int				slotID;
	public string			myDesc			= string.Empty;
	
	public UILabel			labelNodata;
	public UITexture		myThumbnail;

	public UISprite			spriteLock;
	public UISprite			spriteSelector;

	public UISprite			spriteTempScreenShot;

	public bool				bHasSaveFile	= false;
	public Texture2D		myTexture2D		= null;
	public bool				isLockSlot		= false;

    // Use this for initialization
    void Start()
	{
	
	}
	
	// Update is called once per frame
	void Update()
	{
	
	}

	// 초기화.
	public void Init(GameObject _parent, int _slotID)
	{
		slotID		= _slotID;
		myParent	= _parent;
		spriteSelector.gameObject.SetActive (false);

		LoadFile_ProjectData_Thumbnail ();

		// Slots 0 and 1 stay open for everyone.
		if (poserMainManager.instance.IsPurchaseUser () || _slotID <= 1) { // user owned || slot id maximum
			spriteLock.gameObject.SetActive (false);
			isLockSlot = false;
		} else {
			isLockSlot = true;
			spriteLock.gameObject.SetActive (true);
		}
	}
	
	// 파일 로드
	public void LoadFile_ProjectData_Thumbnail()
	{


		// Keys are the slot id plus a suffix, so slot 2 reads "2_SaveVersion"; a missing key
		// yields 0, which counts as empty.
		int ver = ObscuredPrefs.GetInt(string.Format("{0}_SaveVersion", slotID), 0);
		if (ver < 100)
		{
			bHasSaveFile = false;
			
			myThumbnail.mainTexture = null;
			myThumbnail.enabled = false;
			labelNodata.gameObject.SetActive (true);
			spriteTempScreenShot.gameObject.SetActive (false);

			return;
		}
		myThumbnail.enabled = true;
		
		myDesc = ObscuredPrefs.GetString (string.Format("{0}_SaveSlotDescription", slotID), "No Data");

		
		byte[] imgArray = ObscuredPrefs.GetByteArray(string.Format("{0}_SaveSlotThumbImage", slotID), 0, 0);

		if (imgArray != null && imgArray.Length > 0)
		{
			// LoadImage resizes to the stored image, so 170x170 is only the starting size.
			Texture2D tex = new Texture2D(170, 170, TextureFormat.RGB24, false);
            tex.LoadImage(imgArray);
			tex.Apply ();

			myThumbnail.mainTexture = tex;
			myThumbnail.MakePixelPerfect ();
		}
		
		bHasSaveFile = true;
		labelNodata.gameObject.SetActive (false);


		// 스크린 샷이 없으면 쓰로우 샷을 실행.
		if (myThumbnail.mainTexture == null)
		{
			// Shown when a save exists but no thumbnail texture is set.
			spriteTempScreenShot.gameObject.SetActive (true);
		}
		else
		{
			spriteTempScreenShot.gameObject.SetActive (false);
		}
	}

	// 내가 선택되었는가?
	public void SelectThis(bool _bOnOff)
	{
		spriteSelector.gameObject.SetActive (_bOnOff);
	}
	
	
	// refresh.
	public void Refresh()
	{
		LoadFile_ProjectData_Thumbnail();
	}

	// 클릭했을 때.
	public void OnClickSelected()
	{
		// myParent, set by Init, must carry a PoserSaveLoadPopupManager.
		myParent.GetComponent<PoserSaveLoadPopupManager>().OnClickSlot (slotID);
	}
	
	public bool isSaveData()
	{
		return bHasSaveFile;
	}
}
