using System;
using System.Collections.Generic;

/// <summary>
/// The attribute applies to the class below, even though the block comment sits between them.
/// </summary>
[Serializable]
/*
 * 서버시작 통신
 * cmd: start
 */
public class ToS_START
{
    /// <summary>
    /// Holds the command name the server dispatches on, "start" for this request.
    /// </summary>
    public string cmd;
    public string clientVersion;
}


[Serializable]
/*
 * 인증 정보 
 * cmd: auth
 */
public class ToS_AUTH
{
    /// <summary>
    /// This request does not derive from ToS_PACKETBASE, so it carries no accessToken. The auth
    /// reply is where an accessToken field first arrives.
    /// </summary>
    public string cmd;
    public string userId;
    public string kakaoToken;
    public string clientVersion;
    /// <summary>
    /// A list of friend ids sent with login. It may be empty when the player has none.
    /// </summary>
    public string[] friends;
    public string deviceName;
    public string osInfo;
    public string macAddress;
    public string appId;
    public string osId;
}

/// <summary>
/// The base for every request after auth. cmd names the action, and userId with accessToken
/// identify the session.
/// </summary>
[Serializable]
/*
 * cmd 전송 기본 Packet
 */
public class ToS_PACKETBASE
{
    public string cmd;
    public string userId;
    /// <summary>
    /// Holds the token string, not a login secret. It must be set before any derived request is
    /// sent.
    /// </summary>
    public string accessToken;
}

[Serializable]
/*
 * 게임초기화 정보
 * cmd: init
 */
public class ToS_INIT : ToS_PACKETBASE
{
    public string deviceToken;
    public string wrNickname;
    public string wrPicture;
    /// <summary>
    /// Sent as a single string. Any structure inside it is left to the server.
    /// </summary>
    public string eventParams;
}

/// <summary>
/// Has no payload of its own beyond the base fields.
/// </summary>
[Serializable]
/*
 * 게임서버 LifeTic 정보
 * cmd: lifetick
 */
public class ToS_LIFETICK : ToS_PACKETBASE
{ }


[Serializable]
/*
 * 게임플레이을 위한 서버핸드쉐이킹
 * cmd: playgame
 */
public class ToS_PLAYGAME : ToS_PACKETBASE
{
    /// <summary>
    /// The mode chosen here should match the mode later sent in finishgame for the same run.
    /// </summary>
    public string mode;          // "normal" : 보통
    public string characterCode; // 캐릭터코드(보통/데일리 모드)
    public string rideCode;      // 탈것코드(보통/데일리 모드)
    /// <summary>
    /// The front pet; petId2 below is the rear one.
    /// </summary>
    public string petId;         // 앞펫(보통/데일리 모드)
    public string petId2;        // 뒷펫(보통/데일리 모드)
    /// <summary>
    /// Used only in relay mode and left empty in the other modes.
    /// </summary>
    public string relayChar;     // (리레이 모드)이어지는 캐릭터코드
}

[Serializable]
/*
 * 게임종료 정보
 * cmd: finishgame
 */
public class ToS_FINISHGAME : ToS_PACKETBASE
{
    /// <summary>
    /// Must name the same mode the run was started with through playgame.
    /// </summary>
    public string mode;                                       // "normal" : 보통, // "daily" : 데일리
    /// <summary>
    /// Score, distance and money are ints, so each value sent must fit in 32 bits.
    /// </summary>
    public int playScore;                                     // 플레이점수
    public int playDistance;                                  // 달린거리
    public int playMoney;                                     // 먹은돈
    public int todayMissionSuccess;                           // 데일리 미션 상태
    public string missionProgress;                            // 데일리 미션 진행상태
    public int beatCount;
    /// <summary>
    /// Paired with the sKey the playgame reply hands back for the run.
    /// </summary>
    public string sCode;
    /// <summary>
    /// In multiplayer it holds the opponent's result, and in relay mode the relay result. It is one
    /// string in either case.
    /// </summary>
    public string playData;                                   // 멀티플레이시 상대 결과 정보 ("리레이 모드에서는 리레이 결과 정보)
    public string relayChar;                                  // (리레이 모드)이어지는 캐릭터코드
    /// <summary>
    /// The score of the relay part of the run.
    /// </summary>
    public int optScore;                                      // relay score
    
    /// <summary>
    /// Free key/value extras. Leave it null or empty when there is nothing to add.
    /// </summary>
    public Dictionary<string, string> ext;
}

[Serializable]
/*
 * 초대 받은 리스트
 * cmd: invitedlist
 */
