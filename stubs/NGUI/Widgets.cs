// Stand-in for the NGUI toolkit's widgets (labels, sprites, buttons, checkboxes, grids, panels, camera).
// Nothing is drawn: each widget keeps the state the game sets and reads.
using System.Collections.Generic;
using UnityEngine;

public class UIWidget : MonoBehaviour
{
	public enum Pivot
	{
		TopLeft,
		Top,
		TopRight,
		Left,
		Center,
		Right,
		BottomLeft,
		Bottom,
		BottomRight,
	}

	[SerializeField]
	Color mColor = Color.white;
	[SerializeField]
	Pivot mPivot = Pivot.Center;
	[SerializeField]
	Material mMat;
	[SerializeField]
	int mDepth;

	public Color color
	{
		get { return mColor; }
		set { mColor = value; }
	}

	public float alpha
	{
		get { return mColor.a; }
		set { mColor.a = value; }
	}

	public Pivot pivot
	{
		get { return mPivot; }
		set { mPivot = value; }
	}

	public virtual Material material
	{
		get { return mMat; }
		set { mMat = value; }
	}

	public int depth
	{
		get { return mDepth; }
		set { mDepth = value; }
	}

	public Transform cachedTransform => transform;

	/// <summary>
	/// MakePixelPerfect and MarkAsChanged do nothing here; in NGUI they resize the widget to its
	/// pixel size and mark it for redrawing.
	/// </summary>
	public virtual void MakePixelPerfect() { }

	public void MarkAsChanged() { }
}

public class UILabel : UIWidget
{
	[SerializeField]
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

public class UISprite : UIWidget
{
	[SerializeField]
	UIAtlas mAtlas;
	[SerializeField]
	string mSpriteName = string.Empty;

	public UIAtlas atlas
	{
		get { return mAtlas; }
		set { mAtlas = value; }
	}

	public string spriteName
	{
		get { return mSpriteName; }
		set { mSpriteName = value; }
	}

	public float fillAmount { get; set; } = 1f;
}

public class UISlicedSprite : UISprite
{
}

public class UITexture : UIWidget
{
	public Texture mainTexture { get; set; }
}

// An atlas has no pictures here; a sprite that is asked for is an empty frame of that name.
public class UIAtlas : MonoBehaviour
{
	public class Sprite
	{
		public string name;
		public Rect outer;
		public Rect inner;
	}

	[SerializeField]
	List<Sprite> sprites = new List<Sprite>();

	public Material spriteMaterial;

	public List<Sprite> spriteList => sprites;

	public Sprite GetSprite(string name)
	{
		foreach (Sprite s in sprites)
		{
			if (s.name == name)
			{
				return s;
			}
		}
		return null;
	}
}

public class UIButtonColor : MonoBehaviour
{
	public GameObject tweenTarget;
	public Color hover = Color.white;
	public Color pressed = Color.white;

	Color? m_Default;

	// Tints the target's widget while the button is held.
	void OnPress(bool isPressed)
	{
		UIWidget widget = (tweenTarget != null ? tweenTarget : gameObject).GetComponent<UIWidget>();
		if (widget == null)
		{
			return;
		}
		if (m_Default == null)
		{
			m_Default = widget.color;
		}
		// The colour is set at once and hover is never used; NGUI's UIButtonColor tweens to the
		// colour and also tints on hover.
		widget.color = isPressed ? pressed : m_Default.Value;
	}
}

public class UIButton : UIButtonColor
{
	public Color disabledColor = Color.gray;

	public bool isEnabled
	{
		get
		{
			Collider col = GetComponent<Collider>();
			return enabled && (col == null || col.enabled);
		}
		set
		{
			// Switching the button off does not tint it with disabledColor here, unlike NGUI.
			Collider col = GetComponent<Collider>();
			if (col != null)
			{
				col.enabled = value;
			}
			else
			{
				enabled = value;
			}
		}
	}
}

public class UIImageButton : MonoBehaviour
{
	public UISprite target;
	public string normalSprite;
	public string hoverSprite;
	public string pressedSprite;
}

// Sends its message to the target when the object is clicked.
public class UIButtonMessage : MonoBehaviour
{
	public enum Trigger
	{
		OnClick,
		OnMouseOver,
		OnMouseOut,
		OnPress,
		OnRelease,
		OnDoubleClick,
	}

	public GameObject target;
	public string functionName;
	public Trigger trigger = Trigger.OnClick;
	public bool includeChildren;

	/// <summary>
	/// Only the OnClick trigger is handled here; NGUI's UIButtonMessage also sends on hover, press,
	/// release and double click.
	/// </summary>
	void OnClick()
	{
		if (trigger == Trigger.OnClick && enabled)
		{
			Send();
		}
	}

	void Send()
	{
		if (string.IsNullOrEmpty(functionName))
		{
			return;
		}
		GameObject receiver = target != null ? target : gameObject;
		if (includeChildren)
		{
			receiver.BroadcastMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
		else
		{
			receiver.SendMessage(functionName, gameObject, SendMessageOptions.DontRequireReceiver);
		}
	}
}

public class UIButtonSound : MonoBehaviour
{
	public AudioClip audioClip;
	public float volume = 1f;

	void OnClick()
	{
		if (enabled)
		{
			NGUITools.PlaySound(audioClip, volume);
		}
	}
}

// A checkbox, or with a radio root one of a group of options.
public class UICheckbox : MonoBehaviour
{
	public static UICheckbox current;

