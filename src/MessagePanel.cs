/*
 * Fills one message row from a MessageData. It shows the sender's face photo and puts the
 * shortened sender name into the message's "{from}" placeholder. It also wires the receive button.
 * setData must run before setLoad, because setLoad downloads from the face URL that setData kept.
 * Clicking the button copies this row's data into the shared static field and then opens the
 * "receive_andsend" confirm popup.
 */
using UnityEngine;

public class MessagePanel : MonoBehaviour {

    /// <summary>
    /// Shared by every panel. Each click overwrites it with that row's data, so it only holds the
    /// latest choice.
    /// </summary>
    public static  MessageData receiveReadyUserData;

    public PhotoDownLoader face;
    public UILabel lblLeftHour;
    public UILabel lblLeftMin;
    public UILabel lblContent;
    public UIButton btnReceiveShoes;

    private int _idx = 0;

    public string uid;
    public string type;

    System.Text.StringBuilder text = new System.Text.StringBuilder();

    public void setIndex(int idx)
    {
        _idx = idx;
    }


    // インスタンス参照用
    private MessageData _keepedData = null;
    private int _leftTick;
    private int _timeVal;

    public void setData (object Obj)
    {
        int idxPlusOne = _idx + 1;

        _keepedData = (MessageData)Obj;

        // Removing the handler before adding it stops repeated setData calls on a reused panel
        // from stacking handlers, so one click opens one popup.
        UIEventListener.Get(btnReceiveShoes.gameObject).onClick -= this.OnClickReceiveShoes;
        UIEventListener.Get(btnReceiveShoes.gameObject).onClick += this.OnClickReceiveShoes;

        string name = _keepedData.name;
        // A name over 7 characters keeps its first 7 plus "...", so "Alexander" becomes
        // "Alexand...".
        if (name.Length > 7)
        {
            name = name.Substring(0, 7) + "...";
        }


        face.init(_keepedData.face_url);
        // The builder is reused across calls, so it is emptied before the new message goes in.
        text.Remove(0, text.Length);
        text.Append(_keepedData.message);
        text.Replace("{from}",name);
        lblContent.text = text.ToString();
    }

    public void setLoad(){
        face.down(_keepedData.face_url);
    }

    private void OnClickReceiveShoes(GameObject go)
    {
        // Set before the popup opens, so the static field already names this row when the popup's
        // choice is handled.
        receiveReadyUserData = _keepedData;
        UISystemPopup.OpenPopup(  string.Empty,
                                  string.Format(TextDatas.POPUP_MESSAGE_RECEIVE_ONE, _keepedData.name),
                                  "receive_andsend"
        );
    }

    void Update()
    {
        if (_keepedData != null)
        {
        }
    }

}
