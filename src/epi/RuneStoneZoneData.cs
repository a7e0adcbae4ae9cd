namespace epi
{
	/// <summary>
	/// One rune-stone exploration zone: status "OPENED", "LOCKED" or "EXPLORE"; locktype "GOLD",
	/// "MONEY" or "RUNELV" with its unlockvalue (unlockvalueOP a discount price, 0 for none);
	/// expiredTick is the DateTime tick at which the exploration ends.
	/// </summary>
	public class RuneStoneZoneData
	{
		public string status;
		public string charCode;
		public string locktype;
		public int unlockvalue;
		public int unlockvalueOP;
		public string text;
		public long expiredTick;
	}
}