	public GameObject eventReceiver;
	public string functionName = "OnActivate";
	public Transform radioButtonRoot;
	public bool optionCanBeNone;
	public UISprite checkSprite;

	[SerializeField]
	bool startsChecked = true;
	bool mChecked = true;
	bool mStarted;

	public bool isChecked
	{
		get { return mChecked; }
		set
		{
			// Before Start the value is also where the checkbox starts, whichever wakes first.
			if (!mStarted)
			{
				startsChecked = value;
			}
			if (radioButtonRoot == null || value || optionCanBeNone || !mStarted)
			{
				Set(value);
			}
		}
	}

	void Awake()
	{
		mChecked = startsChecked;
	}

	void Start()
	{
		mStarted = true;
	}

	void OnClick()
	{
		if (enabled)
		{
			isChecked = !isChecked;
		}
	}

	void Set(bool state)
	{
		if (mChecked == state)
		{
			return;
		}
		if (radioButtonRoot != null && state)
		{
			foreach (UICheckbox cb in radioButtonRoot.GetComponentsInChildren<UICheckbox>(true))
			{
				if (cb != this && cb.radioButtonRoot == radioButtonRoot)
				{
					cb.Set(false);
				}
			}
		}
		mChecked = state;
		if (checkSprite != null)
		{
			checkSprite.alpha = state ? 1f : 0f;
		}
		current = this;
		if (eventReceiver != null && !string.IsNullOrEmpty(functionName))
		{
			eventReceiver.SendMessage(functionName, mChecked, SendMessageOptions.DontRequireReceiver);
		}
		current = null;
	}
}

// Lays its children out in rows (or columns) of cells.
public class UIGrid : MonoBehaviour
{
	public enum Arrangement
	{
		Horizontal,
		Vertical,
	}

	public Arrangement arrangement = Arrangement.Horizontal;
	public int maxPerLine;
	public float cellWidth = 200f;
	public float cellHeight = 200f;
	public bool repositionNow;
	public bool sorted;
	public bool hideInactive = true;

	void Start()
	{
		Reposition();
	}

	void Update()
	{
		if (repositionNow)
		{
			repositionNow = false;
			Reposition();
		}
	}

	public void Reposition()
	{
		List<Transform> list = new List<Transform>();
		foreach (Transform t in transform)
		{
			if (!hideInactive || t.gameObject.activeSelf)
			{
				list.Add(t);
			}
		}
		if (sorted)
		{
			list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
		}
		int x = 0;
		int y = 0;
		foreach (Transform t in list)
		{
			float depth = t.localPosition.z;
			t.localPosition = arrangement == Arrangement.Horizontal
				? new Vector3(cellWidth * x, -cellHeight * y, depth)
				: new Vector3(cellWidth * y, -cellHeight * x, depth);
			if (++x >= maxPerLine && maxPerLine > 0)
			{
				x = 0;
				++y;
			}
		}
	}
}

public class UIPanel : MonoBehaviour
{
	public Vector4 clipRange { get; set; } = new Vector4(0f, 0f, 400f, 400f);
	public Vector2 clipSoftness { get; set; }
	public float alpha { get; set; } = 1f;
}

public class UIRoot : MonoBehaviour
{
	public static List<UIRoot> list = new List<UIRoot>();

	public int manualHeight = 720;

	/// <summary>
	/// Always manualHeight here; NGUI's UIRoot gives that only for fixed-size scaling and otherwise
	/// follows the screen height.
	/// </summary>
	public int activeHeight => manualHeight;

	void Awake()
	{
		list.Add(this);
	}

	void OnDestroy()
	{
		list.Remove(this);
	}
}

public class UIInput : MonoBehaviour
{
	[SerializeField]
	string mText = string.Empty;

	public string text
	{
		get { return mText; }
		set { mText = value ?? string.Empty; }
	}
}

// The object the player last touched is the selected one; the host's taps go through Select.
public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public GameObject pressed;
		public GameObject current;
		public bool touchBegan = true;
		public Vector2 pos;
	}

	static readonly Dictionary<int, MouseOrTouch> mTouches = new Dictionary<int, MouseOrTouch>();

	public static GameObject selectedObject { get; set; }
	public static GameObject hoveredObject;
	public static int currentTouchID = -1;

	public static MouseOrTouch GetTouch(int id)
	{
		if (!mTouches.TryGetValue(id, out MouseOrTouch touch))
		{
			touch = new MouseOrTouch();
			mTouches[id] = touch;
		}
		return touch;
	}

	public static void RemoveTouch(int id) => mTouches.Remove(id);

	// A finger on the screen begins on its first frame only; a lifted one is forgotten.
	void Update()
	{
		foreach (Touch touch in Input.touches)
		{
			if (touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				RemoveTouch(touch.fingerId);
			}
			else
			{
				GetTouch(touch.fingerId).touchBegan = false;
			}
		}
	}

	// A touch of the object: it becomes the selected one and is sent press, release and click. A
	// switched-off collider takes no touch.
	public static void Tap(GameObject go)
	{
		Collider col = go.GetComponent<Collider>();
		if (col != null && !col.enabled)
		{
			return;
		}
		MouseOrTouch touch = GetTouch(0);
		touch.pressed = go;
		touch.current = go;
		currentTouchID = 0;
		selectedObject = go;
		go.SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
		go.SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
		currentTouchID = -1;
		RemoveTouch(0);
	}
}
