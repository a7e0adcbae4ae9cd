using System;
using System.Collections.Generic;

/* =================================================================
 * 칸톨모드 패킷
 * =================================================================*/
public class P_FriendData
{
    /// <summary>
    /// A weekly record. The tw* fields hold this week and the lw* fields hold last week.
    /// </summary>
    public int twscr;           // 금주 최고점수
    public int twdst;           // 금주 최고거리
    /// <summary>
    /// The character, ride and pets used for the best score, packed into one string.
    /// </summary>
    public string twopts;       // 금주 최고점수당시의 캐릭터와 타고온 탈것과 펫 정보
    public int lwscr;           // 저번 주 최고 점수
    public int lwdst;           // 저번 주 최고 거리
    public string lwopts;       // 저번 주 최고 점수 당시의 캐릭터와 타고온 탈것과 펫 정보
    /// <summary>
    /// The seconds left before another message can be sent to this friend.
    /// </summary>
    public int nmls;            // MessageLeftSec
    public string msgblk;       // 메시지 차단 여부
    public string wrClass;       // 와리클래스 (와리또또 전용)
    public string rank;       // 무쌍의 계단 최고 스테이지 랭크.
    
    public Dictionary<string, string> ext;
}

/* =================================================================
 * 와리캐릭_그룹데이터_상세
 * =================================================================*/
public class P_WRGroupData
{
    public string nickname;             // self 닉네임
    public string picture;              // 프로필사진
    
    public string twcls;                // 금주 와리클래스
    public int    twscr;                // 금주 최고점수
    public int    twdst;                // 금주 최고거리
    public string twopts;               // 금주 최고점수당시의 캐릭터와 타고온 탈것과 펫 정보
    
    public string lwcls;                // 저번주 와리클래스
    public int    lwscr;                // 저번주 최고점수
    public int    lwdst;                // 저번주 최고거리
    public string lwopts;               // 저번 주 최고점수당시의 캐릭터와 타고온 탈것과 펫 정보
    /// <summary>
    /// A rank within last week's class.
    /// </summary>
    public int    lwrank;               // 저번주 클래스별 내 순위

    public string rank;                 // 무쌍의 계단 최고 스테이지 랭크

    public Dictionary<string, string> ext;
}

/* =================================================================
 * 서버 가격정보
 * =================================================================*/
public class P_PriceData
{
    public string[] life;
    public string[] money;
    public string[] gold;
    public string[] item;
    public string[] character;
    public string[] ride;
    public string[] pet;
    public string[] levelup;
    public string[] ev_ride;
    public string[] ev_levelup;
    public string[] leveluplist;
    public string[] leveluptype;
    public string[] petslot;
}

/* =================================================================
 * 서버 가격정보_세팅
 * =================================================================*/
public class P_PriceList
{
    public Dictionary<string, string> lifePrice;             // 생명 가격정보
    public Dictionary<string, string> moneyPrice;            // 금화 가격정보
    public Dictionary<string, string> goldPrice;             // 골드 가격정보
    public Dictionary<string, string> itemPrice;             // 아이템 가격정보
    public Dictionary<string, string> characterPrice;        // 캐릭터 가격정보
    public Dictionary<string, string> ridePrice;             // 탈것 가격정보
    public Dictionary<string, string> rideEvPrice;           // 숨겨진 탈것 가격정보
    public Dictionary<string, string> levelUpPrice;          // 탈것과 캐릭터 레벨 가격정보
    public Dictionary<string, string> levelUpType;           // 탈것과 캐릭터 레벨 가격지불 타입
    public Dictionary<string, string> petPrice;              // 펫 가격정보
    public Dictionary<string, string> luckyPotionPrice;      // 럭키포션 가격정보
    public Dictionary<string, string> lvUpItemPrice;         // 레벨업 촉진 아이템 가격정보
    public Dictionary<string, string> runeStonePrice;        // 룬스톤 가격정보
    public Dictionary<string, string> specialPrice;          // SHOP 특가상품 가격정보
}

/* =================================================================
 * 게임캐릭터정보
 * =================================================================*/
public class P_Character
{
    /// <summary>
    /// The level as a string, not a number.
    /// </summary>
    public string level;            // 레벨
    /// <summary>
    /// The id of the equipped rune stone, which the equiprunestone request can set to "none".
    /// </summary>
    public string runeStone;        // 장착된 룬스톤 id
}

/* =================================================================
 * 게임탈것 정보
 * =================================================================*/
public class P_Ride
{
    public string level;            // 레벨
    public string evolution;        // 진화여부
    
}

/* =================================================================
 * 펫아이템 정보
 * =================================================================*/
public class P_Pet
{
    public string type;            // 펫 타입
    public int count;              // 펫 개수
    /// <summary>
    /// The seconds until this pet's product can be collected.
    /// </summary>
    public int leftProductSec;     // 펫 재료 쿨타임시간
    public string product;         // 펫 재료 상품
    
}




/* =================================================================
 * 메시지 패킷
 * =================================================================*/
public class P_Message
{
    public string type;      // 탄핑 할 수 있는 메시지 종류
    public string text;      // 메시지 내용
    /// <summary>
    /// How long the message is held before it can be dismissed.
    /// </summary>
    public int delay;        // 강제 딜레이 시간
}