public class ToS_INVITEDLIST : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 친구 초대
 * cmd: invitefriend
 */
public class ToS_INVITEFRIEND : ToS_PACKETBASE
{
    public string friendId;
}

[Serializable]
/*
 * 메시지 보내기
 * cmd: sendmessage
 */
public class ToS_SENDMESSAGE : ToS_PACKETBASE
{
    public string friendId; // 상대방 게임고유번호
    /// <summary>
    /// Takes one of the message kinds listed in the comment.
    /// </summary>
    public string type;     // 와리또또(러브콜|도전장|이벤트)
}

[Serializable]
/*
 * 메시지 리스트
 * cmd: messagelist
 */
public class ToS_MESSAGELIST : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 메시지 받기
 * cmd: acceptmessage
 */
public class ToS_ACCEPTMESSAGE : ToS_PACKETBASE
{
    public string msgCode;
}

[Serializable]
/*
 * 시스템 공지 전송
 */
public class ToS_SYSTEMALERT : ToS_PACKETBASE
{
    /// <summary>
    /// The code of the alert being reported.
    /// </summary>
    public string systemAlertCode;
}

[Serializable]
/*
 * 생명구매
 * cmd: buylife
 */
public class ToS_BUYLIFE : ToS_PACKETBASE
{
    /// <summary>
    /// The number of lives to buy. It should be positive.
    /// </summary>
    public int lifeCount;  // 구매수량
}

[Serializable]
/*
 * 금화구매
 * cmd: buymoney
 */
public class ToS_BUYMONEY : ToS_PACKETBASE
{
    public int moneyCount;  // 구매수량
}

[Serializable]
/*
 * 아이템 구매
 * cmd: buyitem
 */
public class ToS_BUYITEM : ToS_PACKETBASE
{
    /// <summary>
    /// Carries one of the item codes listed in the comment.
    /// </summary>
    public string itemCode;  // 아이템코드('big' : 큰 건, 'blindfold' : 눈가리개)
}

[Serializable]
/*
 * 럭키포션 구매
 * cmd: buyluckypotion
 */
public class ToS_BUYLUCKYPOTION : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 캐릭터 해금
 * cmd: characterunlock
 */
public class ToS_CHARACTERUNLOCK : ToS_PACKETBASE
{
    public string characterCode;  // 캐릭터코드
}

[Serializable]
/*
 * 캐릭터 레벨업
 * cmd: characterlevelup
 */
public class ToS_CHARACTERLEVELUP : ToS_PACKETBASE
{
    public string characterCode;  // 캐릭터코드
}

[Serializable]
/*
 * 탈것 해금
 * cmd: rideunlock
 */
public class ToS_RIDEUNLOCK : ToS_PACKETBASE
{
    public string rideCode;   // 탈것코드
}

[Serializable]
/*
 * 탈것 레벨업
 * cmd: ridelevelup
 */
public class ToS_RIDELEVELUP : ToS_PACKETBASE
{
    public string rideCode;   // 탈것코드
    /// <summary>
    /// Matches the useGold the ridelevelup reply echoes back.
    /// </summary>
    public int useGold;       // 상용탈것 금화 개별 상승
}

[Serializable]
/*
 * 탈것 진화
 * cmd: rideevolution
 */
public class ToS_RIDEEVOLUTION : ToS_PACKETBASE
{
    public string rideCode;   // 탈것코드
}

[Serializable]
/*
 * 펫 구하기
 * cmd: buypet
 */
public class ToS_BUYPET : ToS_PACKETBASE
{
    /// <summary>
    /// The value must be one of the listed strings exactly. An unlisted type has no defined meaning
    /// in these packets.
    /// </summary>
    public string type;       // 펫 구하기 종류
                              //  - "newPet" : 새펫 구하기(펫슬롯이 1개일 경우)
                              //  - "petMerge" : 펫머지(펫슬롯 갯수 만큼 충분한 재료가 있을 경우)
                              //  - "evPet" : 숨겨진 펫 구하기
                              //  - "donationPet_001" : 기부펫 구하기
                              //  - "donationPet_002" : 기부펫 구하기
                              //  - "gemPet" : 보석왕 슬라임 구하기
}

[Serializable]
/*
 * 펫슬롯 확장
 * cmd: addpetslot
 */
public class ToS_ADDPETSLOT : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 펫합성
 * cmd: combinepet
 */
