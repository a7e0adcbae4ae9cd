/*
 * Popup for the championship options: a join checkbox stored through Options, and a nickname field
 * that is sent to the server on submit. Open closes other popups, shows this one, and loads both
 * values from saved data. Each frame, Update filters the nickname by drawing its first seven
 * characters into lblChecks, one per label, and keeping only those that come out with a width.
 */
using UnityEngine;

public class UIPopupChampSetting : UIPopupBase
{
    public UICheckbox cbxOptionJoinChamp;
    public UIInput iptNickname;
    /// <summary>
    /// Update uses up to seven of these labels, matching the seven-character limit.
    /// </summary>
    public UILabel[] lblChecks = new UILabel[ 7 ];

    private string lastText = string.Empty;

    public void Open()
    {
        UIManager.GetInstance().CloseAllPopups();

        base.Open();
        gameObject.SetActive(true);

        UIEventListener.Get( cbxOptionJoinChamp.gameObject ).onClick -= this.OnClickJoinChamp;
        UIEventListener.Get( cbxOptionJoinChamp.gameObject ).onClick += this.OnClickJoinChamp;

        RefreshStatus();
    }

    private void Update()
    {
        // Filtering runs only when the text has changed since the last frame and is not empty.
        if ( lastText != iptNickname.text 
            && iptNickname.text.Length > 0 )
        {
            int length = iptNickname.text.Length;
            // Longer names are cut to 7 characters. For example, a 10-character entry keeps its
            // first 7 before filtering.
            if ( length > 7 )
            {
                length = 7;
            }

            string resultText = string.Empty;
            for ( int i = 0; i < lblChecks.Length; i++ )
            {
                if ( i >= length )
                {
                    lblChecks[ i ].text = string.Empty;
                    continue;
                }
                lblChecks[ i ].text = iptNickname.text.Substring( i, 1 );
                // A character whose label has zero width is dropped from the result.
                if ( lblChecks[ i ].relativeSize.x > 0 )
                {
                    resultText += lblChecks[ i ].text;
                }
            }

            // lastText is set after this write-back, so the next frame does not filter the same
            // text again.
            iptNickname.text = resultText;
        }
        lastText = iptNickname.text;
    }

    public void RefreshStatus()
    {
        // The checkbox shows the inverse of the stored not-join flag.
        if ( Options.GetInstance().GetNotJoinChamp() )
        {
            cbxOptionJoinChamp.isChecked = false;
        }
        else
        {
            cbxOptionJoinChamp.isChecked = true;
        }
        
        // With null options or no NICKNAME key, the field is left empty.
        if (epi.GAME_DATA.gameOptions != null && epi.GAME_DATA.gameOptions.ContainsKey("NICKNAME"))
        {
            iptNickname.text = epi.GAME_DATA.gameOptions[ "NICKNAME" ];
        }
        else
        {
            iptNickname.text = string.Empty;
        }
    }

    private void OnClickJoinChamp( GameObject go )
    {
        if ( cbxOptionJoinChamp.isChecked )
        {
            Options.GetInstance().SetNotJoinChamp( false );
        }
        else
        {
            Options.GetInstance().SetNotJoinChamp( true );
        }
    }

    public override void CloseEvent_Submit()
    {
        // Submit sends only the nickname. The checkbox value is saved immediately on each click.
        NetworkManager.GetInstance().SendChangeChampOptions( iptNickname.text );
    }
}
