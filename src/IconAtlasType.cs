/// <summary>
/// Indexes into ResourceManager.iconAtlases; ICONS is the atlas CharacterSlot reads as index 0.
/// </summary>
public enum IconAtlasType
{
	ICONS = 0
}
