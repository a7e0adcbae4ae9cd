/*
 * Base for popups. It wires the optional cancel and submit buttons so each click runs CloseEvent,
 * then the matching Cancel or Submit hook, then Close; subclasses override these virtual hooks.
 * Open shows the shared cover unless isSoloPopup is set and clears isCloseLock. Close does nothing
 * while isCloseLock is set.
 */
using UnityEngine;

// popup의 Open, Close 상속용 class

public class UIPopupBase : MonoBehaviour {
    public delegate void ExcuteAfterClose();

    public UIButton btnCloseCancel;
    public UIButton btnCloseSubmit;
    public bool isCloseLock = false;
    public bool isSoloPopup = false;
    /// <summary>
    /// One-shot callback: Close runs it and then clears it, so it fires at most once per
    /// assignment.
    /// </summary>
    public ExcuteAfterClose OnCloseEvent = null;

    void Awake() {
        if (btnCloseCancel != null) {
            UIEventListener.Get(btnCloseCancel.gameObject).onClick -= OnCloseCancel;
            UIEventListener.Get(btnCloseCancel.gameObject).onClick += OnCloseCancel;
        }
        if (btnCloseSubmit != null) {
            UIEventListener.Get(btnCloseSubmit.gameObject).onClick -= OnCloseSubmit;
            UIEventListener.Get(btnCloseSubmit.gameObject).onClick += OnCloseSubmit;
        }
    }

    public void OnCloseCancel(GameObject go) {
        CloseEvent(); // In Base Class
        CloseEvent_Cancel();
        Close();
    }

    public void OnCloseSubmit(GameObject go) {
        CloseEvent(); // In Base Class
        CloseEvent_Submit();
        Close();
    }

    // 부모 Popup을 On Setting
    public void Open() {
        // Non-solo popups share UIManager's popupCover. Open does not activate this object itself.
        if (!isSoloPopup) {
            UIManager.GetInstance().popupCover.SetActive(true);
        }
        isCloseLock = false;
    }

    // open 된 Popup을 Off Setting.
    public void Close() {
        if (!isCloseLock) {
            if (!isSoloPopup) {
                // Non-solo popups are all closed together through UIManager rather than hiding
                // just this object.
                UIManager.GetInstance().CloseAllPopups();
            }
            else {
                gameObject.SetActive(false);
            }
            if (OnCloseEvent != null) {
                OnCloseEvent();
                OnCloseEvent = null;
            }
            // Runs after the callback on every close that is not locked.
            UIManager.GetInstance().displayCharAndRideAndPet();
        }
    }

    public virtual void CloseEvent() { }

    public virtual void CloseEvent_Submit() { }
    public virtual void CloseEvent_Cancel() { }
}
