/*
 * Drives a popup that shows one of four panels (main, setup, compare, language) at a time by
 * turning the others off. User choices go to the poserMainManager.instance singleton, which holds
 * myOptionData, the localized strings and the setup save. OpenPopup hides the menu underneath and
 * picks the starting panel. OnClickCloseMainPopup saves and shows that menu again. InitOptionMenu
 * gives each option control this GameObject and an id, and the control's changes come back through
 * SetChangeOption_Toggle or SetChangeOption_Slider with that id.
 */
using UnityEngine;
using System.Collections.Generic;

public class poserMainPopupController : MonoBehaviour 
{

	public GameObject depthMain;
	public GameObject depthSetup;
	public GameObject depthCompare;
	public GameObject depthLanguage;

	public UILabel labelVersionName;
	public UILabel labelMyTier;

	public GameObject GroupPurchase;
	public GameObject GroupMainMenuList;
	public PoserOptionToggleController controlResolution;
	public PoserOptionToggleController controlShadow;
	public PoserOptionSliderController controlFOV;
	public PoserOptionSliderController controlSliderForce;
	public PoserOptionSliderController controlSliderAcce;
	public PoserOptionToggleController controlReverseDrag;
	public PoserOptionToggleController controlAntiAlias;
	public PoserOptionToggleController controlUIMode;

	public PoserLanguageElement[] myLanguageButtons;

	public UISprite currentLanguageIcon;

	public UILabel comparePriceOriginal;
	public UILabel comparePriceCurrent;

	public UISprite compareDiscountIcon;

	private void Start()
	{
		// Removes the fourth language button from the scene as soon as the component starts.
		Destroy( myLanguageButtons[3].gameObject );
	}


	public void OnclickPurchase()
	{
	}

	/// <summary>
	/// Maps the current language to a flag sprite name, and any other language gets the English
	/// flag.
	/// </summary>
	public void SetLanguageIcon()
	{
		string iconName = string.Empty;

		switch( poserMainManager.instance.myOptionData.curLanguage )
		{
		case poserLanguage.Korean :
			iconName = "Img_PoserUI_Icon_Flag_Kr01";
			break;
		case poserLanguage.Japanese :
			iconName = "Img_PoserUI_Icon_Flag_Jp01";
			break;
		case poserLanguage.English :
			iconName = "Img_PoserUI_Icon_Flag_En01";
			break;
		case poserLanguage.SimplifiedChinese :
			iconName = "Img_PoserUI_Icon_Flag_Chi01";
			break;
		default :
			iconName = "Img_PoserUI_Icon_Flag_En01";
			break;
		}

		currentLanguageIcon.spriteName = iconName;

		// The UIButton's normalSprite is set too, so the button's normal state shows the same flag
		// instead of the previous one.
		currentLanguageIcon.gameObject.GetComponent<UIButton>().normalSprite = iconName;


	}

	public void OnClickCompare()
	{
		depthCompare.SetActive( true );

		depthMain.SetActive(false);
		depthSetup.SetActive(false);
		depthLanguage.SetActive(false);
	}

	public void OnClickContact()
	{
		string emailAddress = "help@support.example";
		string subject = poserMainManager.instance.GetXmlString(57);

		// Localized string 58 is a format string, and the version text is put into its
		// placeholder.
		string passBody = string.Format( poserMainManager.instance.GetXmlString(58) , poserMainManager.instance.GetVersionString() );

		Application.OpenURL("mailto:" + emailAddress + "?subject=" + MyEscapeURL(subject) + "&body=" + MyEscapeURL(passBody));
	}

	private string MyEscapeURL (string url)
	{
		return WWW.EscapeURL(url).Replace("+","%20");
	}
	
	public void OnClickNewProject()
	{
		poserMainManager.instance.onClickNewProject();
	}

	public void OnClickExit()
	{
		poserMainManager.instance.onClickExitApplication();
	}

