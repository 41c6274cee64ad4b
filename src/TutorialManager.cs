/*
 * Shows each tutorial message at most once until reset, recording shown messages as PlayerPrefs
 * flags keyed by the enum name. Show fills the sprite and text from that name, grows the panel,
 * plays its sound and enables Update. While the panel is open, Update fades the sound to zero and
 * closes the panel once the panel itself becomes the UI selection. Hide shrinks it back and
 * restores the volume.
 */
using UnityEngine;

public class TutorialManager : MonoBehaviour
{
	public enum eMessageType
	{
		PTTutorial0,
		PTTutorial1,
		PTTutorial2,
		PTTutorial3,
		PTTutorial4,
		PTTutorial5,
		PTTutorial6,
		PTTutorial7,
		PTTutorial8,
		PTTutorial9,
		PTTutorial10,
		PTTutorial91,
		PTTutorial92
	}

	private static int MessageTypeCount = 8;

	public ButtonHelp[] button;

	public UISprite tutorialSprite;

	public UILabel tutorialLabel;

	private Localization loc;

	private UIWidget[] widgets;

	private void Awake()
	{
		widgets = GetComponentsInChildren<UIWidget>();
		base.transform.localScale = new Vector3(0.1f, 0.1f, 1f);
		Hide();
	}

	private void Start()
	{
		base.enabled = false;
		loc = LocalizePool.CreateLocalizeObject();
	}

	private void Update()
	{
		// The fade runs only when sound is fully on; at about 0.167 per frame the volume reaches
		// zero in six frames.
		if (CRSystem.instance.isSound == 1f)
		{
			AudioListener.volume = Mathf.MoveTowards(AudioListener.volume, 0f, 0.166667f);
		}
		if (UICamera.selectedObject == base.gameObject)
		{
			Hide();
			base.enabled = false;
		}
	}

	public void Hide()
	{
		UIWidget[] array = widgets;
		foreach (UIWidget uIWidget in array)
		{
			uIWidget.enabled = false;
		}
		base.collider.enabled = false;
		Player.instance.DisableTutorial();
		TweenScale.Begin(base.gameObject, 0.1f, new Vector3(0.1f, 0.1f, 1f));
		AudioListener.volume = CRSystem.instance.isSound;
	}

	public void Show(eMessageType type)
	{
		if (!IsSucceedTutorial(type))
		{
			UIWidget[] array = widgets;
			foreach (UIWidget uIWidget in array)
			{
				uIWidget.enabled = true;
			}
			base.collider.enabled = true;
			tutorialSprite.spriteName = type.ToString();
			tutorialLabel.text = loc.Get(type.ToString());
			// Clearing the selection keeps an earlier selection from closing the panel on the next
			// Update.
			UICamera.selectedObject = null;
			base.enabled = true;
			Player.instance.EnableTutorial();
			TweenScale.Begin(base.gameObject, 0.1f, Vector3.one);
			base.audio.Play();
			SetSucceedTutorial(type, true);
		}
	}

	private bool IsSucceedTutorial(eMessageType type)
	{
		return PlayerPrefs.GetInt(type.ToString(), 0) == 1;
	}

	private void SetSucceedTutorial(eMessageType type, bool val)
	{
		PlayerPrefs.SetInt(type.ToString(), val ? 1 : 0);
	}

	public void SetDefault()
	{
		// Resets only the first eight values, PTTutorial0 through PTTutorial7.
		for (int i = 0; i < MessageTypeCount; i++)
		{
			SetSucceedTutorial((eMessageType)i, false);
		}
	}
}