/* =================================================================
 * 팝업 패킷
 * =================================================================*/
public class P_Popup
{
    public string type;      // 팝업 타입
    public string title;     // 팝업 제목
    public string text;      // 팝업 내용
    public string image;     // 팝업 이미지
    public int delay;        // 강제 딜레이 시간
}

/* =================================================================
 * 행위형 이벤트 팝업 패킷
 * =================================================================*/
public class P_ActionPopup
{
    public string contents; // 행위형 이벤트명칭
    public string button;   // 행위형 이벤트버튼명칭
    public int delay;       // 강제 딜레이 시간
    /// <summary>
    /// Takes one of openLocalPopup, openURL, openEvent or completeEvent.
    /// </summary>
    public string action;   // 행위형 이벤트처리 타입 (openLocalPopup, openURL, openEvent, completeEvent)
    public string eventId;  // 이벤트처리를 진행키 위한 정보(보상리턴을 확인하기 위한 정보)
    /// <summary>
    /// Together with eventId, it is sent back when the event is handled so the reward can be
    /// checked.
    /// </summary>
    public int eventVal;    // 이벤트처리를 진행키 위한 정보(보상리턴을 확인하기 위한 정보)
}


/* =================================================================
 * 할인팝업 패킷
 * =================================================================*/
public class P_PromotionPopup
{
    public string icon;                                 // 아이콘
    public String title;                                // 제목
    public String text;                                 // 내용
    public Dictionary<string, string> options;          // 옵션(상품타입별 옵션이 들어갑니다.)
    public String productName;                          // 상품명
    public String productType;                          // 상품타입
    public String productId;                            // 상품ID
    /// <summary>
    /// One of price, wrpoint or money; priceText is only the label shown.
    /// </summary>
    public String priceType;                            // price:현질, wrpoint:와리포인트, money:금화
    public String priceText;                            // 가격표시 String
}

/* =================================================================
 * 플레이 게임 광고 패킷
 * =================================================================*/
public class P_PlayGameAdv
{
    public string type;      // 광고 타입
    public string text;      // 내용
    /// <summary>
    /// When it is null, the ad is not shown.
    /// </summary>
    public string imgUrl;    // 이미지 URL. null 이면 노출 없음.
    public string size;      // 내용 타입
    public int dist;        // 전시간
}

/* =================================================================
 * 게임시작/게임종료 팝업 광고 
 * =================================================================*/
public class P_Advertisement
{
    public string imgUrl_RunButton;   // 게임시작팝업 광고
    public string imgUrl_RewardBox;   // 게임종료팝업 광고
}

/* =================================================================
 * 데일리 미션 패킷
 * cmd: init-todayMissionDatas
 * =================================================================*/
public class P_MissionData
{
    public string type;               // 미션 타입
    public string opt;                // 미션 옵션
    /// <summary>
    /// Progress is current out of goal, e.g. 3 of 5 means two steps remain.
    /// </summary>
    public int current;               // 현재 진행도
    public int goal;               // 목표치
    public int leftSec;               // 보유량
    public int today;               // 보유량
    public int max;                 // 최대치
}

/* =================================================================
 * 관리자 알림 데이터
 * =================================================================*/
public class ToC_CHECK
{
    /// <summary>
    /// An admin notice: MODE selects the handling, MSG is the text and URL is an optional link.
    /// </summary>
    public int MODE;
    public string MSG;
    public string URL;
}

/* =================================================================
 * 룬스톤 데이터
 * =================================================================*/
public class P_RuneStoneData
{
    public string type;               // 룬스톤 타입(토파즈, 다이아몬드, 메탈)
    public int exp; // 경험치
}

/* =================================================================
 * 지역개척 패킷
 * =================================================================*/
public class P_RuneStoneZone
{
    /// <summary>
    /// Moves through 'wait', then 'unlocking', then back to 'wait' once exploration finishes;
    /// 'completed' marks a finished zone.
    /// </summary>
    public string status;     // 지역 탐험 상태 about ; 'wait' : 대기중(지역 탐험시작 전), 'unlocking' : 지역 개척 중(지역 탐험중, 탐험 완료시 'wait'으로 변경됨), 'completed' : 개척 완료
    public int leftTimeSec;   // 지역 탐험 완료까지 남은 시간(s)
    public string text;     // 지역 설명 텍스트
}

/* =================================================================
 * 하이브리드 경주 패킷
 * =================================================================*/
public class P_HybridRoom
{
    /// <summary>
    /// Follows the same wait, unlocking and completed cycle as the rune stone zones.
    /// </summary>
    public string status;     // 하이브리드 경주 상태 about ; 'wait' : 대기중(경주 시작 전), 'unlocking' : 하이블리드 경주 중(경주 시작 완료시 'wait'으로 변경됨), 'completed' : 하이브리드 경주 완료
    public int leftTimeSec;   // 경주 완료까지 남은 시간(s)
    public string text;       // 경주 설명 텍스트
}

/* =================================================================
 * 서버시작 통신
 * cmd: start
 * =================================================================*/
