namespace epi
{
	/// <summary>
	/// One mailbox message from the messagelist reply; orgMsg is its msgCode ("userId:...").
	/// </summary>
	public class MsgData
	{
		public string orgMsg;
		public GameUser userData;
		public string type;
		public string textMsg;
	}
}
