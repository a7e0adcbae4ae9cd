/*
 * Achievement list popup. Each entry in strAchievementList is a pipe-separated record, and its
 * first field is a PlayerPrefs counter key that other code raises through SetPlayerPrefsInt. Start
 * seeds a 1-based claim flag "ISAchievementList" + n and each counter key to 0 when they are
 * absent. Open stores the instance, destroys the previous rows and builds one row per entry under
 * RootObj. Several entries share a counter key (MT02, MT03, MT05, MT041, MT031), so they read the
 * same counter against different targets.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIPopupAchievement : MonoBehaviour {

    // 定义 Base 实例
    public static UIPopupAchievement popup_Ach;
	
	public GameObject miss_Slot;
	public GameObject RootObj;
	public List<GameObject> AchievementList = new List<GameObject>();

	
	/// <summary>
	/// Fields are: counter key, title, description, target, reward, mode; mode "0" shows done/not
	/// done, and "1" shows counted progress toward the target.
	/// </summary>
	public static string [] strAchievementList =new string[]{ "MT041|操场练习|累积跑10000米|10000|5|1",
        															"MT25|跑跑老手|开始游戏60次|60|5|1" ,
         															"MT02|万元户|获取10000金币|10000|5|1" ,
          															"MT081|跳跃运动|累积跳跃4000次|4000|5|1" ,
                                                                    "MT04|继续前行|奔跑5000米以上|5000|10|0" ,
                                                                    "MT03|初登顶峰|得300000分以上|300000|5|0" ,
                                                                    "MT03|独孤求败|得3000000分以上|3000000|10|0" ,

                                                                    "MT24|记录刷子|更新最高纪录20次|20|10|1" ,
         															"MT01A|天使|使用飞天200次|200|5|1" ,
         															"MT01B|空中走廊|使用云桥200次|200|5|1" ,
         															"MT01C|吸星大法|使用星磁铁200次|200|5|1" ,
           															"MT01D|进击的巨人|使用无敌巨人200次|200|5|1",
          															"MT02|勤劳致富|获取100000金币|100000|10|1" ,
																	"MT05|小试跳跃|获得10000星bonus|10000|5|1" ,
          															"MT05|精通跳跃|获得20000星bonus|20000|10|1",
          															"MT06|捕星猎人|获得飞星20000个|20000|5|1",
          															"MT09|见习猎人|消灭小怪1000只|1000|5|1",
          															"MT10|专职猎人|消灭大怪5000只|5000|10|1",
          															"MT07|Fever!|通过Fever time200次|200|5|1",
          															"MT11A|刀山火海|消除火球200个|200|5|1",
																	"MT11B|冰天雪地|消除冰锥200个|200|5|1",
          															"MT11C|乌云密布|消除毒云200个|200|5|1",
          															"MT15|柳暗花明|死亡瞬间Fever time100次|100|5|1",
          															"MT16A|夺宝狂人|星磁铁状态Fever time50次|50|5|1",
          															"MT16B|贪婪的巨人|无敌巨人状态Fever time50次|50|5|1",
          															"MT23|万磁王|利用星磁铁获取10000星Bonus|10000|5|1",
 																	"MT041|旋风马拉松|累积跑40000米|40000|10|1",
 																	"MT031|旋风小子|累积得500000分|500000|5|1",
 																	"MT031|旋风达人|累积得20000000分|20000000|10|1",
		                                                            "MT29|最后的勇敢|利用最后冲刺累积获得400000分|400000|10|1"
                                                                  };

	public static UIPopupAchievement GetInstance() {
        return popup_Ach;
    }
    // 设置Achievement 数值记录点 
	public static void SetPlayerPrefsInt(string name){
	        
	    	//得到名称
			int Temp = PlayerPrefs.GetInt (name);
       		//设置次数
	    		Temp ++;
			 	PlayerPrefs.SetInt (name,Temp);
	      
	}
	
	void Start () 
	{
	  	// Claim flags are 1-based: entry i = 0 uses key "ISAchievementList1".
	  	for(int i=0;i< strAchievementList.Length ;i++)
		{
		   if(!PlayerPrefs.HasKey("ISAchievementList"+(i+1)))
		   { 
                //对每个任务记录是否完成，是否领取，如果没有记录，则改成0
			    PlayerPrefs.SetInt("ISAchievementList"+(i+1) , 0);
			}
			 //设置每个任务的初始值
		
		   string [] strAchievementInfro = strAchievementList[i].Split('|');
		   //若标签不存在 ，则为每个检验标准deParam 赋初始值 0
		   if (!PlayerPrefs.HasKey( strAchievementInfro[0]))
		   { 
			    // When a key is shared, only the first entry creates it; later entries see HasKey
			    // as true and keep the existing count.
			    PlayerPrefs.SetInt(strAchievementInfro[0],0);
		   }
		}
		  
	}

    // 点击奖励按钮 弹出任务奖励界面
	public void Open (  ) 
	{
		//初始化 信息
        popup_Ach = this;

		// Clearing before rebuilding keeps rows from piling up across repeated Open calls.
		ClearList();
		
		gameObject.SetActive(true);

		AddList();

	}
	
	public void ClearList()
	{
	
	  for (int i=0 ;i< AchievementList .Count ;i++ )
	  {
	  	  // Destroy removes the objects at the end of the frame, but the list is emptied at once.
	  	  Destroy(this.AchievementList[i]);
	  }
      AchievementList.Clear();

	}
	
	/// <summary>
	/// Complete means the stored counter is at least the target; for example a counter of 9999
	/// against a target of 10000 returns false.
	/// </summary>
	public bool  Ach_Complete(int RecordStandard , string Type )
	{
		int RecordTimes = PlayerPrefs.GetInt(Type );
		if( RecordTimes >= RecordStandard )
		{
			return true ;
		}
		return false ;
	}
	
	//列表界面
	public void AddList()
	{
	 	for (int i=0 ;i< strAchievementList .Length ;i++)
		{
            string [] strAchievementInfro = strAchievementList[i].Split('|');
			//若没有领取
		    if(PlayerPrefs.GetInt("ISAchievementList"+(i+1)) ==0 )
			{
			    GameObject slot = Instantiate(miss_Slot)as GameObject;
			    slot.transform.parent =RootObj.transform ;
				
			    // Rows sit 105 units apart by list index, so entry 3 lands at y = -315 whether or
			    // not earlier entries are claimed.
			    slot.transform.localPosition =new Vector3(0 , 0 - 105 * i, 0);
				//此脚本与控件对应
			    AchievementList AchievementList_tmp  = slot. GetComponent<AchievementList>();
				//没领取
	         	if(!Ach_Complete(int.Parse(strAchievementInfro[3]),strAchievementInfro[0]))
				{
		     	    AchievementList_tmp.btnReward.gameObject.SetActive(false);
				}else{
				 	//没领取
					AchievementList_tmp.Showreward.SetActive(false);
				
				}
				AchievementList_tmp.pnlIcon.gameObject.SetActive(false);
			    AchievementList_tmp.lblTitle.text =strAchievementInfro[1]; 
				AchievementList_tmp.lblInfo.text =strAchievementInfro[2]; 
                AchievementList_tmp.lbNumber.text ="+"+(strAchievementInfro[4]);
				// int.Parse throws on a malformed reward field and stops the rebuild part-way.
				AchievementList_tmp.Money = int.Parse (strAchievementInfro[4]);
				AchievementList_tmp.lbShowrewardNumber.text ="+"+(strAchievementInfro[4]);
				AchievementList_tmp.pnlBack.spriteName ="bg_mission_list01";
					
				float dfg= float.Parse(strAchievementInfro[3]);
                float Donet = PlayerPrefs.GetInt ( strAchievementInfro[0] );
		
			  // Mode "0" collapses progress to 0 or 1; for example a counter of 4000 against a
			  // target of 5000 shows "0/1" with an empty slider.
			  if (strAchievementInfro[5]=="0")
			  {					      
					if(Donet>=dfg)
					{
					  	//判断该任务是否完成
					    Donet = 1;
						dfg =1;
						
					}else
					{
					   Donet = 0;
					   dfg =1;
					}
					AchievementList_tmp.progressbar.sliderValue = Donet/dfg;
				    AchievementList_tmp .lblProgressValue.text  =((int)Donet).ToString()+"/1" ;
			     }else{
			     	//判断该任务是否完成
					if(Donet>=dfg){
						// Clamps overshoot so that, for example, 12000 against a target of 10000
						// shows "10000/10000" and slider 1.
						Donet = dfg;					
					}
					
					AchievementList_tmp.progressbar.sliderValue = Donet/dfg;
				    AchievementList_tmp .lblProgressValue.text  =((int)Donet).ToString()+"/"+ strAchievementInfro[3] ;
			
			     }
			 	
					// ListID carries the same 1-based index as the claim flag key.
					AchievementList_tmp.ListID =i+1;
					
				    slot.name ="AchievementList"+(i+1) ;
					
				    AchievementList.Add(slot);

			}else
			{
				//已经领取过的任务
			    GameObject slot = Instantiate(miss_Slot)as GameObject;
			    slot.transform.parent =RootObj.transform ;
				
			    slot.transform.localPosition =new Vector3(0 , 0 - 105 *i, 0);
			    AchievementList AchievementList_tmp  = slot. GetComponent<AchievementList>();
				
					AchievementList_tmp.btnReward.gameObject.SetActive(false);
					AchievementList_tmp.Showreward.SetActive(false);
					AchievementList_tmp.lblTitle.text =strAchievementInfro[1]; 
					AchievementList_tmp.lblInfo.text =strAchievementInfro[2]; 
					AchievementList_tmp.lbNumber.text ="+"+(strAchievementInfro[4]);
					AchievementList_tmp.Money = int.Parse (strAchievementInfro[4]);
					
                    AchievementList_tmp.pnlBack.spriteName ="bg_mission_list04";
					float dfg= float.Parse(strAchievementInfro[3]);
                    float Donet = PlayerPrefs.GetInt ( strAchievementInfro[0] );
		            // Progress display repeats the unclaimed branch, so changes to one branch must
		            // be mirrored in the other.
		            if (strAchievementInfro[5]=="0")
			        {
						if(Donet>=dfg)
						{
					  	  //判断该任务是否完成
					       Donet=1;
						   dfg=1;
						
						}else
						{
						  Donet=0;
						  dfg=1;
						}
				        AchievementList_tmp.progressbar.sliderValue =Donet/dfg;
				        AchievementList_tmp.lblProgressValue.text  =((int)Donet).ToString()+"/1" ;
				    }else{
                        //判断该任务是否完成
						if(Donet>=dfg)
						{
					  		Donet=dfg;

						}
				        AchievementList_tmp.progressbar.sliderValue =Donet/dfg;
				        AchievementList_tmp.lblProgressValue.text  =((int)Donet).ToString()+"/"+ strAchievementInfro[3] ;
			        }
                  	AchievementList_tmp.ListID =i+1;
				    slot.name ="AchievementList"+(i+1) ;
				    AchievementList.Add(slot);

			}
		
		}
	
	  
	  
	}
	
	
	
}