public class ToC_START
{
    public string cmd;
    /// <summary>
    /// Empty means no notice. Otherwise it is alert or popup, with noticeMsg and noticeUrl filling
    /// it in.
    /// </summary>
    public string noticeMode;   // empty, alert, popup
    public string noticeMsg;
    public string noticeUrl;
    public string tip;
    public string authUrl;
    public string ccs;
}


/* =================================================================
 * 인증 정보 
 * cmd: auth
 * =================================================================*/
public class ToC_AUTH
{
    /// <summary>
    /// The login reply; accessToken is the token later requests carry.
    /// </summary>
    public string cmd;
    public string gameUrl;
    public string accessToken;
    public string valvotoPlatformViewUrl;
}

/* =================================================================
 * cmd 전송 기본 Packet
 * =================================================================*/
public class ToC_PACKETBASE
{
    /// <summary>
    /// The shared reply shape. Every C_ block may be null when the server leaves it out, so check
    /// each one before use.
    /// </summary>
    public string cmd;
    public Dictionary<string, string> C_PlayerDatas;
    public Dictionary<string, int> C_ItemDatas;
    public Dictionary<string, P_Character> C_CharacterDatas;
    public Dictionary<string, P_Ride> C_RideDatas;
    public Dictionary<string, P_Pet> C_PetDatas;
    public P_PriceData C_PriceDatas;
    public P_PriceList C_PriceList;
    public Dictionary<string, P_Message> C_SystemAlertList;
    public P_Message[] C_NotifyMsgList;
    public P_ActionPopup C_ActionPopup;
    /// <summary>
    /// An int that is 0 when absent.
    /// </summary>
    public int C_RewardBoxCount;
    public Dictionary<string, string> C_SecretBoxData;
    public string C_LuckyPotion;
    public P_PromotionPopup C_SpecialProduct;

    public Dictionary<string, int> C_CombinePetPoint;
    /// <summary>
    /// A nested dictionary: event id, then key, then value.
    /// </summary>
    public Dictionary<string, Dictionary<string, string>> C_EventDatas;
    public Dictionary<string, P_RuneStoneZone> C_RuneStoneZones;   // 개척 지역 정보
    public Dictionary<string, P_RuneStoneData> C_RuneStoneDatas;   // 룬스톤 개척 상태
    public Dictionary<string, int> C_RuneStoneBook;                // 룬스톤 도감상태
    public Dictionary<string, P_HybridRoom> C_HybridRooms;   // 하이브리드 경주 룸 현황

    /// <summary>
    /// Arrives as the text "0" or "1", not a bool.
    /// </summary>
    public string echo;      // "0", "1"
    /// <summary>
    /// Object data packed as a string.
    /// </summary>
    public string arg;    // "{obj}"
}

/* =================================================================
 * 게임초기화 정보
 * cmd: init
 * =================================================================*/
