/*
 * Keeps the anchors of a fixed set of UI widgets in step with screen size and orientation. Start
 * records each widget's original absolute anchor offsets in AnchorOrig records, then starts a
 * coroutine that polls the screen size every 1.5 seconds and re-runs SetUIRoot when it changes.
 * SetUIRoot picks a margin from orientation, purchase state and iPhone aspect ratio, and fits the
 * UIRoot to width in portrait or height in landscape at DPICurrent. It then re-anchors every
 * widget as its original offset plus or minus that margin. Users without a purchase are locked to
 * portrait at Start.
 */
using UnityEngine;
using System.Collections;

/// <summary>
/// A plain record of four integer anchor offsets, used both for a widget's original offsets and for
/// the shared margin applied on top of them.
/// </summary>
public class AnchorOrig
{
	public int leftAnchor;
	public int rightAnchor;
	public int topAnchor;
	public int bottomAnchor;

	public AnchorOrig() : this(0, 0, 0, 0)
	{}

	public AnchorOrig( int left, int right, int top, int bottom )
	{
		this.leftAnchor = left;
		this.rightAnchor = right;
		this.topAnchor = top;
		this.bottomAnchor = bottom;
	}

	public void Set ( int left, int right, int top, int bottom )
	{
		this.leftAnchor = left;
		this.rightAnchor = right;
		this.topAnchor = top;
		this.bottomAnchor = bottom;
	}

}

public class PoserRotationChecker : MonoBehaviour
{
	public UIRoot myRoot;

	public float oldScreenWidth;
	public float oldScreenHeight;

	public UIWidget AnchorLeftTop;
	public UIWidget AnchorRightTop;
	public UIWidget AnchorLeftBottom;
	public UIWidget AnchorRightCenter;
	public UIWidget AnchorRightBottom;
	public UIWidget AnchorLeftTop2;
	public UIWidget AnchorRightTop2;
	public UIWidget AnchorLeftBottom2;


	public bool bIPhoneMode;
	private bool bIphoneSuperWide;

	AnchorOrig leftTopOrig;
	AnchorOrig rightTopOrig;
	AnchorOrig leftBottomOrig;
	AnchorOrig RightCenterOrig;
	AnchorOrig RightBottomOrig;
	AnchorOrig leftTopOrig2;
	AnchorOrig rightTopOrig2;

	public GameObject RePositionGroup; // 위치 재조정이 필요한 그룹 

	/// <summary>
	/// This margin is shared by SetPurchaseUser, SetUIRoot and both anchor helpers. In landscape,
	/// SetUIRoot sets it only for wide iPhone screens, so otherwise the value left by the previous
	/// call stays in effect.
	/// </summary>
	AnchorOrig margin = new AnchorOrig();
	public int DPICurrent = 1440; // 포서 디폴트 DPI

	private void Awake()
	{
		myRoot = GetComponent<UIRoot>();

	}

	// Use this for initialization
	void Start ()
	{
		// Originals are captured once here, before any margin is applied, so every later re-anchor
		// starts from the same base and margins never pile up.
		leftTopOrig = SetOrig ( AnchorLeftTop );
		rightTopOrig = SetOrig ( AnchorRightTop );
		leftBottomOrig = SetOrig ( AnchorLeftBottom );
		RightCenterOrig = SetOrig ( AnchorRightCenter );
		RightBottomOrig = SetOrig ( AnchorRightBottom );
		leftTopOrig2 = SetOrig ( AnchorLeftTop2 );
		rightTopOrig2 = SetOrig ( AnchorRightTop2 );

		if ( RuntimePlatform.IPhonePlayer == Application.platform )
		{
			bIPhoneMode = true;
		}
		else
		{
			bIPhoneMode = false;
		}
			
		if (!poserMainManager.instance.IsPurchaseUser() )
		{
			LockPortrait();
		}
		
		SetUIRoot ();

		// The coroutine re-lays out only when the size differs from the one SetUIRoot stored at
		// its end, so the call just above also primes that comparison.
		StartCoroutine ( CheckForChange () );


		// DPI 옵션 초기화 
		if ( 0 != poserMainManager.instance.myOptionData.DPI_Mode )
		{
			poserMainManager.instance.RefreshDPI();
		}

	}
	
