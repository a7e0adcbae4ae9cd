using UnityEngine;
using System;
using epi;

/// <summary>
/// Shows one expedition zone from GAME_DATA.runeStoneZones and refreshes its countdown and
/// instant-complete price every frame while the zone is in the EXPLORE state.
/// </summary>
public class RuneStoneFieldSlot : MonoBehaviour 
{
	/// <summary>
	///  현재 선택한 슬롯을 비동기 호출을 포함한 외부 컴포넌트에서 참조하기 위한 정적 변수
	/// </summary>
	public static RuneStoneFieldSlot selectedSlot;

	/// <summary>
	///  팝업에서 예시연출 이벤트핸들러를 구분짓기 위해, 가장 최근에 클릭한 슬롯을 판단하기 위한 변수
	/// </summary>
	public static string lastClickedCode;

	/// <summary>
	///  컴포넌트
	/// </summary>
	public GameObject pnlLocker;									/// 락 패널
	public UIButton btnSetChar;										/// 캐릭터설정 버튼 ( 노출 )
	public CharacterSlot charSlot;									/// 캐릭터슬롯 (공룡 머리)
	public UIButton btnSelect;										/// 원정지 선택
	public UILabel lblPrice;										/// 입장 조건 ( 열쇠 구입가격 )
	public UILabel lblPriceOP;										/// 입장 조건 ( 할인열쇠 구입가격 )
	public UILabel lblInfo;											/// 입장 조건 ( 원정지 해금 문구 )
	public UILabel lblLeftTime;										/// 시간 리스트 ( 원정수행 기본문구 )
	public UILabel lblZoneInfo;										/// 원정지 설명용 문구
	public UILabel lblInstantPrice;									/// 즉시완료 가격
	public UISprite pnlOPline;										/// OP 라인
	public UISprite pnlPriceIcon;									/// 가격의 화폐단위
	public UISprite pnlOpened;
	public UISprite pnlCompleteForFree;
	public UISprite pnlComplete;
	public GameObject pnlLeftTime;
	public GameObject pnlZoneInfo;
	public GameObject pnlInstantComplete;
	public GameObject pnlStartExplore;
	public UISprite pnlTitleBar;
	public UISprite pnlTitleText;
	public UISprite pnlBackground;

	/// <summary>
	/// 내부 변수
	/// </summary>
	private string targetZoneCode;
	private RuneStoneZoneData targetData;
	private int _leftTotalSec;
	private int _leftDay;
	private int _leftHour;
	private int _leftMin;
	private int _leftSec;
	private int _instantPrice;
	private int _tmpSec;

	/// <summary>
	/// 팝업 예외처리용
	/// </summary>
	private bool _isPopuping;
	private bool _isReadyExplore;

	#region 실행 스크립트

	/// <summary>
	/// 초기화용
	/// </summary>
	void Start () 
	{
		// Removing before adding keeps each handler registered exactly once, even if Start runs
		// again on a reused listener.
		UIEventListener.Get( btnSetChar.gameObject ).onClick -= OnSelectChar;
		UIEventListener.Get( btnSetChar.gameObject ).onClick += OnSelectChar;
		UIEventListener.Get( btnSelect.gameObject ).onClick -= OnSelect;
		UIEventListener.Get( btnSelect.gameObject ).onClick += OnSelect;
	}

	/// <summary>
	/// 화면에 표출
	/// </summary>
	/// <param name="zoneCode_p">원정지 코드명</param>
	public void SetData ( string zoneCode_p )									// 이 원정지 코드명을 가지고 데이터로 넘어간 다음 REFRESH 한다.
	{
		// An unknown zone code hides the slot and leaves targetZoneCode and targetData as they
		// were.
		if ( GAME_DATA.runeStoneZones.ContainsKey( zoneCode_p ) )
		{
			this.gameObject.SetActive( true );
			targetZoneCode = zoneCode_p;
			// Refresh must run before RefreshTime, because RefreshTime reads the targetData that
			// Refresh assigns.
			Refresh ();
			RefreshTime ();
		}
		else
		{
			this.gameObject.SetActive( false );
		}
	}
	