public class ToC_INIT : ToC_PACKETBASE
{
    /// <summary>
    /// A whole-number flag rather than a bool.
    /// </summary>
    public int agreed;                                        // 동의여부
    public int bestScore;                                     // 최고기록 점수
    public int bestDist;                                      // 최고기록 거리
    public string bestOpts;                                   // 최고점수당시의 캐릭터와 타고온 탈것과 펫 정보
    public int weekScore;                                     // 금주기록 점수
    public int weekDist;                                      // 금주기록 싱크 거리
    public string weekOpts;                                   // 금주기록 점수당시의 캐릭터와 타고온 탈것과 펫 정보
    public int bestDistRecord;                                // 최고기록 거리달성시간
    public int weekDistRecord;                                // 금주기록 거리달성시간
    public Dictionary<string, P_FriendData> friendDatas;      // 친구, 멀티메시지 기록
    public Dictionary<string, string> lastOptions;            // 클라이언트 옵션 정보
    public Dictionary<string, string> gameOptions;            // 게임 컨트롤러 옵션
    public int totalPetSlot;                                  // 보유하고 있는 펫 슬롯 갯수
    public int messageCount;                                  // 메시지 본수
    public int leftMsgCount;                                  // 하루 보낼 수 있는 메시지 갯수
    /// <summary>
    /// An int field, although its comment lists string states.
    /// </summary>
    public int todayMissionStatus;                            // 일일미션 보상 가능 여부 ('notyet' : 미션 보상 얻기전 / 'ready' : 미션 보상 가능 / 'complete' : 미션 보상 얻음)
    public Dictionary<string, P_MissionData> todayMissionDatas;// 일일미션 진행 데이터
    public Dictionary<string, int> eventDatas;                // 이벤트 진행 카운트
    public Dictionary<string, string> statDatas;              // 게이머 현황 데이터(층수, 진행길이, 생명, 금화)
    public Dictionary<string, string> textDatas;              // 게이머 현황 데이터(닉네임, 친구코드)
    public string couponUrl;                                  // 쿠폰등록 버튼이 있는 URL
    public string msgBlock;                                   // 메시지 차단 field
    public int resetRecordTime;                               // 최고기록 초기화 시간
    public string resetRecordMsg;                             // 최고기록 초기화 안내 메시지
    public int myLastWeekScore;                               // 저번주 최고 점수
    public int myLastWeekDist;                                // 저번주 최고 거리
    public string myLastWeekOpts;                             // 저번주 최고 점수당시의 캐릭터와 타고온 탈것과 펫 정보
    /// <summary>
    /// A float, so versions are compared as numbers, e.g. 1.5 against 1.45.
    /// </summary>
    public float rcmClientVer;                                // 권장 버전
    public string rcmClientMsg;                               // 공지 메시지
    public string eventButton;                                // 이벤트 버튼 활성화 여부('true','false')
    /// <summary>
    /// A list of feature notices that may be empty.
    /// </summary>
    public string[] noticeMsg;                                // 새로 생긴 기능 정보
    public P_Advertisement advertisement;                     // 게임시작팝업 이미지정보
    public Dictionary<string, string> initOptions;            // 초기 게임 옵션
    public Dictionary<string, string> shopWRPoint;            // 상점에 나타나는 와리 보너스, 하추 화이어기념 6월 이벤트 추가
    public int wrResetRecordTime;                             // 최고기록 초기화 시간
    public string wrResetRecordMsg;                           // 최고기록 초기화 안내 메시지
    public int wrMyLastWeekScore;                             // 저번주 최고 점수
    public int wrMyLastWeekDist;                              // 저번주 최고 거리
    public string wrMyLastWeekOpts;                           // 저번주 최고 점수당시의 캐릭터와 타고온 탈것과 펫 정보
    public Dictionary<string, P_WRGroupData> wrLastWeekGroupDatas;// 와리캐릭_지난주_그룹데이터
    public string wrClass;                                    // 와리캐릭_클래스
    public int wrBestScore;                                   // 와리캐릭_최고점수
    public int wrBestDist;                                    // 와리캐릭_최고거리
    public string wrBestOpts;                                 // 와리캐릭_최고점수당시의 개인데이타
    public int wrWeekScore;                                   // 와리캐릭_금주최고점수
    public int wrWeekDist;                                    // 와리캐릭_금주최고거리
    public string wrWeekOpts;                                 // 와리캐릭_금주최고점수당시의 개인데이타
    public int wrBestDistRecord;                              // 와리캐릭_최고거리달성시간
    public int wrWeekDistRecord;                              // 와리캐릭_금주최고거리달성시간
    public Dictionary<string, P_WRGroupData> wrGroupDatas;    // 와리캐릭_이번주_그룹데이터(내부정보 포함)
    /// <summary>
    /// Starts at 0 when the reply leaves it out.
    /// </summary>
    public int wrLastWeekRanking = 0;                         // 지난주 와리캐릭 랭킹 정보 (보상상품을 계산하기 위한 정보)
    public int wrPoint;                                       // 와리캐릭 누적 포인트
    public Dictionary<string, int> wrMedal;                   // 와리캐릭 분야별 명예의 증표
    public Dictionary<string, string> rankData;               // 무쌍_랭크정보
    /// <summary>
    /// Each entry takes a code from 0 to 3, as the comment lists.
    /// </summary>
    public string[] paidInfoList;                             // 0 : 없음, 1 : 하추구매, 2 : 최초구매, 3 : 모든구매완료 
    /// <summary>
    /// The same list sendmessage returns in its reply.
    /// </summary>
    public string[] noScoreEventFriendList;                   // 칸톨모드 제거플레이시 이벤트점수 때문에 차단되어야 할 친구 리스트
}

/* =================================================================
 * 게임서버 LifeTick 정보
 * cmd: lifetick
 * =================================================================*/
public class ToC_LIFETICK : ToC_PACKETBASE
{ }

/* =================================================================
 * 게임플레이을 위한 서버핸드쉐이킹
 * cmd: playgame
 * =================================================================*/
public class ToC_PLAYGAME : ToC_PACKETBASE
{
    /// <summary>
    /// Echoes the request's mode.
    /// </summary>
    public string mode;              // 칸톨모드 : "normal", 
    public string playItems;         // 플레이중 사용할 아이템
    public string characterCode;     // 캐릭터코드(보통/데일리 모드)
    public string rideCode;          // 탈것코드(보통/데일리 모드)
    public string petId;             // 앞펫(보통/데일리 모드)
    public string petId2;            // 뒷펫(보통/데일리 모드)
    /// <summary>
    /// The map random seed, sent as a string. It must be parsed before seeding.
    /// </summary>
    public string random;            // 맵개체 경우의 수 설정용 랜덤 시드
    /// <summary>
    /// Used for the score protection of this run; the finishgame request's sCode goes with it.
    /// </summary>
    public string sKey;              // 점수암호화 기능용
    /// <summary>
    /// Three strings: the section time, the spawn type and the table type, e.g. ["40","1","0"].
    /// </summary>
    public string[] playOptions;	  // ["40", "1", "0"]
    // playOptions[0] : 게임 구간 타임
    // playOptions[1] : 게임구간 맵개체 생성 타입(1 : 종류가 튜토리얼 배치임)
    // playOptions[2] : 게임구간 맵개체 테이블 타입(0:기본테이블, 1~3 : 그룹별 기본 배치)
    public string gameNotice;        // 게임시작 화면 팝업 visiable 체크
    /// <summary>
    /// Start-of-game ads, shown in order; the list may be empty.
    /// </summary>
    public P_PlayGameAdv[] advList;  // 게임시작 팝업 광고들 리스트
}

