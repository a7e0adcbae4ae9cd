using UnityEngine;

/// <summary>
/// 룬스톤 강화용 아이템
/// </summary>
public class RuneStoneSlot : MonoBehaviour 
{
	/// <summary>
	/// 패널 Comp
	/// </summary>
	public CharacterSlot charSlot;								/// 장착되어있는 공룡의 슬롯
	public UISprite pnlRuneStone;								/// 룬스톤의 코드별 아이콘
	public UISprite pnlGrade;									/// 등급별 아이콘
	public UILabel lblLevel;									/// 룬스톤의 레벨
	public UIButton btnClick;									/// 버튼
	
	/// <summary>
	/// 내부 변수
	/// </summary>
	private string _runeStoneId;								/// 룬스톤의 고유 번호
	public int level;											/// 레벨
	private P_RuneStoneData _data;								/// 룬스톤의 데이터 값
	
	public bool isClickLock = false;							/// 클릭 잠금
	public int materialSlotIndex = -1;							/// 강화 재료 버튼은 재료슬룻에 있을때만 유효
	public int targetSlotIndex = -1;							/// 강화하기 버튼은 강화슬룻에 있을때만 유효 
	
	/// <summary>
	/// 초기화
	/// </summary>
	private void Start () 
	{
		if ( btnClick != null )
		{
			UIEventListener.Get( btnClick.gameObject ).onClick -= OnClickRuneStone;
			UIEventListener.Get( btnClick.gameObject ).onClick += OnClickRuneStone;
		}
	}
	
	
	/// <summary>
	/// 클릭 이벤트 핸들러 
	/// 선택된 슬릇에 룬스톤 ID를 넣어준다.
	/// </summary>
	/// <param name="go"></param>
	private void OnClickRuneStone ( GameObject go ) 
	{
		// 클릭 처리 잠금
		if ( isClickLock ) return;
		
		// TARGET 슬룻이 넘버 지정이 되어있으면
		if ( targetSlotIndex >= 0 )
		{
			// Level 40 is the highest level this slot treats as upgradable, and it matches the red
			// colour tier below.
			if ( level >= 40 )
			{
				UISystemPopup.OpenPopup( string.Empty, TextDatas.DONT_REINFORCEMENT_FULLLEVEL, "ok" );
			}
			else
			{
				UIManager.GetInstance().popupRuneStoneBack.Refresh( "LIST_REINFORCEMENT" );
			}
		}
		// MATERIAL 슬롯이 명명
		else if ( materialSlotIndex >= 0 )
		{
			UIManager.GetInstance().popupRuneStoneBack.readyReinforcementSlotNum = materialSlotIndex;
			UIManager.GetInstance().popupRuneStoneBack.Refresh( "TYPE_LIST_REINFORCEMENT_MATERIAL" );
		}
		// 강화하기 가능
		else if ( UIManager.GetInstance().popupRuneStoneBack.pageType == "LIST_REINFORCEMENT" )
		{
			UIManager.GetInstance().popupRuneStoneBack.runeStoneTarget = _runeStoneId;
			UIManager.GetInstance().popupRuneStoneBack.Refresh( "TYPE_REINFORCEMENT" );
		}
		// 강화 재료지정
		else if ( UIManager.GetInstance().popupRuneStoneBack.pageType == "TYPE_LIST_REINFORCEMENT_MATERIAL" )
		{
			UIManager.GetInstance().popupRuneStoneBack.SetMaterial ( _runeStoneId );
			UIManager.GetInstance().popupRuneStoneBack.Refresh( "TYPE_REINFORCEMENT" );
		}
		// 룬스톤의 상세를 표시
		else if ( GAME_DATA.runeStoneDatas != null && ! string.IsNullOrEmpty ( _runeStoneId ) && GAME_DATA.runeStoneDatas.ContainsKey( _runeStoneId ) )
		{
			UIManager.GetInstance().popupRuneStoneBack.popupRuneStoneInfo.Open( _runeStoneId );
		}
	}

	/// <summary>
	/// 타입 별 문양만 보여준다.
	/// </summary>
	public void SetDataOnlyIconByType ( string type_p )
	{
		if ( type_p == "POWER" )
		{
			pnlRuneStone.spriteName = "RST_M1";
		}
		else if ( type_p == "SUPER" )
		{
			pnlRuneStone.spriteName = "RST_M2";
		}
		else 
		{
			pnlRuneStone.spriteName = type_p;
		}

		pnlRuneStone.MakePixelPerfect();
	}

