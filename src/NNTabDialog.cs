/*
 * Builds a tab dialog from parallel inspector arrays. On Awake it checks that the tab count
 * matches the page array, then creates one page-data helper per tab, pairing each page with the
 * checkbox at the same index when one exists. Every switch goes through _ChangeActiveTab, which
 * filters out out-of-range, repeated and locked requests before _DoChangeTab hides the old page
 * and shows the new one. m_CurrentActiveTabIndex is reset to -1 on hide, while
 * m_SaveCurrentTabIndex survives so a reopened dialog can return to it. Because it derives from
 * the page class, a tab dialog can itself serve as a page.
 */
using UnityEngine;
using System.Collections.Generic;

public class NNTabDialog : NNTabDialogPage
{
	public 	int				m_TabCount;
	public 	UICheckbox[]	m_TabCheckBoxArray;
	public	GameObject[]	m_TabPageArray;
	/// <summary>
	/// Tab opened on first activation, and on every activation when remembering is off; Awake
	/// rejects values at or above m_TabCount.
	/// </summary>
	public 	int				m_FirstVisibleTabIndex;
	/// <summary>
	/// When true, reactivation returns to m_SaveCurrentTabIndex instead of m_FirstVisibleTabIndex.
	/// </summary>
	public 	bool			m_IsRememberPrevTabIndexOnReActive;
	/// <summary>
	/// Only a root dialog activates itself in Start; other dialogs are shown only through an
	/// explicit OnActive call.
	/// </summary>
	public	bool			m_IsRootDialog;

	/// <summary>
	/// While set, _ChangeActiveTab ignores every request, including the forced one from OnActive.
	/// </summary>
	protected bool									m_IsLockTabChange;
	protected List<NNTabDialogPageData>				m_PageDataList = new List<NNTabDialogPageData>();
	/// <summary>
	/// -1 while no tab is showing; _GetTabData returns null for it, so the first change has no page
	/// to hide.
	/// </summary>
	protected int									m_CurrentActiveTabIndex = -1;
	/// <summary>
	/// Last tab switched to; it is not cleared on deactivation, which lets OnActive restore it and
	/// OnDeactive find the page to hide.
	/// </summary>
	protected int									m_SaveCurrentTabIndex = -1;
	/// <summary>
	/// Turns off the root dialog's self-activation; it only matters if it is set before Start runs.
	/// </summary>
	protected bool									m_IsRootDialogAutoActive = true;
	
	public bool isRootDialogAutoActive
	{
		get { return m_IsRootDialogAutoActive; }
		set { m_IsRootDialogAutoActive = value; }
	}

	protected override void Awake()
	{
		base.Awake();
		// If validation fails, OnInitialize, page creation and OnFinalInitialize are all skipped.
		if(_InvalidCheck() == false)
			return;
		
		OnInitialize();
		for(int index = 0; index < m_TabCount; ++index)
		{
			NNTabDialogPageData	pageData = NNTabDialogPageData.MakeInstance(gameObject);
			UICheckbox pageButton = null;
			// Fewer checkboxes than tabs is allowed: the trailing tabs get a null button and can
			// only be switched from code.
			if(m_TabCheckBoxArray.Length > index)
				pageButton = m_TabCheckBoxArray[index];

			// List position must equal tab index, because _GetTabData indexes m_PageDataList
			// directly with the tab index.
			pageData.Init(index, m_TabPageArray[index], pageButton, this);
			m_PageDataList.Add(pageData);
		}
		// Runs after every page exists, so overrides can use the full page data list.
		OnFinalInitialize();
	}


	protected override void Start()
	{
		base.Start();

		if(m_IsRootDialog && isRootDialogAutoActive == true)
			OnActive();
	}

	public void SetActiveTab(int tabIndex)
	{
		_ChangeActiveTab(tabIndex, false);
	}

