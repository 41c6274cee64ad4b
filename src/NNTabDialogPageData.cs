/*
 * Links one tab page to its optional checkbox for a tab dialog. MakeInstance creates a helper
 * child under the dialog. Init hooks the checkbox so that a tick sends SetActiveTab with this
 * tab's index to the parent object. It then prepares the page, running OnInitialize while the page
 * is briefly active, and leaves it hidden. SetActive and SetDeactive keep the checkbox's ticked
 * and enabled states in step with the page's own activation.
 */
using UnityEngine;
using System;

public class NNTabDialogPageData : MonoBehaviour
{
	private NNTabDialogPageData()
	{
		// Counts instances; MakeInstance puts the count in each new object's name.
		ms_InstanceIndex++;
	}
	protected static int							ms_InstanceIndex = 0;

	//Destructor invoke when object is being collected by GC
	~NNTabDialogPageData()
	{
		ms_InstanceIndex--;
	}

	public static NNTabDialogPageData MakeInstance(GameObject parentsObject)
	{
		// Example: with two instances counted, the new object is named --NNTabDialogPageData(2).
		GameObject go = new GameObject("--" + typeof(NNTabDialogPageData).ToString() + "(" +
			ms_InstanceIndex + ")", typeof(NNTabDialogPageData));
		NNTabDialogPageData data = go.GetComponent<NNTabDialogPageData>();
		NNUtil.SetParent(go, parentsObject, false);

		return data;
	}

	public void OnCheckBox(bool isChecked)
	{
		if(isChecked)
		{
			// Only ticks act. The message goes to the helper's parent, the dialog object set in
			// MakeInstance, and RequireReceiver logs an error if nothing there handles
			// SetActiveTab.
			transform.parent.gameObject.SendMessage("SetActiveTab", m_TabIndex, SendMessageOptions.RequireReceiver);
		}
	}

	void _AttachEventReceiverToButton(bool isSet)
	{
		if(isSet)
		{
			m_PageButtionUI.eventReceiver = gameObject;
			// The checkbox calls OnCheckBox on this object by name.
			m_PageButtionUI.functionName = "OnCheckBox";
		}
		else
		{
			m_PageButtionUI.eventReceiver = null;
		}
	}

	public void Init(int tabIndex, GameObject prefab, UICheckbox pageButton, NNTabDialog parent)
	{
		m_TabIndex = tabIndex;
		m_PageButtionUI = pageButton;
		if(m_PageButtionUI != null)
		{
			_AttachEventReceiverToButton(true);
			m_PageButtionUI.isChecked = false;
		}

		// A page with no parent is treated as a prefab and cloned; one already in a hierarchy is
		// used as is and moved under the dialog.
		if(prefab.transform.parent == null)
		{
			m_PagePrefab = Instantiate(prefab) as GameObject;
			m_Instance = m_PagePrefab.GetComponent<NNTabDialogPage>();
		}
		else
		{
			m_PagePrefab = prefab;
			m_Instance = m_PagePrefab.GetComponent<NNTabDialogPage>();
		}

		// Made active for its initialization, then hidden until its tab is selected.
		NNUtil.SetActive(m_Instance.gameObject, true);
		NNUtil.SetParent(m_Instance.gameObject, parent.gameObject, false);
		m_Instance.parents = parent;
		// Nested tab dialogs already run OnInitialize from their own Awake, so it is not repeated
		// here.
		if((m_Instance is NNTabDialog) == false)
			m_Instance.OnInitialize();
		NNUtil.SetActive(m_Instance.gameObject, false);

		if(m_Instance == null)
		{
			Debug.LogError("[ NNTabDialog ] pagePrefab is not NNTabDialogPage Base");
			return;
		}
	}

	public void SetLockCheckBox(bool isLock)
	{
		// The active tab's checkbox stays disabled, as SetActive left it, whatever the lock.
		if(m_IsActive == true)
			return;

		if(m_PageButtionUI != null)
		{
			m_PageButtionUI.enabled = !isLock;
		}
	}

	public void SetVisibleCheckBox(bool visible)
	{
		if(m_PageButtionUI != null)
			NNUtil.SetActive(m_PageButtionUI.gameObject, visible);
	}

	public void SetActive()
	{
		if(m_PageButtionUI != null)
		{
			NNUtil.SetActive(m_PageButtionUI.gameObject, true);

			// Detached while ticking so the change does not call OnCheckBox and send SetActiveTab
			// again.
			_AttachEventReceiverToButton(false);
			m_PageButtionUI.isChecked = true;
			// Disabling the ticked box keeps it from being clicked again while its tab is showing.
			m_PageButtionUI.enabled = false;
			_AttachEventReceiverToButton(true);
		}

		m_IsActive = true;
		m_Instance.OnActive();
	}

	public void SetDeactive()
	{
		if(m_PageButtionUI != null)
		{
			m_PageButtionUI.isChecked = false;
			m_PageButtionUI.enabled = true;
		}

		m_IsActive = false;
		m_Instance.OnDeactive();
	}
	
	protected UICheckbox							m_PageButtionUI = null;
	
	protected GameObject							m_PagePrefab = null;
	protected int									m_TabIndex = 0;
	
	protected NNTabDialogPage 						m_Instance = null;
	
	protected bool									m_IsActive = false;
}
