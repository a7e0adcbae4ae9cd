/*
 * Holds the settings for one system popup: its title, text, type, delay, links, gold cost, icon,
 * title and size choices, and a callback for when it closes.
 */
using UnityEngine;

class PopupData
{
    public string title;
    public string content;
    public string type;

    public float delayTime;
    public string link;
    public string inputCodeURL;

    public int levelUpUseGold;

    public int iconType;
    public string titleType;

    public UISystemPopup.ExcuteAfterClose OnClosePopup;

    public bool isClosed = false;

    public int sizeType = 0;

    public delegate void ExcuteAfterClose();
}
