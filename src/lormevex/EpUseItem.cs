namespace lormevex
{
	/// <summary>
	/// The in-run item kinds, used as case labels on PlayerInfo.useItemInPlaying_ItemNum, which
	/// UIManager draws with Random.Range(0, 5); the order follows the sprites btn_game_item01..05.
	/// </summary>
	public class EpUseItem
	{
		public const int BOOSTER = 0;
		public const int BOMB = 1;
		public const int MAGNET = 2;
		public const int BRIDGE = 3;
		public const int BOX = 4;
	}
}
