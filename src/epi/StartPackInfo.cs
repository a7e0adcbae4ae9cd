namespace epi
{
	/// <summary>
	/// One start-pack bundle of the shop; an empty code hides it.
	/// </summary>
	public class StartPackInfo
	{
		public string code;
		public string cash;
		public string itemName;
	}
}
