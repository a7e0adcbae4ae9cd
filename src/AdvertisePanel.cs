/*
 * Shows a downloaded advertisement image as a field object that scrolls in during a run. Init
 * parks it off screen at x 3000, starts the image download and schedules sizing, and StartPanel
 * arms it. While armed and main.playStatus is 20, Update ties x to the run distance until the
 * panel comes within 1300 of the player, then moves it left at a fixed speed and hides it once x
 * is below -800.
 */
using UnityEngine;

public class AdvertisePanel : FieldObject
{
    public bool isUse = false;
    public PhotoDownLoader imgPanel;
    int _startDistance = 0;
    float _startX = 0.0f;
    public bool isStart = false;
    int nowIndex;

    public string imgURL;

    public string text;

    public string size;

    public int distance = 0;

    public tk2dSlicedSprite backSlicedPanel;
    bool _isSlowDown = false;
    private float nowDistance_p;

    public void Init()
    {


        isUse = true;
        gameObject.SetActive(true);
        _isSlowDown = false;

        // Update compares main.distance against distance times 100, so distance 5 gives a start
        // distance of 500.
        _startDistance = distance * 100;
        x = 3000.0f;
        RenderPosition();
        isStart = false;

        imgPanel.init(imgURL);
        imgPanel.down(imgURL);

        // Sizing runs 5 seconds later through Invoke, and again in Update when the panel first
        // slows down.
        Invoke("SetImgScale", 5.0f);
    }

    void SetImgScale()
    {

        switch (size)
        {
            case "S":
                imgPanel.transform.localScale = new Vector3(160f, 90f, 1.0f);
                break;
            case "L":
                imgPanel.transform.localScale = new Vector3(320f, 180f, 1.0f);
                break;
            default:
                imgPanel.transform.localScale = new Vector3(240f, 135f, 1.0f);
                break;
        }

        // The backing frame is 36 wider and 21 taller than the image, so size S gives 196 by 111.
        backSlicedPanel.dimensions = new Vector2(imgPanel.transform.localScale.x + 36.0f, imgPanel.transform.localScale.y + 21.0f);
    }

    public void StartPanel()
    {
        _isSlowDown = false;
        gameObject.SetActive(true);
        isStart = true;

        _startX = 1300.0f;
        y = 400.0f;
    }

    public void EndPanel()
    {
        gameObject.SetActive(false);
        isStart = false;
    }

    void Update()
    {
        if (isStart && main.playStatus == 20)
        {

            nowDistance_p = main.distance;
            if (x - main.player.x < 1300.0f)
            {
                if (!_isSlowDown)
                {
                    // On the first frame in range, x snaps to exactly 1300 ahead of the player;
                    // after that it drifts left at 400 units per second regardless of distance.
                    x = main.player.x + 1300.0f;
                    _isSlowDown = true;
                    SetImgScale();
                }
                x -= 400.0f * Time.smoothDeltaTime;
            }
            else
            {
                // With _startDistance 500 and main.distance 400, x is 1300 - (400 - 500) = 1400.
                x = _startX - (nowDistance_p - _startDistance);
            }

            if (x < -800.0f)
            {
                EndPanel();
            }
            if (x < 1300.0f)
            {
                RenderPosition();
            }
        }
    }
}