	AnchorOrig SetOrig( UIWidget widget )
	{
		return new AnchorOrig (widget.leftAnchor.absolute, widget.rightAnchor.absolute, widget.topAnchor.absolute, widget.bottomAnchor.absolute );
	}

	
	// Update is called once per frame
	void Update ()
	{
	
	}

	IEnumerator CheckForChange()
	{
		while ( true )
		{
			// Comparing against the stored size catches a rotation or resize within about 1.5
			// seconds; for purchase users, rotation is re-enabled before the layout pass.
			if ( oldScreenWidth != Screen.width || oldScreenHeight != Screen.height )
			{

				if ( poserMainManager.instance.IsPurchaseUser() )
				{
					InitLandscapeSupport();	
				}
				
				SetUIRoot();

			}

			yield return new WaitForSeconds( 1.5f );
		}
	}

	// 스크린 로테이션 허용 
	private void InitLandscapeSupport()
	{
		bool autorotate = false;

		// All four orientations get the same flag from AndroidRotationLockUtil.AllowAutorotation,
		// so rotation is allowed in every direction or in none.
		autorotate = AndroidRotationLockUtil.AllowAutorotation();
		Screen.autorotateToPortrait = autorotate;
		Screen.autorotateToPortraitUpsideDown = autorotate;
		Screen.autorotateToLandscapeLeft = autorotate;
		Screen.autorotateToLandscapeRight = autorotate;
		// Unlock
		Screen.orientation = ScreenOrientation.AutoRotation;
	}

	// 스크린 로테이션 강제로 세로 모드 설정 
	private void LockPortrait()
	{
		Screen.orientation = ScreenOrientation.Portrait;
	}
	
	public void SetPurchaseUser()
	{
		// A height-to-width ratio above 2.0 marks a tall iPhone screen; for example, 2400 by 1100
		// gives about 2.18 and picks margins 40/40/160/160, while 1334 by 750 gives about 1.78 and
		// gets none.
		if ( bIPhoneMode && ( (float)Screen.height / (float)Screen.width  > 2.0f ) )  {
			// 아이폰 x 계열 일경우 
			margin.Set ( 40, 40, 160, 160 );
		}
		else
		{
			margin.Set ( 0, 0, 0, 0 );
		}

		if ( bIPhoneMode )
		{
			Screen.orientation = ScreenOrientation.AutoRotation;
		}
			
		// 프로젝트 사이즈 재조정 
		SetAnchorPotrait( leftTopOrig, AnchorLeftTop, true,  true );
		SetAnchorPotrait( rightTopOrig, AnchorRightTop, false,  true );
		SetAnchorPotrait( leftBottomOrig, AnchorLeftBottom, true, false );
		SetAnchorPotrait( RightCenterOrig, AnchorRightCenter, false, false, true );
		SetAnchorPotrait( RightBottomOrig, AnchorRightBottom, false, false );
		SetAnchorPotrait( leftTopOrig2, AnchorLeftTop2, true, true );
		SetAnchorPotrait( rightTopOrig2, AnchorRightTop2, false, true );
		// AnchorLeftBottom2 takes its offsets from leftBottomOrig, the values recorded for
		// AnchorLeftBottom.
		SetAnchorPotrait( leftBottomOrig, AnchorLeftBottom2, true, false );

	}

