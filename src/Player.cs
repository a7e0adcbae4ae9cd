/*
 * Drives the runner the player controls. A run starts with Init. Input handlers such as Jump,
 * Press, PressUpper, FastFall, Dash, StartDescent, StartDashAttack and StartBreath change flags
 * and the vertical speed dy, and UpdateMotion applies the per-update results, from descent sinking
 * and dash bobbing to scaling, spin, dust, effect placement and skill bars. Horizontal speed is
 * not held here; it is read and written through main.itemStatusManager. Clip changes go through
 * Play so the rider, vehicle, wings and decorations stay on matching clips and frame rates. Death
 * runs Die, then StartGameOverSequence and StartGameOverSequence2, which pick a pet revive, a
 * rebirth, a relay, a last spurt, the Rivie window or the final StartGameOverSequence3.
 */
using System;
using UnityEngine;

public class Player : FieldObject
{
    public Xint lastGotItemNum = 0;

    /// <summary>
    /// Effect holder that UpdateMotion keeps on the player's x and y while eff_dashattack is
    /// playing. EndDashAttack parks it at x = -1000 and stops the particle.
    /// </summary>
    public FieldObject effobj_dashattack;

    public ParticleSystem eff_dashattack;

    /// <summary>
    /// Counts only first jumps made through Jump without the drop flag; drops, spring jumps and
    /// stomps through Press do not add to it. Init resets it to 0.
    /// </summary>
    public Xint totalJumpNum = 0;

    public int lastGotItemType = 0;

    /// <summary>
    /// Init copies this into baseX. While dashing, UpdateMotion pulls x back up to baseX whenever
    /// it falls below it, unless main.playStatus is 10.
    /// </summary>
    public const int BASE_X_PLAYING = 125;

    /// <summary>
    /// When set, a death draws first on the pets' left-fall revive counters, or on the down-fall
    /// ones if y is at or below -130. StartGameOverSequence2 clears both fall flags at its end, and
    /// the matching pet revive coroutine also clears its own flag.
    /// </summary>
    public bool isDieLeftFall = false;

    public bool isDieDownFall = false;

    /// <summary>
    /// Starts at -1, so a stomp before any landing makes it 0 and reports nothing. Land sets it to
    /// 0, so stomps chained after a landing report 1, 2, 3 and so on as the monster-combo mission
    /// value.
    /// </summary>
    public Xint nonstopPressNum = -1;

    /// <summary>
    /// Init fills this and listFireRates as parallel arrays: index 0 pairs "normal" with 0.2, index
    /// 1 "wave" with 0.1, index 2 "missile" with 0.4 and index 3 "laser" with 0.00001.
    /// </summary>
    public string[] listFireTypes;

    public float[] listFireRates;

    /// <summary>
    /// Character code currently drawn. Init takes it from startedGameData.type and the relay paths
    /// replace it with the next character. It then drives sprite loading and, in Play, whether
    /// deco0 animates.
    /// </summary>
    public string nowCharType;

    public bool isFootHold;

    public Xfloat speedLast = 0f;

    public Xbool isDescentable = false;

    public Xbool isRollingAttackable = false;

    public Xbool isRevivable = false;

    public Xbool isDashAttackable = false;

    public Xbool isDashAttack = false;

    /// <summary>
    /// Indices for SetBodyIndex. The dust code briefly switches to index 2, the value of
    /// BODY_TYPE_LAND, so body_right is read from that body, then switches back to 0.
    /// </summary>
    public const int BODY_TYPE_BASE = 0;

    public const int BODY_TYPE_ITEM = 1;

    public const int BODY_TYPE_LAND = 2;

    /// <summary>
    /// Number of jumps allowed per airtime. Init takes it from startedGameData and GetdownVehicle
    /// lowers it to 2. StartDescent, StartDashAttack and the rolling attack in Jump require
    /// jumpCount to equal it exactly.
    /// </summary>
    public Xint jumpCountMax = 0;

    /// <summary>
    /// Jumps used in the current airtime. Jump increments it, SpringJump and Press force it to 1 so
    /// the remaining air jumps stay available, and Land resets it to 0.
    /// </summary>
    public Xint jumpCount = 0;

    public Xfloat startDashDistance = 0;

    public bool isChangeSpeed = false;

    /// <summary>
    /// Cooldown length after a breath, taken from PlayerInfo in Init: breathLimitSec1 at evolution
    /// vehicle level 1, otherwise breathLimitSec0. StartBreath adds it to the current time, and the
    /// breath slider divides the remaining time by it.
    /// </summary>
    private Xfloat _breathMaxTime = 0;

    public Xbool2 isStartBoosting = new Xbool2(false);

    /// <summary>
    /// One-use guard for the last-spurt revive path. StartGameOverSequence2 sets it when it takes
    /// that path, and Init and ReviveRelay_Ruby clear it.
    /// </summary>
    public Xbool2 isLastBoosting = new Xbool2(false);

    /// <summary>
    /// Set when StartGameOverSequence2 takes the relay path, which keeps a later death in the same
    /// run from taking that path again. Init clears it.
    /// </summary>
    public Xbool2 isRelaying = new Xbool2(false);

    /// <summary>
    /// First tornado phase, lasting 0.2 seconds from TornadoDieStart, during which UpdateMotion
    /// spins and bobs the player. At its end a coin flip either releases control or moves on to
    /// isTornadoDie.
    /// </summary>
    public Xbool2 isTornadoDying = new Xbool2(false);

    /// <summary>
    /// Second tornado phase: UpdateMotion only pins x relative to the distance covered since
    /// TornadoDieStart, and control stays locked. StartBreath, Die and Init clear it.
    /// </summary>
    public Xbool2 isTornadoDie = new Xbool2(false);

    /// <summary>
    /// Raised by TornadoDieStart. Lowered by the tornado coin flip, StartBreath, Die and Init.
    /// </summary>
    public Xbool2 isControlLock = new Xbool2(false);

    /// <summary>
    /// Character decoration that Play keeps on the rider's clip and fps and that UpdateDeco0 tints
    /// with the rider's color. It is active only when the character's deco level is above 0.
    /// </summary>
    public FieldObject deco0;

    public Vehicle vehicleObject;

    /// <summary>
    /// Number of Rivie relays started, raised by StartRivieRelay. CheckGameStartType uses it to
    /// choose between offering the Rivie window and ending the game.
    /// </summary>
    private Xint RivieCount = 0;

    private Xbool isRubyRelay = false;

    /// <summary>
    /// Limits the dash attack to one per airtime: StartDashAttack requires 0 and raises it, and
    /// Land resets it.
    /// </summary>
    public int _dashAttackCount = 0;

    /// <summary>
    /// Time at which UpdateMotion ends an active dash attack. StartDashAttack sets it 10 seconds
    /// ahead, and Land pulls it to 0.3 seconds ahead, so a landing ends the attack shortly after
    /// touchdown.
    /// </summary>
    public float dashAttackEndTime = 0;

    /// <summary>
    /// Air-jump puff placed under the body on second and third jumps and on dash attacks. While its
    /// particle plays, UpdateMotion slides it left by speed times deltaTime so it trails behind.
    /// </summary>
    public FieldObject effAirJump;

    public Xbool2 isFireballDie = new Xbool2(false);

    public FieldObject eff_breath;

    public FieldObject eff_breath_ready;

    /// <summary>
    /// Animation frame seen on the previous update: the rider's when on foot, the vehicle's
    /// otherwise. Comparing it with previousFrame fires the dust effect once each time the run
    /// cycle passes frame 4, or frame 11 on foot.
    /// </summary>
    private int _tmpLastFrame;

    /// <summary>
    /// Control layout selector read by Init. 0 shows touchBtn and hides TouchObj and both attack
    /// buttons, and 1 does the reverse. Any other value leaves the controls as they are.
    /// </summary>
    public static int GameType;

    public static int AttackDistance;

    public static float AttackTime;

    public static float AttackTimeLength = 0.15f;

    public ParticleSystem Attack_eff;

    /// <summary>
    /// Snapshot taken by TornadoDieStart: the end time of the first phase, the start x and y,
    /// main.distance at that moment, and a frame counter that feeds the MathDatas.Sin bobbing.
    /// </summary>
    private float _endTimeTornadoDie;

    private float _startXTornadoDie;

    private float _startYTornadoDie;

    private float _distanceTornadoDie;

    private int _frameTornadoDie;

    private int Jump_jumpWingCoinCode;

    /// <summary>
    /// Earliest time StartDescent may trigger. A first jump sets it 0.12 seconds ahead in fever or
    /// 0.05 seconds ahead otherwise, so a descent cannot start right at takeoff.
    /// </summary>
    public float limitDescentTime;

    private Effect _effDust;

    private int tmpInt_ReviveRelay;

    private float tmpFloat_ReviveRelay;

    /// <summary>
    /// Run table chosen by SetVehiclePositions for the current vehicle. UpdateVehicleMarginPos
    /// reads it by vehicle frame.
    /// </summary>
    private Vector3[] marginRunPositions;

    /// <summary>
    /// Each run table holds 12 entries indexed by vehicle animation frame: x is the rider's
    /// horizontal margin, y the vertical margin and z the rotation. The tables share the same y and
    /// z sequence and differ only in x, for example -10 here against 0 in uniconRunPositions.
    /// </summary>
    private Vector3[] fenrirRunPositions = new Vector3[]
    {
		new Vector3(-10.0f, 0.0f, 3.0f),
		new Vector3(-10.0f, -3.0f, 5.0f),
		new Vector3(-10.0f, -4.0f, 7.0f),
		new Vector3(-10.0f, -6.0f, 9.0f),
		new Vector3(-10.0f, -5.0f, 8.0f),
		new Vector3(-10.0f, -4.0f, 4.0f),
		new Vector3(-10.0f, -2.0f, 0.0f),
		new Vector3(-10.0f, -1.0f, -2.0f),
		new Vector3(-10.0f, -1.0f, -4.0f),
		new Vector3(-10.0f, 0.0f, -7.0f),
		new Vector3(-10.0f, 1.0f, -5.0f),
		new Vector3(-10.0f, 2.0f, -3.0f)
    };

    private Vector3[] griffinRunPositions = new Vector3[]
    {
		new Vector3(-15.0f, 0.0f, 3.0f),
		new Vector3(-15.0f, -3.0f, 5.0f),
		new Vector3(-15.0f, -4.0f, 7.0f),
		new Vector3(-15.0f, -6.0f, 9.0f),
		new Vector3(-15.0f, -5.0f, 8.0f),
		new Vector3(-15.0f, -4.0f, 4.0f),
		new Vector3(-15.0f, -2.0f, 0.0f),
		new Vector3(-15.0f, -1.0f, -2.0f),
		new Vector3(-15.0f, -1.0f, -4.0f),
		new Vector3(-15.0f, 0.0f, -7.0f),
		new Vector3(-15.0f, 1.0f, -5.0f),
		new Vector3(-15.0f, 2.0f, -3.0f)
    };

    private Vector3[] uniconRunPositions = new Vector3[]
    {
        new Vector3(0.0f, 0.0f, 3.0f),
        new Vector3(0.0f, -3.0f, 5.0f),
        new Vector3(0.0f, -4.0f, 7.0f),
        new Vector3(0.0f, -6.0f, 9.0f),
        new Vector3(0.0f, -5.0f, 8.0f),
        new Vector3(0.0f, -4.0f, 4.0f),
        new Vector3(0.0f, -2.0f, 0.0f),
        new Vector3(0.0f, -1.0f, -2.0f),
        new Vector3(0.0f, -1.0f, -4.0f),
        new Vector3(0.0f, 0.0f, -7.0f),
        new Vector3(0.0f, 1.0f, -5.0f),
        new Vector3(0.0f, 2.0f, -3.0f)
    };