	public void OnClickSetLanguage( int _index)
	{
		// The index is cast straight to poserLanguage, so each button's index must equal its enum
		// value.
		poserMainManager.instance.myOptionData.curLanguage =   (poserLanguage) (_index) ;

		poserMainManager.instance.RefreshAllText();

		poserMainManager.instance.SaveFile_Setup();

		// Reads the stored language back and highlights only the button whose myIndex equals it.
		int curLang = (int)poserMainManager.instance.myOptionData.curLanguage;

		for( int i=0; i<myLanguageButtons.Length; ++i )
		{
			if( myLanguageButtons[i].myIndex == curLang )
			{
				myLanguageButtons[i].SetSelect(true);
			}
			else
			{
				myLanguageButtons[i].SetSelect(false);
			}
		}
	}

	public void OnClickChangeLanguage()
	{
		depthCompare.gameObject.SetActive(false);
		depthMain.gameObject.SetActive(false);
		depthSetup.gameObject.SetActive(false);
		depthLanguage.gameObject.SetActive(true);

		// Same highlight pass as OnClickSetLanguage, run without changing the language.
		int curLang = (int)poserMainManager.instance.myOptionData.curLanguage;

		for( int i=0; i<myLanguageButtons.Length; ++i )
		{
			if( myLanguageButtons[i].myIndex == curLang )
			{
				myLanguageButtons[i].SetSelect(true);
			}
			else
			{
				myLanguageButtons[i].SetSelect(false);
			}
		}
	}

	public void OnClickCloseSubDepth ()
	{
		// Saves the setup before going back to the main panel, and then refreshes the flag because
		// the language panel may have changed it.
		poserMainManager.instance.SaveFile_Setup();

		depthCompare.SetActive(false);
		depthSetup.SetActive(false);
		depthMain.SetActive(true);
		depthLanguage.SetActive(false);

		SetLanguageIcon();
	}

	public void OnClickSetup()
	{	
		depthCompare.SetActive(false);
		depthMain.SetActive(false);
		depthSetup.SetActive(true);

		depthLanguage.SetActive(false);

		InitOptionMenu();
	}

	/// <summary>
	/// _id is the id each toggle got in InitOptionMenu (1 shadow, 2 reverse drag, 3 anti-alias, 4
	/// UI mode), and _value is the chosen index in that toggle's option list.
	/// </summary>
	public void SetChangeOption_Toggle( int _id, int _value)
	{
		if( _id == 0 ) //resolution
		{
		}
		else if( _id == 1 ) //shadow
		{
			poserMainManager.instance.ToggleShadow(_value);
		}
		else if( _id == 2 )
		{
			poserMainManager.instance.ToggleReverseDrag(_value);

		}
		else if( _id == 3 )
		{
			poserMainManager.instance.ToggleAntiAlias(_value);

		}
		else if( _id == 4 )
		{
			poserMainManager.instance.ToggleUIMode(_value);
		}
	}

	public void OnClickOptionDefault()
	{
		poserMainManager.instance.SetDefaultOption();

		InitOptionMenu();
	}

	/// <summary>
	/// Ids match the slider Init calls: 0 FOV, 1 force, 2 acce. FOV is applied to Camera.main at
	/// once as well as stored, while the other two are only stored in the option data.
	/// </summary>
	public void SetChangeOption_Slider( int _id, float _value)
	{
		if( _id == 0 )	//FOV
		{
			Camera.main.fieldOfView = (_value);
			poserMainManager.instance.myOptionData.FOV = _value;
		}
		else if( _id == 1 ) //force
		{
			poserMainManager.instance.myOptionData.sliderPower = _value;
		}
		else if( _id == 2 ) //acce
		{
			poserMainManager.instance.myOptionData.sliderAcce = _value;
		}
	}

	public void OnClickCloseMainPopup()
	{
		// Shows the menu underneath again and saves the setup before the manager closes the popup.
		poserMainManager.instance.ShowUnderMainMenu(true);
		poserMainManager.instance.SaveFile_Setup();

		poserMainManager.instance.onClickCloseMainPopup();



	}