	// 해상도 조정시 자동으로 호출 
	public void SetUIRoot()
	{
		// Portrait means width below height; a square screen falls to the landscape branch.
		if ( Screen.width < Screen.height )
		{
			bool bPurchase = poserMainManager.instance.IsPurchaseUser();

			if ( bPurchase )
			{
				margin.Set ( 0,0,0,0 );
			}
			else
			{
				if ( bIPhoneMode )
				{
					// Without a purchase, only the bottom margin is set: 230 on iPhone and 195
					// elsewhere. It is added to the offsets of bottom-anchored widgets.
					margin.Set ( 0, 0, 0, 230 );
				}
				else
				{
					margin.Set ( 0, 0, 0, 195 );
				}
			}

			// 세로 스크린에서 시작 
			myRoot.fitWidth = true;
			// Portrait fits the root to width at DPICurrent; the landscape branch mirrors this
			// with height.
			myRoot.manualWidth = DPICurrent;

			myRoot.fitHeight = false;

			// 가로 해상도 좁은 아이폰 예외처리 


			if ( bIPhoneMode && ( (float)Screen.height / (float)Screen.width > 2.0f ) )
			{
				// This replaces the margin chosen above, so a tall iPhone without a purchase ends
				// with a bottom margin of 335 instead of 230.
				if ( false == bPurchase )
				{
					margin.Set ( 10, 10, 160, 335 );
				}
				else
				{
					margin.Set ( 10, 10, 160, 120 );
				}
			}

			// 프로젝트 사이즈 재조정 
			SetAnchorPotrait( leftTopOrig, AnchorLeftTop, true,  true );
			SetAnchorPotrait( rightTopOrig, AnchorRightTop, false,  true );
			SetAnchorPotrait( leftBottomOrig, AnchorLeftBottom, true, false );
			SetAnchorPotrait( RightCenterOrig, AnchorRightCenter, false, false, true );
			SetAnchorPotrait( RightBottomOrig, AnchorRightBottom, false, false );
			SetAnchorPotrait( leftTopOrig2, AnchorLeftTop2, true, true );
			SetAnchorPotrait( rightTopOrig2, AnchorRightTop2, false, true );
			SetAnchorPotrait( leftBottomOrig, AnchorLeftBottom2, true, false );

			// 위치 조정이 필요한것들 
			RePositionGroup.transform.localPosition = new Vector3 ( 470f, -480f, 0 );
		}
		else
		{
			// 가로 스크린에서 시작

			myRoot.fitHeight = true;
			myRoot.manualHeight = DPICurrent;

			myRoot.fitWidth = false;
			// Landscape applies the same 2.0 test to width over height, giving side margins of 120
			// on wide iPhone screens.
			if ( bIPhoneMode && ( (float)Screen.width / (float)Screen.height > 2.0f ) )
			{
				margin.Set ( 120, 120, 10, 40 );
			}
			
			// 프로젝트 사이즈 재조정 
			SetAnchorLandscape( leftTopOrig, AnchorLeftTop, true,  true );
			SetAnchorLandscape( rightTopOrig, AnchorRightTop, false,  true );

			SetAnchorLandscape( leftTopOrig2, AnchorLeftTop2, true,  true );
			SetAnchorLandscape( rightTopOrig2, AnchorRightTop2, false,  true );

			SetAnchorLandscape( leftBottomOrig, AnchorLeftBottom, true, false );
			SetAnchorLandscape( RightCenterOrig, AnchorRightCenter, false, false, true );
			SetAnchorLandscape( RightBottomOrig, AnchorRightBottom, false, false );
			SetAnchorLandscape( leftBottomOrig, AnchorLeftBottom2, true, false );

			// 위치 조정이 필요한것들 
			RePositionGroup.transform.localPosition = new Vector3 ( 470f, -887f, 0 );
		}

		// 스크린 사이즈 백업 
		oldScreenWidth = Screen.width;
		// Storing the size last lets CheckForChange skip later polls until the screen changes
		// again.
		oldScreenHeight = Screen.height;

		
	}

