/*
 * Classifies a press of mouse button 0 as either a tap or a swipe in one of four directions.
 * TrackMouse must be called every frame. It records where and when the button went down and, on
 * the single call where more than 0.06 s has passed, compares that start point with the current
 * pointer position. The IsDir and IsJustPush queries report only that call's result, because every
 * other call resets them.
 */
using UnityEngine;

public class MouseTracker : MonoBehaviour {

    private Vector2 _startMousePos;
    private Vector2 _lastMousePos;
    private float _eventTime;   // 目标判定时间
    private int _dir;  // 0=空，1=右，2=左，3=上，4=下
    private bool _isDown;

    public MouseTracker()
    {
        this._eventTime = 0.0f;
        this._dir = 0;
        this._isDown = false;
    }

    
    public void TrackMouse() {
        if (Input.GetMouseButtonDown(0))
        {
            _eventTime = Time.time;
            _startMousePos = new Vector2(Input.mousePosition.x, Input.mousePosition.y);
        }
        _lastMousePos = Input.mousePosition;



        // The check fires only once per press, because _eventTime is zeroed as soon as it does.
        if (_eventTime != 0.0f && Time.time - _eventTime > 0.06f)
        {
            _eventTime = 0.0f;
            // A movement of under 70 pixels counts as a tap, whatever its direction.
            if (Vector2.Distance(_startMousePos, _lastMousePos) < 70) // 计算手指滑动距离
            {
                _isDown = true;
                _dir = 0;
            }
            else
            {
                _isDown = false;
                float x = _lastMousePos.x - _startMousePos.x;
                float y = _lastMousePos.y - _startMousePos.y;
                // For example, a move from (100,100) to (200,130) gives 30/100 = 0.3, a rightward
                // swipe. An x of 0 gives an infinite slope and so a vertical result.
                float st = y / x;

                if (-0.5 < st && st < 0.5)   // 判断方向
                {
                    if (_startMousePos.x < _lastMousePos.x)
                        _dir = 1;
                    else
                        _dir = 2;
                }
                else if (_startMousePos.y < _lastMousePos.y)
                    _dir = 3;
                else
                    _dir = 4;
            }
        }
        else
        {
            _dir = 0;
            _isDown = false;
        }
    }

    public bool IsDirRight()    // 方向右
    {
        if (_dir == 1)
            return true;
        return false;
    }

    public bool IsDirLeft()     // 方向左
    {
        if (_dir == 2)
            return true;
        return false;
    }

    public bool IsDirUp()       // 方向上
    {
        if (_dir == 3)
            return true;
        return false;
    }

    public bool IsDirDown()     // 方向下
    {
        if (_dir == 4)
            return true;
        return false;
    }

    public bool IsJustPush()        // 顶
    {
        return _isDown;
    }
}
