/*
 * Shows a terms-agreement screen with two checkboxes and two platform web views, and reports Done
 * through a PopupStd result handle once the user agrees. Show resets the checkboxes, places each
 * web view over a screen rectangle taken from marker objects, and moves the panel back 150 on z.
 * OnCheck1 and OnCheck2 recolor the labels and enable OK only when both boxes are checked.
 * OnOkTerms destroys both web views by URL, calls the handle, and hides the panel.
 */
using UnityEngine;

public class Terms : MonoBehaviour {

	public enum ePos{
		Left,
		LeftBottom,
		Right,
		RightBottom
	};
	
	public UICheckbox checkButton1;
	public UICheckbox checkButton2;
	public UIButton okButton;
	public UILabel okMent1;
	public UILabel okMent2;
	public UISprite okButtonSprite;
	
	PopupStd.ResultHandle m_ResultHandle = null;

	public UnityEngine.GameObject[] posObject;
	
	void Awake() {
	}
	
	// Use this for initialization
	void Start () {
	
	}

	/// <summary>
	/// The camera must be on the direct parent. When it is missing, this only logs an error and
	/// returns null, and Show uses the result without a check.
	/// </summary>
	UnityEngine.Camera GetCamera(UnityEngine.Transform trans) {
		UnityEngine.Camera camera = trans.parent.GetComponent<UnityEngine.Camera>();
		if (camera == null) {
			UnityEngine.Debug.LogError("Terms : Not found camera..");
		}
		return camera;
	}

	public void Show(PopupStd.ResultHandle resultHandle)
	{
		NNUtil.SetActive(gameObject, true);
		m_ResultHandle = resultHandle;
		okButton.isEnabled = false;
		checkButton1.isChecked = false;
		checkButton2.isChecked = false;
		// Running both check handlers after unchecking turns both labels white and leaves OK
		// disabled.
		OnCheck1();
		OnCheck2();
		UpdateOKButtonUI();

		UnityEngine.Camera camera = GetCamera(transform);
		// posObject must hold at least four markers, indexed by ePos. Each marker is projected to
		// screen pixels, where y grows upward.
		UnityEngine.Vector3 leftPos = camera.WorldToScreenPoint(posObject[(int)ePos.Left].transform.position);
		UnityEngine.Vector3 leftBottomPos = camera.WorldToScreenPoint(posObject[(int)ePos.LeftBottom].transform.position);
		UnityEngine.Vector3 rightPos = camera.WorldToScreenPoint(posObject[(int)ePos.Right].transform.position);
		UnityEngine.Vector3 rightBottomPos = camera.WorldToScreenPoint(posObject[(int)ePos.RightBottom].transform.position);

		int lpx = (int)leftPos.x;
		// Screen y is flipped to count from the top. Example with Screen.height 1080: leftPos
		// (100, 900) gives lpx 100 and lpy 180, and leftBottomPos (600, 300) gives lw 500 and lh
		// 1080 - 300 - 180 = 600.
		int lpy = Screen.height-(int)leftPos.y;
		int lw = (int)(leftBottomPos.x - lpx);
		int lh = Screen.height-(int)leftBottomPos.y - lpy;

		int rpx = (int)rightPos.x;
		int rpy = Screen.height-(int)rightPos.y;
		int rw = (int)(rightBottomPos.x - rpx);
		int rh = Screen.height-(int)rightBottomPos.y - rpy;

		// Both views are placed 20 pixels right of their marker. The same URLs are what OnOkTerms
		// passes to destroy them.
		OSPlatformData.CreateWebViewData first =  OSPlatformFactory.CreateCreateWebViewData(lpx + 20, lpy, lw, lh, Glocalization.instance.address.accepTermsURLFirst, null);
		OSPlatform.instance.CreateWebView(first);

		OSPlatformData.CreateWebViewData second =  OSPlatformFactory.CreateCreateWebViewData(rpx + 20, rpy, rw, rh, Glocalization.instance.address.accepTermsURLSecond, null);
		OSPlatform.instance.CreateWebView(second);

		gameObject.transform.localPosition = gameObject.transform.localPosition - new UnityEngine.Vector3(0, 0, 150f);

		//------ 로그 ----------//
		if(Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log("lpx : " + lpx + "lpy : " + lpy + "lw : " + lw + "lh : " + lh);
		}

		if(Glocalization.instance.spec.isDebugLog)
		{
			UnityEngine.Debug.Log("rpx : " + rpx + "rpy : " + rpy + "rw : " + rw + "rh : " + rh);
		}


	}

	void OnCheck1()
	{
		if(checkButton1.isChecked) 
		{
			okMent1.color = new UnityEngine.Color(245f / 255f, 149f / 255f, 47f / 255f, 1.0f);
		}else{
			okMent1.color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
		UpdateOKButtonUI();
	}

	void OnCheck2()
	{
		if(checkButton2.isChecked) 
		{
			okMent2.color = new UnityEngine.Color(245f / 255f, 149f / 255f, 47f / 255f, 1.0f);
		}else{
			okMent2.color = new UnityEngine.Color(1.0f, 1.0f, 1.0f, 1.0f);
		}
		
		UpdateOKButtonUI();
	}

	void UpdateOKButtonUI()
	{
		// OK is enabled only while both boxes are checked, so unchecking either one disables it
		// again.
		if(checkButton1.isChecked && checkButton2.isChecked)
		{
			okButton.isEnabled = true;
		}
		else
		{
			okButton.isEnabled = false;
		}
	}


	void OnOkTerms() {
		OSPlatformData.DestroyWebViewData urlData = OSPlatformFactory.CreateDestroyWebViewData(Glocalization.instance.address.accepTermsURLFirst);
		OSPlatform.instance.DestroyWebView(urlData);

		urlData = OSPlatformFactory.CreateDestroyWebViewData(Glocalization.instance.address.accepTermsURLSecond);
		OSPlatform.instance.DestroyWebView(urlData);

		// With no handle, the web views are still destroyed and the panel hidden, just without a
		// result being reported.
		if(m_ResultHandle != null)
		{
			PopupResult result = new PopupResult();
			result.resultType = PopupResult.eResultType.Done;
			m_ResultHandle(result);
		}
		NNUtil.SetActive(gameObject, false);
	}
}