public class ToS_COMBINEPET : ToS_PACKETBASE
{
    public string mainPetId;          // 지정된 펫 아이템 번호
    /// <summary>
    /// The material pet is used up by the combine.
    /// </summary>
    public string materialPetId;      // 지지된 펫 아이템 번호(이 펫은 삭제되어 버림)
    /// <summary>
    /// Names the ability item used, if any.
    /// </summary>
    public string useItem;            // 사용된 penalty/hp/sp 어빌 아이템
}


[Serializable]
/*
 * 펫 상품 얻기
 * cmd: collectpetproduct
 */
public class ToS_COLLECTPETPRODUCT : ToS_PACKETBASE
{
    public string petId;              // 펫 종류
}


[Serializable]
/*
 * 아이템 결제요청
 * cmd: payment
 */
public class ToS_PAYMENT : ToS_PACKETBASE
{
    public string signedData;         // 카카오 결제 signedData
    public string signature;          // 카카오 결제 signature
    /// <summary>
    /// Carries the transaction details needed to confirm the payment, apart from signedData and
    /// signature.
    /// </summary>
    public string transactionData;    // 결제 여부확인시 필요한 거래정보
}

[Serializable]
/*
 * 이벤트 전송
 * cmd: event
 */
public class ToS_EVENT : ToS_PACKETBASE
{
    /// <summary>
    /// "share" and "shareRelay" are the listed codes. eventValue only matters for codes that use
    /// it.
    /// </summary>
    public string eventCode;          // 이벤트 코드
                                      // - "share" : 친구에게 공유
                                      // - "shareRelay" : 리레이시 서버에서 주인공 캐릭터 리턴 지연시간 설정
    public int eventValue;   // 이벤트 설정값(optional)
}


[Serializable]
/*
 * 데이타 삭제
 * cmd: removedata
 */
public class ToS_REMOVEDATA : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 동의
 * cmd: agree
 */
public class ToS_AGREE : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 보상상자 오픈
 * cmd: openrewardbox
 */
public class ToS_OPENREWARDBOX : ToS_PACKETBASE
{ }

[Serializable]
/* =================================================================
 * 데일리 미션 보상 상자 오픈
 * cmd: openmissionbox
 * =================================================================*/
public class ToS_OPENMISSIONBOX : ToS_PACKETBASE
{
    /// <summary>
    /// The box kind, matching the boxType the reply returns.
    /// </summary>
    public string boxType;            // 상자타입
 }

[Serializable]
/*
 * 메시지 차단
 * cmd: msgblocktoggle
 */
public class ToS_MSGBLOCKTOGGLE : ToS_PACKETBASE
{
    /// <summary>
    /// Sent as a string, not a bool. The reply returns the new state in a field of the same name.
    /// </summary>
    public string msgBlock;
}

[Serializable]
/*
 * 시스템 공지 리프레쉬
 * cmd: refreshsystemalert
 */
public class ToS_REFRESHSYSTEMALERT : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 와리캐릭 포인트 상자 정보
 * cmd: wrpointboxinfo
 */
public class ToS_WRPOINTBOXINFO : ToS_PACKETBASE
{ }

[Serializable]
/*
 * 와리캐릭 포인트 상자 오픈
 * cmd: openwrpointbox
 */
public class ToS_OPENWRPOINTBOX : ToS_PACKETBASE
{
    /// <summary>
    /// At most 3 boxes per request. The reply's openBox says how many were actually opened.
    /// </summary>
    public int openBox;     // 오픈할 상자갯수(최대 3)
    public string openMethod;
}


[Serializable]
/*
 * 친구 게이머 정보
 * cmd: detailfrienddata
 */
public class ToS_DETAILFRIENDDATA : ToS_PACKETBASE
{
    /// <summary>
    /// The prefix marks the friend kind: f_, gf_, i_ or d_.
    /// </summary>
    public string friendType;// 친구타입 ("f_xx" : 앱친구, "gf_xx" : 구글친구, "i_xx" : 초대친구, "d_xx" : 수신 친구
    public string friendId;  // 친구아이디
}

[Serializable]
/*
 * 장소 개척하기 하기 잠금해제하기
 * cmd: unlockstonezone
 */
public class ToS_UNLOCKSTONEZONE : ToS_PACKETBASE
{
    public string zoneCode;   // 지역코드
}

[Serializable]
/*
 * 룬스톤 지역 탐험하기 시작
 * cmd: startexplorezone
 */
public class ToS_STARTEXPLOREZONE : ToS_PACKETBASE
{
    public string characterCode;   // 내보낼 캐릭터 코드
    public string zoneCode;        // 지역 코드
}


[Serializable]
/*
 * 룬스톤 지역 탐험하기 시간 건너뛰기
 * cmd: instantcompletezone
 */
