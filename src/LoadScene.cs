/*
 * Drives a start screen that loads the "scene_play" level asynchronously. LoadConnect must run
 * first, because it attaches the four click handlers and resets the flags and PlayerPrefs keys
 * that the later calls read. Both ways of starting are blocked while bCheckBox is 0; in that case
 * AndroidManager is sent ANDROID_SEND_NOTCHECKBOX instead. The login button sends
 * ANDROID_SEND_LOGIN360 and marks a request as pending, and Update then polls the
 * "360LoginSuccess" key each frame and calls GameStart when it reads 2. Once loading begins,
 * FixedUpdate copies the operation's progress into the slider and a percent label.
 */
using UnityEngine;
using System.Collections;

public class LoadScene : MonoBehaviour {
    public UISlider loadingProgress;
    public UILabel loadingProgressText;

    public UIPopupGameExit popupGameExit;

    public UIButton btnLogin360;

    public UIButton btnStartGame;

    public GameObject textPanel;

    public UIButton btnCheckBox;

    public UILabel btnLable;

    public UIPopupXieYi popupXieYi;

    private bool bGameStart;
    /// <summary>
    /// Kept in a field so that FixedUpdate can read its progress while myLoadScene waits on it.
    /// </summary>
    private AsyncOperation async;
    private int progress;
    /// <summary>
    /// Holds 0 or 1 and is mirrored to the "360CheckBox" key; 0 blocks both starting the game and
    /// logging in.
    /// </summary>
    private int bCheckBox;
    private int b360LoginSucess;
    /// <summary>
    /// True from a login request until Update reads 1 or 2 from "360LoginSuccess"; while it is
    /// true, further login clicks send nothing.
    /// </summary>
    private bool bCheck360Login;

    public void LoadConnect()
    {
        bGameStart = false;

        // Removing each handler before adding it keeps exactly one subscription per handler when
        // LoadConnect runs more than once.
        UIEventListener.Get(btnLogin360.gameObject).onClick -= OnClickLogin360;
        UIEventListener.Get(btnLogin360.gameObject).onClick += OnClickLogin360;

        UIEventListener.Get(btnStartGame.gameObject).onClick -= OnClickStartGame;
        UIEventListener.Get(btnStartGame.gameObject).onClick += OnClickStartGame;

        UIEventListener.Get(btnCheckBox.gameObject).onClick -= OnClickCheckBox;
        UIEventListener.Get(btnCheckBox.gameObject).onClick += OnClickCheckBox;

        UIEventListener.Get(btnLable.gameObject).onClick -= OnClickLabel;
        UIEventListener.Get(btnLable.gameObject).onClick += OnClickLabel;

        loadingProgress.gameObject.SetActive(false);
        loadingProgressText.gameObject.SetActive(false);
        bGameStart = false;

        // A nonzero stored value hides textPanel; the field is overwritten a few steps below.
        bCheckBox = PlayerPrefs.GetInt("360CheckBox", 0);
        if (bCheckBox != 0)
        {
            textPanel.gameObject.SetActive(false);
        }

        // Clearing the key means a result left over from an earlier run cannot make Update start
        // the game.
        b360LoginSucess = 0;
        PlayerPrefs.SetInt("360LoginSuccess", 0);

        bCheck360Login = false;

        // After LoadConnect the check box always starts checked, whatever value was stored before.
        bCheckBox = 1;
        PlayerPrefs.SetInt("360CheckBox", bCheckBox);
    }

    IEnumerator myLoadScene()
    {
        async = Application.LoadLevelAsync("scene_play");

        yield return async;

    }

    void FixedUpdate()
    {
        // Updating stops once isDone turns true, so the label keeps the last value set before
        // completion.
        if (bGameStart == true && async != null && (!async.isDone) )
        {
            loadingProgress.sliderValue = async.progress;
            
            // The cast truncates, so a progress of 0.456 gives 45 and the label reads "45%".
            progress = (int)(async.progress * 100);

            loadingProgressText.text = progress.ToString() + "%";
        }
    }

    /// <summary>
    /// Runs the same steps as OnClickStartGame. Update calls it after a login result of 2, so it
    /// has to recheck bCheckBox itself.
    /// </summary>
    public void GameStart()
    {
        if (bCheckBox == 0)
        {
            string strCallBack360 = AndroidManager.ANDROID_SEND_NOTCHECKBOX;
            AndroidManager.Instance.sendToAndroid(strCallBack360);
            return;
        }

        PlayerPrefs.SetInt("GDSOUND", 0);
        bGameStart = true;
        // Hiding both buttons keeps a second click from starting another load.
        btnStartGame.gameObject.SetActive(false);
        btnLogin360.gameObject.SetActive(false);
        textPanel.gameObject.SetActive(false);
        Debug.Log("StartGame");
        loadingProgressText.text = string.Empty;
        loadingProgress.gameObject.SetActive(true);
        loadingProgressText.gameObject.SetActive(true);
        StartCoroutine(myLoadScene());
    }

    private void OnClickStartGame(GameObject go)
    {
        if (bCheckBox == 0)
        {
            string strCallBack360 = AndroidManager.ANDROID_SEND_NOTCHECKBOX;
            AndroidManager.Instance.sendToAndroid(strCallBack360);
            return;
        }

        PlayerPrefs.SetInt("GDSOUND", 0);
        bGameStart = true;
        btnStartGame.gameObject.SetActive(false);
        btnLogin360.gameObject.SetActive(false);
        textPanel.gameObject.SetActive(false);
        Debug.Log("StartGame");
        loadingProgressText.text = string.Empty;
        loadingProgress.gameObject.SetActive(true);
        loadingProgressText.gameObject.SetActive(true);
        StartCoroutine(myLoadScene());
    }

    private void OnClickLogin360(GameObject go)
    {
        string strCallBack360 = string.Empty;
        if (bCheckBox == 0)
        {
            strCallBack360 = AndroidManager.ANDROID_SEND_NOTCHECKBOX;
            AndroidManager.Instance.sendToAndroid(strCallBack360);
            return;
        }

        if (bCheck360Login == false)
        {
            // Clearing the key before sending means Update acts only on a value written after this
            // request.
            PlayerPrefs.SetInt("360LoginSuccess", 0);
            strCallBack360 = AndroidManager.ANDROID_SEND_LOGIN360;
            AndroidManager.Instance.sendToAndroid(strCallBack360);

            bCheck360Login = true;
        }
    }
    /// <summary>
    /// Flips between 0 and 1 and persists the result, so the next LoadConnect read sees the latest
    /// choice.
    /// </summary>
    private void OnClickCheckBox(GameObject go)
    {
        if (bCheckBox == 0)
        {
            bCheckBox = 1;
        }
        else
        {
            bCheckBox = 0;
        }

        PlayerPrefs.SetInt("360CheckBox", bCheckBox);
    }

    private void OnClickLabel(GameObject go)
    {
        popupXieYi.Open();
    }

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            popupGameExit.Open();
        }

        // A value of 2 starts the game, while 1 only ends the pending request; any other value
        // keeps the poll going on later frames.
        if (PlayerPrefs.GetInt("360LoginSuccess", 0) == 2 && bCheck360Login)
        {
            bCheck360Login = false;

            GameStart();
        }
        else if (PlayerPrefs.GetInt("360LoginSuccess", 0) == 1 && bCheck360Login)
        {
            bCheck360Login = false;
        }
    }
}