	public void InitOptionMenu()
	{
		//shadow
		List<string> optionSHadow= new List<string>();

		string szShadow_On= poserMainManager.instance.GetXmlString(63);

		string szShadow_Off= poserMainManager.instance.GetXmlString(64);
		// Off is added first, so index 0 means off and 1 means on, for both shadow and reverse
		// drag, which share this list.
		optionSHadow.Add(szShadow_Off);
		optionSHadow.Add(szShadow_On);
		// Holds the current index for each toggle in turn, shadow and then reverse drag.
		int curResolution = 0;

		if( poserMainManager.instance.myOptionData.bHasShadow )
			curResolution = 1;

		controlShadow.Init( gameObject, 1, poserMainManager.instance.GetXmlString(65) ,2 , curResolution, optionSHadow );

		curResolution = 0;
		if( poserMainManager.instance.myOptionData.bReverseDragMode )
		{
			curResolution = 1;
		}

		controlReverseDrag.Init( gameObject, 2, poserMainManager.instance.GetXmlString(130) , 2 , curResolution, optionSHadow );

		///FOV

		/// start, end, cur, count

		controlFOV.Init( gameObject, 0, poserMainManager.instance.GetXmlString(66), 25f, 60f, poserMainManager.instance.myOptionData.FOV , 0 );

		controlSliderForce.Init( gameObject, 1, poserMainManager.instance.GetXmlString(67), 3f,7f, poserMainManager.instance.myOptionData.sliderPower, 0 );
		controlSliderAcce.Init( gameObject, 2, poserMainManager.instance.GetXmlString(68), 1.4f,2.4f, poserMainManager.instance.myOptionData.sliderAcce, 0 );


		List<string> optionAA= new List<string>();

		string szAA_2x = "2X";

		string szAA_4x = "4X";

		optionAA.Add(szShadow_Off);

		optionAA.Add(szAA_2x);

		optionAA.Add(szAA_4x);

		int curAA = 0;
		// Turns AAStep into a list index: 2 gives 1, 4 gives 2, and any other value, such as 8,
		// shows Off.
		switch( poserMainManager.instance.myOptionData.AAStep )
		{
		case 2:
				curAA = 1;
			break;
		case 4:
				curAA = 2;
			break;
		default:
				curAA = 0;
			break;
		}

		controlAntiAlias.Init(gameObject , 3, poserMainManager.instance.GetXmlString(62), 3, curAA, optionAA );


		List<string> optionUI= new List<string>();

		optionUI.Add(poserMainManager.instance.GetXmlString(190));
		optionUI.Add(poserMainManager.instance.GetXmlString(191));

		// DPI_Mode is used directly as the index into the two-entry list.
		controlUIMode.Init(gameObject , 4, poserMainManager.instance.GetXmlString(189), 2, (int)poserMainManager.instance.myOptionData.DPI_Mode, optionUI );
	}

	public void OpenPopup( int _depth)
	{
		poserMainManager.instance.ShowUnderMainMenu(false);

		SetLanguageIcon();

		gameObject.SetActive(true);

		// 0 opens the main panel and 1 opens setup, while other values leave the panels as they
		// were.
		if( _depth == 0)
		{
			depthLanguage.SetActive(false);
			depthCompare.SetActive(false);

			depthSetup.SetActive(false);
			depthMain.SetActive (true);
		}
		else if( _depth == 1)
		{
			depthLanguage.SetActive(false);
			depthCompare.SetActive(false);

			depthSetup.SetActive(true);
			depthMain.SetActive (false);
		}

		labelVersionName.text = poserMainManager.instance.GetVersionString();

		// A purchase user gets no purchase group and a menu list raised to y 220. Other users see
		// the purchase group, the list at y 137, and the original price from string 131.
		if( poserMainManager.instance.IsPurchaseUser() )
		{
			GroupPurchase.SetActive(false);
			labelMyTier.gameObject.GetComponent<PoserFixedString>().SetText(70);

			GroupMainMenuList.transform.localPosition = new Vector3( 0, 220, 0);
		}
		else
		{
			GroupPurchase.SetActive(true);
			labelMyTier.gameObject.GetComponent<PoserFixedString>().SetText(71);

			GroupMainMenuList.transform.localPosition = new Vector3( 0, 137, 0);

			comparePriceOriginal.text = poserMainManager.instance.GetXmlString(131);
		}
	}

	public void OnClickReview()
	{

		Application.OpenURL("market://details?id="+ "com.zenrovex.easyposer");

	}

}