/* =================================================================
 * 게임시작 정보
 * cmd: finishgame
 * =================================================================*/
public class ToC_FINISHGAME : ToC_PACKETBASE
{
    public string mode;                                            // "normal" : 보통, // "daily" : 데일리(추가)
    /// <summary>
    /// A string array of hashes.
    /// </summary>
    public string[] playResult;                                    // 듀얼 머신에서 전송된 해시키
    public int bestScore;                                          // 칸톨모드 최고기록 점수
    public int bestDist;                                           // 최고기록 거리
    public string bestOpts;                                        // 최고점수당시의 캐릭터와 타고온 탈것과 펫 정보
    public int weekScore;                                          // 금주기록 싱크 점수
    public int weekDist;                                           // 금주기록 싱크 거리
    public string weekOpts;                                        // 금주기록 점수당시의 캐릭터와 타고온 탈것과 펫 정보
    public int bestDistRecord;                                     // 최고기록 거리달성시간
    public int weekDistRecord;                                     // 금주기록 거리달성시간
    /// <summary>
    /// Only the friends whose data changed, not the full list.
    /// </summary>
    public Dictionary<string, P_FriendData> updatedFriendDatas;    // 재생 친구, 멀티메시지 기록(뱃지 카운트 증가)
    public int messageCount;                                       // 메시지 본수
    public int todayMissionStatus;                                   // 일일미션 보상 가능 여부 ('notyet' : 미션 보상 얻기전 / 'ready' : 미션 보상 가능 / 'complete' : 미션 보상 얻음)
    public Dictionary<string, P_MissionData> todayMissionDatas;      // 일일미션 진행 데이터
    public Dictionary<string, string> statDatas;                     // 게이머 현황 데이터(층수, 진행길이, 생명, 금화)
    /// <summary>
    /// Null when there is no promotion.
    /// </summary>
    public P_PromotionPopup promotion;                               // 2일 후부터 가능한 할인팝업
    public string wrClass;                                        // 와리캐릭_클래스
    public int wrBestScore;                                       // 와리캐릭_최고점수
    public int wrBestDist;                                        // 와리캐릭_최고거리
    public string wrBestOpts;                                     // 와리캐릭_최고점수당시의 개인데이타
    public int wrWeekScore;                                       // 와리캐릭_금주최고점수
    public int wrWeekDist;                                        // 와리캐릭_금주최고거리
    public string wrWeekOpts;                                     // 와리캐릭_금주최고점수당시의 개인데이타
    public int wrBestDistRecord;                                  // 와리캐릭_최고거리달성시간
    public int wrWeekDistRecord;                                  // 와리캐릭_금주최고거리달성시간
    /// <summary>
    /// Holds only the updated entries, unlike wrGroupDatas in the init reply.
    /// </summary>
    public Dictionary<string, P_WRGroupData> updatedWRGroupDatas; // 와리캐릭_이번주_그룹데이터(내부정보 포함)
    public Dictionary<string, string> rankData;                   // 무쌍_랭크정보
}

/* =================================================================
 * 초대 받은 리스트
 * cmd: invitedlist
 * =================================================================*/
public class ToC_INVITEDLIST : ToC_PACKETBASE
{
    public string[] invitedList;            // 초대 받은 사람 목록
    /// <summary>
    /// The maximum number of friends that can be invited.
    /// </summary>
    public int invitedCount;                // 최대 초대 가능 친구 수
    public string invitePopupText;          // 초대 팝업 ● 캐릭터가 친구번호(0000-0000)의 친구초대를 하였습니다.
    public string inviteFriendText;         // 친구 초대창 문구 ● 와리팡팡 게임을 친구에게 소개하고  ★ 이벤트 보상 친구의  칸톨금을 받고 있다면 1,000을 받아가세요.
    public string inviteNoticeText;         // 친구 소개 안내 문구 ● 와리팡팡 게임을 친구에게 소개하고  ★ 이벤트 보상 친구의  칸톨금을 받고 있다면 1,000을 받아가세요.
    /// <summary>
    /// 0 means no warichar reward is given; 1 means it is.
    /// </summary>
    public int inviteRewardType;            // 와리캐릭터 소개 보상  0 : 와리캐릭 X, 1 : 와리캐릭 O
    public Dictionary<string, string> recommendationDatas; // 친구가 보낸 메시지 갯수 및 입력 텍스트 없음, 하추2차 작업, 2013.9.26
}

/* =================================================================
 * 친구 초대
 * cmd: invitefriend
 * =================================================================*/
public class ToC_INVITEFREIND : ToC_PACKETBASE
{
    public string msgText;                  // 초대창에 표시될 Text
    /// <summary>
    /// The invites still available after this one.
    /// </summary>
    public int invitedCount;                // 남은 초대 가능횟수
    public int inviteRewardType;            // 와리캐릭터 소개 보상  0 : 와리캐릭 X, 1 : 와리캐릭 O
    public string invitePopupText;
}

/* =================================================================
 * 메시지 보내기
 * cmd: sendmessage
 * =================================================================*/
