// Stand-in for the NGUI toolkit's tweens: each moves its value over its duration on the real clock and
// then calls its receiver.
using UnityEngine;

public class IgnoreTimeScale : MonoBehaviour
{
	float mTimeStart = -1f;

	protected float UpdateRealTimeDelta()
	{
		float now = Time.realtimeSinceStartup;
		float delta = mTimeStart < 0f ? 0f : now - mTimeStart;
		mTimeStart = now;
		return delta;
	}
}

public abstract class UITweener : IgnoreTimeScale
{
	public enum Method
	{
		Linear,
		EaseIn,
		EaseOut,
		EaseInOut,
	}

	public enum Style
	{
		Once,
		Loop,
		PingPong,
	}

	public delegate void OnFinished(UITweener tween);

	public Method method = Method.Linear;
	public Style style = Style.Once;
	public float delay;
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public int tweenGroup;
	public GameObject eventReceiver;
	public string callWhenFinished;
	public OnFinished onFinished;

	float mFactor;
	float mAmountPerDelta = 1f;
	float mDelay;

	public float factor => mFactor;

	public float amountPerDelta
	{
		get
		{
			float speed = duration > 0f ? 1f / duration : 1000f;
			return mAmountPerDelta < 0f ? -speed : speed;
		}
	}

	void Start()
	{
		mDelay = delay;
		Update();
	}

	void Update()
	{
		float delta = ignoreTimeScale ? UpdateRealTimeDelta() : Time.deltaTime;
		if (mDelay > 0f)
		{
			mDelay -= delta;
			return;
		}
		mFactor += amountPerDelta * delta;
		if (style == Style.Loop && mFactor > 1f)
		{
			mFactor -= Mathf.Floor(mFactor);
		}
		else if (style == Style.PingPong && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			mAmountPerDelta = -mAmountPerDelta;
		}
		if (style == Style.Once && (mFactor > 1f || mFactor < 0f))
		{
			mFactor = Mathf.Clamp01(mFactor);
			Sample(mFactor, true);
			enabled = false;
			onFinished?.Invoke(this);
			if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			{
				eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
			}
			return;
		}
		Sample(mFactor, false);
	}

	public void Sample(float factor, bool isFinished)
	{
		float val = Mathf.Clamp01(factor);
		if (method == Method.EaseIn)
		{
			val = 1f - Mathf.Cos(val * Mathf.PI * 0.5f);
		}
		else if (method == Method.EaseOut)
		{
			val = Mathf.Sin(val * Mathf.PI * 0.5f);
		}
		else if (method == Method.EaseInOut)
		{
			val = val - Mathf.Sin(val * Mathf.PI * 2f) / (Mathf.PI * 2f);
		}
		OnUpdate(val, isFinished);
	}

	public void Play(bool forward)
	{
		mAmountPerDelta = forward ? Mathf.Abs(mAmountPerDelta) : -Mathf.Abs(mAmountPerDelta);
		enabled = true;
	}

	public void Toggle()
	{
		mAmountPerDelta = -mAmountPerDelta;
		enabled = true;
	}

	public void Reset()
	{
		mFactor = mAmountPerDelta < 0f ? 1f : 0f;
		mDelay = delay;
		Sample(mFactor, false);
	}

	protected abstract void OnUpdate(float factor, bool isFinished);

	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T comp = go.GetComponent<T>() ?? go.AddComponent<T>();
		comp.mFactor = 0f;
		comp.mAmountPerDelta = 1f;
		comp.duration = duration;
		comp.style = Style.Once;
		comp.enabled = true;
		return comp;
	}
}

public class TweenPosition : UITweener
{
	public Vector3 from;
	public Vector3 to;

	public Vector3 position
	{
		get { return transform.localPosition; }
		set { transform.localPosition = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) => position = from * (1f - factor) + to * factor;

	public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
	{
		TweenPosition comp = Begin<TweenPosition>(go, duration);
		comp.from = comp.position;
		comp.to = pos;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenScale : UITweener
{
	public Vector3 from = Vector3.one;
	public Vector3 to = Vector3.one;

	public Vector3 scale
	{
		get { return transform.localScale; }
		set { transform.localScale = value; }
	}

	protected override void OnUpdate(float factor, bool isFinished) => scale = from * (1f - factor) + to * factor;

	public static TweenScale Begin(GameObject go, float duration, Vector3 scale)
	{
		TweenScale comp = Begin<TweenScale>(go, duration);
		comp.from = comp.scale;
		comp.to = scale;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class TweenAlpha : UITweener
{
	public float from = 1f;
	public float to = 1f;

	public float alpha
	{
		get
		{
			UIWidget w = GetComponent<UIWidget>();
			return w != null ? w.alpha : 1f;
		}
		set
		{
			foreach (UIWidget w in GetComponentsInChildren<UIWidget>())
			{
				w.alpha = value;
			}
		}
	}

	protected override void OnUpdate(float factor, bool isFinished) => alpha = Mathf.Lerp(from, to, factor);

	public static TweenAlpha Begin(GameObject go, float duration, float alpha)
	{
		TweenAlpha comp = Begin<TweenAlpha>(go, duration);
		comp.from = comp.alpha;
		comp.to = alpha;
		if (duration <= 0f)
		{
			comp.Sample(1f, true);
			comp.enabled = false;
		}
		return comp;
	}
}

public class UISlider : IgnoreTimeScale
{
	[SerializeField]
	float rawValue = 1f;

	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	public float sliderValue
	{
		get { return rawValue; }
		// Setting sliderValue only clamps and stores it here; NGUI's UISlider also redraws the
		// thumb and sends functionName to eventReceiver.
		set { rawValue = Mathf.Clamp01(value); }
	}
}

/// <summary>
/// SpringPanel has no Update here, so nothing moves toward target; NGUI's SpringPanel springs the
/// panel toward it with this strength.
/// </summary>
public class SpringPanel : IgnoreTimeScale
{
	public Vector3 target = Vector3.zero;
	public float strength = 10f;
}

public class UIDraggablePanel : IgnoreTimeScale
{
	public bool repositionClipping;
	public bool restrictWithinPanel = true;

	/// <summary>
	/// ResetPosition does nothing here; NGUI's UIDraggablePanel scrolls the panel back to its
	/// starting position.
	/// </summary>
	public void ResetPosition() { }
}
