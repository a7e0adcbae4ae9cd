/*
 * Scrolls a one-line notice from right to left and hides itself when done. StartNotice puts the
 * label at x 1000 and sets the end point at minus the label's width. Update then moves the label
 * 400 units per second until it passes that end point, and EndNotice clears and deactivates it.
 * Start calls init, which also deactivates the object.
 */
using UnityEngine;

public class NoticeRolling : MonoBehaviour
{
    public UILabel lblText;
    private bool _isStart = false;
    private Transform _transformText;
    private Vector3 _posText;
    private float _endX;

    void Start()
    {
        _transformText = lblText.transform;
        // y −8 and z −25 stay fixed; only x changes while scrolling.
        _posText = new Vector3(0.0f, -8.0f, -25.0f);
        init();
    }

    public void init()
    {
        gameObject.SetActive(false);
        _isStart = false;
    }

    public void StartNotice(string text_p)
    {
        // Empty or null text ends any running notice instead of showing a blank bar.
        if (string.IsNullOrEmpty(text_p))
        {
            EndNotice();
			return;
        }
        else
        {
            gameObject.SetActive(true);
            _isStart = true;
            
            lblText.text = text_p;
            
            _posText.x = 1000f;
            
            // A 600-wide label travels from 1000 to −600, which is 1,600 units or about 4 seconds
            // at 400 per second.
            _endX = -((float)lblText.relativeSize.x * lblText.transform.localScale.x);
            
            _transformText.localPosition = _posText;
        }
    }

    public void EndNotice()
    {
        lblText.text = string.Empty;
        _isStart = false;
        gameObject.SetActive(false);
    }

    void Update()
    {
        if (_isStart)
        {
            // Scaling by deltaTime keeps the speed at 400 units per second whatever the frame
            // rate.
            _posText.x -= 400f * Time.deltaTime; // 流れる速度
            _transformText.localPosition = _posText;

            if (_posText.x < _endX)
            {
                EndNotice();
            }
        }
    }
}
