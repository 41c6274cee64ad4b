using UnityEngine;
using System.Collections;

/// <summary>
/// A short notice over a dimmed background ("bought", "class up done"); it closes itself after
/// showTime seconds. The text is the localized key, with param filled into its {0}.
/// </summary>
public class CompleteBuyMent : MonoBehaviour
{
	public UILabel mentLabel;
	public UISprite background;
	public float showTime = 1.5f;

	public static CompleteBuyMent Create(Vector3 position, Color backgroundColor, string key, string param = null)
	{
		GameObject obj = Instantiate(Resources.Load("UI/Prefabs/CompleteBuyMent")) as GameObject;

		GameObject popupRoot = GameObject.FindGameObjectWithTag("Popup");
		if (popupRoot != null)
		{
			obj.transform.parent = popupRoot.transform;
			obj.transform.localRotation = Quaternion.identity;
			obj.transform.localScale = Vector3.one;
		}
		obj.transform.localPosition = position;

		CompleteBuyMent ment = obj.GetComponent<CompleteBuyMent>();
		ment.background.color = backgroundColor;
		string text = Localization.instance.Get(key);
		ment.mentLabel.text = (param == null) ? text : string.Format(text, param);
		ment.StartCoroutine(ment.Close());
		return ment;
	}

	IEnumerator Close()
	{
		yield return new WaitForSeconds(showTime);
		Destroy(gameObject);
	}
}
