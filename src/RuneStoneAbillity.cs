using UnityEngine;

/// <summary>
/// Each array holds one bonus value per gem level and is null until it is assigned. Callers must
/// check both null and the length before indexing by level.
/// </summary>
public class RuneStoneAbillity
{
    /// <summary>
    /// SMALL젬 몬스터 밟아 없앴을때 점수보너스
    /// </summary>
    public float[] score_monster_small;
    /// <summary>
    /// 모든몬스터 밟아 없앴을때 점수보너스
    /// </summary>
    public float[] score_monster_all;
    /// <summary>
    /// 모든 허들을 박아 내구도 감소시켰을때 점수보너스
    /// </summary>
    public float[] score_hurdle_all;
    /// <summary>
    /// 일반별 먹었을때 점수보너스
    /// </summary>
    public float[] score_star_normal;
    /// <summary>
    /// 날개별일때 점수보너스
    /// </summary>
    public float[] score_star_wing;
    /// <summary>
    /// 모든별 먹었을때 점수보너스
    /// </summary>
    public float[] score_star_all;
    /// <summary>
    /// 일반별 연속으로 먹었을때 피버게이지 퍼센트보너스
    /// </summary>
    public float[] score_fever_normal;
    /// <summary>
    /// 슈퍼별 연속으로 먹었을때 피버게이지 퍼센트보너스
    /// </summary>
    public float[] score_fever_super;
    /// <summary>
    /// 모든별 연속으로 먹었을때 피버게이지 퍼센트보너스
    /// </summary>
    public float[] score_fever_all;
    /// <summary>
    /// 대쉬 마지막 구간 속도 환산
    /// </summary>
    public float[] score_dash_last;
    /// <summary>
    /// 출발 대쉬 속도 환산
    /// </summary>
    public float[] score_dash_start;
    /// <summary>
    /// 출발 대쉬, 마지막 구간 지속시 점수보너스
    /// </summary>
    public float[] score_dash_all;
    /// <summary>
    /// 자석 시간 증가시 점수 보너스
    /// </summary>
    public float[] score_item_magnet;
    /// <summary>
    /// 부스터, 브릿지, 날개 시간 증가시 점수 보너스
    /// </summary>
    public float[] score_item_big;
    /// <summary>
    /// 모든 아이템 증가시 점수 보너스
    /// </summary>
    public float[] score_item_all;
    /// <summary>
    /// 일정거리 달릴때 마다 추가 점수
    /// </summary>
    public float[] score_distance;
    /// <summary>
    /// 추가 점수 획득 퍼센트
    /// </summary>
    public float[] score_getscore;
    /// <summary>
    /// 티켓 획득시 추가 점수 획득 퍼센트
    /// </summary>
    public float[] score_totalscore;
}
