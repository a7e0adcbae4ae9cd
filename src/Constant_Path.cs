/// <summary>
/// Constant groups; GameStatus values are passed to Main.ChangeStatus(int).
/// </summary>
public class Constant_Path
{
	public class GameStatus
	{
		/// <summary>
		/// The result popup opens after the run has ended.
		/// </summary>
		public const int RESULT_POPUPING = Main.STATUS_GAMEOVER;
	}
}