public class ToC_SENDMESSAGE : ToC_PACKETBASE
{
    public string friendId;                  // 친구고유번호
    public string type;                      // 와리또또 종류(러브콜|도전장|이벤트)
    public string msgCode;                   // 보낸 메시지 고유번호
    public string msgText;                   // 보낸 메시지 본문내용
    /// <summary>
    /// The seconds before this message can be sent again.
    /// </summary>
    public int nextSendLifeTime;             // 이메시지를 다시 보낼 수 있는 남은 시간
    /// <summary>
    /// The messages left to send today.
    /// </summary>
    public int leftMsgCount;                 // 오늘 남은 메시지 보낼 카운트
    public string[] noScoreEventFriendList;  // 점수인정 받지 못한 friendId 배열(칸톨모드 증가체크시 만들어짐)
}

/* =================================================================
 * 메시지 리스트
 * cmd: messagelist
 * =================================================================*/
public class ToC_MESSAGELIST : ToC_PACKETBASE
{
    /// <summary>
    /// Messages keyed by msgCode; acceptmessage sends that code back.
    /// </summary>
    public Dictionary<String, P_Message> messages;
}

/* =================================================================
 * 메시지 받기
 * cmd: acceptmessage
 * =================================================================*/
public class ToC_ACCEPTMESSAGE : ToC_PACKETBASE
{
}

/* =================================================================
 * 시스템 공지 전송
 * cmd: systemalert
 * =================================================================*/
public class ToC_SYSTEMALERT : ToC_PACKETBASE
{
    public String systemAlertCode;
    public String msgPopup;
    public String msgText;
}

/* =================================================================
 * 생명구매
 * cmd: buylife
 * =================================================================*/
public class ToC_BUYLIFE : ToC_PACKETBASE
{
}

/* =================================================================
 * 금화구매
 * cmd: buymoney
 * =================================================================*/
public class ToC_BUYMONEY : ToC_PACKETBASE
{
}

/* =================================================================
 * 아이템 구매
 * cmd: buyitem
 * =================================================================*/
public class ToC_BUYITEM : ToC_PACKETBASE
{
}


/* =================================================================
 * 럭키포션 구매
 * cmd: buyluckypotion
 * =================================================================*/
public class ToC_BUYLUCKYPOTION : ToC_PACKETBASE
{
}

/* =================================================================
 * 캐릭터 해금
 * cmd: characterunlock
 * =================================================================*/
public class ToC_CHARACTERUNLOCK : ToC_PACKETBASE
{
    public string characterCode;    // 캐릭터코드
}

/* =================================================================
 * 캐릭터 레벨업
 * cmd: characterlevelup
 * =================================================================*/
public class ToC_CHARACTERLEVELUP : ToC_PACKETBASE
{
    public string characterCode;    // 캐릭터코드
}

/* =================================================================
 * 탈것 해금
 * cmd: rideunlock
 * =================================================================*/
public class ToC_RIDEUNLOCK : ToC_PACKETBASE
{
    public string rideCode;    // 탈것코드
}

/* =================================================================
 * 탈것 레벨업
 * cmd: ridelevelup
 * =================================================================*/
public class ToC_RIDELEVELUP : ToC_PACKETBASE
{
    public string rideCode;    // 탈것코드
    public int useGold;        // 상용탈것 금화 개별 상승
}

/* =================================================================
 * 탈것 진화
 * cmd: rideevolution
 * =================================================================*/
public class ToC_RIDEEVOLUTION : ToC_PACKETBASE
{
    public string rideCode;    // 탈것코드
}

/* =================================================================
 * 펫 구하기
 * cmd: buypet
 * =================================================================*/
public class ToC_BUYPET : ToC_PACKETBASE
{
    public string mode;         // 펫 구하기 종류
                                //  - "newPet" : 새펫 구하기(펫슬롯이 1개일 경우)
                                //  - "petMerge" : 펫머지(펫슬롯 갯수 만큼 펫 재료가 충분할경우)
                                //  - "evPet" : 숨겨진 펫 구하기
                                //  - "donationPet_001" : 기부펫 구하기
                                //  - "donationPet_002" : 기부펫 구하기
                                //  - "gemPet" : 보석왕 슬라임 구하기
    public string newPetId;    // 새로 얻은 펫 아이템 번호
}

/* =================================================================
 * 펫슬롯 확장
 * cmd: addpetslot
 * =================================================================*/
public class ToC_ADDPETSLOT : ToC_PACKETBASE
{
    /// <summary>
    /// The new total slot count, not the number of slots added.
    /// </summary>
    public int totalPetSlot;    // 전체 펫 슬롯 갯수
}

/* =================================================================
 * 펫합성
 * cmd: combinepet
 * =================================================================*/
public class ToC_COMBINEPET : ToC_PACKETBASE
{
    public string mainPetId;          // 지정된 펫 아이템 번호
    public string materialPetId;      // 지지된 펫 아이템 번호(이 펫은 삭제되어 버림)
    public string useItem;            // 사용된 penalty/hp/sp 어빌 아이템
    /// <summary>
    /// The pet awarded by the combine.
    /// </summary>
    public string newPetId;           // 교배 보상 펫아이템
}


