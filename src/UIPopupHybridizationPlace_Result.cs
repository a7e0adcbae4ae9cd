/*
 * Shows the reward of a finished hybrid or a ride purchase exactly once. Open takes the pending
 * code from game data and clears it so it is not shown again, reopens the place popup if it is
 * hidden, and then fills the slot and labels according to the form of the code.
 */
using UnityEngine;
using epinamou;

public class UIPopupHybridizationPlace_Result : MonoBehaviour
{
    public UIButton btnClose;
    public UILabel lblInfo;
    public UILabel lblName;

    public HybridizationSlot slot;

    public GameObject pnlTitleHybrid;
    public GameObject pnlTitleBuy;

    private string _resultCode;
    private string _resultType;

    private void Start()
    {
        UIEventListener.Get(btnClose.gameObject).onClick += OnClose;
    }

    public void Open()
    {
        _resultCode = null;
        if(string.IsNullOrEmpty(epi.GAME_DATA.hybridResultCode) == false)
        {
            _resultCode = epi.GAME_DATA.hybridResultCode;
            epi.GAME_DATA.hybridResultCode = string.Empty;
            _resultType = "HYBRID";
            pnlTitleHybrid.gameObject.SetActive(true);
        }
        else
        {
            pnlTitleHybrid.gameObject.SetActive(false);
        }

        // Purchase codes are checked after the hybrid code and override it when both are set; an
        // S-grade purchase wins over a B-grade one, and both purchase fields are cleared whichever
        // is used.
        if(string.IsNullOrEmpty(epi.GAME_DATA.boughtSGradeRideCode) == false)
        {
            _resultCode = epi.GAME_DATA.boughtSGradeRideCode;
            epi.GAME_DATA.boughtSGradeRideCode = string.Empty;
            epi.GAME_DATA.boughtBGradeRideCode = string.Empty;
            _resultType = "BUY";
            pnlTitleBuy.gameObject.SetActive(true);
        }
        else if(string.IsNullOrEmpty(epi.GAME_DATA.boughtBGradeRideCode) == false)
        {
            _resultCode = epi.GAME_DATA.boughtBGradeRideCode;
            epi.GAME_DATA.boughtBGradeRideCode = string.Empty;
            epi.GAME_DATA.boughtSGradeRideCode = string.Empty;
            _resultType = "BUY";
            pnlTitleBuy.gameObject.SetActive(true);
        }
        else
        {
            pnlTitleBuy.gameObject.SetActive(false);
        }

        if(!UIManager.GetInstance().popupHybridizationPlace.gameObject.activeSelf)
        {
            UIManager.GetInstance().popupHybridizationPlace.Open();
        }

        // With nothing new to show, nothing opens.
        if(string.IsNullOrEmpty(_resultCode)) return;

        SoundManager.GetInstance().missionSuccess.PlaySound();
        gameObject.SetActive(true);

        // Code forms in order: a prefix "RE" is an item, a prefix "MONEY" is a money reward, then
        // a hybrid result, and anything else is a bought ride the player owns.
        if(_resultCode.Substring(0, 2) == "RE")
        {
            KeyIntData resultKid = Util.GetKeyValueData_int(_resultCode, 1);

            slot.SetItem(resultKid.keyData, resultKid.valueData);
            slot.lblItemNum.text = string.Empty;

            // Characters 2 and 3 are parsed as a number to build the "RIDE" name key, so "RE05..."
            // looks up "RIDE5"; when the parse fails, TryParse sets grade to 0.
            int grade = 1;
            int.TryParse(_resultCode.Substring(2, 2), out grade);

            string rideName = TextDatas.GetInstance().CHAR_NAMES[("RIDE" + grade)];

            lblName.text = string.Format(TextDatas.GET_THIS, "[B21010]" + TextDatas.GetInstance().ITEM_NAMES[resultKid.keyData] + "[-]");
            lblInfo.text = string.Format(TextDatas.LEVELUP_MATERIAL, rideName);
        }
        else if(_resultCode.Substring(0, 5) == "MONEY")
        {
            // Split on ';': the first part gives the money amount and the second part gives the
            // item code whose name goes into the info text.
            string[] tmpStrs = _resultCode.Split(';');

            KeyIntData moneyKid = Util.GetKeyValueData_int(tmpStrs[0], 0);
            KeyStringData levelupKsd = Util.GetKeyValueData_str(tmpStrs[1]);

            slot.SetMoney(moneyKid.valueData);

            lblName.text = string.Format(TextDatas.GET_MONEY, UIManager.GetCommaScore(moneyKid.valueData));
            lblInfo.text = string.Format(TextDatas.LEVELUP_ENOUGH, TextDatas.GetInstance().ITEM_NAMES[levelupKsd.valueData]);
        }
        else if(_resultType == "HYBRID")
        {
            // A hybrid result is shown with fixed levels 1 and 25, and its text uses the fixed
            // values 25 and 75.
            KeyStringData ksd = Util.GetKeyValueData_str(_resultCode);

            slot.SetData(ksd.valueData, 1, 25);
            lblName.text = string.Format(TextDatas.GET_THIS, "[B21010]" + TextDatas.GetInstance().CHAR_NAMES[ksd.valueData] + "[-]");
            lblInfo.text = "[FFC82B]" + string.Format(TextDatas.LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION, 25, 75) + "[-]\n" +
                "[6C3512]" + TextDatas.GetInstance().CHAR_INFOS[ksd.valueData];
        }
        else
        {
            // A bought ride shows the player's current evolution and level, plus the bonus money
            // percent of that level, rounded.
            slot.SetData(_resultCode, PlayerInfo.GetInstance().GetEvolutionVehicleLevel(_resultCode), PlayerInfo.GetInstance().GetVehicleLevel(_resultCode));

            int level = PlayerInfo.GetInstance().GetVehicleLevel(_resultCode);

            float bonusMoneyPercent = (float)LevelDatas.GetInstance().GetLevelInfoVehicle(PlayerInfo.GetInstance().GetVehicleLevel(_resultCode), PlayerInfo.GetInstance().GetEvolutionVehicleLevel(_resultCode)).bonusMoneyPercent;

            lblName.text = string.Format(TextDatas.GET_THIS, "[B21010]" + TextDatas.GetInstance().CHAR_NAMES[_resultCode] + "[-]");
            lblInfo.text = "[FFC82B]" + string.Format(TextDatas.LEVEL_INFO_INHYBRID_DETAILINFO_EVOLUTION, level, Mathf.Round(bonusMoneyPercent)) + "[-]\n" +
                "[6C3512]" + TextDatas.GetInstance().CHAR_INFOS[_resultCode];
        }
    }

    private void OnClose(GameObject go)
    {
        this.gameObject.SetActive(false);
    }
}