	private void SetAnchorPotrait ( AnchorOrig orig, UIWidget widget, bool isLeft, bool isTop, bool isCenter = false  )
	{
		// Left-side widgets anchor to relative 0 and add margin.leftAnchor; right-side widgets
		// anchor to relative 1 and subtract margin.rightAnchor. For example, a right widget with
		// an original left of 20 and a right margin of 40 gets an absolute of -20.
		widget.leftAnchor.relative = isLeft ? 0 : 1;
		widget.leftAnchor.absolute = isLeft ? orig.leftAnchor + margin.leftAnchor : orig.leftAnchor - margin.rightAnchor;
		widget.rightAnchor.relative = isLeft ? 0 : 1;
		widget.rightAnchor.absolute = isLeft ? orig.rightAnchor + margin.leftAnchor : orig.rightAnchor - margin.rightAnchor;

		if ( false == isCenter )
		{
			// Top widgets anchor to relative 1 and subtract margin.topAnchor; bottom widgets
			// anchor to 0 and add margin.bottomAnchor, so an original bottom of 10 with a margin
			// of 195 becomes 205.
			widget.bottomAnchor.relative =  isTop ? 1 : 0;
			widget.bottomAnchor.absolute = isTop ? orig.bottomAnchor - margin.topAnchor : orig.bottomAnchor + margin.bottomAnchor;
			widget.topAnchor.relative =  isTop ? 1 : 0;
			widget.topAnchor.absolute = isTop ? orig.topAnchor - margin.topAnchor : orig.topAnchor + margin.bottomAnchor;
		}
		else
		{
			// Centre widgets anchor vertically to the middle (0.5) but still take the top or
			// bottom margin according to isTop.
			widget.bottomAnchor.relative =  0.5f;
			widget.bottomAnchor.absolute = isTop ? orig.bottomAnchor - margin.topAnchor : orig.bottomAnchor + margin.bottomAnchor;
			widget.topAnchor.relative =  0.5f;
			widget.topAnchor.absolute = isTop ? orig.topAnchor - margin.topAnchor : orig.topAnchor + margin.bottomAnchor;
		}

		// The new relative and absolute values take effect on the widget when its anchors are
		// reset and updated here.
		widget.ResetAndUpdateAnchors();
	}

	/// <summary>
	/// Applies the same offsets as SetAnchorPotrait, term for term.
	/// </summary>
	private void SetAnchorLandscape ( AnchorOrig orig, UIWidget widget, bool isLeft, bool isTop, bool isCenter = false )
	{
		widget.leftAnchor.relative = isLeft ? 0 : 1;
		widget.leftAnchor.absolute = isLeft ? orig.leftAnchor + margin.leftAnchor : orig.leftAnchor - margin.rightAnchor;
		widget.rightAnchor.relative = isLeft ? 0 : 1;
		widget.rightAnchor.absolute = isLeft ? orig.rightAnchor + margin.leftAnchor : orig.rightAnchor - margin.rightAnchor;
		
		if ( false == isCenter )
		{
			widget.bottomAnchor.relative =  isTop ? 1 : 0;
			widget.bottomAnchor.absolute = isTop ? orig.bottomAnchor - margin.topAnchor : orig.bottomAnchor + margin.bottomAnchor;
			widget.topAnchor.relative =  isTop ? 1 : 0;
			widget.topAnchor.absolute = isTop ? orig.topAnchor - margin.topAnchor : orig.topAnchor + margin.bottomAnchor;
		}
		else
		{
			widget.bottomAnchor.relative =  0.5f;
			widget.bottomAnchor.absolute = isTop ? orig.bottomAnchor - margin.topAnchor : orig.bottomAnchor + margin.bottomAnchor;
			widget.topAnchor.relative =  0.5f;
			widget.topAnchor.absolute = isTop ? orig.topAnchor - margin.topAnchor : orig.topAnchor + margin.bottomAnchor;
		}

		widget.ResetAndUpdateAnchors();
	}

}
