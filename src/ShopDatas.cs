/*
 * Holds the shop catalogue and price tables as a scene singleton, filled once by Init from values
 * written in the code. Init builds the item, premium, shoe, coin and gold menus, the per-character
 * and per-vehicle price dictionaries with their matching op dictionaries, the flat pet list, and
 * the level-up price rows. The getters only read what Init stored: before Init the dictionaries
 * are empty, so the character and vehicle lookups return a blank ItemPrice and GetLevelUpPrice
 * returns 0. A level-up price is found in two steps: an item code leads through levelupPriceLink
 * to a row name, and that row in levelupPriceList is indexed by the current level.
 */
using UnityEngine;
using System.Collections.Generic;


public class ShopDatas : MonoBehaviour 
{
/////////////////////////////////////////////////////////////////////////////////////
	
	private static ShopDatas _instance;
	
	/// <summary>
	/// Returns null until some ShopDatas has run Awake.
	/// </summary>
	public static  ShopDatas GetInstance()  
	{
		
		return _instance;
	}
	
	/// <summary>
	/// The first instance to wake becomes the singleton. Any later instance calls Destroy(this),
	/// which removes only that component and leaves its GameObject in place.
	/// </summary>
	void  Awake()
	{
		if(_instance == (ShopDatas)null)
		{
			_instance = this;
		}
		else
		{
			Destroy(this);
		}
	}
	
	
	
/////////////////////////////////////////////////////////////////////////////////////
	
	
    public ShopItemData[] shopItems;
    /// <summary>
    /// Ten premium entries filled by Init. Several have an empty id and are told apart only by
    /// their index.
    /// </summary>
    public ShopItemData[] shopPremiumItems;

    /// <summary>
    /// Each entry pairs a gold cost with the shoe quantity it buys, for example 5 gold for 5 and
    /// 100 gold for 150.
    /// </summary>
    public	ShopItemData[]	shoesPriceMenu;
    public	ShopItemData[]	moneyPriceMenu;
    public	ShopItemData[]	goldPriceMenu;

    /// <summary>
    /// Holds 24 rows of 25 '|'-separated gold values each. A row's value at index n is the cost at
    /// level n, so the valid levels are 0 to 24. Init turns rows 0–15 into LVUP1–LVUP16 and rows
    /// 16–23 into LVEV1–LVEV8, and links each row to a code by its position in charList or
    /// vehicleList.
    /// </summary>
    private string[] strLevelUpGoldPriceList = new string[]{ // level up cost...
        "100|400|700|1000|1300|1600|1900|2200|2500|2800|3100|3400|3700|4000|4300|7|7|7|8|8|8|8|8|8|8",
        "100|400|700|1000|1300|1600|1900|2200|2500|2800|3100|3400|3700|4000|4300|7|7|7|8|8|8|8|8|8|8",
        "100|400|700|1000|1300|1600|1900|2200|2500|2800|3100|3400|3700|4000|4300|7|7|7|8|8|8|8|8|8|8",
        "100|400|700|1000|1300|1600|1900|2200|2500|2800|3100|3400|3700|4000|4300|7|7|7|8|8|8|8|8|8|8",

        "100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5",
        "100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5",
        "100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5",
        "100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5",

        "100|500|900|1300|1700|2100|2500|2900|3300|3700|4100|4500|4900|5300|5700|10|10|11|11|12|13|13|14|14|15",
        "100|500|900|1300|1700|2100|2500|2900|3300|3700|4100|4500|4900|5300|5700|10|10|11|11|12|13|13|14|14|15",
        "100|500|900|1300|1700|2100|2500|2900|3300|3700|4100|4500|4900|5300|5700|10|10|11|11|12|13|13|14|14|15",
        "100|500|900|1300|1700|2100|2500|2900|3300|3700|4100|4500|4900|5300|5700|10|10|11|11|12|13|13|14|14|15",

        "100|400|700|1000|1300|1600|1900|2200|2500|2800|3100|3400|3700|4000|4300|7|7|7|8|8|8|8|8|8|8",
        "100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5",
        "100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5",
		"100|300|500|700|900|1100|1300|1500|1700|1900|2100|2300|2500|2700|2900|4|4|4|4|4|5|5|5|5|5"
		
        ,"1000|1300|1600|1900|2200|2600|3000|3400|3800|4200|4600|5000|5400|5800|6200|10|10|11|11|12|13|13|14|14|15",
        "1000|1300|1600|1900|2200|2600|3000|3400|3800|4200|4600|5000|5400|5800|6200|10|10|11|11|12|13|13|14|14|15",
        "1000|1300|1600|1900|2200|2600|3000|3400|3800|4200|4600|5000|5400|5800|6200|10|10|11|11|12|13|13|14|14|15",
        "1000|1300|1600|1900|2200|2600|3000|3400|3800|4200|4600|5000|5400|5800|6200|10|10|11|11|12|13|13|14|14|15",
        "1000|1200|1400|1600|1800|2100|2400|2700|3000|3300|3600|3900|4200|4500|4800|7|7|7|8|8|8|8|8|8|8",
        "1000|1100|1200|1300|1400|1500|1600|1700|1800|2000|2200|2400|2600|2800|3000|7|7|7|8|8|8|8|8|8|8",
        "1000|1100|1200|1300|1400|1500|1600|1700|1800|2000|2200|2400|2600|2800|3000|7|7|7|8|8|8|8|8|8|8",
		"1000|1100|1200|1300|1400|1500|1600|1700|1800|2000|2200|2400|2600|2800|3000|7|7|7|8|8|8|8|8|8|8"
    }; 