	/// <summary>
	/// 원정지 상태 갱신
	/// </summary>
	private void Refresh () 
	{
		// 새 데이터를 넣어줌
		_isReadyExplore = false;

		if ( GAME_DATA.runeStoneZones.ContainsKey( targetZoneCode ) ) 
		{
			targetData = GAME_DATA.runeStoneZones[targetZoneCode];


			// 배경, 텍스트 표기 
			switch( targetZoneCode )
			{
				case "RSZ01":
					pnlBackground.spriteName 	= "bg_exploreplace_01";
					pnlTitleBar.spriteName 		= "title_explore01";
					pnlTitleText.spriteName		= "title_font_explore01";
					break;
				case "RSZ02":
					pnlBackground.spriteName 	= "bg_exploreplace_02";
					pnlTitleBar.spriteName 		= "title_explore02";
					pnlTitleText.spriteName		= "title_font_explore02";
					break;
                case "RSZ03":
                    pnlBackground.spriteName = "bg_exploreplace_03";
                    pnlTitleBar.spriteName = "title_explore03";
                    pnlTitleText.spriteName = "title_font_explore03";
                    break;
                case "RSZ04":
                    pnlBackground.spriteName = "bg_exploreplace_04";
                    pnlTitleBar.spriteName = "title_explore04";
                    pnlTitleText.spriteName = "title_font_explore04";
                    break;
				// Unknown zone codes reuse the first zone's artwork.
				default:
					pnlBackground.spriteName	= "bg_exploreplace_01";
					pnlTitleBar.spriteName		= "title_explore01";
					pnlTitleText.spriteName		= "title_font_explore01";
					break;
			}
			pnlTitleText.MakePixelPerfect ();

			// 가격 조정 초기화
			lblPrice.text 				= string.Empty;
			lblPriceOP.text 			= string.Empty;
			lblInfo.text				= string.Empty;
			pnlOPline.gameObject.SetActive	( false );
			pnlOpened.gameObject.SetActive	( false );
			pnlLocker.gameObject.SetActive	( false );
			pnlPriceIcon.gameObject.SetActive ( false );

			// 슬룻 정보 리프레시
			btnSetChar.gameObject.SetActive	( false );
			charSlot.gameObject.SetActive	( false );
			pnlLeftTime.gameObject.SetActive( false );
			pnlZoneInfo.gameObject.SetActive( false );
			pnlComplete.gameObject.SetActive( false );
			pnlCompleteForFree.gameObject.SetActive( false );
			pnlInstantComplete.gameObject.SetActive( false );
			pnlStartExplore.gameObject.SetActive( false );
				
			switch ( targetData.status )
			{
				case "OPENED":
					pnlOpened.gameObject.SetActive( true );
					btnSetChar.gameObject.SetActive( true );
					break;
				case "LOCKED":
					pnlLocker.gameObject.SetActive( true );
					pnlPriceIcon.gameObject.SetActive ( true );
					break;
				case "EXPLORE":
					charSlot.RefreshIconSmall( targetData.charCode, 0 );
					pnlLeftTime.gameObject.SetActive( true );
					break;
			}

			// 열쇠말고 레벨 잠김 풀 방법을 추가
			if ( targetData.status == "LOCKED" )
			{
				// Any other lock type keeps the icon active but leaves its sprite unchanged.
				switch ( targetData.locktype )
				{
					case "GOLD":
						pnlPriceIcon.spriteName = "icon_money_ruby";
						break;
					case "MONEY":
						pnlPriceIcon.spriteName = "icon_money_cash";
						break;
					case "RUNELV":
						pnlPriceIcon.gameObject.SetActive( false );
						lblInfo.text = string.Format( TextDatas.INFO_RUNESTONE_LEVEL_UNLOCK, targetData.unlockvalue );
						break;
				}
				
				if ( targetData.locktype != "RUNELV" )
				{
					pnlPriceIcon.MakePixelPerfect ();

					// 가격표는 잠금표시에 대해서만 표시한다.
					if ( targetData.unlockvalueOP <= 0 )
					{
						lblPrice.text	 = targetData.unlockvalue.ToString();
						lblPriceOP.text	 = string.Empty;
					}
					else
					{
						pnlOPline.gameObject.SetActive ( true );
						lblPriceOP.text	= targetData.unlockvalueOP.ToString();
						// The leading spaces move the base price to the right, next to the line
						// drawn over it by pnlOPline.
						lblPrice.text	= "          " + targetData.unlockvalue.ToString() 	;
					}
				}
			}			

			// 코멘트를 표시한다
			if ( ! string.IsNullOrEmpty( targetData.text ) )
			{
				pnlZoneInfo.gameObject.SetActive( true );
				lblZoneInfo.text = targetData.text;
			}

			// 코멘트가 없을시 (하드코딩)
			if ( targetData.text == "-" ) 
			{
				lblZoneInfo.text = string.Empty;
				
			} else if ( string.IsNullOrEmpty( targetData.text ) )
			{
				switch ( targetZoneCode )
				{
					case "RSZ01":
						lblZoneInfo.text = string.Empty;
						break;
					case "RSZ02":
						pnlZoneInfo.gameObject.SetActive( true );
						lblZoneInfo.text = TextDatas.TMP0;
						break;
					case "RSZ03":
						pnlZoneInfo.gameObject.SetActive( true );
						lblZoneInfo.text = TextDatas.TMP1;
						break;
					case "RSZ04":
						pnlZoneInfo.gameObject.SetActive( true );
						lblZoneInfo.text = TextDatas.TMP2;
						break;
				}
			}
		}
	}
	