public class ToS_INSTANTCOMPLETEZONE : ToS_PACKETBASE
{
    public string zoneCode;   // 지역코드
    /// <summary>
    /// The gold to spend skipping the exploration timer. The reply echoes the amount used.
    /// </summary>
    public int useGold;       // 지역 탐험 건너뛰기시 사용할 금의 양
}

[Serializable]
/*
 * 룬스톤 지역 탐험하기 완료
 * cmd: finishexplorezone
 */
public class ToS_FINISHEXPLOREZONE : ToS_PACKETBASE
{
    public string zoneCode;   // 지역코드
}

[Serializable]
/*
 * 룬스톤 레벨업 요청
 * cmd: runestonelevelup
 */
public class ToS_RUNESTONELEVELUP : ToS_PACKETBASE
{
    public string targetRunestoneId;        //대상이 되는 룬스톤의 고유 id
    /// <summary>
    /// Several ids packed into one string field rather than an array.
    /// </summary>
    public string materialRunestoneIds;     // 재료로 사용할 룬스톤들의 고유 id
}

[Serializable]
/*
 * 룬스톤 장착/착용 요청
 * cmd: equiprunestone
 */
public class ToS_EQUIPRUNESTONE : ToS_PACKETBASE
{
    public string characterCode;    // 착용 할 캐릭터 코드
    /// <summary>
    /// Send the literal "none" to unequip the current stone.
    /// </summary>
    public string runeStoneId;      // 장착 할 룬스톤 id (착용을 해제하려면 "none")
}

[Serializable]
/*
 * 하이브리드 경주 태고의 땅 입장하기
 * cmd: unlockhybridroom
 */
public class ToS_UNLOCKHYBRIDROOM : ToS_PACKETBASE
{
    public string roomCode; // 방 코드
}

[Serializable]
/* =================================================================
 * 하이브리드 경주 시작
 * cmd: starthybridrides
 * =================================================================*/
public class ToS_STARTHYBRIDRIDES : ToS_PACKETBASE
{
    public string roomCode;   // 방 코드
    /// <summary>
    /// The two rides entered in the hybrid race; the reply echoes both codes.
    /// </summary>
    public string rideCode1;   // 탈 것 코드
    public string rideCode2;   // 탈 것 코드
}

[Serializable]
/* =================================================================
 * 하이브리드 경주 건너뛰기
 * cmd: instantcompleterides
 * =================================================================*/
public class ToS_INSTANTCOMPLETERIDES : ToS_PACKETBASE
{
    public string roomCode;   // 방 코드
    /// <summary>
    /// The gold to spend skipping the race timer.
    /// </summary>
    public int useGold;       // 합성 건너뛰기시 금을 사용할 량
}

[Serializable]
/* =================================================================
 * 하이브리드 경주 결과
 * cmd: finishhybridrides
 * =================================================================*/
public class ToS_FINISHHYBRIDRIDES : ToS_PACKETBASE
{
    public string roomCode;   // 방 코드
}

[Serializable]
/*
 * 게임옵션 설정변경
 * cmd: changeoption
 */
public class ToS_CHANGEOPTION : ToS_PACKETBASE
{
    /// <summary>
    /// Only the controlIndex key is described: 0 is buttons, 3 is tilt or gyro, and 5 is fine tilt
    /// or gyro. Values are strings, so "3" rather than 3.
    /// </summary>
    public Dictionary<string, string> gameOptions;  // 컨트롤옵션 설정 
                                                     // : controlIndex  - 0(버튼조작) 3(기울기/자이로 조작) 5(미세 기울기/자이로 조작)
}

[Serializable]
/* =================================================================
 * 개척 룬스톤 구매
 * cmd: buyrunestone
 * =================================================================*/
public class ToS_BUYRUNESTONE : ToS_PACKETBASE
{
    /// <summary>
    /// Must be one of the listed type strings.
    /// </summary>
    public string type;   // 구매타입
                          // "MergeStone_A" : 룬스톤합성 어빌리티
                          // - "GradeStone_S" : 매우 듬직한 룬 개편
                          // - "GradeStone_B" : 든든한 룬 개편
}

[Serializable]
/* =================================================================
 * 매우 듬직한 룬 개편 구매
 * cmd: buy_sgrade_ride
 * =================================================================*/
public class ToS_BUY_SGRADE_RIDE : ToS_PACKETBASE
{
}

[Serializable]
/* =================================================================
 * 든든한 룬 개편 구매
 * cmd: buy_bgrade_ride
 * =================================================================*/
public class ToS_BUY_BGRADE_RIDE : ToS_PACKETBASE
{
}