    /// <summary>
    /// Per-item price record. Init sets one currency field per item: money, gold or realmoney.
    /// Level-up rows use only amount and gold, and every field not set keeps its zero or empty
    /// default.
    /// </summary>
    public class ItemPrice{
        public string name = "";
        public int amount = 0;
        public string cash = "";
        public int gold = 0;
        public int money = 0;
        public int realmoney = 0;
        public string dc = "";
        public string icon = "";
        public string gift = "";
        public string realcode = "";
        public int op = 0; // 할인율 ...
    }

    /// <summary>
    /// Keyed by character code such as "CHAR2". The entries are built from charList in Init.
    /// </summary>
    public  Dictionary<string , ItemPrice>   characterPrices = new Dictionary<string, ItemPrice>();
    /// <summary>
    /// Same keys as characterPrices. Each value is copied from that item's op field when Init
    /// builds it.
    /// </summary>
    public  Dictionary<string , int>   characterPricesDC = new Dictionary<string, int>();
    public  Dictionary<string , ItemPrice>   vehiclePrices = new Dictionary<string, ItemPrice>();
    public Dictionary<string, int> vehiclePricesDC = new Dictionary<string, int>();
    /// <summary>
    /// Plain integer price per vehicle code, separate from vehiclePrices, with a matching op table
    /// in vehicleEv1PricesDC.
    /// </summary>
    public Dictionary<string, int> vehicleEv1Prices = new Dictionary<string, int>();
    public Dictionary<string, int> vehicleEv1PricesDC = new Dictionary<string, int>();



    public  Xint		characterPrice0;
    public  Xint		characterPrice1;
    public  Xint		characterPrice2;

    

    #region pet
    /// <summary>
    /// The pet prices are assigned in two places in Init. The later assignments, together with the
    /// FirstPet check, decide the values that remain.
    /// </summary>
    public  Xint		petPrice;
    public  Xint		petPriceAmount10;
    public  Xint		petPricePremium;
    public  Xint		petPricePremiumAmount10;
    public  Xint		petPriceBest;
    public  Xint		petSlotPrice;


    public  Xint		petCombineAPrice;
    public  Xint		petCombineBPrice;
    public  Xint		petCombineCPrice;
    public  Xint		petCombineDPrice;
    
    
	/// <summary>
	/// The order here matters: Init links charList[i] to level-up row i, and vehicleList[i] to rows
	/// i+8 and i+16.
	/// </summary>
	public  string[] charList;
	public  string[] vehicleList;
	public  string[] mapList;

	/// <summary>
	/// Four groups of pet codes split by '|'. Init joins them, in this order, into petList.
	/// </summary>
	public string[] strPetList = new string[]{
		"PET_L_002|PET_L_005|PET_L_006|PET_L_007|PET_L_011|PET_L_009|PET_L_013",
		"PET_S_001|PET_S_008|PET_S_006|PET_S_004|PET_S_002|PET_S_003|PET_S_005|PET_S_009|PET_S_010|PET_S_011|PET_S_012|PET_S_013",
		"PET_R_014|PET_R_015|PET_R_013|PET_R_012|PET_R_011|PET_R_010|PET_R_009|PET_R_006|PET_R_005|PET_R_003|PET_R_007|PET_R_008|PET_R_002|PET_R_004|PET_R_001",
		"PET_N_023|PET_N_022|PET_N_020|PET_N_018|PET_N_016|PET_N_014|PET_N_013|PET_N_012|PET_N_010|PET_N_008|PET_N_007|PET_N_006|PET_N_005|PET_N_004|PET_N_002|PET_N_003|PET_N_011|PET_N_015|PET_N_017"
	};
	/// <summary>
	/// Created and filled in Init. It holds 53 codes (7+12+15+19) in the group order of strPetList.
	/// </summary>
	public  List<string>	petList;
    #endregion pet

	

    /// <summary>
    /// Makes Init run only once. A second call returns at once, even though the body clears its
    /// dictionaries before rebuilding them.
    /// </summary>
    public	bool	bAlreadyLoad = false;
	
	/// <summary>
	/// Maps a row name such as "LVUP1" or "LVEV1" to its 25 level-up prices, where list index
	/// equals level.
	/// </summary>
	public   Dictionary<string , List<ItemPrice>>  levelupPriceList = new Dictionary<string, List<ItemPrice>>();