	/// <summary>
	/// 룬스톤 ID를 넣어주고 아이콘만 표시한다.
	/// </summary>
	/// <param name="runeStoneId_p"></param>
	public void SetDataOnlyIcon ( string runeStoneId_p )
	{
		_runeStoneId = runeStoneId_p;
		// This throws if the id is not in runeStoneDatas, unlike SetData, which checks the key
		// first.
		_data = GAME_DATA.runeStoneDatas[_runeStoneId] ;
		
		if ( _data.type == "POWER" )
		{
			pnlRuneStone.spriteName = "RST_M1";
			
		} else if ( _data.type == "SUPER" )
		{
			pnlRuneStone.spriteName = "RST_M2";
		}
		else 
		{
			pnlRuneStone.spriteName = _data.type;
		}
		

		pnlRuneStone.MakePixelPerfect();
	}
		
	/// <summary>
	/// 룬스톤 ID를 넣어준다
	/// 텍스트박스를 공란으로 놔둔 상태에서 강화 선택 스크롤의 처리는
	/// 상위 슬룻에서 처리해준다.
	/// </summary>
	/// <param name="runeStoneId_p"></param>
	public void SetData ( string runeStoneId_p ) 
	{

			
	
		_runeStoneId = runeStoneId_p;
		
		if ( GAME_DATA.runeStoneDatas.ContainsKey( _runeStoneId ) )
		{
			_data = GAME_DATA.runeStoneDatas[_runeStoneId] ;
			this.gameObject.SetActive( true );
			
			if ( _data.type == "POWER" )
			{
				pnlRuneStone.spriteName = "RST_M1";
				// POWER and SUPER stones have no level or grade. A level of -1 keeps them below
				// both colour tiers.
				level = -1;
				pnlGrade.gameObject.SetActive( false );
				
			} else if ( _data.type == "SUPER" )
			{
				pnlRuneStone.spriteName = "RST_M2";
				level = -1;
				pnlGrade.gameObject.SetActive( false );
			}
			else 
			{
				level = PlayerInfo.GetInstance().GetRuneStoneLevel( _runeStoneId );
				pnlRuneStone.spriteName = _data.type;
				pnlGrade.gameObject.SetActive( true );
				// The fifth character of the type code picks the grade frame, so type codes must
				// be at least five characters long. Any other digit leaves the previous grade
				// sprite in place.
				switch ( _data.type.Substring( 4, 1 ) )
				{
					case "1":
						pnlGrade.spriteName = "bg_class_C";
						break;
					case "2":
						pnlGrade.spriteName = "bg_class_B";
						break;
					case "3":
						pnlGrade.spriteName = "bg_class_A";
						break;
					case "4":
						pnlGrade.spriteName = "bg_class_S";
						break;
				}
			}
			
			pnlRuneStone.MakePixelPerfect();
			
			// The label branch tests the sprite name, so a type literally named RST_M1 or RST_M2
			// would also be labelled as POWER or SUPER.
			if ( pnlRuneStone.spriteName == "RST_M1" )
			{
				lblLevel.text = TextDatas.GetInstance().RUNESTONE_NAMES["POWER"];
			} else if ( pnlRuneStone.spriteName == "RST_M2" )
			{
				lblLevel.text = TextDatas.GetInstance().RUNESTONE_NAMES["SUPER"];
			}
			else
			{
				string color = "[FFFFFF]";
				
				// 40강 ( 레벨별로 컬러 색상 표정)
				if ( level >= 40 )
				{
					color = "[FF0000]";
				}
				
				// 11강 ( 레벨별로 컬러 색상 표정)
				else if ( level >= 11 )
				{
					color = "[FFC82B]";
				}

				lblLevel.text = color + "Lv." + level;
			}

			charSlot.gameObject.SetActive( false );
			
			// 해당 함수로 이룬, 현재 룬스톤이 장착되어있는 공룡을 확인하다.
			foreach ( string code in GAME_DATA.localUser.characterData.Keys )
			{
				if ( GAME_DATA.localUser.characterData[code].runeStone == _runeStoneId )
				{
					charSlot.gameObject.SetActive( true );
					charSlot.RefreshIconSmall( code, 0 ); 
					break;
				}
			}
		}
		else
		{
			_data = null;
			this.gameObject.SetActive( false );
		}
	}
}