	/// <summary>
	/// Besides blocking code-driven changes, the lock is pushed to each page's checkbox;
	/// SetLockCheckBox leaves the active tab's checkbox untouched.
	/// </summary>
	public void SetLockTabChange(bool isLock)
	{
		m_IsLockTabChange = isLock;

		foreach(NNTabDialogPageData data in m_PageDataList)
		{
			data.SetLockCheckBox(m_IsLockTabChange);
		}
	}

	public override void OnInitialize()
	{
		base.OnInitialize();
	}

	protected virtual void OnFinalInitialize()
	{
	}

	protected override void Update()
	{
		base.Update();
	}

	protected void _AllVisibleCheckBox(bool visible)
	{
		foreach(NNTabDialogPageData data in m_PageDataList)
		{
			data.SetVisibleCheckBox(visible);
		}
	}

	public override void OnActive()
	{
		base.OnActive();

		// Example: with m_FirstVisibleTabIndex 0, remembering on and tab 2 last shown, the first
		// activation opens tab 0 and a later one reopens tab 2.
		int newTabIndex = 0;
		if(m_SaveCurrentTabIndex == -1)
		{
			newTabIndex = m_FirstVisibleTabIndex;
		}
		else if(m_IsRememberPrevTabIndexOnReActive == false)
		{
			newTabIndex = m_FirstVisibleTabIndex;
		}
		else
		{
			newTabIndex = m_SaveCurrentTabIndex;
		}

		// Forced so the starting tab is activated even when its index equals the current one.
		_ChangeActiveTab(newTabIndex, true);
	}

	public override void OnDeactive()
	{
		base.OnDeactive();

		// The saved index names the page last shown, since _DoChangeTab keeps both indices equal
		// while a tab is active.
		NNTabDialogPageData lastActiveTab = _GetTabData(m_SaveCurrentTabIndex);
		if(lastActiveTab != null)
			lastActiveTab.SetDeactive();
		m_CurrentActiveTabIndex = -1;
	}

	/// <summary>
	/// Checks run in this order: range, then same tab (skipped when forced), then lock. The range
	/// check only rejects indices at or above m_TabCount.
	/// </summary>
	public void _ChangeActiveTab(int tabIndex, bool force)
	{
		if(_IsValidTabIndex(tabIndex) == false)
			return;

		if(force == false && m_CurrentActiveTabIndex == tabIndex)
			return;

		if(m_IsLockTabChange == true)
			return;

		_DoChangeTab(tabIndex);
	}

	public virtual void OnChangedTab(int prevTabIndex, int curTabIndex)
	{

	}

	bool _InvalidCheck(){
		bool	isError = false;            
		// Only the page count must match m_TabCount; checkboxes are optional and are not counted.
		if(m_TabCount != m_TabPageArray.Length)
			isError = true;

		if(isError == false)
		{
			if(m_FirstVisibleTabIndex >= m_TabCount)
				isError = true;
		}
   
		if(isError)
		{
			Debug.LogError("[ NNTabDialog ] Fail Awake");
			return false;
		}
		return true;
	}

	
	void _DoChangeTab(int tabIndex)
	{
		// With nothing active the current index is -1, so there is no previous page to hide.
		NNTabDialogPageData	lastActiveTab = _GetTabData(m_CurrentActiveTabIndex);
		NNTabDialogPageData	newActiveTab = _GetTabData(tabIndex);

		if(lastActiveTab != null)
			lastActiveTab.SetDeactive();

		newActiveTab.SetActive();

		// Receives the previous saved index, which is -1 on the very first switch and still holds
		// the last tab after a deactivation.
		OnChangedTab(m_SaveCurrentTabIndex, tabIndex);

		m_SaveCurrentTabIndex = tabIndex;
		m_CurrentActiveTabIndex = tabIndex;
	}

	NNTabDialogPageData _GetTabData(int tabIndex)
	{
		// Negative indices, the -1 sentinel included, yield null; any other index is used directly
		// as a list position.
		if(tabIndex < 0)
			return null;
		return m_PageDataList[tabIndex];
	}

	bool _IsValidTabIndex(int tabIndex)
	{
		if(tabIndex >= m_TabCount)
			return false;

		return true;
	}
}
