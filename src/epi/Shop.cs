using System.Collections.Generic;

namespace epi
{
	/// <summary>
	/// The server's price table (C_PriceList), kept by EpiServer. Members read without a null
	/// check start non-null.
	/// </summary>
	public class Shop
	{
		public static int runestonePriceNormal;
		public static int runestonePricePremium;

		public static string sGradeRidePrice_description;
		public static int sGradeRidePrice_gold;
		public static int sGradeRidePrice_money;
		public static string bGradeRidePrice_description;
		public static int bGradeRidePrice_gold;
		public static int bGradeRidePrice_money;

		/// <summary>
		/// Lucky potion prices keyed "PRICE" and "REPURCHASE".
		/// </summary>
		public static Dictionary<string, ShopDatas.ItemPrice> luckyPriceList = new Dictionary<string, ShopDatas.ItemPrice>()
		{
			{ "PRICE", new ShopDatas.ItemPrice() },
			{ "REPURCHASE", new ShopDatas.ItemPrice() },
		};
		/// <summary>
		/// Level-up price type per code (a code + "_EX" entry marks item-paid levels).
		/// </summary>
		public static Dictionary<string, string> levelupPriceLink = new Dictionary<string, string>();
		/// <summary>
		/// Gold price of one level-up item per character grade.
		/// </summary>
		public static Dictionary<string, string> levelUpItemPrice = new Dictionary<string, string>();

		public static StartPackInfo startPackA = new StartPackInfo();
		public static StartPackInfo startPackB = new StartPackInfo();
		public static int startPackLimTime;
	}
}