    private Vector3[] whitetigerRunPositions = new Vector3[]
    {
		new Vector3(-10.0f, 0.0f, 3.0f),
		new Vector3(-10.0f, -3.0f, 5.0f),
		new Vector3(-10.0f, -4.0f, 7.0f),
		new Vector3(-10.0f, -6.0f, 9.0f),
		new Vector3(-10.0f, -5.0f, 8.0f),
		new Vector3(-10.0f, -4.0f, 4.0f),
		new Vector3(-10.0f, -2.0f, 0.0f),
		new Vector3(-10.0f, -1.0f, -2.0f),
		new Vector3(-10.0f, -1.0f, -4.0f),
		new Vector3(-10.0f, 0.0f, -7.0f),
		new Vector3(-10.0f, 1.0f, -5.0f),
		new Vector3(-10.0f, 2.0f, -3.0f)
    };

    private Vector3[] faunRunPositions = new Vector3[]
    {
		new Vector3(10.0f, 0.0f, 3.0f),
		new Vector3(10.0f, -3.0f, 5.0f),
		new Vector3(10.0f, -4.0f, 7.0f),
		new Vector3(10.0f, -6.0f, 9.0f),
		new Vector3(10.0f, -5.0f, 8.0f),
		new Vector3(10.0f, -4.0f, 4.0f),
		new Vector3(10.0f, -2.0f, 0.0f),
		new Vector3(10.0f, -1.0f, -2.0f),
		new Vector3(10.0f, -1.0f, -4.0f),
		new Vector3(10.0f, 0, -7.0f),
		new Vector3(10.0f, 1.0f, -5.0f),
		new Vector3(10.0f, 2.0f, -3.0f)
    };

    private Vector3[] dragonRunPositions = new Vector3[]
    {
		new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };

    private Vector3[] pegasusRunPositions = new Vector3[]
    {
		new Vector3(-15.0f, 0.0f, 3.0f),
		new Vector3(-15.0f, -3.0f, 5.0f),
		new Vector3(-15.0f, -4.0f, 7.0f),
		new Vector3(-15.0f, -6.0f, 9.0f),
		new Vector3(-15.0f, -5.0f, 8.0f),
		new Vector3(-15.0f, -4.0f, 4.0f),
		new Vector3(-15.0f, -2.0f, 0.0f),
		new Vector3(-15.0f, -1.0f, -2.0f),
		new Vector3(-15.0f, -1.0f, -4.0f),
		new Vector3(-15.0f, 0, -7.0f),
		new Vector3(-15.0f, 1.0f, -5.0f),
		new Vector3(-15.0f, 2.0f, -3.0f)
    };

