namespace epi
{
	/// <summary>
	/// One hybridization room: status "OPENED", "LOCKED" or "HYBRID"; statusType the two rides
	/// ("RIDE1+RIDE3"); locktype "GOLD" or "MONEY" with its unlockvalue; the price of one hybrid;
	/// expiredTick is the DateTime tick at which the hybrid ends.
	/// </summary>
	public class HybridRoomData
	{
		public string status;
		public string statusType;
		public string locktype;
		public int unlockvalue;
		public int goldPerHybrid;
		public int moneyPerHybrid;
		public string text;
		public long expiredTick;
	}
}
