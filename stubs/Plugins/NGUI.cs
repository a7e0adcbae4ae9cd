// Stands in for NGUI 2 (the menu library): widgets that keep their values (UILabel text, sprite names,
// colours), UIButton.isEnabled, UICheckbox (a click toggles it and notifies its receiver),
// UISlider, UIInput, UIPopupList, UIDraggablePanel/UIScrollBar, UIEventListener, Localization, and
// UICamera's event dispatch, which the host uses to send clicks and presses. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

// NGUI's event dispatcher. A tap on an object sends OnPress(true), OnPress(false) and OnClick to it
// (SendMessage, so every component there hears it: UIEventListener, UICheckbox, game scripts).
public static class UICamera
{
	// An object takes clicks when it is active, its UIButtons are enabled and its collider (if any)
	// is enabled.
	public static bool IsClickable(GameObject go)
	{
		if (go == null || !go.activeInHierarchy) return false;
		foreach (UIButton b in go.GetComponents<UIButton>())
			if (!b.isEnabled) return false;
		Collider c = go.GetComponent<Collider>();
		return c == null || c.enabled;
	}

	public static void Notify(GameObject go, string funcName, object obj)
	{
		if (go != null && go.activeInHierarchy) go.SendMessage(funcName, obj, SendMessageOptions.DontRequireReceiver);
	}

	// Returns false (and sends nothing) when the object takes no clicks.
	public static bool Click(GameObject go)
	{
		if (!IsClickable(go)) return false;
		Notify(go, "OnPress", true);
		Notify(go, "OnPress", false);
		Notify(go, "OnClick", null);
		return true;
	}

	public static bool Press(GameObject go, bool pressed)
	{
		if (!IsClickable(go)) return false;
		Notify(go, "OnPress", pressed);
		return true;
	}
}

public class UIWidget : MonoBehaviour
{
	[SerializeField] Color mColor = Color.white;

	public Color color { get { return mColor; } set { mColor = value; } }
	public float alpha { get { return mColor.a; } set { mColor.a = value; } }
	public virtual void MakePixelPerfect() { }
}

public class UILabel : UIWidget
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }

	// Size of the printed text in units of the font size: about half a size per character on the
	// longest line, one per line.
	public Vector2 relativeSize
	{
		get
		{
			if (mText.Length == 0) return Vector2.zero;
			string[] lines = mText.Split('\n');
			int longest = 0;
			foreach (string l in lines) if (l.Length > longest) longest = l.Length;
			return new Vector2(longest * 0.5f, lines.Length);
		}
	}
}

public class UISprite : UIWidget
{
	[SerializeField] UIAtlas mAtlas;
	[SerializeField] string mSpriteName = "";

	public UIAtlas atlas { get { return mAtlas; } set { mAtlas = value; } }
	public string spriteName { get { return mSpriteName; } set { mSpriteName = value ?? ""; } }
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
	[SerializeField] Material mMat;
	[SerializeField] Texture mTexture;

	public Material material { get { return mMat; } set { mMat = value; } }

	public Texture mainTexture
	{
		get { return mTexture != null ? mTexture : (mMat != null ? mMat.mainTexture : null); }
		set { mTexture = value; }
	}
}

public class UIAtlas : MonoBehaviour
{
}

public class UIPanel : MonoBehaviour
{
}

// isEnabled false: the object takes no clicks (see UICamera.IsClickable).
public class UIButton : MonoBehaviour
{
	[SerializeField] bool mIsEnabled = true;

	public bool isEnabled { get { return mIsEnabled; } set { mIsEnabled = value; } }
}

public class UICheckbox : MonoBehaviour
{
	public UISprite checkSprite;
	public bool startsChecked = true;
	// Checkboxes under one root with the same root form a radio group: checking one unchecks the
	// others, and a checked one is not unchecked (unless optionCanBeNone).
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public GameObject eventReceiver;
	public string functionName = "OnActivate";

	bool mChecked = true;
	bool mStarted;

	public bool isChecked
	{
		get { return mChecked; }
		set { if (radioButtonRoot == null || value || optionCanBeNone || !mStarted) Set(value); }
	}

	void Awake()
	{
		if (checkSprite != null) checkSprite.alpha = startsChecked ? 1f : 0f;
	}

	void Start()
	{
		if (eventReceiver == null) eventReceiver = gameObject;
		mChecked = !startsChecked;
		mStarted = true;
		Set(startsChecked);
	}

