/*
 * Places the play screen's fixed left, center and right menus and switches the cloud sprite on or
 * off for a 4:3 or 16:9 layout. Awake publishes the instance through GetInstance, so callers need
 * this object to have woken first. SetPositionAuto reads the resolution choice from Options and
 * hands off to one of the two layout methods.
 */
using UnityEngine;

/// <summary>
/// 設置Play固定ui位置
/// </summary>
public class PlayUIPositionManager : MonoBehaviour
{
    /// <summary>
    /// Each Awake overwrites this, so GetInstance returns the last instance to wake.
    /// </summary>
    private static PlayUIPositionManager _instance;

    public Transform leftMenu;
    public Transform rightMenu;
    public Transform centerMenu;
    public UISprite cloud;


    public static PlayUIPositionManager GetInstance() {

        return _instance;
    }

    void Awake() {

        _instance = this;
    }

	// Use this for initialization
	void Start () {
	
	}

    /// <summary>
    /// 自動依4x3或16:9設置位置
    /// </summary>
    public void SetPositionAuto() {

        if (Options.GetInstance().GetResolutoin4x3()) {

            SetPosition4x3();
        }
        else {

            SetPosition16x9();
        }
    }

    /// <summary>
    /// 設置play固定位置
    /// </summary>
    public void SetPosition16x9() {

        // A stored value above zero hides the right menu. Unity's GetInt returns 0 for a missing
        // key, so the menu stays visible until the key is set.
        if (PlayerPrefs.GetInt("xinshouyindao_view") > 0) {

            rightMenu.gameObject.SetActive(false);
        }
        else {

            rightMenu.gameObject.SetActive(true);
        }

        cloud.enabled = true;

        leftMenu.localPosition = new Vector3(0, 0, 0);
        centerMenu.localPosition = new Vector3(50, 0, 0);
        rightMenu.localPosition = new Vector3(0, 0, 0);
    }

    /// <summary>
    /// 設置4x3play固定位置
    /// </summary>
    public void SetPosition4x3() {

        if (PlayerPrefs.GetInt("xinshouyindao_view") > 0) {

            rightMenu.gameObject.SetActive(false);
        }
        else {

            rightMenu.gameObject.SetActive(true);
        }

        cloud.enabled = false;

        // Shifts the left and center menus 85 units right and the right menu 85 units left,
        // compared with the zero offsets of the 16:9 layout.
        leftMenu.localPosition = new Vector3(85, 0, 0);
        centerMenu.localPosition = new Vector3(85, 0, 0);
        rightMenu.localPosition = new Vector3(-85, 0, 0);
    }
}
