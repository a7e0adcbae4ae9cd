/// <summary>
/// The same shared state as epi.GAME_DATA, reached with no namespace (RuneStoneSlot.cs and the
/// files that name GAME_DATA unqualified).
/// </summary>
public class GAME_DATA : epi.GAME_DATA
{
}
