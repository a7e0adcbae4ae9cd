/*
 * Tracks up to three missions, one per tier keyed "H", "M" and "L", each drawn from its own
 * pipe-delimited table. SetTodayMissionData reads a table index and saved progress for each tier
 * from PlayerPrefs. It parses the chosen entry into an AdvancedMissionData and stores it in
 * todayList, leaving out any tier whose index is past the end of its table. ProgressMissionData
 * passes game events to each tier whose mission type matches, then writes that tier's current
 * value back to PlayerPrefs so it survives the next rebuild. SetGameStart zeroes the per-run
 * counters, GetMissionProgress summarises the tiers, and the single instance is reached through
 * GetInstance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class AdvancedMissionManager : MonoBehaviour 
{
	/// <summary>
	/// Set by the first Awake to run; GetInstance returns null until then.
	/// </summary>
	private static AdvancedMissionManager _instance;

	/// <summary>
	/// Holds at most one mission per tier key. Each SetTodayMissionData call clears and refills it
	/// with new objects, so references a caller took earlier are no longer the stored ones.
	/// </summary>
	private Dictionary<string, AdvancedMissionData> todayList = new Dictionary<string, AdvancedMissionData>();

    /// <summary>
    /// Each entry is "type|goal|reward_item|reward_count", split on '|' in SetTodayMissionData; the
    /// saved "H_mission_idx" picks one entry. For example, index 1 gives type MT03, goal 5000,
    /// reward_item 5 and reward_count 1500. The M and L tables use the same layout. Each entry
    /// needs all four fields, with integers in the last three, or the indexing or int.Parse throws.
    /// </summary>
    private string[] strHLevelMission = new string[] 
    {
        "MT24|1|6|10", "MT03|5000|5|1500", "MT04|800|6|15", "MT18A|10|5|1500", "MT18B|10|5|1500", "MT19A|12|6|10", "MT19B|15|5|1500", "MT11A|5|6|10", "MT11B|5|6|10", "MT11C|5|6|10",
        "MT24|1|6|10", "MT03|13000|5|1500", "MT04|1300|6|15", "MT18A|20|5|1500", "MT18B|20|5|1500", "MT19A|24|6|10", "MT19B|30|5|1500", "MT11A|10|6|10", "MT11B|10|6|10", "MT11C|10|6|10",
        "MT24|1|6|10", "MT03|45000|5|1500", "MT04|2300|6|15", "MT18A|40|5|1500", "MT18B|40|5|1500", "MT19A|48|6|10", "MT19B|60|5|1500", "MT11A|20|6|10", "MT11B|20|6|10", "MT11C|20|6|10", 
		"MT16A|1|5|1500", "MT16B|1|5|1500",
        "MT24|1|6|10", "MT03|117000|5|1500", "MT04|3000|6|15", "MT18A|70|5|1500", "MT18B|70|5|1500", "MT19A|84|6|10", "MT19B|60|5|1500", "MT11A|35|6|10", "MT11B|35|6|10", "MT11C|35|6|10",
		"MT16A|3|5|1500", "MT16B|3|5|1500",
        "MT24|1|6|10", "MT03|245000|5|1500", "MT04|4000|6|15", "MT18A|110|5|1500", "MT18B|110|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|445000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|733000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|1125000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|1637000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|1637000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|1637000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|1637000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
        "MT24|1|6|10", "MT03|1637000|5|1500", "MT04|5000|6|15", "MT18A|160|5|1500", "MT18B|160|5|1500", "MT19A|132|6|10", "MT19B|120|5|1500", "MT11A|55|6|10", "MT11B|55|6|10", "MT11C|55|6|10",
		"MT16A|4|5|1500", "MT16B|4|5|1500",
    };

    /// <summary>
    /// Table for the M tier, indexed by the saved "M_mission_idx".
    /// </summary>
    private string[] strMLevelMission = new string[] 
    {
        "MT02|100|5|900", "MT29|500|2|3", "MT07|3|5|1200", "MT23|40|5|1200", "MT27|500|2|3", "MT12A|2|5|1200", "MT12B|2|4|3", "MT12C|2|3|2", "MT12D|2|2|3", "MT28|500|3|2", 
        "MT02|300|5|900", "MT29|1000|2|3", "MT07|6|5|1200", "MT13|5|4|3", "MT23|80|5|1200", "MT27|600|2|3", "MT12A|2|5|1200", "MT12B|2|4|3", "MT12C|2|3|2", "MT12D|2|2|3", 
        "MT28|800|3|2", "MT15|1|5|900", "MT02|500|5|900", "MT29|2000|2|3", "MT07|12|5|1200", "MT13|5|4|3", "MT23|160|5|1200", "MT27|700|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", 
        "MT12C|3|3|2", "MT12D|3|2|3", "MT28|1100|3|2", 
        "MT15|3|5|900", "MT02|900|5|900", "MT29|3500|2|3", "MT07|21|5|1200", "MT13|5|4|3", "MT23|280|5|1200", "MT27|800|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", 
        "MT12C|3|3|2", "MT12D|3|2|3", "MT28|1400|3|2", "MT15|5|5|900", "MT02|1500|5|900", "MT29|5500|2|3", "MT07|33|5|1200", "MT13|5|4|3", "MT23|440|5|1200", "MT27|900|2|3", 
        "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", "MT28|1700|3|2", "MT15|7|5|900", 
        "MT02|2300|5|900", "MT29|8000|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|640|5|1200", "MT27|1000|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2000|3|2", "MT15|9|5|900", 
        "MT02|3300|5|900", "MT29|11000|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|880|5|1200", "MT27|1100|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2300|3|2", "MT15|11|5|900", 
        "MT02|4500|5|900", "MT29|14500|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|1160|5|1200", "MT27|1200|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2600|3|2", "MT15|13|5|900", 
        "MT02|5900|5|900", "MT29|18500|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|1480|5|1200", "MT27|1300|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3",
        "MT28|2900|3|2", "MT15|15|5|900", 
        "MT02|7500|5|900", "MT29|23000|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|1840|5|1200", "MT27|1400|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2900|3|2", "MT15|17|5|900", 
        "MT02|7500|5|900", "MT29|28000|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|2240|5|1200", "MT27|1500|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2900|3|2", "MT15|19|5|900", 
        "MT02|7500|5|900", "MT29|33500|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|2680|5|1200", "MT27|1600|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2900|3|2", "MT15|21|5|900", 
        "MT02|7500|5|900", "MT29|39500|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|3160|5|1200", "MT27|1700|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2900|3|2", "MT15|23|5|900", 
        "MT02|7500|5|900", "MT29|46000|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|3680|5|1200", "MT27|1800|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2900|3|2", "MT15|25|5|900", 
        "MT02|7500|5|900", "MT29|53000|2|3", "MT07|48|5|1200", "MT13|5|4|3", "MT23|4240|5|1200", "MT27|1900|2|3", "MT12A|3|5|1200", "MT12B|3|4|3", "MT12C|3|3|2", "MT12D|3|2|3", 
        "MT28|2900|3|2", "MT15|27|5|900", 
    };

    /// <summary>
    /// Table for the L tier, indexed by the saved "L_mission_idx". MT03 also appears in the H
    /// table, so one ProgressMissionData call for that type advances both tiers when both hold it.
    /// </summary>
    private string[] strLLevelMission = new string[] 
    {
        "MT041|300|5|600", "MT03|1000|1|3", "MT081|10|5|300", "MT09|15|5|600", "MT10|15|1|3", "MT06|20|5|900", "MT05|35|5|600", "MT01A|1|2|3", "MT01B|1|5|1200", "MT01C|1|5|1200", "MT01D|1|2|3", "MT08|10|5|1200", 
        "MT041|800|5|600", "MT03|6000|1|3", "MT081|40|5|300", "MT09|30|5|600", "MT10|30|1|3", "MT06|50|5|900", "MT05|75|5|600", "MT01A|3|2|3", "MT01B|3|5|1200", "MT01C|3|5|1200", "MT01D|3|2|3", "MT08|40|5|1200", 
        "MT041|4800|5|600", "MT03|12000|1|3", "MT081|70|5|300", "MT09|45|5|600", "MT10|45|1|3", "MT06|80|5|900", "MT05|115|5|600", "MT01A|5|2|3", "MT01B|5|5|1200", "MT01C|5|5|1200", "MT01D|5|2|3", "MT08|70|5|1200", 
        "MT041|12000|5|600", "MT03|20000|1|3", "MT081|100|5|300", "MT09|60|5|600", "MT10|60|1|3", "MT06|110|5|900", "MT05|155|5|600", "MT01A|7|2|3", "MT01B|7|5|1200", "MT01C|7|5|1200", "MT01D|7|2|3", "MT08|100|5|1200", 
        "MT041|20000|5|600", "MT03|30000|1|3", "MT081|160|5|300", "MT09|75|5|600", "MT10|75|1|3", "MT06|140|5|900", "MT05|195|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|100|5|1200", 
        "MT041|30000|5|600", "MT03|42000|1|3", "MT081|250|5|300", "MT09|90|5|600", "MT10|90|1|3", "MT06|200|5|900", "MT05|235|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|100|5|1200", 
        "MT041|40000|5|600", "MT03|56000|1|3", "MT081|370|5|300", "MT09|105|5|600", "MT10|105|1|3", "MT06|290|5|900", "MT05|315|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200",
        "MT041|40000|5|600", "MT03|72000|1|3", "MT081|520|5|300", "MT09|120|5|600", "MT10|120|1|3", "MT06|410|5|900", "MT05|435|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200",
        "MT041|40000|5|600", "MT03|90000|1|3", "MT081|700|5|300", "MT09|135|5|600", "MT10|135|1|3", "MT06|560|5|900", "MT05|595|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200",
        "MT041|40000|5|600", "MT03|110000|1|3", "MT081|910|5|300", "MT09|150|5|600", "MT10|150|1|3", "MT06|740|5|900", "MT05|795|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200", 
        "MT041|40000|5|600", "MT03|132000|1|3", "MT081|1150|5|300", "MT09|165|5|600", "MT10|165|1|3", "MT06|950|5|900", "MT05|1035|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200", 
        "MT041|40000|5|600", "MT03|156000|1|3", "MT081|1420|5|300", "MT09|180|5|600", "MT10|180|1|3", "MT06|1190|5|900", "MT05|1315|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200", 
        "MT041|40000|5|600", "MT03|182000|1|3", "MT081|1720|5|300", "MT09|195|5|600", "MT10|195|1|3", "MT06|1460|5|900", "MT05|1635|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200", 
        "MT041|40000|5|600", "MT03|210000|1|3", "MT081|2050|5|300", "MT09|210|5|600", "MT10|210|1|3", "MT06|1760|5|900", "MT05|1995|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200", 
        "MT041|40000|5|600", "MT03|182000|1|3", "MT081|1720|5|300", "MT09|195|5|600", "MT10|195|1|3", "MT06|1460|5|900", "MT05|1635|5|600", "MT01A|9|2|3", "MT01B|9|5|1200", "MT01C|9|5|1200", "MT01D|9|2|3", "MT08|150|5|1200", 
    };

    public static AdvancedMissionManager GetInstance()
	{
		return _instance;
	}

	/// <summary>
	/// Keeps the first instance as the singleton; any later copy destroys its whole GameObject,
	/// other components on it included.
	/// </summary>
	void Awake () 
	{
		if(_instance == null)
		{
			_instance = this;
		}
		else
		{
			Destroy(gameObject);
		}
	}

    /// <summary>
    /// Clears only the per-run counters and leaves the persisted current value as it is. Assigning
    /// fields of the values does not change the dictionary, so enumerating its Keys stays valid.
    /// </summary>
    public void SetGameStart()
    {
        foreach (string level_p in todayList.Keys)
        {
			todayList[level_p].progressedValue = 0;
			todayList[level_p].optionProgressedValue = 0;
        }
    }

    /// <summary>
    /// Ranges from 0 to 3, one for each tier that SetTodayMissionData found inside its table.
    /// </summary>
    public int GetMissionCount()
    {
        if (todayList == null)
            return 0;

        return todayList.Count;
    }

    /// <summary>
    /// Ignored while tutorialStep is 0. A tier left out because its saved index passed the end
    /// of its table is skipped.
    /// </summary>
    public void ProgressMissionData(string type_p, int value_p, bool isMaximumValue_p = false)
    {
        if (PlayerInfo.GetInstance().tutorialStep == 0)
            return;

		// Tiers are checked independently, so one call can update several tiers. After each update
		// the tier's current value is saved under "<tier>_current", where SetTodayMissionData
		// reads it back.
		if(todayList.ContainsKey("H") && todayList["H"].type == type_p)
		{
			todayList["H"].SetProgressedValue(value_p, isMaximumValue_p);
			
			PlayerPrefs.SetInt("H_current", todayList["H"].current);
		}
		
		if(todayList.ContainsKey("M") && todayList["M"].type == type_p)
		{
			todayList["M"].SetProgressedValue(value_p, isMaximumValue_p);
			
			PlayerPrefs.SetInt("M_current", todayList["M"].current);
		}
		
		if(todayList.ContainsKey("L") && todayList["L"].type == type_p)
		{
			todayList["L"].SetProgressedValue(value_p, isMaximumValue_p);
			
			PlayerPrefs.SetInt("L_current", todayList["L"].current);
		}
    }

    /// <summary>
    /// Must run before ProgressMissionData or SetGameStart have anything to act on; GetMissionData
    /// also calls it.
    /// </summary>
    public void SetTodayMissionData()
    {
        if (todayList == null)
        {
            todayList = new Dictionary<string, AdvancedMissionData>();
        }

        todayList.Clear();

		// PlayerPrefs.GetInt returns 0 for a missing key, so with nothing saved each tier starts
		// at the first entry of its table with current 0.
		int hLevelIdx = PlayerPrefs.GetInt("H_mission_idx");
		int mLevelIdx = PlayerPrefs.GetInt("M_mission_idx");
		int lLevelIdx = PlayerPrefs.GetInt("L_mission_idx");

		// An index at or past the end leaves the tier out of todayList; GetMissionData for that
		// tier then throws KeyNotFoundException.
		if(hLevelIdx < strHLevelMission.Length)
		{
            string key = "H";

			string[] datas = strHLevelMission[hLevelIdx].Split('|');

			AdvancedMissionData data;
			
			data = new AdvancedMissionData();

			data.type = datas[0];

			data.goal = int.Parse(datas[1]);
			data.max = data.goal;

			data.reward_item = int.Parse(datas[2]);
			data.reward_count = int.Parse(datas[3]);
			
			// current is assigned after Init, so the saved value replaces anything Init sets for
			// it.
			data.Init();

			data.current = PlayerPrefs.GetInt("H_current");

			// Caps saved progress at the goal: a saved H_current of 6000 against goal 5000 becomes
			// 5000. Lower values, negatives included, pass unchanged.
			if (data.current >= data.goal)
				data.current = data.goal;

			todayList.Add(key, data);
		}
		
		// Same parsing as the H tier, using the M table and the "M_" keys.
		if(mLevelIdx < strMLevelMission.Length)
		{
            string key = "M";

			string[] datas = strMLevelMission[mLevelIdx].Split('|');
			
			AdvancedMissionData data;
			
			data = new AdvancedMissionData();
			
			data.type = datas[0];
			
			data.goal = int.Parse(datas[1]);
			data.max = data.goal;
			
			data.reward_item = int.Parse(datas[2]);
			data.reward_count = int.Parse(datas[3]);
			
			data.Init();

			data.current = PlayerPrefs.GetInt("M_current");

			if (data.current >= data.goal)
				data.current = data.goal;

			todayList.Add(key, data);
		}
		
		// Same parsing as the H tier, using the L table and the "L_" keys.
		if(lLevelIdx < strLLevelMission.Length)
		{
            string key = "L";

			string[] datas = strLLevelMission[lLevelIdx].Split('|');
			
			AdvancedMissionData data;
			
			data = new AdvancedMissionData();
			
			data.type = datas[0];
			
			data.goal = int.Parse(datas[1]);
			data.max = data.goal;
			
			data.reward_item = int.Parse(datas[2]);
			data.reward_count = int.Parse(datas[3]);
			
			data.Init();

			data.current = PlayerPrefs.GetInt("L_current");

			if (data.current >= data.goal)
				data.current = data.goal;

			todayList.Add(key, data);
		}
    }

	public void SetMissionFromServerData(Dictionary<string, P_MissionData> missionDatas_p)
	{
	}

    /// <summary>
    /// Rebuilds every tier before the lookup, replacing the stored objects. Values not kept in
    /// PlayerPrefs, such as progressedValue, start again from what Init gives, and current is
    /// reloaded. Throws KeyNotFoundException for a tier that was left out.
    /// </summary>
    public AdvancedMissionData GetMissionData(string level_p)
    {
        SetTodayMissionData();

        return todayList[level_p];
    }

    /// <summary>
    /// A tier absent from todayList is reported as 0.
    /// </summary>
    public string GetMissionProgress()
    {
        // For example, H progress 3, no M tier and L progress 7 give "H:3,M:0,L:7".
        return string.Format("H:{0},M:{1},L:{2}", GetTierProgress("H"), GetTierProgress("M"), GetTierProgress("L"));
    }

    private int GetTierProgress(string level_p)
    {
        AdvancedMissionData data;
        // TryGetValue avoids the exception that an indexer lookup would throw for a missing tier.
        return todayList.TryGetValue(level_p, out data) ? data.GetProgressedValue() : 0;
    }
}
