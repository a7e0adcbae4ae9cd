/*
 * Shows one starter pack's price and, on click, sends a purchase request with that pack's code and
 * name through NetworkManager. setInfo must run first, because a click does nothing while the code
 * is empty.
 */
using UnityEngine;

public class UIStartPackItem : MonoBehaviour
{
    public UIButton btnBuyItem;
    public UILabel lblCash;
    
    private string code=string.Empty;
    private string cash=string.Empty;

    
    private void Start()
    {    	
        UIEventListener.Get(btnBuyItem.gameObject).onClick = buyItem;		
	}
	
	public void setInfo(epi.StartPackInfo info)	{

        cash = info.cash;
        code = info.code;
        itemName = info.itemName;
        
        string coinImage = cash + "\\";
        lblCash.text = string.Format(TextDatas.STARTPACK_PRICE,coinImage);
	}
	
    public string itemName;
    private void buyItem(GameObject go){
    	// An empty code means no pack was assigned, so the click is ignored.
    	if(code == string.Empty)
    		return;
    		
        Debug.Log("buyItem " + code);

        NetworkManager.GetInstance().buyStarterPack(code, itemName);
    }
}