	/// <summary>
	/// 원정지 수행에 대한 시간을 리프레시
	/// </summary>
	private void RefreshTime ()
	{
		// 완료 시간 판정
		if ( targetData != null && targetData.status == "EXPLORE" )
		{
			// The result is negative once the expiry has passed, and the cast to int assumes the
			// gap is under about 68 years.
			_leftTotalSec = (int)( ( targetData.expiredTick - DateTime.Now.Ticks ) / TimeSpan.TicksPerSecond );

			// 초당 가격 단위가 0 일시 즉시완료 가격을 0 으로 고정
			if ( GAME_DATA.runeStoneCashSec == 0 )
			{
				_instantPrice = 0;
			}
			else
			{
				// Integer division plus one rounds up per started unit. For example, 250 seconds
				// left at 100 seconds per unit gives 2 + 1 = 3.
				_instantPrice	= ( _leftTotalSec / GAME_DATA.runeStoneCashSec ) + 1;
			}

			// 완료 가능 시간보다 많이 남았으면, 즉시완료 표출
			if ( _leftTotalSec > GAME_DATA.runeStoneCompelableSec )
			{
				pnlInstantComplete.gameObject.SetActive ( true );
				pnlComplete.gameObject.SetActive ( false );
				lblInstantPrice.text = UIManager.GetCommaScore( _instantPrice );
				
			}
			else
			{
				pnlInstantComplete.gameObject.SetActive ( false );
				
				if ( _leftTotalSec <= 0 )
				{
					pnlComplete.gameObject.SetActive ( true );
					pnlCompleteForFree.gameObject.SetActive ( false );
				}
				else
				{
					pnlComplete.gameObject.SetActive ( false );
					pnlCompleteForFree.gameObject.SetActive ( true );
				}
			}

			// 남은 시간 일(Day) 날짜 계산
			_tmpSec			= _leftTotalSec; 
			_leftDay		= _tmpSec / 86400;
			_tmpSec			= _tmpSec % 86400;

			// 남은 시간 시(hour) 계산
			_leftHour		= _tmpSec / 3600;
			_tmpSec			= _tmpSec % 3600;

			// 남은 시간 분(min) 계산
			_leftMin		= _tmpSec / 60;
			_tmpSec			= _tmpSec % 60;

			// 남은 시간 초(sec) 계산
			_leftSec		= _tmpSec;
		
			string sc = string.Empty;

			// 남은 시간을 단위별 형식으로 진행
			if ( _leftDay > 0 )
			{
				// 1일 이상 표기
				sc = string.Format( TextDatas.TIME_DAY_HOUR_MIN, _leftDay.ToString (), _leftHour.ToString (), _leftMin.ToString () );			
			}
			else if ( _leftHour > 0 )
			{
				// 1시간 이상 표기
				sc = string.Format( TextDatas.TIME_HOUR_MIN, _leftHour.ToString (), _leftMin.ToString () );
				
			}
			else if ( _leftMin > 0 )
			{
				// 1분 이상 표기
				sc = string.Format( TextDatas.TIME_MIN_SEC, _leftMin.ToString (), _leftSec.ToString () );
				
			}
			else
			{
				// 1분 미만 표기
				sc = string.Format( TextDatas.TIME_SEC, _leftSec.ToString () );
			}



			// 남은 시간의 표기
			if ( _leftTotalSec > 0 )
			{
				lblLeftTime.text = string.Format( TextDatas.TOCOMPLETE_RUNESTONE, sc );
			}
			else
			{
				lblLeftTime.text = TextDatas.COMPLETE_EXPLORE;
			}
		}
	}
	
