namespace lormevex
{
	/// <summary>
	/// The same shared state as epi.GAME_DATA, reached under this namespace (UIManager.cs).
	/// </summary>
	public class GAME_DATA : epi.GAME_DATA
	{
	}
}
