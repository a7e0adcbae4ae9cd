/*
 * Runs a three-box point market on top of UIPopupBase. Open resets the boxes and asks
 * NetworkManager for box info; the reply comes back through RefreshInfo, which stores the current
 * and needed points. A box click checks the points, locks both the boxes and the popup's close,
 * and sends the open request. OpenedBox then shows the chosen box's reward. A second later
 * OpenedOtherBoxes reveals the rest and unlocks closing, and half a second after that any notice
 * popups open. The private fields carry state between these calls, so they depend on this order.
 */
using UnityEngine;

public class UIPopupCPMarket : UIPopupBase
{
    public UILabel lblInfo0;
    public UILabel lblInfo1;
    public UILabel lblMyCP;
    public UILabel lblTitle;
    public UIButton btnBox0;
    public UIButton btnBox1;
    public UIButton btnBox2;
    public AdvertisementImageDownLoader imgLoader;
    public SecretBox[] secretBoxes;

    private bool imgLoaded = false;
    /// <summary>
    /// -1 means no box is chosen. The click handlers set it to 0, 1 or 2, and that index is sent to
    /// the server.
    /// </summary>
    private int _openedBoxIndex;
    private int _nowCP;
    private int _needCP;
    /// <summary>
    /// Set on the first valid click and cleared only by Open, so one box can be opened each time
    /// the popup is opened.
    /// </summary>
    private bool _isBoxLock = false;
	private P_ActionPopup[] popupDatas;

    // Received
    private int _receivedOpenBoxIndex;
    private string[] _receivedProductList;

    public void Open( )
    {
        // Other popups are closed before base.Open shows the cover.
        UIManager.GetInstance().CloseAllPopups();

        base.Open();
        gameObject.SetActive(true);

        UIEventListener.Get( btnBox0.gameObject ).onClick -= this.OnClickBox0;
		UIEventListener.Get( btnBox0.gameObject ).onClick += this.OnClickBox0;

        UIEventListener.Get( btnBox1.gameObject ).onClick -= this.OnClickBox1;
        UIEventListener.Get( btnBox1.gameObject ).onClick += this.OnClickBox1;

        UIEventListener.Get( btnBox2.gameObject ).onClick -= this.OnClickBox2;
        UIEventListener.Get( btnBox2.gameObject ).onClick += this.OnClickBox2;

        _isBoxLock = false;
        for (int i = 0; i < secretBoxes.Length; i++)
        {
            secretBoxes[ i ].Init();
        }
        _openedBoxIndex = -1;

        NetworkManager.GetInstance().SendWrPointBoxInfo();
    }

    public void RefreshInfo( string title, string imgURL_p, string text_p, int wrNowPoint_p, int wrNeedPoint_p)
    {
        _nowCP = wrNowPoint_p;
        _needCP = wrNeedPoint_p;

        lblTitle.text = title;

        // Without an image URL the image is hidden and the text goes to lblInfo1. With a URL the
        // text goes to lblInfo0 beside the image.
        if ( string.IsNullOrEmpty( imgURL_p ) )
        {
            imgLoader.gameObject.SetActive( false );
            lblInfo0.text = string.Empty;
            lblInfo1.text = text_p;
        }
        else
        {
            imgLoader.gameObject.SetActive( true );
            lblInfo0.text = text_p;
            lblInfo1.text = string.Empty;
            // init runs only once per component lifetime, while down is called on every refresh.
            if ( !imgLoaded )
            {
                imgLoader.init( imgURL_p );
                imgLoaded = true;
            }
            imgLoader.down( imgURL_p );
            imgLoader.SetSize( 340, 75 );
        }

        // The point value is wrapped in a colour tag for the label.
        lblMyCP.text = string.Format( TextDatas.SCORE, "[48B9FF]" + UIManager.GetCommaScore( wrNowPoint_p ) + "[-]" );

        for (int i = 0; i < secretBoxes.Length; i++)
        {
            secretBoxes[ i ].SetCP( wrNeedPoint_p );
        }
    }

    public void OpenedBox( int openBox_p, string[] productList_p, int wrNowPoint_p, P_ActionPopup[] popups_p)
    {
        _receivedOpenBoxIndex = openBox_p;
        _receivedProductList = productList_p;
        this.popupDatas = popups_p;
        lblMyCP.text = string.Format( TextDatas.SCORE, "[48B9FF]" + UIManager.GetCommaScore( wrNowPoint_p ) + "[-]" );

        // The server index picks both the box and its product entry, so productList_p needs one
        // entry per box.
        secretBoxes[ _receivedOpenBoxIndex ].OpenBox();
        secretBoxes[ _receivedOpenBoxIndex ].SetReward( _receivedProductList[ _receivedOpenBoxIndex ], true );

        // The one-second delay lets the opened box show before the others. Invoke finds
        // OpenedOtherBoxes by name.
        Invoke( "OpenedOtherBoxes", 1 );
	}
	
	private void OpenedOtherBoxes()
	{
        for (int i = 0; i < secretBoxes.Length; i++)
        {
            if (i == _receivedOpenBoxIndex)
            {
                continue;
            }
			// The other boxes get the false flag, unlike the opened one.
			secretBoxes[i].SetReward( _receivedProductList[i], false );	
		}
        
        SoundManager.GetInstance().press.PlaySound();

        // Closing was locked in OpenBox and is released only once all rewards are shown.
        isCloseLock = false;
        Invoke("Popup", 0.5f);
    }

	private void Popup()
	{
		// Null means there are no notices. Each notice opens with its own delay.
		if (this.popupDatas != null)
		{
			for (int i = 0; i < this.popupDatas.Length; i++)
			{
				float delay = popupDatas[i].delay;
				UISystemPopup.OpenPopup( string.Empty, popupDatas[i].contents, "ok", null, false, 0, delay );	
			}
		}
	}

    public void OnClickBox0( GameObject go )
    {
        if (_isBoxLock)
        {
            return;
        }
        if (!CheckEnoughCP())
        {
            return;
        }
        
        _openedBoxIndex = 0;

        OpenBox();		
	}
	
	public void OnClickBox1( GameObject go )
	{
		if ( _isBoxLock )
		{
			return;
		}
		
        if (!CheckEnoughCP())
        {
            return;
        }	

        _openedBoxIndex = 1;

        OpenBox();
	}
	
	public void OnClickBox2( GameObject go )
	{
        if (_isBoxLock)
        {
            return;
        }

        if (!CheckEnoughCP())
        {
            return;
        }

        _openedBoxIndex = 2;

        OpenBox();
	}

    private bool CheckEnoughCP()
    {
        // Equal points are enough. Fewer points show a notice and block the open.
        if (_nowCP < _needCP)
        {
            UISystemPopup.OpenPopup(string.Empty, TextDatas.NOTENOUGH_CP, "ok");
            return false;
        }
        return true;
    }
	
	private void OpenBox()
	{
        // Locks closing and further clicks until the server reply arrives.
        isCloseLock = true;
        _isBoxLock = true;

        SendOpenBox();
	}

    private void SendOpenBox()
    {
        NetworkManager.GetInstance().SendWrPointBoxOpen( _openedBoxIndex );
    }
}
