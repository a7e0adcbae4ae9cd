/// <summary>
/// Page kinds passed by name: WORLD matches UIManager.PAGE_RANK_WORLDRANKING and MODE_LIST matches
/// UIPopupChangePet.MODE_LIST.
/// </summary>
public enum REFRESH_TYPE
{
	WORLD,
	MODE_LIST
}
