/// <summary>
/// Compared with Main.playStatus, an int, so its members are int constants.
/// </summary>
public class PlayStatusEnum
{
	public const int IN_PLAY = Main.STATUS_PLAY;
}
