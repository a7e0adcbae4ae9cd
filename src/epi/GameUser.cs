using System.Collections.Generic;

namespace epi
{
	/// <summary>
	/// One user as the game server knows them: the local player or a friend. Filled by EpiServer
	/// from the init/finish replies (friendDatas, C_CharacterDatas, C_ItemDatas).
	/// </summary>
	public class GameUser
	{
		public string userID;
		public string nickname;
		public string image_url = string.Empty;

		public int rank;
		public bool isInvited;

		/// <summary>
		/// This week's best score; the friend rankings are sorted by it.
		/// </summary>
		public int weekScore;
		public int myLastWeekScore;
		/// <summary>
		/// Last week's best run as "C:char,R:ride,P:pet".
		/// </summary>
		public string myLastWeekOpts;
		public List<string> myLastWeekOptsList;
		/// <summary>
		/// Eight slots: 0 character, 1 ride, 2 pet, 3/4 deco levels, 5 personality, 6 second pet,
		/// 7 dialog.
		/// </summary>
		public List<string> weekOptionsList = new List<string>() { "", "", "", "", "", "", "", "" };

		public Dictionary<string, string> extData;
		public Dictionary<string, P_Character> characterData = new Dictionary<string, P_Character>();
		public Dictionary<string, int> items = new Dictionary<string, int>();

		public bool isBlockMessage;
		public bool isKakaoBlock;
	}
}
