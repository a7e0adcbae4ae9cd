/// <summary>
/// The effect level of the run and the tamper report. The checks of the run (a frame's update that
/// did not finish, a pool index that is not there, an item or dash outlasting its end) call
/// SetCheater; the mark stays for the rest of the session and goes with every finished run, in
/// front of its log (GetRootingPlayData, NetworkManager.SendFinishGame). Nothing in a scene creates
/// it, so GetInstance builds it on first use.
/// </summary>
public class PerformanceManager
{
	/// <summary>
	/// 3 full effects, 2 fewer, 1 the fewest (decoration, pickup effects). A fever drops a level
	/// below 3 to 1.
	/// </summary>
	public static int performanceLevel = 3;

	private static PerformanceManager _instance;

	/// <summary>
	/// What the server sends to look for on a rooted phone (GAME_DATA.dtrp).
	/// </summary>
	public string[] checkurls;

	private bool _isCheater;

	public static PerformanceManager GetInstance()
	{
		if (_instance == null)
		{
			_instance = new PerformanceManager();
		}
		return _instance;
	}

	public static void SetPerformanceLevel(int level_p)
	{
		performanceLevel = level_p;
	}

	/// <summary>
	/// Called at the start, pause, resume and end of a run and after login. This build runs on no
	/// phone, so there is nothing of checkurls to look for: the device is never rooted.
	/// </summary>
	public void CheckRoot()
	{
	}

	public void SetCheater()
	{
		_isCheater = true;
	}

	/// <summary>
	/// The head of a finished run's log, in the log's own "TYPE:value," form, e.g.
	/// "ROOT:0,CHEAT:1".
	/// </summary>
	public string GetRootingPlayData()
	{
		return "ROOT:0,CHEAT:" + (_isCheater ? "1" : "0");
	}
}