	/// <summary>
	/// Runs every frame, so the label and the price in an open popup stay current.
	/// </summary>
	void Update()
	{
		// Update에서 해당 내용 지속해서 추출
		RefreshTime ();
		RefreshPopupText ();
	}

	/// <summary>
	/// 팝업이 열렸을때, 갱신
	/// </summary>
	private void RefreshPopupText()
	{
		if ( _isPopuping )
		{	
			// The text is still written on the frame the popup is found closed. The flag only
			// stops updates from the next frame on.
			if ( UISystemPopup.IsClosed() )
			{
				_isPopuping = false;
			}
			
			UISystemPopup.GetInstance().lblContent.text = string.Format( TextDatas.POPUP_BUY_RUNESTONEZONE_COMPLETE, _instantPrice );
		}
	}

	#endregion

	#region 내부함수

	/// <summary>
	/// 슬룻 캐릭터 선택
	/// </summary>
	private void OnSelectChar ( GameObject go ) 
	{
		// These static fields let the character-select popup tell which slot opened it.
		lastClickedCode = targetZoneCode;
		selectedSlot = this;
		UIManager.GetInstance().popupFindRuneStone.popupSelectChar.Open();
	}
	
	/// <summary>
	/// 방 선택하기
	/// </summary>
	private void OnSelect ( GameObject go ) 
	{
		if ( targetData == null ) return;

		_isPopuping = false;
		if ( targetData.status == "LOCKED" )
		{
			if ( targetData.locktype == "MONEY" )
			{
				UISystemPopup.OpenPopup( string.Empty, string.Format( TextDatas.POPUP_BUY_ITEM_FORMONEY, TextDatas.RUNESTONE_ZONE, ZonePrice() ), "ok_cancel", BuyRuneStoneZoneNow );
			}
			else if ( targetData.locktype == "GOLD" )
			{
				UISystemPopup.OpenPopup( string.Empty, string.Format( TextDatas.POPUP_BUY_ITEM_FORGOLD, TextDatas.RUNESTONE_ZONE, ZonePrice() ), "ok_cancel", BuyRuneStoneZoneNow );
			}
		}
		else if ( targetData.status == "EXPLORE" )
		{
			// Above the free-completion limit the rest is bought; at or below it the zone is done.
			if ( _leftTotalSec > GAME_DATA.runeStoneCompelableSec )
			{
				_isPopuping = true;
				UISystemPopup.OpenPopup( string.Empty, string.Format( TextDatas.POPUP_BUY_RUNESTONEZONE_COMPLETE, _instantPrice ), "ok_cancel", InstantCompleteNow );
			}
			else
			{
				NetworkManager.GetInstance().SendFinishExploreRuneStoneZone( targetZoneCode );
			}
		}
	}

	/// <summary>
	/// 팝업 즉시 실행
	/// </summary>
	private void InstantCompleteNow () 
	{
		_isPopuping = false;
		NetworkManager.GetInstance().SendInstantCompleteExploreRuneStoneZone( targetZoneCode, _instantPrice );
	}

	/// <summary>
	/// 원정지 구매하기
	/// </summary>
	private void BuyRuneStoneZoneNow ()
	{
		NetworkManager.GetInstance().SendBuyRuneStoneZone( targetZoneCode, targetData.locktype == "GOLD" ? ZonePrice() : 0 );
	}

	/// <summary>
	/// The key's price: the discounted one when the zone shows one.
	/// </summary>
	private int ZonePrice ()
	{
		return targetData.unlockvalueOP > 0 ? targetData.unlockvalueOP : targetData.unlockvalue;
	}
	
	#endregion

	#region 공통함수

	/// <summary>
	/// 탐험 시작 준비
	/// </summary>
	public void ReadyExplore ( string charCode_p ) 
	{
		// Shows the chosen character and the start panel without calling Refresh, which would
		// clear _isReadyExplore.
		charSlot.RefreshIconSmall( charCode_p, 0 );
		pnlStartExplore.gameObject.SetActive( true );
		pnlOpened.gameObject.SetActive( false );
		_isReadyExplore = true;
	}
	#endregion

}