/* =================================================================
 * 펫 상품 얻기
 * cmd: collectpetproduct
 * =================================================================*/
public class ToC_COLLECTPETPRODUCT : ToC_PACKETBASE
{
    public string petId;              // 초기화된 펫 타입
}

/* =================================================================
 * 카카오톡 아이템결제
 * cmd: payment
 * =================================================================*/
public class ToC_PAYMENT : ToC_PACKETBASE
{
    /// <summary>
    /// Order ids packed into one string.
    /// </summary>
    public string ok_orderIdList;       // 지급 완료된 결제 고유번호들
    public string failedPaymentData;    // 지급 실패된 결제 정보
    /// <summary>
    /// Items routed to the gift box instead of being granted directly.
    /// </summary>
    public string giftToIdList;         // 선물보관함으로 지급 처리된 아이템 아이디 목록
    public string msgText;              // 결제 진행 중 팝업에 띄워줄 메시지
    public string transactionResult;    // 문자 트랜잭션 결과
    public string transactionId;        // 문자 트랜잭션 고유번호
    /// <summary>
    /// Counts only what this payment added.
    /// </summary>
    public int addedGold;             // 개별상품 결제로 누적된 칸톨금 정보(이전에 등록된 정보는 포함되지 않습니다.)
    public string paidInfo;
}

/* =================================================================
 * 이벤트 요청
 * cmd: event
 * =================================================================*/
public class ToC_EVENT : ToC_PACKETBASE
{
    /// <summary>
    /// The reward depends on the event id.
    /// </summary>
    public string eventId;  // 이벤트 타입 'share', 이벤트에 따라 보상이 달라짐
    public int eventVal;    // 이벤트 설정값(optional)
}

/* =================================================================
 * 데이타 삭제
 * cmd: removedata
 * =================================================================*/
public class ToC_REMOVEDATA : ToC_PACKETBASE
{
}

/* =================================================================
 * 동의
 * cmd: agree
 * =================================================================*/
public class ToC_AGREE : ToC_PACKETBASE
{
}

/* =================================================================
 * 보상상자 오픈
 * cmd: openrewardbox
 * =================================================================*/
public class ToC_OPENREWARDBOX : ToC_PACKETBASE
{
    public string reward;         // 게임 종료 후 획득한 보상
    
}

/* =================================================================
 * 데일리 미션 보상 상자 오픈
 * cmd: openmissionbox
 * =================================================================*/
public class ToC_OPENMISSIONBOX : ToC_PACKETBASE
{
    public string boxType;          // 상자 타입
    public string reward;           // 보상 목록
    public Dictionary<string, P_MissionData> todayMissionDatas;      // 일일미션 진행 데이터
}

/* =================================================================
 * 메시지 차단
 * cmd: msgblocktoggle
 * =================================================================*/
public class ToC_MSGBLOCKTOGGLE : ToC_PACKETBASE
{
    public string msgBlock;   // 메시지 차단 field
}

/* =================================================================
 * 시스템 공지 리프레쉬
 * cmd: refreshsystemalert
 * =================================================================*/
public class ToC_REFRESHSYSTEMALERT : ToC_PACKETBASE
{
}

/* =================================================================
 * 와리캐릭 포인트 상자 정보
 * cmd: wrpointboxinfo
 * =================================================================*/
public class ToC_WRPOINTBOXINFO : ToC_PACKETBASE
{
    public int priceWRPoint;    // 와리포인트 상자 오픈 가격
    public string boxTitle;     // 와리포인트상자 팝업 : 상자 제목
    /// <summary>
    /// A non-empty value enables the box; an empty one disables it.
    /// </summary>
    public string bannerImage;  // 와리상자배너 : 아이콘 이미지 url (비공백 이면 상자가 활성화됨, 공백이면 비활성)
    public string bannerText;   // 와리상자배너 : 볼드 문자열
    public int wrPoint;         // 유저가 보유하고 있는 와리 포인트
}

/* =================================================================
 * 와리캐릭 포인트 상자 오픈
 * cmd: openwrpointbox
 * =================================================================*/
public class ToC_OPENWRPOINTBOX : ToC_PACKETBASE
{
    public int openBox;                // 오픈한 상자 갯수
    public string[] productList;       // 지급한 오브젝트들의 목록
    public P_ActionPopup[] rewardPopups;
    /// <summary>
    /// The balance after opening the boxes.
    /// </summary>
    public int wrPoint;                 // 유저가 보유하고 있는 와리 포인트
}

/* =================================================================
 * 친구 게이머 정보
 * cmd: detailfrienddata
 * =================================================================*/
public class ToC_DETAILFRIENDDATA : ToC_PACKETBASE
{
    public string friendType;     // 친구타입 ("f_xx" : 앱친구, "gf_xx" : 구글친구, "i_xx" : 초대친구, "d_xx" : 수신 친구)
    public string friendId;       // 친구아이디
    public int bestScore;         // 친구 최고점
    public int wrBestScore;       // 친구 와리캐릭 최고점
    public string wrMedalData;    // 친구 와리캐릭 클래스와 메달정보
}


/* =================================================================
 * 장소 개척하기 하기 잠금해제하기
 * cmd: unlockstonezone
 * =================================================================*/
