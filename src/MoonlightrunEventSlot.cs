/*
 * Shows one event entry given as "day:text". It splits on ':' into the day label and the text
 * label; null or empty input blanks both.
 */
using UnityEngine;

public class MoonlightrunEventSlot : MonoBehaviour {

    public UILabel lblDay;
    public UILabel lblText;

    public void SetData(string data_p)
    {
        if (string.IsNullOrEmpty(data_p))
        {
            lblDay.text = string.Empty;
            lblText.text = string.Empty;
            return;
        }

        // Only the first two pieces are used: "Mon:Run:fast" shows "Run", and input with no ':'
        // goes entirely to the day label.
        string[] eventData = data_p.Split(':');

        string day_text = string.Empty;
        string text = string.Empty;

        if (eventData.Length > 0)
        {
            day_text = eventData[0];
        }

        if (eventData.Length > 1)
        {
            text = eventData[1];
        }

        lblDay.text = day_text;
        lblText.text = text;
    }
}