    private Vector3[] skylionRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] axebeakRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] smilodonRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] elkRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] manticoreRunPositions = new Vector3[]
    {
		new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] hippogriffRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] helldogRunPositions = new Vector3[]
    {
		new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] goomihoRunPositions = new Vector3[]
    {
		new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] blackDragonRunPositions = new Vector3[]
    {
		new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] blueDragonRunPositions = new Vector3[]
    {
        new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] boneDragonRunPositions = new Vector3[]
    {
        new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] greenDragonRunPositions = new Vector3[]
    {
        new Vector3(-20.0f, 0.0f, 3.0f),
		new Vector3(-20.0f, -3.0f, 5.0f),
		new Vector3(-20.0f, -4.0f, 7.0f),
		new Vector3(-20.0f, -6.0f, 9.0f),
		new Vector3(-20.0f, -5.0f, 8.0f),
		new Vector3(-20.0f, -4.0f, 4.0f),
		new Vector3(-20.0f, -2.0f, 0.0f),
		new Vector3(-20.0f, -1.0f, -2.0f),
		new Vector3(-20.0f, -1.0f, -4.0f),
		new Vector3(-20.0f, 0.0f, -7.0f),
		new Vector3(-20.0f, 1.0f, -5.0f),
		new Vector3(-20.0f, 2.0f, -3.0f)
    };
    private Vector3[] starRudolphRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] moonRudolphRunPositions = new Vector3[]
    {
		new Vector3(0.0f, 0.0f, 3.0f),
		new Vector3(0.0f, -3.0f, 5.0f),
		new Vector3(0.0f, -4.0f, 7.0f),
		new Vector3(0.0f, -6.0f, 9.0f),
		new Vector3(0.0f, -5.0f, 8.0f),
		new Vector3(0.0f, -4.0f, 4.0f),
		new Vector3(0.0f, -2.0f, 0.0f),
		new Vector3(0.0f, -1.0f, -2.0f),
		new Vector3(0.0f, -1.0f, -4.0f),
		new Vector3(0.0f, 0.0f, -7.0f),
		new Vector3(0.0f, 1.0f, -5.0f),
		new Vector3(0.0f, 2.0f, -3.0f)
    };
    private Vector3[] skyhorseRunPositions = new Vector3[]
    {
		new Vector3(-15.0f, 0.0f, 3.0f),
		new Vector3(-15.0f, -3.0f, 5.0f),
		new Vector3(-15.0f, -4.0f, 7.0f),
		new Vector3(-15.0f, -6.0f, 9.0f),
		new Vector3(-15.0f, -5.0f, 8.0f),
		new Vector3(-15.0f, -4.0f, 4.0f),
		new Vector3(-15.0f, -2.0f, 0.0f),
		new Vector3(-15.0f, -1.0f, -2.0f),
		new Vector3(-15.0f, -1.0f, -4.0f),
		new Vector3(-15.0f, 0.0f, -7.0f),
		new Vector3(-15.0f, 1.0f, -5.0f),
		new Vector3(-15.0f, 2.0f, -3.0f)
    };

    /// <summary>
    /// Time at which UpdateMotion ends the descent, set by StartDescent from
    /// startedGameData.descentTimeMax.
    /// </summary>
    private float _descentEndTime;

    /// <summary>
    /// Allows one descent per airtime: StartDescent requires 0, and Land, SpringJump and Press
    /// reset it.
    /// </summary>
    private Xint _descentCount = 0;

    /// <summary>
    /// Minimum x enforced while dashing. Init sets it to BASE_X_PLAYING (125).
    /// </summary>
    public Xfloat baseX = 0;

    public Xbool2 isJump = new Xbool2(false);

    public Xbool2 isDash = false;

    public Xbool2 isDied = false;

    public Xbool2 isBig = false;

    /// <summary>
    /// Vehicle code. string.Empty means on foot, which changes the sounds, animation routing, dust
    /// effects and margin handling throughout the class.
    /// </summary>
    public string vehicle;

    public Xbool2 isBreath = new Xbool2(false);

    public Xbool2 isBreathable = new Xbool2(false);

    /// <summary>
    /// Time from which breath is available again. Init sets it to the start time, and StartBreath
    /// pushes it forward by _breathMaxTime.
    /// </summary>
    public Xfloat breathNextTime = 0;

    public int fireType = 0;

    public int fireGrade = 0;

    public float fireSpeedRate = 1;

    /// <summary>
    /// Set by FastFall and consumed by Land, which turns the landing into a rolling bounce.
    /// </summary>
    public Xbool isFastFall = false;

    public Xbool isDescent = false;

    /// <summary>
    /// When true, UpdateMotion spins the rider and vehicle. When it goes false, rotation snaps back
    /// to 0 on the next update.
    /// </summary>
    private bool _isRolling = false;

    public Xbool isRollingAttack = false;

    /// <summary>
    /// Set once ReviveLastBooster runs. From then on breath can no longer start, its ready effect
    /// is removed and the breath skill icons are switched off.
    /// </summary>
    public Xbool wasLastSpurt = false;

    /// <summary>
    /// Scale transition flags. goBig and goSmall set one and clear the other, and UpdateMotion
    /// eases the scale until it snaps to the target and clears the flag.
    /// </summary>
    private bool _isBigging = false;

    private bool _isSmalling = false;

    public bool hasGun = false;

    /// <summary>
    /// Vertical launch speeds by use: 0 for the first jump, 1 for the second jump, 2 for the third
    /// jump, the dash attack and Press, 3 for the hop after StopDash, and 4 for the downward push
    /// of PressUpper.
    /// </summary>
    private float[] _jumpSpeeds;

    /// <summary>
    /// Reference height for dash bobbing. Dash seeds it with the current y, and UpdateMotion eases
    /// it toward 530.
    /// </summary>
    private float _dashStartY;

    public Sash sash0;

    public Sash sash1;

    /// <summary>
    /// Remaining rebirths. Init sets it to 1 if the character is revivable and adds the ready pets'
    /// reviveNum, and StartGameOverSequence2 spends one per rebirth revive.
    /// </summary>
    private Xint rebirthCount = 0;

    /// <summary>
    /// Player speed lives in main.itemStatusManager, so reads and writes here and from the item
    /// system see the same value.
    /// </summary>
    public float speed
    {
        get
        {
            return main.itemStatusManager.playerSpeed;
        }
        set
        {
            main.itemStatusManager.playerSpeed = value;
        }
    }

    /// <summary>
    /// Rounded on both read and write, so setting 612.6 stores 613 and reading returns 613.
    /// </summary>
    public float baseSpeed
    {
        get
        {
            return Mathf.Round(main.itemStatusManager.playerBaseSpeed);
        }
        set
        {
            main.itemStatusManager.playerBaseSpeed = Mathf.Round(value);
        }
    }

    public Xint getRivieCount()
    {
        return RivieCount;
    }

    /// <summary>
    /// Resets the runner for a play. The RivieCount parameter only decides whether rebirths are
    /// recounted. At 0 or below, rebirthCount restarts from the revivable flag. Above 0, as when
    /// called from ReviveRelay_Ruby, the old count stays and the ready pets' revive numbers are
    /// added on top. The rest reloads sprites, flags, jump settings, breath cooldown, vehicle
    /// binding and effects, and schedules InitForDelay.
    /// </summary>
    public void Init(int RivieCount)
    {
        if (GameType == 0)
        {
            Main.GetInstance().TouchObj.SetActive(false);
            Main.GetInstance().touchBtn.gameObject.SetActive(true);
            Main.GetInstance().AttacktouchBtn1.gameObject.SetActive(false);
            Main.GetInstance().AttacktouchBtn2.gameObject.SetActive(false);
        }
        else if (GameType == 1)
        {
            Main.GetInstance().TouchObj.SetActive(true);
            Main.GetInstance().touchBtn.gameObject.SetActive(false);
            Main.GetInstance().AttacktouchBtn1.gameObject.SetActive(true);
            Main.GetInstance().AttacktouchBtn2.gameObject.SetActive(true);
        }

        Attack_eff.gameObject.SetActive(false);
        lastGotItemType = 0;
        totalJumpNum = 0;
        // Loads the started character's runner sprites into ani before any clip is played below.
        ResourceManager.GetInstance().GetRunnerSprite(main.startedGameData.type, ani);

        if (main.startedGameData.GetDecoCharacterLevel() > 0)
        {
            deco0.gameObject.SetActive(true);
            // Deco sprite sets are indexed from 0, so a deco level of 1 loads set 0.
            ResourceManager.GetInstance().GetRunnerDecoSprite(main.startedGameData.type, main.startedGameData.GetDecoCharacterLevel() - 1, deco0.ani);
        }
        else
        {
            deco0.gameObject.SetActive(false);
        }
        if (RivieCount <= 0)
        {
            isRevivable = main.startedGameData.isRevivable;
            rebirthCount = 0;
            // A revivable character starts with exactly one rebirth.
            if (isRevivable)
            {
                rebirthCount++;
            }
        }
        // Pet revive counts are added whether or not the rebirth count was reset above.
        if (main.petSky.isReady == true)
        {
            rebirthCount += main.petSky.reviveNum;
        }
        if (main.petLand.isReady == true)
        {
            rebirthCount += main.petLand.reviveNum;
        }
        updateRebirthCount();

        ani.Play("run");
        hasGun = false;
        jumpCount = 0;
        jumpCountMax = main.startedGameData.jumpCountMax;
        isJump.Set(false);
        isDash.Set(false);
        isFastFall = false;
        isBig.Set(false);
        fireSpeedRate = 1;
        fireType = 0;
        fireGrade = 0;
        startDashDistance = 0;

        // Breath is available if either evolution stage's limit is positive. The cooldown below is
        // picked from PlayerInfo by the current evolution vehicle level.
        if (main.startedGameData.breathLimitSec0 > 0 || main.startedGameData.breathLimitSec1 > 0)
        {
            isBreathable.Set(true);
        }
        else
        {
            isBreathable.Set(false);
        }
        isBreath.Set(false);
        breathNextTime = Time.time;
        PlayerInfo pi_tmp = PlayerInfo.GetInstance();
        if (pi_tmp.GetEvolutionVehicleLevel() == 1)
        {
            _breathMaxTime = pi_tmp.breathLimitSec1;
        }
        else
        {
            _breathMaxTime = pi_tmp.breathLimitSec0;
        }

        _descentCount = 0;
        _isRolling = false;
        // isDescents is indexed by evolution vehicle level, so that level must be a valid index
        // into the array.
        isDescentable = main.startedGameData.isDescents[PlayerInfo.GetInstance().GetEvolutionVehicleLevel()];
        isDashAttack = false;  // 초기상태는 언제나 false임.
        isDashAttackable = main.startedGameData.isDashAttack;
        isRollingAttackable = main.startedGameData.isRollingAttack;

        vehicle = main.startedGameData.vehicle;
        isStartBoosting.Set(false);
        isLastBoosting.Set(false);
        isRelaying.Set(false);
        nowCharType = main.startedGameData.type;

        isDied.Set(false);
        isDieLeftFall = false;
        isDieDownFall = false;
        isTornadoDie.Set(false);
        isTornadoDying.Set(false);
        isFireballDie.Set(false);
        isControlLock.Set(false);
        wasLastSpurt = false;
        dx = 0;
        dy = 0;
        baseX = Player.BASE_X_PLAYING;

        listFireTypes = new string[] { "normal", "wave", "missile", "laser" };
        listFireRates = new float[] { 0.2F, 0.1F, 0.4F, 0.00001F };

        _jumpSpeeds = new float[] { 20.64F, 16.8F, 14.4F, 9.6F, -5.0f };
        // Clears any size left by goBig and the 0.7 alpha left by Dash.
        scaleX = 1;
        scaleY = 1;
        RenderScale();
        colorR = 1;
        colorG = 1;
        colorB = 1;
        colorA = 1;
        RenderColor();

        // Without a vehicle, the vehicle object is hidden and the body delegate removed. With one,
        // the vehicle object becomes the body delegate.
        if (vehicle == string.Empty)
        {
            vehicleObject.gameObject.SetActive(false);
            RemoveBodyDelegateObject();
        }
        else
        {
            SetBodyDelegateObject(vehicleObject);
        }
        // A run table is chosen even on foot; an empty code selects uniconRunPositions.
        SetVehiclePositions(vehicle);

        eff_breath.RemoveFromScreen();

        if (isBreathable == true)
        {
            // The breath particle runs only at performance level 3, while the ready particle runs
            // whenever breath is available.
            if (Options.staticPerformanceLevel == 3)
            {
                EffectManager.GetInstance().StartParticle(eff_breath.particle);
            }
            else
            {
                EffectManager.GetInstance().StopParticle(eff_breath.particle);
            }
            EffectManager.GetInstance().StartParticle(eff_breath_ready.particle);
        }
        else
        {
            EffectManager.GetInstance().StopParticle(eff_breath.particle);
            EffectManager.GetInstance().StopParticle(eff_breath_ready.particle);
        }

        // Activity is checked after the empty-vehicle case hid the object, so vehicle Init and
        // wing setup run only when a vehicle is in use.
        if (vehicleObject.gameObject.activeSelf)
        {
            vehicleObject.Init();
            if (vehicleObject.isWing)
            {
                vehicleObject.wing.gameObject.SetActive(true);
            }
            else
            {
                vehicleObject.wing.gameObject.SetActive(false);
            }
        }
        delayCount = 0;
        StartCoroutine(InitForDelay());
    }

    public int delayCount = 0;

    /// <summary>
    /// Replays the run clip at 0.5, 1.0 and 1.5 seconds after Init, unconditionally, so any clip
    /// showing at those moments is replaced by run.
    /// </summary>
    private System.Collections.IEnumerator InitForDelay()
    {
        for (int i = 0; i < 3; i++)
        {
            yield return new WaitForSeconds(0.5f);
            Play("run");
        }
    }

    public void SetVehiclePositions()
    {
        SetVehiclePositions(vehicle);
    }

    /// <summary>
    /// Maps a vehicle code to its run table. RIDE7 through RIDE11 share pegasusRunPositions, and
    /// any unlisted code, including string.Empty, falls back to uniconRunPositions with its 0
    /// horizontal margin.
    /// </summary>
    public void SetVehiclePositions(string vehicleType_p)
    {
        switch (vehicleType_p)
        {
            case "RIDE1":
                marginRunPositions = fenrirRunPositions;
                break;
            case "RIDE3":
                marginRunPositions = griffinRunPositions;
                break;
            case "RIDE2":
                marginRunPositions = uniconRunPositions;
                break;
            case "RIDE4":
                marginRunPositions = whitetigerRunPositions;
                break;
            case "RIDE5":
                marginRunPositions = faunRunPositions;
                break;
            case "RIDE6":
                marginRunPositions = dragonRunPositions;
                break;
            case "RIDE7":
                marginRunPositions = pegasusRunPositions;
                break;
            case "RIDE8":
                marginRunPositions = pegasusRunPositions;
                break;
            case "RIDE9":
                marginRunPositions = pegasusRunPositions;
                break;
            case "RIDE10":
                marginRunPositions = pegasusRunPositions;
                break;
            case "RIDE11":
                marginRunPositions = pegasusRunPositions;
                break;
            case "RIDE12":
                marginRunPositions = manticoreRunPositions;
                break;
            case "RIDE13":
                marginRunPositions = hippogriffRunPositions;
                break;
            case "RIDE14":
                marginRunPositions = helldogRunPositions;
                break;
            case "RIDE15":
                marginRunPositions = goomihoRunPositions;
                break;
            case "RIDE16":
                marginRunPositions = blackDragonRunPositions;
                break;
            case "RIDE17":
                marginRunPositions = blueDragonRunPositions;
                break;
            case "RIDE18":
                marginRunPositions = boneDragonRunPositions;
                break;
            case "RIDE19":
                marginRunPositions = greenDragonRunPositions;
                break;
            case "RIDE20":
                marginRunPositions = starRudolphRunPositions;
                break;
            case "RIDE21":
                marginRunPositions = moonRudolphRunPositions;
                break;
            case "RIDE22":
                marginRunPositions = skyhorseRunPositions;
                break;
            default:
                marginRunPositions = uniconRunPositions;
                break;
        }
    }

    public FieldObject GetVehicleObject()
    {
        return vehicleObject;
    }

    /// <summary>
    /// Starts a dash attack only while airborne and not dashing, with every jump used (jumpCount
    /// equal to jumpCountMax), no attack active and none used yet this airtime. The earlier dy = 0
    /// is overwritten, so the player relaunches upward at _jumpSpeeds[2] (14.4). The spin stops,
    /// and at performance level 3 the trail and the air-jump puff play.
    /// </summary>
    public void StartDashAttack()
    {
        if (isDashAttack == false && _dashAttackCount == 0 && isDash == false && isAir == true && jumpCount == jumpCountMax)
        {
            Play("dash");
            isDashAttack = true;
            dy = 0.0f;
            _dashAttackCount++;

            // A 10-second window; Land shortens it to 0.3 seconds after touchdown.
            dashAttackEndTime = Time.time + 10.0f;
            _isRolling = false;
            dy = _jumpSpeeds[2];
            if (Options.staticPerformanceLevel == 3)
            {
                eff_dashattack.Play();

                effAirJump.x = x;
                effAirJump.y = body_bottom - 5;
                effAirJump.RenderPosition();

                EffectManager.GetInstance().StartParticle(effAirJump.particle);
            }
        }
    }

    /// <summary>
    /// Ends the attack only if one is active, then parks the trail holder at x = -1000 and stops
    /// its particle.
    /// </summary>
    public void EndDashAttack()
    {
        if (isDashAttack == true)
        {
            isDashAttack = false;
            effobj_dashattack.x = -1000;
            effobj_dashattack.RenderPosition();
            eff_dashattack.Stop();
        }
    }

    /// <summary>
    /// Starts a slow glide under the same airtime rules as the dash attack, and only after
    /// limitDescentTime has passed. It zeroes dy so UpdateMotion's sink rate takes over. It ends
    /// after descentTimeMax seconds or on landing.
    /// </summary>
    public void StartDescent()
    {
        if (isDescent == false && _descentCount == 0 && isDash == false && isAir == true && jumpCount == jumpCountMax && Time.time > limitDescentTime)
        {
            Play("descent");
            isDescent = true;
            dy = 0.0f;
            _descentCount++;
            _descentEndTime = Time.time + main.startedGameData.descentTimeMax;
        }
    }

    /// <summary>
    /// Returns to the falling clip and stops any spin. When no descent is active it does nothing.
    /// </summary>
    public void EndDescent()
    {
        if (isDescent == true)
        {
            Play("jump_down");
            isDescent = false;
            _isRolling = false;
        }
    }

    /// <summary>
    /// Begins the tornado death. It locks control and records where the player was and how far the
    /// run had gone, so UpdateMotion can hold the player relative to the distance for 0.2 seconds
    /// before the coin flip.
    /// </summary>
    public void TornadoDieStart()
    {
        SoundManager.GetInstance().tornado.PlaySound();
        Play("jump_up2");
        isControlLock.Set(true);
        isTornadoDie.Set(false);
        isTornadoDying.Set(true);
        _endTimeTornadoDie = Time.time + 0.2f;
        _startXTornadoDie = x;
        _startYTornadoDie = y;
        _distanceTornadoDie = (float)main.distance;
        _frameTornadoDie = 0;
    }

    /// <summary>
    /// Forced high bounce used at the end of the tornado spin. dy 30 exceeds the 20.64 of a normal
    /// first jump, and jumpCount 1 plus a reset descent count leave the remaining air jumps and a
    /// descent available.
    /// </summary>
    public void SpringJump()
    {
        isFootHold = false;
        Play("jump_up");
        isJump.Set(true);
        isAir.Set(true);
        _isRolling = false;
        dy = 30.0f;
        jumpCount = 1;
        isDescent = false;
        _descentCount = 0;
        CreateAbillityJumpWingCoin();
    }

    public void Jump()
    {
        Jump(false);
    }

    /// <summary>
    /// Handles both player jumps and forced drops. jumpCount rises before the limit check, so a
    /// jump past jumpCountMax only raises the counter. A drop (isDrop true) enters the air with dy
    /// 0 and no sound, and keeps any dash running. A normal jump ends a dash first; then the jump
    /// number picks the speed, clip, sound and effects.
    /// </summary>
    public void Jump(bool isDrop)
    {
        if (isDied == false && isDash == false)
        {
            isFootHold = false;
            jumpCount++;
            if (jumpCount <= jumpCountMax)
            {
                isJump.Set(true);
                isAir.Set(true);
                if (!isDrop)
                {
                    StopDash();
                }
                if (isDrop == true)
                {
                    Play("jump_up");
                    dy = 0.0f;
                }
                else if (jumpCount == 1)
                {
                    totalJumpNum++;
                    CreateAbillityJumpWingCoin();
                    // Fever gives a longer delay before StartDescent is allowed: 0.12 against 0.05
                    // seconds.
                    if (main.itemStatusManager.isFever)
                    {
                        limitDescentTime = Time.time + 0.12f;
                    }
                    else
                    {
                        limitDescentTime = Time.time + 0.05f;
                    }
                    Play("jump_up");
                    dy = _jumpSpeeds[0];
                    if (isBig == true)
                    {
                        SoundManager.GetInstance().jump_big.PlaySound();
                    }
                    else if (vehicle == string.Empty)
                    {
                        SoundManager.GetInstance().jump.PlaySound();
                    }
                    else
                    {
                        SoundManager.GetInstance().jump_pet.PlaySound();
                    }
                    // The takeoff effect is placed relative to the shadow, not the body, at
                    // offsets 30 and 220.
                    main.CreateFieldEffect("jump_start", main.shadow.x + 30, main.shadow.y + 220);
                }
                else if (jumpCount == 2)
                {
                    CreateAbillityJumpWingCoin();
                    Play("jump_up2");
                    _isRolling = true;
                    dy = _jumpSpeeds[1];
                    if (Options.staticPerformanceLevel == 3)
                    {
                        effAirJump.x = x;
                        effAirJump.y = body_bottom - 5;
                        effAirJump.RenderPosition();
                        EffectManager.GetInstance().StartParticle(effAirJump.particle);
                    }
                    if (isBig == true)
                    {
                        SoundManager.GetInstance().jump2_big.PlaySound();
                    }
                    else if (vehicle == string.Empty)
                    {
                        SoundManager.GetInstance().jump2.PlaySound();
                    }
                    else
                    {
                        SoundManager.GetInstance().jump2_pet.PlaySound();
                    }
                }
                else if (jumpCount == 3)
                {
                    CreateAbillityJumpWingCoin();
                    Play("jump_up2");
                    _isRolling = true;
                    dy = _jumpSpeeds[2];
                    if (Options.staticPerformanceLevel == 3)
                    {
                        effAirJump.x = x;
                        effAirJump.y = body_bottom - 5;
                        effAirJump.RenderPosition();

                        EffectManager.GetInstance().StartParticle(effAirJump.particle);
                    }
                    if (isBig == true)
                    {
                        SoundManager.GetInstance().jump2_big.PlaySound();
                    }
                    else if (vehicle == string.Empty)
                    {
                        SoundManager.GetInstance().jump2.PlaySound();
                    }
                    else
                    {
                        SoundManager.GetInstance().jump2_pet.PlaySound();
                    }
                }

                // Using the last allowed jump with rolling attack enabled turns the rolling attack
                // on, and Land clears it. For example, with jumpCountMax 2 the second jump
                // triggers it.
                if (jumpCount == jumpCountMax && isRollingAttackable == true)
                {
                    isRollingAttack = true;
                    _isRolling = true;
                }
            }
        }
    }

    /// <summary>
    /// Stomp bounce. It works on the ground or in the air unless the player is dead or dashing. It
    /// sets jumpCount to 1, relaunches at 14.4 and re-arms the descent. With a dash attack active
    /// at performance level 3, the trail particle is replayed.
    /// </summary>
    public void Press()
    {
        if (isDied == false && isDash == false)
        {
            nonstopPressNum++;

            if (nonstopPressNum > 0)
            {
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_MONSTERCOMBO, (int)nonstopPressNum, true);
            }

            jumpCount = 1;
            isJump.Set(true);
            isAir.Set(true);
            Play("jump_up");
            dy = _jumpSpeeds[2];
            isDescent = false;
            _descentCount = 0;
            if (isDashAttack == true && Options.staticPerformanceLevel == 3)
            {
                eff_dashattack.Play();
            }
        }
    }

    private int CreateAbillityJumpWingCoin_jumpWingCoinCode;

    /// <summary>
    /// Spawns a wing coin at the player when the playing character's jumpWingCoinCode is positive;
    /// 0 or less spawns nothing. It is called on first, second and third jumps and on spring jumps,
    /// but not on drops or stomps.
    /// </summary>
    public void CreateAbillityJumpWingCoin()
    {
        CreateAbillityJumpWingCoin_jumpWingCoinCode = (int)PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_jumpWingCoinCode;
        if (CreateAbillityJumpWingCoin_jumpWingCoinCode > 0)
        {
            main.CreateFieldWingCoin(x, y, CreateAbillityJumpWingCoin_jumpWingCoinCode);
        }
    }

    /// <summary>
    /// Like Press, but pushes downward at -5 and keeps the current jumpCount and descent state.
    /// </summary>
    public void PressUpper()
    {
        if (isDied == false && isDash == false)
        {
            nonstopPressNum++;

            if (nonstopPressNum > 0)
            {
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_MAX_MONSTERCOMBO, (int)nonstopPressNum, true);
            }

            isJump.Set(true);
            isAir.Set(true);
            Play("jump_down");
            dy = _jumpSpeeds[4];
            if (isDashAttack == true && Options.staticPerformanceLevel == 3)
            {
                eff_dashattack.Play();
            }
        }
    }

    /// <summary>
    /// Works only when airborne. It sets dy to -30 and flags the fall for Land's bounce. While
    /// alive, it also writes 30 into the shared player speed and plays the kick clip.
    /// </summary>
    public void FastFall()
    {
        if (isAir == true)
        {
            dy = -30;
            isFastFall = true;

            if (isDied == false)
            {
                speed = 30;
                Play("kick_down");
            }
        }
    }

    /// <summary>
    /// Resets every per-airtime counter and flag so jumps, descent and the dash attack are
    /// available again. It then picks the landing sound by size and vehicle; a big landing also
    /// shakes the camera.
    /// </summary>
    public void Land()
    {
        dashAttackEndTime = Time.time + 0.3f;
        _descentCount = 0;
        _dashAttackCount = 0;
        jumpCount = 0;
        nonstopPressNum = 0;
        isJump.Set(false);
        isAir.Set(false);
        isDescent = false;
        isRollingAttack = false;
        _isRolling = false;
        if (isDied == false)
        {
            Play("run");
        }
        dy = 0.0f;
        if (isBig == true)
        {
            CameraManager.GetInstance().StartEarthquake();
            SoundManager.GetInstance().landing_big.PlaySound();
        }
        else if (vehicle == string.Empty)
        {
            SoundManager.GetInstance().landing_small.PlaySound();
        }
        else
        {
            SoundManager.GetInstance().landing_pet.PlaySound();
        }

        // A fast fall does not stay landed. The roll clip plays, dy becomes 850 (far above the
        // 20.64 of a first jump) and isAir is set again, so the landing turns into a bounce.
        if (isFastFall == true)
        {
            isFastFall = false;

            if (isDied == false)
            {
                Play("roll");
            }
            dy = 850f;
            isAir.Set(true);
        }
    }

    /// <summary>
    /// Per-update motion and presentation. The first matching state wins: a dead body drifts left
    /// at the current speed, the tornado phases pin or spin the player, and otherwise the normal
    /// branch handles screen exits, dash attack, descent, dash, apex, scale, dust and spin. The
    /// code after that block runs in every state: air-jump puff drift, breath effects and bars, the
    /// Rudolph bar, then vehicle and deco syncing.
    /// </summary>
    public void UpdateMotion()
    {
        if (isDied == true)
        {
            // At speed 600 and a smoothed frame time of 0.016 seconds, the body moves 9.6 units
            // left per update.
            float myCloneSpeed = speed * Time.smoothDeltaTime;
            x -= myCloneSpeed;
        }
        else if (isTornadoDie == true)
        {
            // x drops by exactly the distance covered since TornadoDieStart: if main.distance has
            // grown by 50, x is 50 below its start.
            x = _startXTornadoDie + ((float)_distanceTornadoDie - (float)main.distance);
            RenderPosition();
        }
        else if (isTornadoDying == true)
        {
            if (Time.time > _endTimeTornadoDie)
            {
                isTornadoDying.Set(false);
                SpringJump();

                // Random.Range(0, 2) returns 0 or 1. About half the time control is restored after
                // the spring jump; otherwise the second tornado phase begins with control still
                // locked.
                if (UnityEngine.Random.Range(0, 2) == 0)
                {
                    isControlLock.Set(false);
                }
                else
                {
                    isTornadoDie.Set(true);
                }
            }
            else
            {
                x = _startXTornadoDie + ((float)_distanceTornadoDie - (float)main.distance);
                // The player bobs by 10 times MathDatas.Sin of the frame counter while spinning at
                // 3000 rotation units per second; the vehicle copies the rotation.
                y = _startYTornadoDie + (MathDatas.Sin(_frameTornadoDie) * 10);
                RenderPosition();
                rotation = rotation - (3000 * Time.deltaTime);
                RenderRotation();
                if (vehicleObject != null)
                {
                    vehicleObject.rotation = rotation;
                    vehicleObject.RenderRotation();
                }
                _frameTornadoDie++;
            }
        }
        else
        {
            // 아웃오브스크린
            if (x < -180 && lastX >= -180)
            {
                // Each counter rises only on the update that crosses its bound (x past -180 or
                // 1169, y past 712 or -200), because each test also requires lastX or lastY on the
                // other side. Staying outside adds nothing more.
                GameData.number_OutOfScreenLeft++;
            }
            if (x > 1169 && lastX <= 1169)
            {
                GameData.number_OutOfScreenRight++;
            }
            if (y > 712 && lastY <= 712)
            {
                GameData.number_OutOfScreenUp++;
            }
            if (y < -200 && lastY >= -200)
            {
                GameData.number_OutOfScreenDown++;
            }
            lastX = x;
            lastY = y;

            // Dash Attack
            if (isDashAttack == true)
            {
                // Ends the attack once its window passes. Until then, the trail holder follows the
                // player only while the particle is playing.
                if (Time.time > dashAttackEndTime)
                {
                    EndDashAttack();
                }
                else
                {
                    if (eff_dashattack.isPlaying)
                    {
                        effobj_dashattack.x = x;
                        effobj_dashattack.y = y;
                        effobj_dashattack.RenderPosition();
                    }
                }
            }

            // While descending, dy is clamped to a slow sink: any zero or downward dy becomes -50
            // times deltaTime, about -0.83 per update at 60 updates per second, and y is advanced
            // by it directly here. An upward dy is left as it is.
            if (isDescent == true)
            {
                if (_isRolling)
                {
                    _isRolling = false;
                }
                if (dy <= 0)
                {
                    dy = -50 * Time.deltaTime;
                }
                y = y + dy;
                float descentEndTime = _descentEndTime;
                if (Time.time > descentEndTime)
                {
                    EndDescent();
                }
            }
            else if (isDash == true)
            {
                // During a dash, x is not allowed below baseX, except when main.playStatus is 10.
                if (x < baseX && main.playStatus != 10)
                {
                    x = baseX;
                }
                // Dash height. _dashStartY moves 20% of the way to 530 each update (300 becomes
                // 346, then 382.8). y is that value plus 30 times MathDatas.Cos of the remaining
                // booster time times 600, truncated to an integer, so the bob follows the booster
                // timer.
                float fi = main.itemStatusManager.GetBoosterLeftTime() * 600;
                _dashStartY += (530 - _dashStartY) * 0.2F;
                y = _dashStartY + (MathDatas.Cos((int)fi) * 30);
            }
            else if (isFastFall == true)
            {
            }
            else
            {
                // Apex handling. The first update with dy below 0 ends the jump flag and switches
                // to the falling clip, unless the player is dead, already falling or in a rolling
                // attack, which keeps its spin.
                if (isJump == true && dy < 0)
                {
                    isJump.Set(false);
                    if (isDied == false && ani.CurrentClip.name != "jump_down" && isRollingAttack == false)
                    {
                        Play("jump_down");
                        _isRolling = false;
                    }
                }
            }

            // Eases the scale by 30% of the remaining gap per update. Growing from 1 gives 1.225,
            // then 1.3825, and reaches 1.7 or more on the eighth update, where it snaps to 1.75.
            // Shrinking from 1.75 passes below 1.1 on the sixth update and snaps to 1.
            // UpdateVehicle copies the scale to the vehicle.
            if (_isBigging)
            {
                scaleX = scaleX + ((float)1.75 - scaleX) * 0.3F;
                scaleY = scaleY + ((float)1.75 - scaleY) * 0.3F;
                if (scaleX >= 1.7)
                {
                    scaleX = 1.75f;
                    scaleY = 1.75f;
                    _isBigging = false;
                }
                RenderScale();
            }
            else if (_isSmalling)
            {
                scaleX = scaleX + ((float)1 - scaleX) * 0.3F;
                scaleY = scaleY + ((float)1 - scaleY) * 0.3F;
                if (scaleX <= 1.1)
                {
                    scaleX = 1.0f;
                    scaleY = 1.0f;
                    _isSmalling = false;
                }
                RenderScale();
            }
            sash0.UpdateMotion();

            // Dust appears only at performance level 3 and speeds above 500. On foot, the run clip
            // drops dust when its frame passes 4 and again when it passes 11, and the dust moves
            // at 80% of the player speed.
            if (Options.staticPerformanceLevel == 3 && speed > 500)
            {
                if (vehicle == string.Empty)
                {
                    if (ani.CurrentClip.name == "run")
                    {
                        if ((_tmpLastFrame < 4 && 4 <= ani.previousFrame))
                        {
                            SetBodyIndex(2);
                            _effDust = main.CreateFieldEffect("dust", body_right - 170, main.shadow.y);
                            _effDust.dx = speed * 0.8F;
                            SetBodyIndex(0);
                        }
                        else if (_tmpLastFrame < 11 && 11 <= ani.previousFrame)
                        {
                            SetBodyIndex(2);
                            _effDust = main.CreateFieldEffect("dust", body_right - 170, main.shadow.y);
                            _effDust.dx = speed * 0.8F;
                            SetBodyIndex(0);
                        }
                    }
                }
                else
                {
                    // On a vehicle playing its run clip, dust drops once per cycle as the vehicle
                    // frame passes 4. Every vehicle branch, including the fallback, creates the
                    // same run_dust effect at the same place.
                    if (vehicleObject != null && vehicleObject.ani.CurrentClip.name == "run")
                    {
                        if (vehicle == "RIDE1")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE3")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE2")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE4")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE5")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE6")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE7")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE8")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE9")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE10")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE11")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else if (vehicle == "RIDE22")
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                        else
                        {
                            if ((_tmpLastFrame < 4 && 4 <= vehicleObject.ani.previousFrame))
                            {
                                SetBodyIndex(2);
                                _effDust = main.CreateFieldEffect("run_dust", body_right - 170, main.shadow.y);
                                _effDust.dx = speed * 0.8F;
                                SetBodyIndex(0);
                            }
                        }
                    }
                }
            }

            // Spins at 3000 rotation units per second and copies the rotation to the vehicle. When
            // not rolling, a nonzero rotation is reset once to 0. Later in the same update,
            // UpdateVehicleMarginPos overwrites rotation from the run table while riding with the
            // vehicle in its run or attack clip.
            if (_isRolling)
            {
                rotation = rotation - (3000 * Time.deltaTime);
                RenderRotation();
                if (vehicleObject != null)
                {
                    vehicleObject.rotation = rotation;
                    vehicleObject.RenderRotation();
                }
            }
            else if (rotation != 0)
            {
                rotation = 0;
                RenderRotation();

                if (vehicleObject != null)
                {
                    vehicleObject.rotation = rotation;
                    vehicleObject.RenderRotation();
                }

            }
            // Stored after the dust checks, so those checks compare this update's frame with the
            // previous update's.
            if (vehicle == string.Empty)
            {
                _tmpLastFrame = ani.previousFrame;
            }
            else
            {
                _tmpLastFrame = vehicleObject.ani.previousFrame;
            }
        }

        if (effAirJump.particle.isPlaying)
        {
            effAirJump.x -= speed * Time.deltaTime;
            effAirJump.RenderPosition();
        }
        // The ready effect follows the player only while breath can be used right now. Otherwise
        // it is removed, and the call is skipped if its x is already -500 or less.
        if (isBreathable == true && breathNextTime <= Time.time && isBig == false && wasLastSpurt == false)
        {
            eff_breath_ready.x = x - 25;
            eff_breath_ready.y = y - 3;
            eff_breath_ready.RenderPosition();
        }
        else if (eff_breath_ready.x > -500)
        {
            eff_breath_ready.RemoveFromScreen();
        }

        // 유니콘 bar
        if (isBreathable == true)
        {
            // After a last spurt, the skill icon at index 1 and its backing are hidden if still
            // shown. Until then, slider 0 shows the cooldown progress.
            if (wasLastSpurt == true)
            {
                if (UIManager.GetInstance().usingSkills[1].gameObject.activeSelf)
                {
                    UIManager.GetInstance().usingSkills[1].gameObject.SetActive(false);
                    UIManager.GetInstance().usingSkills_back[1].gameObject.SetActive(false);
                }
            }
            else
            {
                if (breathNextTime <= Time.time)
                {
                    // 다하였을 경우
                    UIManager.GetInstance().sldSkills[0].sliderValue = 1;
                }
                else
                {
                    // Fraction of the cooldown elapsed: with _breathMaxTime 10 and 4 seconds left,
                    // the slider shows 1 - 4/10 = 0.6.
                    UIManager.GetInstance().sldSkills[0].sliderValue = 1 - ((float)breathNextTime - Time.time) / (float)_breathMaxTime;
                }
            }
        }
        // While breathing, the breath effect sits 100 units ahead of and 30 units above the
        // player. When breathing stops, it is removed only if its x is above 0.
        if (isBreath == true)
        {
            eff_breath.x = x + 100;
            eff_breath.y = y + 30;
            eff_breath.RenderPosition();
        }
        else
        {
            if (eff_breath.x > 0)
            {
                eff_breath.RemoveFromScreen();
            }
        }

        // 루돌프 bar
        if (PlayerInfo.GetInstance().isUseItemInPlaying)
        {
            // Item cooldown bar. While the cooldown is over it plays the ready effect; otherwise
            // it shows the fraction elapsed, so 3 seconds left of a 12-second cooldown gives 0.75.
            if (PlayerInfo.GetInstance().useItemInPlaying_nextTime <= Time.time)
            {
                UIManager.GetInstance().PlayRudolphItemReadyEffect();
            }
            else
            {
                UIManager.GetInstance().sldUseItemAbillity.sliderValue = 1 - ((PlayerInfo.GetInstance().useItemInPlaying_nextTime - Time.time) / PlayerInfo.GetInstance().useItemInPlayingCoolTime);
            }
        }

        // Vehicle and deco syncing run last, so they use this update's final position, scale and
        // color.
        UpdateVehicle();
        UpdateDeco0();
    }

    /// <summary>
    /// While riding, the vehicle is moved to the rider's position and given the rider's scale when
    /// the two differ, then the run table margins are applied. On foot, all three margins are
    /// zeroed.
    /// </summary>
    private void UpdateVehicle()
    {
        if (vehicle != string.Empty && vehicleObject != null)
        {
            vehicleObject.x = x;
            vehicleObject.y = y;
            vehicleObject.RenderPosition();
            if (scaleX != vehicleObject.scaleX)
            {
                vehicleObject.scaleX = scaleX;
                vehicleObject.scaleY = scaleY;
                vehicleObject.RenderScale();
            }
            UpdateVehicleMarginPos();
        }
        else
        {
            marginX = 0;
            marginY = 0;
            marginZ = 0;
        }
    }

    private int _vehicleFrame;

    /// <summary>
    /// Applies the run table while the vehicle plays run or attack. The vehicle frame picks the
    /// entry, clamped to the last one, so frame 14 of a 12-entry table reads entry 11. The attack
    /// clip adds 10 to the vertical margin and 15 to the rotation. Other clips leave margins and
    /// rotation untouched, and a missing clip skips everything.
    /// </summary>
    public void UpdateVehicleMarginPos()
    {
        if (vehicleObject.ani.CurrentClip != null)
        {
            if (vehicleObject.ani.CurrentClip.name == "run" || vehicleObject.ani.CurrentClip.name == "attack")
            {
                _vehicleFrame = vehicleObject.GetFrame();
                if (_vehicleFrame >= marginRunPositions.Length)
                {
                    _vehicleFrame = marginRunPositions.Length - 1;
                }
                marginX = marginRunPositions[_vehicleFrame].x;
                if (vehicleObject.ani.CurrentClip.name == "attack")
                {
                    marginY = marginRunPositions[_vehicleFrame].y + 10;
                    rotation = marginRunPositions[_vehicleFrame].z + 15;
                }
                else
                {
                    marginY = marginRunPositions[_vehicleFrame].y;
                    rotation = marginRunPositions[_vehicleFrame].z;
                }
                RenderRotation();
                RenderPosition();
            }
        }
    }

    /// <summary>
    /// Copies the rider's tint, including the dash alpha, to the active decoration.
    /// </summary>
    private void UpdateDeco0()
    {
        if (deco0.gameObject.activeSelf)
        {
            deco0.colorR = colorR;
            deco0.colorG = colorG;
            deco0.colorB = colorB;
            deco0.colorA = colorA;
            deco0.RenderColor();
        }
    }

    /// <summary>
    /// Returns the vehicle's clip name while riding, otherwise the rider's. Any exception while
    /// reading it, such as having no current clip, yields string.Empty.
    /// </summary>
    public string GetAniStatus()
    {
        if (vehicle == string.Empty)
        {
            try
            {
                return ani.CurrentClip.name;
            }
            catch
            {
                return string.Empty;
            }
        }
        else
        {
            try
            {
                return vehicleObject.ani.CurrentClip.name;
            }
            catch
            {
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// Routes a clip request. While riding, the rider stays on boarding while the vehicle, its
    /// wing, wing decoration and active vehicle decorations play the requested clip at the rider's
    /// fps. The name is then swapped to boarding so deco0 follows the rider. On foot, the rider
    /// plays the clip directly. deco0 plays only when the current character's deco level is
    /// positive.
    /// </summary>
    public void Play(string clipname_p)
    {
        if (vehicle != string.Empty)
        {
            PlayerInfo pi = main.startedGameData;
            if (ani.CurrentClip.name != "boarding")
            {
                ani.Play("boarding");
            }
            vehicleObject.ani.Play(clipname_p);
            vehicleObject.ani.CurrentClip.fps = ani.CurrentClip.fps;
            if (vehicleObject.isWing)
            {
                vehicleObject.wing.ani.Play(clipname_p);
                if (vehicleObject.wing.ani.CurrentClip != null)
                {
                    vehicleObject.wing.ani.CurrentClip.fps = ani.CurrentClip.fps;
                }

                if (vehicleObject.isWingDeco)
                {
                    vehicleObject.decowing.ani.Play(clipname_p);
                    vehicleObject.decowing.ani.CurrentClip.fps = ani.CurrentClip.fps;
                }
            }

            if (pi.GetVehicleLevel() > 0)
            {
                // Vehicle decorations are indexed from 0, so deco level 3 covers decos[0] to
                // decos[2]. Inactive ones are skipped.
                for (int i = 1; i <= pi.GetDecoVehicleLevel(); i++)
                {
                    if (vehicleObject.decos[i - 1].gameObject.activeSelf)
                    {
                        vehicleObject.decos[i - 1].ani.Play(clipname_p);
                        vehicleObject.decos[i - 1].ani.CurrentClip.fps = ani.CurrentClip.fps;
                    }
                }
            }
            clipname_p = "boarding";
        }
        else
        {
            ani.Play(clipname_p);
        }

        if (main.startedGameData.GetDecoCharacterLevel(nowCharType) > 0)
        {
            deco0.ani.Play(clipname_p);
            deco0.ani.CurrentClip.fps = ani.CurrentClip.fps;
        }
    }

    /// <summary>
    /// Starts breath only when it is available, off cooldown and before any last spurt, and reports
    /// whether it did. It cancels any tornado state, starts the cooldown, and runs a 1.5-second
    /// booster and bomb.
    /// </summary>
    public bool StartBreath()
    {
        if (isBreathable == true && breathNextTime <= Time.time && wasLastSpurt == false)
        {
            isBreath.Set(true);
            isTornadoDie.Set(false);
            isTornadoDying.Set(false);
            isControlLock.Set(false);

            breathNextTime = Time.time + _breathMaxTime;

            main.itemStatusManager.StartBoosterItem(1.5f);
            main.itemStatusManager.StartBombItem(1.5f);
            main.itemStatusManager.SetUnexcuteAlertBomb();
            main.itemStatusManager.SetUsingItemTimeWithoutBomb();
            return true;
        }
        return false;
    }

    /// <summary>
    /// Enters the booster dash. It lifts y by 1, zeroes dy, seeds the bob height and stops the
    /// spin. While alive, it plays the dash clip and sound. The player stays 70% opaque until
    /// StopDash.
    /// </summary>
    public void Dash()
    {
        y++;
        dy = 0.0f;
        _dashStartY = y;
        isDash.Set(true);
        isFootHold = false;
        _isRolling = false;

        if (isDied == false)
        {
            Play("dash");
            SoundManager.GetInstance().booster.PlaySound();
        }

        colorA = 0.7f;
        RenderColor();
    }

    /// <summary>
    /// Leaves the dash with a small hop (dy 9.6) in the air, ends any breath and restores full
    /// opacity. Jump calls it before each non-drop jump within the limit.
    /// </summary>
    public void StopDash()
    {
        isDash.Set(false);
        isBreath.Set(false);
        isAir.Set(true);
        if (isDied == false)
        {
            Play("run");
        }
        dy = _jumpSpeeds[3];

        colorA = 1f;
        RenderColor();
    }

    /// <summary>
    /// Returns true only when the player is not big, not dashing, and the game is not in its
    /// all-killing state; any one of these protects the player.
    /// </summary>
    public bool CanDie()
    {
        if (isBig == false && main.isAllKilling == false && isDash == false)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Ignored while dashing or already dead. It counts the death, reports a fever death, drops
    /// into the air if airborne, shrinks if big, cancels tornado states and marks the death. It
    /// then plays the crash effect and a character sound and starts the game-over sequence. Item
    /// effects stop only when no pet revive would apply; the checks here pass isMinus_p false, so
    /// nothing is spent yet.
    /// </summary>
    public void Die()
    {
        if (isDash == false && isDied == false)
        {
            GameData.number_ExcutePlayerDie++;
            if (main.itemStatusManager.isFever == true)
            {
                AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_FEVERDIE, 1);
                UIPopupAchievement.SetPlayerPrefsInt("MT15");
            }

            // Jump(true) is called before isDied is set, because Jump does nothing once the player
            // is dead. It zeroes dy only while a jump slot remains.
            if (isAir == true)
            {
                Jump(true);
            }
            if (isBig == true)
            {
                goSmall();
            }
            isTornadoDie.Set(false);
            isTornadoDying.Set(false);
            isControlLock.Set(false);

            isDied.Set(true);
            main.CreateFieldParticle("crash", x + 10, y + 10, z - 10);
            SoundManager.GetInstance().bgm_play.Pause();
            // CHAR2 and CHAR7 use die1; CHAR3, CHAR5, CHAR6 and CHAR8 use die2; any other code
            // uses die0.
            switch (PlayerInfo.GetInstance().nowPlayingChar)
            {
                case "CHAR2":
                case "CHAR7":
                    {
                        SoundManager.GetInstance().die1.PlaySound();
                    }
                    break;
                case "CHAR3":
                case "CHAR5":
                case "CHAR6":
                case "CHAR8":
                    {
                        SoundManager.GetInstance().die2.PlaySound();
                    }
                    break;
                default:
                    {
                        SoundManager.GetInstance().die0.PlaySound();
                    }
                    break;
            }

            AfterimageOff();
            CameraManager.GetInstance().StartEarthquake(0.5f, 3f, "H");

            // These checks only look at the pet counters; when one applies, item effects are kept
            // for the revive. The general pet revive counts here, while StartGameOverSequence2
            // uses rebirthCount for that case.
            if (y <= -130f && isDieLeftFall == true && IsPetReviveDownFall(false))
            {
            }
            else if (isDieLeftFall == true && IsPetReviveLeftFall(false))
            {
            }
            else if (isDieDownFall == true && IsPetReviveDownFall(false))
            {
            }
            else if (IsPetRevive(false))
            {
            }
            else // 정상적인 죽는 절차
            {
                main.itemStatusManager.StopAllItemEffects();
            }
            StartCoroutine(StartGameOverSequence());
        }
    }

    /// <summary>
    /// 펫에 의해 되살아나는지
    /// </summary>
    /// <returns><c>true</c>, if revive pet was ised, <c>false</c> otherwise.</returns>
    /// <param name="isMinus_p">If set to <c>true</c> is minus_p.</param>
    private bool IsPetRevive(bool isMinus_p)
    {
        // Checks the sky pet, then the land pet, for isReady and a general revive count above 0.
        // With isMinus_p true it also spends one from the first match and removes that pet's
        // shield when the count reaches 0. With false it only reports.
        if (main.petSky.isReady == true && main.petSky.reviveNum > 0)
        {
            if (isMinus_p)
            {
                main.petSky.reviveNum--;
                if (main.petSky.reviveNum == 0)
                {
                    main.petSky.RemoveShield();
                }
            }
            return true;
        }
        else if (main.petLand.isReady == true && main.petLand.reviveNum > 0)
        {
            if (isMinus_p)
            {
                main.petLand.reviveNum--;
                if (main.petLand.reviveNum == 0)
                {
                    main.petLand.RemoveShield();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 펫에 의해 되살아나는지
    /// </summary>
    /// <returns><c>true</c>, if revive pet was ised, <c>false</c> otherwise.</returns>
    /// <param name="isMinus_p">If set to <c>true</c> is minus_p.</param>
    private bool IsPetReviveLeftFall(bool isMinus_p)
    {
        // Same pattern as IsPetRevive, but for the left-fall counters.
        if (main.petSky.isReady == true && main.petSky.reviveFromLeftFallNum > 0)
        {
            if (isMinus_p)
            {
                main.petSky.reviveFromLeftFallNum--;
                if (main.petSky.reviveFromLeftFallNum == 0)
                {
                    main.petSky.RemoveShield();
                }
            }
            return true;
        }
        else if (main.petLand.isReady == true && main.petLand.reviveFromLeftFallNum > 0)
        {
            if (isMinus_p)
            {
                main.petLand.reviveFromLeftFallNum--;
                if (main.petLand.reviveFromLeftFallNum == 0)
                {
                    main.petLand.RemoveShield();
                }
            }
            return true;
        }
        return false;
    }

    /// <summary>
    /// 펫에 의해 되살아나는지
    /// </summary>
    /// <returns><c>true</c>, if revive pet was ised, <c>false</c> otherwise.</returns>
    /// <param name="isMinus_p">If set to <c>true</c> is minus_p.</param>
    private bool IsPetReviveDownFall(bool isMinus_p)
    {
        // Same pattern, for the down-fall counters.
        if (main.petSky.isReady == true && main.petSky.reviveFromDownFallNum > 0)
        {
            if (isMinus_p)
            {
                main.petSky.reviveFromDownFallNum--;
                if (main.petSky.reviveFromDownFallNum == 0)
                {
                    main.petSky.RemoveShield();
                }
            }
            return true;
        }
        else if (main.petLand.isReady == true && main.petLand.reviveFromDownFallNum > 0)
        {
            if (isMinus_p)
            {
                main.petLand.reviveFromDownFallNum--;
                if (main.petLand.reviveFromDownFallNum == 0)
                {
                    main.petLand.RemoveShield();
                }
            }
            return true;
        }
        return false;
    }

    private Xfloat _returnGetPetStartDashAddTime = 0.0f;

    /// <summary>
    /// Sums startDashAddSec over the equipped pets, and an empty pet code adds nothing. Two pets
    /// giving 1.5 and 0.5 return 2.
    /// </summary>
    public float GetPetStartDashAddTime()
    {
        _returnGetPetStartDashAddTime = 0.0f;
        if (PlayerInfo.GetInstance().pet != string.Empty)
        {
            _returnGetPetStartDashAddTime += PlayerInfo.GetInstance().petData.startDashAddSec;
        }
        if (PlayerInfo.GetInstance().pet2 != string.Empty)
        {
            _returnGetPetStartDashAddTime += PlayerInfo.GetInstance().petData2.startDashAddSec;
        }
        return _returnGetPetStartDashAddTime;
    }

    private Xfloat _returnGetPetLastSpurtAddTime = 0.0f;

    // 펫이 주는 속도 증가(스타트대쉬, 막판스퍼트 속도 증가)
    // 펫 최대 장착수 2개 이므로.
    private float GetPetLastSpurtAddTime()
    {
        // Same sum for lastSpurtAddSec, which ReviveLastBooster adds to its booster time.
        _returnGetPetLastSpurtAddTime = 0.0f;
        if (PlayerInfo.GetInstance().pet != string.Empty)
        {
            _returnGetPetLastSpurtAddTime += PlayerInfo.GetInstance().petData.lastSpurtAddSec;
        }
        if (PlayerInfo.GetInstance().pet2 != string.Empty)
        {
            _returnGetPetLastSpurtAddTime += PlayerInfo.GetInstance().petData2.lastSpurtAddSec;
        }
        return _returnGetPetLastSpurtAddTime;
    }

    /// <summary>
    /// Rebirth revive after 0.1 seconds. A pet's general revive is spent here if one is available;
    /// only when none was spent is an active shield stopped. Then music resumes,
    /// itemStatusManager.Init(true) runs, a 0.5-second booster starts and the camera time delay is
    /// released.
    /// </summary>
    private System.Collections.IEnumerator Revive()
    {
        yield return new WaitForSeconds(0.1f);
        isDied.Set(false);
        isFireballDie.Set(false);
        bool _isPet = IsPetRevive(true);
        if (!_isPet && main.itemStatusManager.isShieldOn == true)
        {
            main.itemStatusManager.StopShield();
        }
        SoundManager.GetInstance().bgm_play.Resume();
        main.itemStatusManager.Init(true);
        main.itemStatusManager.StartBoosterItem(0.5f);
        CameraManager.GetInstance().ReleaseTimeDelay();
    }

    private System.Collections.IEnumerator RevivePet()
    {
        yield return new WaitForSeconds(0.1f);
        isDied.Set(false);
        SoundManager.GetInstance().bgm_play.Resume();
        main.itemStatusManager.Init(true);
        main.itemStatusManager.StartBoosterItem(0.5f);
        CameraManager.GetInstance().ReleaseTimeDelay();
    }

    /// <summary>
    /// Down-fall pet revive. StartGameOverSequence2 has already spent the counter, so this only
    /// clears the death and down-fall flags and restarts play with a 0.5-second booster.
    /// </summary>
    private System.Collections.IEnumerator RevivePetDownFall()
    {
        yield return new WaitForSeconds(0.1f);
        isDied.Set(false);
        isDieDownFall = false;
        SoundManager.GetInstance().bgm_play.Resume();
        main.itemStatusManager.Init(true);
        main.itemStatusManager.StartBoosterItem(0.5f);
        CameraManager.GetInstance().ReleaseTimeDelay();
    }

    /// <summary>
    /// Left-fall counterpart of RevivePetDownFall.
    /// </summary>
    private System.Collections.IEnumerator RevivePetLeftFall()
    {
        yield return new WaitForSeconds(0.1f);
        isDied.Set(false);
        isDieLeftFall = false;
        SoundManager.GetInstance().bgm_play.Resume();
        main.itemStatusManager.Init(true);
        main.itemStatusManager.StartBoosterItem(0.5f);
        CameraManager.GetInstance().ReleaseTimeDelay();
    }

    private System.Collections.IEnumerator ReviveBlueWolf()
    {
        yield return new WaitForSeconds(0.1f);
        if (main.itemStatusManager.isShieldOn == true)
        {
            main.itemStatusManager.StopShield();
        }
        isDied.Set(false);
        isRevivable = false;
        SoundManager.GetInstance().bgm_play.Resume();
        main.itemStatusManager.Init();
        main.itemStatusManager.StartBoosterItem(0.5f);
        CameraManager.GetInstance().ReleaseTimeDelay();

        PlayerInfo tmpPlayerInfo = PlayerInfo.GetInstance();
        tmpPlayerInfo.levelBonusScoreStack.Add("+" + tmpPlayerInfo.GetPlayingLevelBonusScorePercent() + "%");
        tmpPlayerInfo.levelBonusMoneyStack.Add("+" + tmpPlayerInfo.GetPlayingLevelBonusMoneyPercent() + "%");
        UIManager.GetInstance().PlayNowCharacterInGame();
    }

    /// <summary>
    /// Last-spurt revive. It stops any shield, saves the current total score for display, then
    /// spends every remaining left-fall and down-fall pet revive, sky pet first. The booster runs 6
    /// seconds with the last-spurt potion (consumed here) or 3 seconds otherwise, plus the pets'
    /// last-spurt time, so 3 + 1.5 gives 4.5. wasLastSpurt then blocks breath.
    /// </summary>
    private System.Collections.IEnumerator ReviveLastBooster()
    {
        yield return new WaitForSeconds(0.1f);
        if (main.itemStatusManager.isShieldOn == true)
        {
            main.itemStatusManager.StopShield();
        }
        GameData.display_score_lastspurt_before = GameData.GetTotalScoreWithClassBonus();

        // Each call with true spends one count and returns true while any count remains, so these
        // empty loops run until both pets' counters are 0. A sky count of 2 takes three calls.
        do
        {
        } while (IsPetReviveLeftFall(true));
        do
        {
        } while (IsPetReviveDownFall(true));
        isDied.Set(false);

        if (PlayerInfo.GetInstance().IsLuckyPotion_LastSpurt())
        {
            main.itemStatusManager.StartBoosterItem(6 + GetPetLastSpurtAddTime());
            PlayerInfo.GetInstance().luckyPotion = "EMPTY";
        }
        else
        {
            main.itemStatusManager.StartBoosterItem(3 + GetPetLastSpurtAddTime());
        }
        wasLastSpurt = true;
        PlayerInfo.GetInstance().SaveLocalDatas();
    }

    private string nextCharCode_tmp_ReviveRelay;

    private int tmpDecoLv_tmp_ReviveRelay;

    /// <summary>
    /// Relay revive. After 0.1 seconds the next character takes over: the one already chosen or, if
    /// none, one picked by AutoSelectRelayChar, and it is recorded as used. Sprites, decoration,
    /// rune stone values and vehicle are updated, and pet relay shields and bomb time are added. A
    /// booster of potion length, 1 second or 0.5 seconds runs, and a 3.5-second ghost starts.
    /// </summary>
    private System.Collections.IEnumerator ReviveRelay()
    {
        yield return new WaitForSeconds(0.1f);
        isDied.Set(false);
        isFireballDie.Set(false);
        if (main.itemStatusManager.isShieldOn == true)
        {
            main.itemStatusManager.StopShield();
        }

        // The relay-shield potion grants a new shield after the old one was stopped.
        if (PlayerInfo.GetInstance().IsLuckyPotion_RelayShield())
        {
            main.itemStatusManager.StartNewOneShield();
        }

        SoundManager.GetInstance().bgm_play.Resume();
        PlayerInfo tmpPlayerInfo = PlayerInfo.GetInstance();

        nextCharCode_tmp_ReviveRelay = tmpPlayerInfo.nowPlayingChar;
        if (!string.IsNullOrEmpty(tmpPlayerInfo.relayReadyCharacter))
        {
            nextCharCode_tmp_ReviveRelay = tmpPlayerInfo.relayReadyCharacter;
        }
        else
        {
            tmpPlayerInfo.AutoSelectRelayChar();
            nextCharCode_tmp_ReviveRelay = tmpPlayerInfo.relayReadyCharacter;
        }
        tmpPlayerInfo.usedRelayChar = tmpPlayerInfo.relayReadyCharacter;

        tmpDecoLv_tmp_ReviveRelay = 0;
        nowCharType = nextCharCode_tmp_ReviveRelay;
        tmpDecoLv_tmp_ReviveRelay = tmpPlayerInfo.GetDecoCharacterLevel(nextCharCode_tmp_ReviveRelay);
        ResourceManager.GetInstance().GetRunnerSprite(nowCharType, ani);
        if (tmpDecoLv_tmp_ReviveRelay > 0)
        {
            deco0.gameObject.SetActive(true);
            ResourceManager.GetInstance().GetRunnerDecoSprite(nowCharType, tmpDecoLv_tmp_ReviveRelay - 1, deco0.ani);
        }
        else
        {
            deco0.gameObject.SetActive(false);
        }
        // At tutorialStep 0 the relay always rides RIDE7, whatever the previous vehicle was.
        if (tmpPlayerInfo.tutorialStep == 0)
        {
            vehicle = "RIDE7";
            vehicleObject.Init("RIDE7", 0, 0);
            if (vehicleObject.isWing)
            {
                vehicleObject.wing.gameObject.SetActive(true);
            }
            else
            {
                vehicleObject.wing.gameObject.SetActive(false);
            }
            vehicleObject.gameObject.SetActive(true);
            tmpPlayerInfo.SelectPegasusTutorial();
        }
        // The rider switches to boarding directly instead of through Play, so the vehicle's clip
        // is left as it was.
        if (vehicle != string.Empty)
        {
            ani.Play("boarding");
        }
        // nowPlayingChar is updated before the rune stone fields, whose bonus is computed for that
        // character.
        PlayerInfo.GetInstance().nowPlayingChar = nowCharType;
        tmpPlayerInfo.nowPlayingRuneStoneType1 = tmpPlayerInfo.GetSettingRuneStoneTypeNowPlayingChar();
        tmpPlayerInfo.nowPlayingRuneStoneBonus1 = tmpPlayerInfo.GetCharaterAbillityRunestoneBonus(tmpPlayerInfo.nowPlayingChar, tmpPlayerInfo.GetSettingRuneStoneTypeNowPlayingChar());

        tmpInt_ReviveRelay = 0;
        // Shield counts from both pets add up; 1 and 2 queue 3 shields before StartShieldItem.
        if (!string.IsNullOrEmpty(tmpPlayerInfo.pet) && tmpPlayerInfo.petData != null && tmpPlayerInfo.petData.shieldNumWhenRelay > 0)
        {
            tmpInt_ReviveRelay += (int)tmpPlayerInfo.petData.shieldNumWhenRelay;
        }
        if (!string.IsNullOrEmpty(tmpPlayerInfo.pet2) && tmpPlayerInfo.petData2 != null && tmpPlayerInfo.petData2.shieldNumWhenRelay > 0)
        {
            tmpInt_ReviveRelay += (int)tmpPlayerInfo.petData2.shieldNumWhenRelay;
        }
        if (tmpInt_ReviveRelay > 0)
        {
            main.itemStatusManager.readyShieldNum += tmpInt_ReviveRelay;
            main.itemStatusManager.StartShieldItem();
        }

        tmpFloat_ReviveRelay = 0f;
        if (!string.IsNullOrEmpty(tmpPlayerInfo.pet) && tmpPlayerInfo.petData != null && tmpPlayerInfo.petData.bombTimeWhenRelay > 0)
        {
            tmpFloat_ReviveRelay += tmpPlayerInfo.petData.bombTimeWhenRelay;
        }
        if (!string.IsNullOrEmpty(tmpPlayerInfo.pet2) && tmpPlayerInfo.petData2 != null && tmpPlayerInfo.petData2.bombTimeWhenRelay > 0)
        {
            tmpFloat_ReviveRelay += tmpPlayerInfo.petData2.bombTimeWhenRelay;
        }
        if (tmpFloat_ReviveRelay > 0f)
        {
            main.itemStatusManager.StartBombItem(tmpFloat_ReviveRelay, true);
        }
        
        // Booster choice: the relay-dash potion's time (the potion is then cleared); otherwise 1
        // second if the character has the relay +1 second ability; otherwise 0.5 seconds.
        if(PlayerInfo.GetInstance().IsLuckyPotion_RelayDash())
        {
            main.itemStatusManager.StartBoosterItem(PlayerInfo.GetInstance().GetLuckyPotionData().relayDashTime);
            PlayerInfo.GetInstance().luckyPotion = null;
        }        
        else if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_relayPlus1Sec > 0)
        {
            main.itemStatusManager.StartBoosterItem(1.0f);
        }
        else
        {
            main.itemStatusManager.StartBoosterItem(0.5f);
        }

        main.itemStatusManager.StartGhostItem(3.5f);
        PlayerInfo.GetInstance().SaveLocalDatas();
        tmpPlayerInfo.levelBonusScoreStack.Add("+" + tmpPlayerInfo.GetPlayingLevelBonusScorePercentUseRound() + "%");
        tmpPlayerInfo.levelBonusMoneyStack.Add("+" + tmpPlayerInfo.GetPlayingLevelBonusMoneyPercentUseRound() + "%");
        UIManager.GetInstance().PlayNowCharacterInGame();
    }

    /// <summary>
    ///부활 없으니 게임 오버시퀀스.
    /// </summary>
    /// <returns>The game over sequence.</returns>
    private System.Collections.IEnumerator StartGameOverSequence()
    {
        // Waits 0.01 seconds, starts the camera time delay, then hands over to
        // StartGameOverSequence2. Revive, RevivePetDownFall and RevivePetLeftFall release that
        // delay again.
        yield return new WaitForSeconds(0.01f);
        CameraManager.GetInstance().StartTimeDelay();

        StartCoroutine(StartGameOverSequence2());
    }

    private System.Collections.IEnumerator StartGameOverSequence2()
    {
        // After 0.1 more seconds, it takes the first applicable revive and spends its counter, in
        // this order: down-fall pet; down-fall pet for a left fall at y -130 or below; left-fall
        // pet; rebirth; relay (once per run, needs ready item 3 or the relay potion); last spurt
        // (once, needs ready item 2 or the last-spurt potion). Failing all of these, a
        // tutorialStep above 0 leads to CheckGameStartType. Both fall flags are cleared in every
        // case.
        yield return new WaitForSeconds(0.1f);
        if (isDieDownFall == true && IsPetReviveDownFall(true))
        {
            StartCoroutine(RevivePetDownFall());
            PlayerInfo.GetInstance().WriteLog("REVIVE_PET_DOWN", GameData.GetDistance());
        }
        else if (y <= -130f && isDieLeftFall == true && IsPetReviveDownFall(true))
        {
            StartCoroutine(RevivePetDownFall());
            PlayerInfo.GetInstance().WriteLog("REVIVE_PET_DOWN", GameData.GetDistance());
        }
        else if (isDieLeftFall == true && IsPetReviveLeftFall(true))
        {
            StartCoroutine(RevivePetLeftFall());
            PlayerInfo.GetInstance().WriteLog("REVIVE_PET_LEFT", GameData.GetDistance());
        }
        else if (rebirthCount > 0)
        {
            rebirthCount--;
            updateRebirthCount();
            StartCoroutine(Revive());
            PlayerInfo.GetInstance().WriteLog("REVIVE_PET", GameData.GetDistance());
        }
        else if (isRelaying == false && (main.IsReadyItem(3) || PlayerInfo.GetInstance().IsLuckyPotion_RelayShield()))
        {
            isRelaying.Set(true);
            StartCoroutine(ReviveRelay());
            PlayerInfo.GetInstance().WriteLog("ITEM_RELAY", GameData.GetDistance());
            // The relay also credits rune stone bonuses from the distance score, the non-distance
            // score and their sum, before GameData records that a relay happened.
            int tmpDistance = GameData.GetScoreDistanceTotal();
            int tmpScore = GameData.GetScoreExceptedDistance();

            GameData.AddScoreRuneStoneBonus(tmpDistance, "RSTF1");
            GameData.AddScoreRuneStoneBonus(tmpScore, "RSTF2");
            GameData.AddScoreRuneStoneBonus(tmpDistance + tmpScore, "RSTF3");
            GameData.isRelay.Set(true);
        }
        else if (isLastBoosting == false && (main.IsReadyItem(2) || PlayerInfo.GetInstance().IsLuckyPotion_LastSpurt()))
        {
            isLastBoosting.Set(true);
            StartCoroutine(ReviveLastBooster());
            PlayerInfo.GetInstance().WriteLog("ITEM_LASTSPURT", GameData.GetDistance());
        }
        else if (PlayerInfo.GetInstance().tutorialStep > 0)
        {
            CheckGameStartType();
        }
        isDieDownFall = false;
        isDieLeftFall = false;
    }

    /// <summary>
    /// Chooses between the Rivie window and game over. With isRubyRelay false, fewer than 2 Rivie
    /// relays shows the window. From 2 to 4 the window shows only if the whoTelelcom preference
    /// holds a non-empty string. Otherwise, and whenever isRubyRelay is true,
    /// StartGameOverSequence3 ends the game. For example, RivieCount 3 with no stored preference
    /// ends the game.
    /// </summary>
    public void CheckGameStartType()
    {
        if (isRubyRelay == false && RivieCount < 2)
        {
            SceneManager.GetInstance().ShowRivie();
        }
        else if (isRubyRelay == false && RivieCount >= 2 && RivieCount < 5)
        {
            if (PlayerPrefs.HasKey("whoTelelcom"))
            {
                string whoTelelcom = PlayerPrefs.GetString("whoTelelcom");
                if (whoTelelcom == string.Empty || whoTelelcom.Length == 0)
                {
                    StartCoroutine(StartGameOverSequence3());
                }
                else
                {
                    SceneManager.GetInstance().ShowRivie();
                }
            }
            else
            {
                StartCoroutine(StartGameOverSequence3());
            }
        }
        else
        {
            StartCoroutine(StartGameOverSequence3());
        }
    }

    /// <summary>
    /// Closing the Rivie window ends the game.
    /// </summary>
    public void SelectCloseRivieWnd()
    {
        StartCoroutine(StartGameOverSequence3());
    }

    /// <summary>
    /// Both relay choices take the same path through StartRivieRelay.
    /// </summary>
    public void SelectStartSMSRelay()
    {
        StartRivieRelay();
    }

    public void SelectStartRubyRelay()
    {
        StartRivieRelay();
    }

    /// <summary>
    /// Counts the relay before reviving, so Init inside ReviveRelay_Ruby sees a count of at least 1
    /// and keeps rebirthCount instead of recounting it.
    /// </summary>
    private void StartRivieRelay()
    {
        RivieCount++;
        ReviveRelay_Ruby();
    }

    /// <summary>
    /// Restarts the run in place with the base character. It reinitialises the runner, clears all
    /// seven ready item slots, resets height and vertical speed, and stops any shield. It then
    /// reloads sprites and decoration for PlayerInfo.type and gives a short booster and a
    /// 3.5-second ghost.
    /// </summary>
    private void ReviveRelay_Ruby()
    {
        Init((int)RivieCount);
        isDied.Set(false);
        isLastBoosting.Set(false);
        PlayerInfo pi_tmp = PlayerInfo.GetInstance();

        pi_tmp.readyItems[0] = 0;
        pi_tmp.readyItems[1] = 0;
        pi_tmp.readyItems[2] = 0;
        pi_tmp.readyItems[3] = 0;
        pi_tmp.readyItems[4] = 0;
        pi_tmp.readyItems[5] = 0;
        pi_tmp.readyItems[6] = 0;

        dy = 0.0f;
        y = 0.0f;

        // nowPlayingChar returns to PlayerInfo.type, so a character swapped in by an earlier relay
        // is replaced.
        pi_tmp.nowPlayingChar = pi_tmp.type;

        if (main.itemStatusManager.isShieldOn == true)
        {
            main.itemStatusManager.StopShield();
        }

        SoundManager.GetInstance().bgm_play.Resume();
        dy = 0.0f;
        y = 0.0f;
        SoundManager.GetInstance().bgm_play.Resume();
        nextCharCode_tmp_ReviveRelay = pi_tmp.nowPlayingChar;
        tmpDecoLv_tmp_ReviveRelay = 0;
        nowCharType = nextCharCode_tmp_ReviveRelay;
        tmpDecoLv_tmp_ReviveRelay = pi_tmp.GetDecoCharacterLevel(nextCharCode_tmp_ReviveRelay);
        ResourceManager.GetInstance().GetRunnerSprite(nowCharType, ani);

        if (tmpDecoLv_tmp_ReviveRelay > 0)
        {
            deco0.gameObject.SetActiveRecursively(true);
            ResourceManager.GetInstance().GetRunnerDecoSprite(nowCharType, tmpDecoLv_tmp_ReviveRelay - 1, deco0.ani);
        }
        else
        {
            deco0.gameObject.SetActiveRecursively(false);
        }

        if (vehicle != string.Empty)
        {
            ani.Play("boarding");
        }
        
        PlayerInfo.GetInstance().nowPlayingChar = nowCharType;

        if(PlayerInfo.GetInstance().GetCharacterAbillity_playing().charAbillity_relayPlus1Sec > 0)
        {
             main.itemStatusManager.StartBoosterItem(1.0f);
        }
        else
        {
            main.itemStatusManager.StartBoosterItem(0.5f);
        }

        main.itemStatusManager.StartGhostItem(3.5f);
        PlayerInfo.GetInstance().SaveLocalDatas();
        pi_tmp.levelBonusScoreStack.Add("+" + pi_tmp.GetPlayingLevelBonusScorePercentUseRound() + "%");
        pi_tmp.levelBonusMoneyStack.Add("+" + pi_tmp.GetPlayingLevelBonusMoneyPercentUseRound() + "%");
        UIManager.GetInstance().PlayNowCharacterInGame();

    }
    /// <summary>
    /// Final step after 0.5 seconds: writes the run statistics counters to the log, then calls
    /// main.GameOver.
    /// </summary>
    public System.Collections.IEnumerator StartGameOverSequence3()
    {
        yield return new WaitForSeconds(0.5f);
        PlayerInfo.GetInstance().WriteLog("END", GameData.GetDistance());
        PlayerInfo.GetInstance().WriteLog("WING_NUM", GameData.number_WingStarBonus);
        PlayerInfo.GetInstance().WriteLog("MONSTER_NUM", GameData.number_KilledMonster);
        PlayerInfo.GetInstance().WriteLog("STARBONUS_NUM", GameData.number_StarComboBonus);
        PlayerInfo.GetInstance().WriteLog("TPD_NUM", GameData.number_TryPlayerDie);
        PlayerInfo.GetInstance().WriteLog("EPD_NUM", GameData.number_ExcutePlayerDie);
        PlayerInfo.GetInstance().WriteLog("PAUSE_NUM", GameData.number_Pause);
        PlayerInfo.GetInstance().WriteLog("OUT_LEFT_NUM", GameData.number_OutOfScreenLeft);
        PlayerInfo.GetInstance().WriteLog("OUT_RIGHT_NUM", GameData.number_OutOfScreenRight);
        PlayerInfo.GetInstance().WriteLog("OUT_UP_NUM", GameData.number_OutOfScreenUp);
        PlayerInfo.GetInstance().WriteLog("OUT_DOWN_NUM", GameData.number_OutOfScreenDown);
        PlayerInfo.GetInstance().WriteLog("FEVER_NUM", (int)GameData.number_fever);
        main.GameOver();
    }

    /// <summary>
    /// Logs the count and updates the rebirth icons to match it.
    /// </summary>
    private void updateRebirthCount()
    {
        Debug.Log("rebirthCount  " + rebirthCount);
        UIManager.GetInstance().updateRebirthIcon((int)rebirthCount);
    }

    /// <summary>
    /// Dismounts. It clears the vehicle code here and in PlayerInfo, hides the vehicle, sets
    /// jumpCountMax to 2, disables descent and removes the body delegate. UpdateVehicle zeroes the
    /// margins on the next update.
    /// </summary>
    public void GetdownVehicle()
    {
        vehicle = string.Empty;
        PlayerInfo.GetInstance().nowPlayingVehicle = vehicle;
        vehicleObject.gameObject.SetActive(false);
        jumpCountMax = 2;
        isDescentable = false;
        RemoveBodyDelegateObject();
    }

    /// <summary>
    /// Starts growing only on a real change. A grounded player is lifted by 1 and dropped into the
    /// air through Jump(true), so the next Land, now big, shakes the camera.
    /// </summary>
    public void goBig()
    {
        if (isBig == false)
        {
            _isSmalling = false;
            _isBigging = true;
        }
        isBig.Set(true);
        if (isAir == false)
        {
            y++;
            Jump(true);
        }
    }

    /// <summary>
    /// Mirror of goBig. Die calls it so a big player shrinks on death.
    /// </summary>
    public void goSmall()
    {
        if (isBig == true)
        {
            _isSmalling = true;
            _isBigging = false;
        }
        isBig.Set(false);
        if (isAir == false)
        {
            y++;
            Jump(true);
        }
    }

    // 스피드에 따른 독특 런 fps
    private PlayerInfo pi_tmp_RefreshRunFPS;

    /// <summary>
    /// Run speed sets the frame rate of the run or boarding clip: fps = 15 + (int)(speed - 600) /
    /// 20 in integer steps, clamped to 15..30. Speed 900 gives 30, 700 gives 20, 610 gives 15, and
    /// 500 gives 10, raised to 15. The rate is copied to the vehicle, its active decorations and
    /// its wings.
    /// </summary>
    public void RefreshRunFPS()
    {

        if (ani.CurrentClip.name == "run" || ani.CurrentClip.name == "boarding")
        {
            ani.CurrentClip.fps = 15 + (int)(speed - 600f) / 20;
            if (ani.CurrentClip.fps < 15.0f)
            {
                ani.CurrentClip.fps = 15.0f;
            }
            else if (ani.CurrentClip.fps > 30.0f)
            {
                ani.CurrentClip.fps = 30.0f;
            }

            if (vehicleObject != null && vehicleObject.ani.CurrentClip != null)
            {
                vehicleObject.ani.CurrentClip.fps = ani.CurrentClip.fps;

                pi_tmp_RefreshRunFPS = main.startedGameData;

                if (pi_tmp_RefreshRunFPS.GetVehicleLevel() > 0)
                {
                    for (int i = 1; i <= pi_tmp_RefreshRunFPS.GetDecoVehicleLevel(); i++)
                    {
                        if (vehicleObject.decos[i - 1].gameObject.activeSelf && vehicleObject.decos[i - 1].ani.CurrentClip != null)
                        {
                            vehicleObject.decos[i - 1].ani.CurrentClip.fps = ani.CurrentClip.fps;
                        }
                    }
                }
                if (vehicleObject.isWing)
                {
                    if (vehicleObject.wing.ani.CurrentClip != null)
                        vehicleObject.wing.ani.CurrentClip.fps = ani.CurrentClip.fps;
                    if (vehicleObject.isWingDeco)
                    {
                        if (vehicleObject.decowing.ani.CurrentClip != null)
                            vehicleObject.decowing.ani.CurrentClip.fps = ani.CurrentClip.fps;
                    }
                }
            }
        }
    }

    public void AfterimageOn()
    {
        sash0.DrawStart();
    }

    public void AfterimageOff()
    {
        sash0.ClearFromScreen();
    }

    /// <summary>
    /// Copies the rider's run fps to deco0 while the run clip plays and the started character has a
    /// deco level.
    /// </summary>
    public void RefreshDecoFps()
    {
        if (ani.CurrentClip.name == "run" && main.startedGameData.GetDecoCharacterLevel() > 0)
        {
            if (deco0.ani.CurrentClip != null)
                deco0.ani.CurrentClip.fps = ani.CurrentClip.fps;
        }
    }
}