public class ToC_UNLOCKSTONEZONE : ToC_PACKETBASE
{
    public string zoneCode;   // 지역코드
}

/* =================================================================
 * 룬스톤 지역 탐험하기 시작
 * cmd: startexplorezone
 * =================================================================*/
public class ToC_STARTEXPLOREZONE : ToC_PACKETBASE
{
    public string characterCode;   // 보낸 캐릭터 코드
    public string zoneCode;        // 지역 코드
}

/* =================================================================
 * 룬스톤 지역 탐험하기 시간 건너뛰기
 * cmd: instantcompletezone
 * =================================================================*/
public class ToC_INSTANTCOMPLETEZONE : ToC_PACKETBASE
{
    public string zoneCode;   // 지역코드
    public int useGold;       // 지역 탐험 건너뛰기시 사용한 금의 양
}

/* =================================================================
 * 룬스톤 지역 탐험하기 완료
 * cmd: finishexplorezone
 * =================================================================*/
public class ToC_FINISHEXPLOREZONE : ToC_PACKETBASE
{
    public string zoneCode;   // 완료한 지역코드
    public string gainedRuneStoneId;    // 획득하게 될 룬스톤의 id
    /// <summary>
    /// Arrives together with the rune stone id.
    /// </summary>
    public string gainedPowerStoneId;    // 획득하게 된 분노들의 Id
}

/* =================================================================
 * 룬스톤 레벨업 요청
 * cmd: runestonelevelup
 * =================================================================*/
public class ToC_RUNESTONELEVELUP : ToC_PACKETBASE
{
    public string targetRunestoneId;        //대상이 되는 룬스톤의 고유 id
    public string materialRunestoneIds;     // 재료로 사용할 룬스톤들의 고유 id
}

/* =================================================================
 * 룬스톤 장착/착용 요청
 * cmd: equiprunestone
 * =================================================================*/
public class ToC_EQUIPRUNESTONE : ToC_PACKETBASE
{
    public string characterCode;    // 착용 할 캐릭터 코드
    /// <summary>
    /// The stone equipped on the character.
    /// </summary>
    public string runeStoneId;      // 장착 할 룬스톤 id
}

/* =================================================================
 * 하이브리드 경주 태고의 땅 입장하기
 * cmd: unlockhybridroom
 * =================================================================*/
public class ToC_UNLOCKHYBRIDROOM : ToC_PACKETBASE
{
    public string roomCode;   // 방 코드
}

/* =================================================================
 * 하이브리드 경주 시작
 * cmd: starthybridrides
 * =================================================================*/
public class ToC_STARTHYBRIDRIDES : ToC_PACKETBASE
{
    public string roomCode;   // 방 코드
    public string rideCode1;   // 탈 것 코드
    public string rideCode2;   // 탈 것 코드
}

/* =================================================================
 * 하이브리드 경주 건너뛰기
 * cmd: instantcompleterides
 * =================================================================*/
public class ToC_INSTANTCOMPLETERIDES : ToC_PACKETBASE
{
    public string roomCode;   // 방 코드
    public int useGold;       // 합성 건너뛰기시 금을 사용할 량
}

/* =================================================================
 * 하이브리드 경주 결과
 * cmd: finishhybridrides
 * =================================================================*/
public class ToC_FINISHHYBRIDRIDES : ToC_PACKETBASE
{
    public string roomCode;   // 방 코드
    /// <summary>
    /// The race outcome as a single string.
    /// </summary>
    public string hybridResult;
}

/* =================================================================
 * 게임옵션 설정변경
 * cmd: changeoption
 * =================================================================*/
public class ToC_CHANGEOPTION : ToC_PACKETBASE
{
    public Dictionary<string, string> gameOptions;   // 컨트롤옵션 설정 
                                                      // : controlIndex  - 0(버튼조작) 3(기울기/자이로 조작) 5(미세 기울기/자이로 조작)
}

/* =================================================================
 * 개척 룬스톤 구매
 * cmd: buyrunestone
 * =================================================================*/
public class ToC_BUYRUNESTONE : ToC_PACKETBASE
{
    /// <summary>
    /// The rune stone name, with its new id following in runeStoneId.
    /// </summary>
    public string type;   // 개척 룬스톤 이름
    public string runeStoneId;
}

/* =================================================================
 * 매우 든든한 룬 개편 구매
 * cmd: buy_sgrade_ride
 * =================================================================*/
public class ToC_BUY_SGRADE_RIDE : ToC_PACKETBASE
{
    /// <summary>
    /// The ride granted by the purchase.
    /// </summary>
    public string rideCode;
}

/* =================================================================
 * 든든한 룬 개편 구매
 * cmd: buy_bgrade_ride
 * =================================================================*/
public class ToC_BUY_BGRADE_RIDE : ToC_PACKETBASE
{
    public string rideCode;
}

/* =================================================================
 * 에러 리포팅
 * cmd: error
 * =================================================================*/
public class ToC_ERROR
{
    /// <summary>
    /// An error reply that does not derive from ToC_PACKETBASE, so it carries no C_ data; cmd names
    /// the request that failed.
    /// </summary>
    public string errAct;
    public string errMsg;
    public string cmd;
}