    /// <summary>
    /// Maps an item code such as "CHAR10" or "RIDE7_EV1" to a row name in levelupPriceList.
    /// </summary>
    public Dictionary<string, string> levelupPriceLink = new Dictionary<string, string>()   ;
   
	
    /// <summary>
    /// Builds every menu, dictionary and list in this class. Call it before any getter, and let it
    /// finish, because a duplicate code or a non-numeric price makes it throw partway through.
    /// </summary>
    public  void	Init()
    {
        if (bAlreadyLoad == true)
        {
            return;
        }

        bAlreadyLoad = true;

        // Every slot has to be created before its fields are assigned, because a new array holds
        // only null references.
        shopItems = new ShopItemData[9];

        for (int i = 0; i < shopItems.Length; i++)
        {
            shopItems[i] = new ShopItemData();
        }

        shopPremiumItems = new ShopItemData[10];

        for (int i = 0; i < shopPremiumItems.Length; i++)
        {
            shopPremiumItems[i] = new ShopItemData();
        }

        // Xint 는 암호화가 되어 있으므로 여기서 가격들을 초기화 해준다.
        petPrice = 2500;
        // These pet values are provisional. Later in Init, petPrice is set from the FirstPet
        // check, and petPriceAmount10, petPricePremiumAmount10 and petPriceBest are overwritten.
        petPriceAmount10 = 50000;
        petPricePremium = 20;
        petPricePremiumAmount10 = 10000;
        petPriceBest = 99;
        petList		= new List<string>();
        petSlotPrice = 30;

        shopItems[0].id = "ITM1";
        shopItems[0].name = TextDatas.ITEM_NAME_0;
        shopItems[0].info = TextDatas.ITEM_INFO_0;
        shopItems[0].cost_gold = 0;
        shopItems[0].cost_money = 100;

        shopItems[1].id = "ITM2";
        shopItems[1].name = TextDatas.ITEM_NAME_1;
        shopItems[1].info = TextDatas.ITEM_INFO_1;
        shopItems[1].cost_gold = 0;
        shopItems[1].cost_money = 200;

        shopItems[2].id = "ITM3";
        shopItems[2].name = TextDatas.ITEM_NAME_2;
        shopItems[2].info = TextDatas.ITEM_INFO_2;
        shopItems[2].cost_gold = 0;
        shopItems[2].cost_money = 100;

        shopItems[3].id = "ITM4";
        shopItems[3].name = TextDatas.ITEM_NAME_3;
        shopItems[3].info = TextDatas.ITEM_INFO_3; 
        shopItems[3].cost_gold = 0;
        shopItems[3].cost_money = 1000;

        // Entries 4 to 8 get no id, so their id stays null. Entry 4's cost_money of 4000 is
        // replaced with petPrice later in Init.
        shopItems[4].name = TextDatas.ITEM_NAME_4;
        shopItems[4].info = TextDatas.ITEM_INFO_4;
        shopItems[4].cost_gold = 0;
        shopItems[4].cost_money = 4000;

        shopItems[5].name = TextDatas.ITEM_NAME_5;
        shopItems[5].info = TextDatas.ITEM_INFO_5;
        shopItems[5].cost_gold = 20;
        shopItems[5].cost_money = 0;

        shopItems[6].name = TextDatas.ITEM_NAME_6;
        shopItems[6].info = TextDatas.ITEM_INFO_6;
        shopItems[6].cost_gold = 0;
        shopItems[6].cost_money = 0;

        shopItems[7].name = TextDatas.ITEM_NAME_7;
        shopItems[7].info = TextDatas.ITEM_INFO_7;
        shopItems[7].cost_gold = 0;
        shopItems[7].cost_money = 0;

        shopItems[8].name = TextDatas.ITEM_NAME_8;
        shopItems[8].info = TextDatas.ITEM_INFO_8;
        shopItems[8].cost_gold = 29;
        shopItems[8].cost_money = 0;

        shopPremiumItems[0].name = TextDatas.ITEM_PREMIUM_NAME_0;
        shopPremiumItems[0].info = TextDatas.ITEM_PREMIUM_INFO_0;
        // Entries 0 and 1 share a cost_money of 2500 but differ in quentity, 1 against 10.
        shopPremiumItems[0].id = "PET";
        shopPremiumItems[0].cost_gold = 0;
        shopPremiumItems[0].cost_money = 2500;
        shopPremiumItems[0].quentity = 1;


        shopPremiumItems[1].name = TextDatas.ITEM_PREMIUM_NAME_1;
        shopPremiumItems[1].info = TextDatas.ITEM_PREMIUM_INFO_1;
        shopPremiumItems[1].id = "SET10";
        shopPremiumItems[1].cost_gold = 0;
        shopPremiumItems[1].cost_money = 2500;
        shopPremiumItems[1].quentity = 10;

        shopPremiumItems[2].name = TextDatas.ITEM_PREMIUM_NAME_2; 
        shopPremiumItems[2].info = TextDatas.ITEM_PREMIUM_INFO_2;
        shopPremiumItems[2].id = "PRM";
        shopPremiumItems[2].cost_gold = 0;
        shopPremiumItems[2].cost_money = 10000;
        shopPremiumItems[2].quentity = 1;

        shopPremiumItems[3].name = TextDatas.ITEM_PREMIUM_NAME_3;
        shopPremiumItems[3].info = TextDatas.ITEM_PREMIUM_INFO_3;
        shopPremiumItems[3].id = "SET10:PRM";
        shopPremiumItems[3].cost_gold = 0;
        shopPremiumItems[3].cost_money = 100000;
        shopPremiumItems[3].quentity = 10;

        shopPremiumItems[4].name = TextDatas.ITEM_PREMIUM_NAME_4;
        shopPremiumItems[4].info = TextDatas.ITEM_PREMIUM_INFO_4;
        shopPremiumItems[4].id = "";
        shopPremiumItems[4].cost_gold = 0;
        shopPremiumItems[4].cost_money = 9000;
        shopPremiumItems[4].quentity = 0;

        shopPremiumItems[5].name = TextDatas.ITEM_PREMIUM_NAME_5;
        shopPremiumItems[5].info = TextDatas.ITEM_PREMIUM_INFO_5;
        shopPremiumItems[5].id = "";
        shopPremiumItems[5].cost_gold = 29;
        shopPremiumItems[5].cost_money = 0;
        shopPremiumItems[5].quentity = 0;

        shopPremiumItems[6].name = TextDatas.ITEM_PREMIUM_NAME_6;
        shopPremiumItems[6].info = TextDatas.ITEM_PREMIUM_INFO_6;
        shopPremiumItems[6].id = "";
        shopPremiumItems[6].cost_gold = 0;
        shopPremiumItems[6].cost_money = 0;
        shopPremiumItems[6].quentity = 0;

        shopPremiumItems[7].name = TextDatas.ITEM_PREMIUM_NAME_7;
        shopPremiumItems[7].info = TextDatas.ITEM_PREMIUM_INFO_7;
        shopPremiumItems[7].id = "BGRADE_RIDE";
        shopPremiumItems[7].cost_gold =  129;
        shopPremiumItems[7].cost_money = 0;
        shopPremiumItems[7].quentity = 0;

        shopPremiumItems[8].name = TextDatas.ITEM_PREMIUM_NAME_8;
        shopPremiumItems[8].info = TextDatas.ITEM_PREMIUM_INFO_8;
        shopPremiumItems[8].id = "SGRADE_RIDE";
        shopPremiumItems[8].cost_gold = 399;
        shopPremiumItems[8].cost_money = 0;
        shopPremiumItems[8].quentity = 0;

        shopPremiumItems[9].name = TextDatas.ITEM_PREMIUM_NAME_9;
        shopPremiumItems[9].info = TextDatas.ITEM_PREMIUM_INFO_9;
        shopPremiumItems[9].id = "BST";
        shopPremiumItems[9].cost_gold = 29;
        shopPremiumItems[9].cost_money = 0;
        shopPremiumItems[9].quentity = 0;


        // Shoe bundles priced in gold only. Their id, name and info are left null.
        shoesPriceMenu	=	new ShopItemData[6];

        shoesPriceMenu[0] = new ShopItemData();  
        shoesPriceMenu[0].cost_gold = 5;
        shoesPriceMenu[0].quentity  = 5;
        
        shoesPriceMenu[1] = new ShopItemData();  
        shoesPriceMenu[1].cost_gold = 10;
        shoesPriceMenu[1].quentity  = 12;
        
        shoesPriceMenu[2] = new ShopItemData(); 
        shoesPriceMenu[2].cost_gold = 20;
        shoesPriceMenu[2].quentity  = 25;
        
        shoesPriceMenu[3] = new ShopItemData(); 
        shoesPriceMenu[3].cost_gold = 30;
        shoesPriceMenu[3].quentity  = 40;
        
        shoesPriceMenu[4] = new ShopItemData(); 
        shoesPriceMenu[4].cost_gold = 50;
        shoesPriceMenu[4].quentity  = 70;
        
        shoesPriceMenu[5] = new ShopItemData(); 
        shoesPriceMenu[5].cost_gold = 100;
        shoesPriceMenu[5].quentity  = 150;
		
		// Gold-for-money bundles: cost_gold buys quentity money, so COIN_2 trades 20 gold for
		// 12000. The info and dc fields are stored as text.
		moneyPriceMenu	=	new ShopItemData[5];
        moneyPriceMenu[0] = new ShopItemData();  
        moneyPriceMenu[0].id 		= "COIN_1";
        moneyPriceMenu[0].info 		= "";
        moneyPriceMenu[0].cost_money= 0;
        moneyPriceMenu[0].cost_gold = 10;
        moneyPriceMenu[0].quentity  = 5000;
        moneyPriceMenu[0].dc		="";
        moneyPriceMenu[0].gift		="";
        
        moneyPriceMenu[1] = new ShopItemData();  
        moneyPriceMenu[1].id 		= "COIN_2";
        moneyPriceMenu[1].info 		= "8.5";
        moneyPriceMenu[1].cost_money= 0;
        moneyPriceMenu[1].cost_gold = 20;
        moneyPriceMenu[1].quentity  = 12000;
        moneyPriceMenu[1].dc		="25";
        moneyPriceMenu[1].gift		="";
        
        moneyPriceMenu[2] = new ShopItemData(); 
        moneyPriceMenu[2].id 		= "COIN_3";
        moneyPriceMenu[2].info 		= "7.5";
        moneyPriceMenu[2].cost_money= 0;
        moneyPriceMenu[2].cost_gold = 30;
        moneyPriceMenu[2].quentity  = 19500;
        moneyPriceMenu[2].dc		="30";
        moneyPriceMenu[2].gift		="";
        
        moneyPriceMenu[3] = new ShopItemData(); 
        moneyPriceMenu[3].id 		= "COIN_4";
        moneyPriceMenu[3].info 		= "7.0";
        moneyPriceMenu[3].cost_money= 0;
        moneyPriceMenu[3].cost_gold = 50;
        moneyPriceMenu[3].quentity  = 35000;
        moneyPriceMenu[3].dc		="40";
        moneyPriceMenu[3].gift		="";
        
        moneyPriceMenu[4] = new ShopItemData(); 
        moneyPriceMenu[4].id 		= "COIN_5";
        moneyPriceMenu[4].info 		= "6.5";
        moneyPriceMenu[4].cost_money= 0;
        moneyPriceMenu[4].cost_gold = 80;
        moneyPriceMenu[4].quentity  = 60000;
        moneyPriceMenu[4].dc		="50";
        moneyPriceMenu[4].gift		="";
		
		
		

        // Bundles bought with cash, where cash is a display string and cost_gold and cost_money
        // are 0. For example, wr_gold_3 gives 195 gold for "15.00".
        goldPriceMenu = new ShopItemData[5];
        goldPriceMenu[0] = new ShopItemData(); 
        goldPriceMenu[0].id 	 =	"wr_gold_1";
        goldPriceMenu[0].info 	 = "";
        goldPriceMenu[0].cash	 =  "5.00";
        goldPriceMenu[0].cost_gold=0;
        goldPriceMenu[0].cost_money =0;
        goldPriceMenu[0].quentity = 50;
        goldPriceMenu[0].dc		 ="";
        goldPriceMenu[0].gift	 ="";
        
        goldPriceMenu[1] = new ShopItemData(); 
        goldPriceMenu[1].id 	 =	"wr_gold_2";
        goldPriceMenu[1].info 	 = "8.5";
        goldPriceMenu[1].cash	 =  "10.00";
        goldPriceMenu[1].cost_gold=0;
        goldPriceMenu[1].cost_money =0;
        goldPriceMenu[1].quentity = 120;
        goldPriceMenu[1].dc		 ="20";
        goldPriceMenu[1].gift	 ="Y";
        
        goldPriceMenu[2] = new ShopItemData(); 
        goldPriceMenu[2].id 	 =	"wr_gold_3";
        goldPriceMenu[2].info 	 = "7.5";
        goldPriceMenu[2].cash	 =  "15.00";
        goldPriceMenu[2].cost_gold=0;
        goldPriceMenu[2].cost_money =0;
        goldPriceMenu[2].quentity = 195;
        goldPriceMenu[2].dc		 ="30";
        goldPriceMenu[2].gift	 ="Y";
        
        goldPriceMenu[3] = new ShopItemData(); 
        goldPriceMenu[3].id 	 =	"wr_gold_4";
        goldPriceMenu[3].info 	 = "7.0";
        goldPriceMenu[3].cash	 =  "20.00";
        goldPriceMenu[3].cost_gold =0;
        goldPriceMenu[3].cost_money =0;
        goldPriceMenu[3].quentity = 280;
        goldPriceMenu[3].dc		 ="40";
        goldPriceMenu[3].gift	 ="Y";
        
        goldPriceMenu[4] = new ShopItemData(); 
        goldPriceMenu[4].id 	 =	"wr_gold_5";
        goldPriceMenu[4].info 	 = "6.5";
        goldPriceMenu[4].cash	 =  "30.00";
        goldPriceMenu[4].cost_gold=0;
        goldPriceMenu[4].cost_money =0;
        goldPriceMenu[4].quentity = 450;
        goldPriceMenu[4].dc		 ="50";
        goldPriceMenu[4].gift	 ="Y";

        // Set from plain integers here. The per-character prices in characterPrices are built
        // separately below.
        characterPrice0 = 15000;
        characterPrice1 = 30000;
        characterPrice2 = 35000;
        
        // Eight codes. Their positions decide level-up rows 0 to 7, so CHAR10 gets LVUP1 and CHAR1
        // gets LVUP8.
        charList	=	new string[8];
        
        charList[0]	=	"CHAR10";
        charList[1]	=	"CHAR9";
        charList[2]	=	"CHAR11";
        charList[3]	=	"CHAR5";
        charList[4]	=	"CHAR4";
        charList[5]	=	"CHAR3";
        charList[6]	=	"CHAR2";
        charList[7]	=	"CHAR1";
        
        // Eight codes. Position i gets level-up row i+8 (LVUP9 to LVUP16) and, as "code_EV1", row
        // i+16 (LVEV1 to LVEV8).
        vehicleList	=	new string[8];
        
        vehicleList[0]	=	"RIDE7";
        vehicleList[1]	=	"RIDE22";
        vehicleList[2]	=	"RIDE6";
        vehicleList[3]	=	"RIDE5";
        vehicleList[4]	=	"RIDE4";
        vehicleList[5]	=	"RIDE1";
        vehicleList[6]	=	"RIDE2";
        vehicleList[7]	=	"RIDE3";
        
        mapList		=	new string[5];
        
        mapList[0]	=	"MAP1";
        mapList[1]	=	"MAP2";
        mapList[2]	=	"MAP3";
        mapList[3]	=	"MAP4";
        mapList[4]	=	"MAP5";


        // 캐릭터 가격입니다...
        {
			// Both tables are cleared, so the ContainsKey test below is always false and CHAR1
			// always goes through the Add branch.
			characterPrices.Clear();
			characterPricesDC.Clear();

            if (characterPrices.ContainsKey("CHAR1") == false)
            {
                // The CHAR1 entry keeps amount 0, an empty name and all prices 0. Only realcode is
                // set.
                characterPrices.Add("CHAR1", new ShopDatas.ItemPrice());
                characterPrices["CHAR1"].realcode = "CHAR1";
                characterPricesDC.Add("CHAR1", 0);
            }
            else
            {
                characterPrices["CHAR1"] = new ShopDatas.ItemPrice();
                characterPricesDC["CHAR1"] = 0;
            }

            for (int i = 0; i < charList.Length; i++)
            {
                // Skipping CHAR1 here keeps the Add calls below from throwing on a key that
                // already exists.
                if (charList[i] == "CHAR1")
                {
                    continue;
                }
                string realCode = charList[i];
                ShopDatas.ItemPrice price = new ShopDatas.ItemPrice();
                price.amount = 1;
                price.name = realCode;
                price.realcode = realCode;
                // Dictionary.Add throws if a code appears twice in charList.
                characterPricesDC.Add(realCode, 0);
                if (realCode == "CHAR2")
                {
                    price.money = 10000;
                    // op is never set in this method, so every DC value stored here is 0.
                    characterPricesDC[realCode] = price.op;
                }
                else if (realCode == "CHAR3")
                {
                    price.money = 15000;
                    characterPricesDC[realCode] = price.op;
                }
                else if (realCode == "CHAR4")
                {
                    price.money = 30000;
                    characterPricesDC[realCode] = price.op;
                }
                else if (realCode == "CHAR5")
                {
                    price.money = 75000;
                    characterPricesDC[realCode] = price.op;
                }
                else if (realCode == "CHAR9")
                {
                    // CHAR9 and CHAR10 are priced in realmoney. The other characters are priced in
                    // money.
                    price.realmoney = 12;
                    characterPricesDC[realCode] = price.op;
                }
                else if (realCode == "CHAR10")
                {
                    price.realmoney = 12;
                    characterPricesDC[realCode] = price.op;
                }
                else if (realCode == "CHAR11")
                {
                    price.money = 80000;
                    characterPricesDC[realCode] = price.op;
                }

                // The key is price.name, which equals the code. A code that matches no branch
                // still gets an entry, with amount 1 and zero prices.
                characterPrices.Add(price.name, price);
            }
        }

        // 타는 것들 가격 한다...
        {
            vehiclePrices.Clear();
			vehiclePricesDC.Clear();

            // Each vehicle code gets amount 1 and one price. Unlike the character entries,
            // realcode is not set.
            for (int i = 0; i < vehicleList.Length; i++)
            {
                string realCode = vehicleList[i];
                ShopDatas.ItemPrice price = new ShopDatas.ItemPrice();
                price.amount = 1;
                price.name = realCode;
                vehiclePricesDC.Add(realCode, 0);
                if (realCode == "RIDE3")
                {
                    price.gold = 50;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE2")
                {
                    price.gold = 50;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE4")
                {
                    // RIDE4 and RIDE7 are priced in realmoney. The other vehicles are priced in
                    // gold.
                    price.realmoney = 6;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE1")
                {
                    price.gold = 80;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE5")
                {
                    price.gold = 100;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE6")
                {
                    price.gold = 150;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE7")
                {
                    price.realmoney = 12;
                    vehiclePricesDC[realCode] = price.op;
                }
                else if (realCode == "RIDE22")
                {
                    price.gold = 180;
                    vehiclePricesDC[realCode] = price.op;
                }

                vehiclePrices.Add(price.name, price);
            }
			
			
			// A second pass over vehicleList builds integer-only prices, each with a DC of 0.
			vehicleEv1Prices.Clear();
			vehicleEv1PricesDC.Clear();
			
			 for (int i = 0; i < vehicleList.Length; i++)
            {
                string realCode = vehicleList[i];
                
                int ev1moneyCost = 0;

				vehicleEv1PricesDC.Add(realCode, 0);
                if (realCode == "RIDE3")
                {
                    ev1moneyCost = 50;
					vehicleEv1PricesDC[realCode] = 0;
                }
                else if (realCode == "RIDE2")
                {
                    ev1moneyCost = 50;
					vehicleEv1PricesDC[realCode] = 0;
                }
                else if (realCode == "RIDE4")
                {
                    ev1moneyCost = 70;
					vehicleEv1PricesDC[realCode] = 0;
                }
                else if (realCode == "RIDE1")
                {
                    ev1moneyCost = 80;
					vehicleEv1PricesDC[realCode] = 0;
                }
                else if (realCode == "RIDE5")
                {
                    ev1moneyCost = 80;
					vehicleEv1PricesDC[realCode] = 0;
                }
                else if (realCode == "RIDE6")
                {
                    ev1moneyCost = 150;
					vehicleEv1PricesDC[realCode] = 0;
                }
                else if (realCode == "RIDE7")
                {
                    ev1moneyCost = 150;
					vehicleEv1PricesDC[realCode] = 0; 
                }
                else if (realCode == "RIDE22")
                {
                    ev1moneyCost = 180;
					vehicleEv1PricesDC[realCode] = 0;
                }
                
                // A code that matches no branch is stored with a price of 0.
                vehicleEv1Prices.Add(realCode, ev1moneyCost);
            }
        }

        // PlayerPrefs.GetInt returns 0 when the key is missing, so the pet is free until FirstPet
        // holds a nonzero value.
        if( PlayerPrefs.GetInt("FirstPet") == 0 )
        {
            petPrice = 0;
        }
        else
        {
            petPrice = 2500;
        }

        petPriceAmount10 = 25000;
        petPricePremium = 20;
        petPricePremiumAmount10 = 100000;
        petPriceBest = 29;

        // Premium shop entry 4 shows the pet price chosen above, so it is either 0 or 2500.
        shopItems[4].cost_money = petPrice;

		petList.Clear();
		// The bound of 4 equals the number of groups in strPetList. A fifth group would be
		// skipped, and fewer than four would throw.
		for(int i = 0 ; i < 4 ; i++)
		{
			string[] strs = strPetList[i].Split('|');
			for(int j = 0 ; j < strs.Length ; j++)
			{
				petList.Add( strs[j] );
			}
		}


		// The combine prices and the slot price are set only here, apart from the earlier
		// petSlotPrice assignment.
		petCombineAPrice = 5000;
		petCombineBPrice = 2000;
		petCombineCPrice = 1000;
		petCombineDPrice = 200;
		petSlotPrice = 30;


        // Each row builds one price list and one link. This step needs 24 rows, and at least eight
        // codes in both charList and vehicleList, or indexing below throws.
        levelupPriceList.Clear();
        levelupPriceLink.Clear();
        {
            for (int i = 0; i < strLevelUpGoldPriceList.Length; i++)
            {
                string type = "";

                // Rows 0 to 15 become "LVUP1" to "LVUP16", so row 8 becomes "LVUP9".
                if (i < 16)
                {
                    type = "LVUP" + (i + 1);
                 }
                else
                {
                    // Rows 16 to 23 become "LVEV1" to "LVEV8": for row 16 this is 16 - 15 = 1.
                    type = "LVEV" + (i - (16 - 1));
                }

                List<ItemPrice> itemPriceList;
                // Every row produces a different name, so a new list is created each time.
                if (levelupPriceList.TryGetValue(type, out itemPriceList) == false)
                {
                    itemPriceList = new List<ItemPrice>();
                    levelupPriceList.Add(type, itemPriceList);
                }

                string[] strPrices = strLevelUpGoldPriceList[i].Split('|');
                for (int j = 0; j < strPrices.Length; j++)
                {
                    ItemPrice itemPrice = new ItemPrice();
                    itemPrice.amount = 1;
                    // int.Parse throws FormatException on a non-numeric piece, which stops Init
                    // with bAlreadyLoad already true.
                    itemPrice.gold = int.Parse(strPrices[j]);
                    itemPriceList.Add(itemPrice);
                }

                // 어떤 타입인가?
                string linkName = "";
                // Row 0 links CHAR10, row 8 links RIDE7, and row 16 links "RIDE7_EV1". Init
                // creates only "_EV1" links and no "_EX" links.
                if (i < 8)
                {
                    linkName = charList[i];
                }
                else if (i < 16)
                {
                    linkName = vehicleList[i - 8];
                }
                else
                {
                    linkName = vehicleList[i - 16] + "_EV1";
                }
                // Add throws if two rows resolve to the same code.
                levelupPriceLink.Add(linkName, type);
            }
        }
	}

	public  void  UpdateFromServerData()
    {
		
	}

    /// <summary>
    /// An unknown code returns a new blank ItemPrice with zero prices. The dictionary is left
    /// unchanged.
    /// </summary>
    public  ItemPrice	GetCharacterPrice(string code_p)
    {
        if (characterPrices.ContainsKey(code_p) == true)
        {
            return characterPrices[code_p];
        }
        return new ItemPrice();
    }
    /// <summary>
    /// Returns 0 for an unknown code.
    /// </summary>
    public int GetCharacterPriceOP(string code_p)
    {
        if (characterPricesDC.ContainsKey(code_p) == true)
        {
            return characterPricesDC[code_p];
        }
        return 0;
    }

    /// <summary>
    /// An unknown code returns a new blank ItemPrice, which is not stored.
    /// </summary>
    public ItemPrice GetVehiclePrice(string code_p)
    {
        if (vehiclePrices.ContainsKey(code_p) == true)
        {
            return vehiclePrices[code_p];
        }
        return new ItemPrice();
    }
    /// <summary>
    /// Returns 0 for an unknown code.
    /// </summary>
    public int GetVehiclePriceOP(string code_p)
    {
        if (vehiclePricesDC.ContainsKey(code_p) == true)
        {
            return vehiclePricesDC[code_p];
        }
        return 0;
    }

    /// <summary>
    /// This lookup has no fallback: the dictionary indexer throws KeyNotFoundException for a code
    /// Init did not add.
    /// </summary>
    public int GetVehicleEv1Price(string code_p)
    {
        return vehicleEv1Prices[code_p];
    }
    
    /// <summary>
    /// This lookup has no fallback either and throws for an unknown code.
    /// </summary>
    public int GetVehicleEv1PriceOP(string code_p)
    {
        return vehicleEv1PricesDC[code_p];
    }

    
    /// <summary>
    /// When the player has a vehicle, the price comes from that vehicle's level and evolution
    /// level. Otherwise it comes from the character type and level, with evolution 0.
    /// </summary>
    public int  GetLevelUpPriceInNowCharType()
    {
        PlayerInfo playerInfo = PlayerInfo.GetInstance();
        if(playerInfo.vehicle != "")
        {
            return GetLevelUpPrice(playerInfo.vehicle
                        , playerInfo.GetVehicleLevel()
                        , playerInfo.GetEvolutionVehicleLevel());
        }
        else
        {
            return GetLevelUpPrice(playerInfo.type
                        , playerInfo.GetCharacterLevel()
                        , 0);
        }
    }

    /// <summary>
    /// Returns the gold cost at nowLevel, or 0 when the code is not linked or the level lies past
    /// its row. For example, ("CHAR10", 2) follows CHAR10 to LVUP1 and returns 700. ("RIDE7", 3, 1)
    /// follows "RIDE7_EV1" to LVEV1 and returns 1900.
    /// </summary>
    public  int	 GetLevelUpPrice(string code, int	nowLevel, int	evolutionLevel = 0)
    {
        string	levelUpPriceName = "";
        string	type = "";
        
        int price = 0;
        int subLevel = 0;
        
        if(evolutionLevel == 0)
        {
            levelUpPriceName = code;
        }
        else
        {
            // Rows cover levels 0 to 24. From level 25, an "_EX" link, if one exists, is used with
            // the level rebased by 25, so level 27 reads index 2. Without that link, the "_EV" row
            // is used as before.
            if(nowLevel >= 25)
            {
                if(levelupPriceLink.ContainsKey(code + "_EX"))
                {
                    subLevel = 25;
                    levelUpPriceName = code + "_EX";
                }
                else
                {
                    subLevel = 0;
                    levelUpPriceName = code + "_EV" + evolutionLevel.ToString();
                }
            }
            else
            {
                levelUpPriceName = code + "_EV" + evolutionLevel.ToString();
            }
        }
        
        // Both lookups use TryGetValue, so a missing link or a missing row leaves the price at 0.
        if(	levelupPriceLink.TryGetValue(levelUpPriceName, out type))
        {
            List<ItemPrice> itemPriceList;
            if(levelupPriceList.TryGetValue(type, out itemPriceList))
            {
                // A level equal to or above the row length, such as 25 on a 25-value row, gives 0
                // instead of reading past the end of the list.
                if((itemPriceList.Count > (nowLevel - subLevel)))
                {
                    price = itemPriceList[nowLevel - subLevel].gold ;
                }
            }
        }

        return price;
    }
}