	void OnClick()
	{
		if (enabled) isChecked = !isChecked;
	}

	// Before Start only the starting state is stored; afterwards a change is sent to eventReceiver.
	void Set(bool state)
	{
		if (!mStarted)
		{
			mChecked = state;
			startsChecked = state;
			if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
			return;
		}
		if (mChecked == state) return;
		if (radioButtonRoot != null && state)
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
				if (cb != this && cb.radioButtonRoot == radioButtonRoot) cb.Set(false);
		mChecked = state;
		if (checkSprite != null) checkSprite.alpha = state ? 1f : 0f;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
	}
}

public class UISlider : MonoBehaviour
{
	[SerializeField] float rawValue = 1f;

	public float sliderValue { get { return rawValue; } set { rawValue = Mathf.Clamp01(value); } }
}

public class UIInput : MonoBehaviour
{
	[SerializeField] string mText = "";

	public string text { get { return mText; } set { mText = value ?? ""; } }
}

// Setting selection to a new value sends functionName(selection) to eventReceiver.
public class UIPopupList : MonoBehaviour
{
	public List<string> items = new List<string>();
	public GameObject eventReceiver;
	public string functionName = "OnSelectionChange";
	[SerializeField] string mSelectedItem;

	public string selection
	{
		get { return mSelectedItem; }
		set
		{
			if (mSelectedItem == value) return;
			mSelectedItem = value;
			if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
				eventReceiver.SendMessage(functionName, mSelectedItem, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIScrollBar : MonoBehaviour
{
	[SerializeField] float mScroll;

	public float scrollValue { get { return mScroll; } set { mScroll = Mathf.Clamp01(value); } }
}

public class UIDraggablePanel : MonoBehaviour
{
	public delegate void OnDragFinished();

	public UIScrollBar horizontalScrollBar;
	public UIScrollBar verticalScrollBar;
	public OnDragFinished onDragFinished;

	Vector3 mMomentum = Vector3.zero;

	public Vector3 currentMomentum { get { return mMomentum; } set { mMomentum = value; } }

	// Back to the start of the contents.
	public void ResetPosition()
	{
		mMomentum = Vector3.zero;
		if (horizontalScrollBar != null) horizontalScrollBar.scrollValue = 0f;
		if (verticalScrollBar != null) verticalScrollBar.scrollValue = 0f;
	}

	public void UpdateScrollbars(bool recalculateBounds) { }

	// A touch on the contents: pressing stops the panel, letting go ends the drag (a tap moves nothing).
	public void Press(bool pressed)
	{
		if (pressed) mMomentum = Vector3.zero;
		else if (onDragFinished != null) onDragFinished();
	}
}

// A collider that hands its touches to the panel it scrolls.
public class UIDragPanelContents : MonoBehaviour
{
	public UIDraggablePanel draggablePanel;

	void OnPress(bool pressed)
	{
		if (enabled && draggablePanel != null) draggablePanel.Press(pressed);
	}
}

public class UIEventListener : MonoBehaviour
{
	public delegate void VoidDelegate(GameObject go);
	public delegate void BoolDelegate(GameObject go, bool state);

	public VoidDelegate onClick;
	public BoolDelegate onPress;

	void OnClick() { if (onClick != null) onClick(gameObject); }
	void OnPress(bool isPressed) { if (onPress != null) onPress(gameObject, isPressed); }

	public static UIEventListener Get(GameObject go)
	{
		UIEventListener listener = go.GetComponent<UIEventListener>();
		if (listener == null) listener = go.AddComponent<UIEventListener>();
		return listener;
	}
}

// The instance is found in the scene or made on first use (kept across scene loads), as in NGUI.
public class Localization : MonoBehaviour
{
	static Localization mInst;

	public TextAsset[] languages;
	[SerializeField] string mLanguage;

	public static Localization instance
	{
		get
		{
			if (mInst == null)
			{
				mInst = Object.FindObjectOfType(typeof(Localization)) as Localization;
				if (mInst == null)
				{
					GameObject go = new GameObject("_Localization");
					DontDestroyOnLoad(go);
					mInst = go.AddComponent<Localization>();
				}
			}
			return mInst;
		}
	}

	public string currentLanguage { get { return mLanguage; } set { mLanguage = value; } }
}
