/*
 * Base for anything shown as a tab page: activation toggles the page's own object, and the owning
 * dialog is set by the page data that creates it.
 */
using UnityEngine;

public class NNTabDialogPage : MonoBehaviour
{
	protected virtual void Awake(){

	}

	protected virtual void Start(){

	}

	protected virtual void Update(){

	}

	public NNTabDialog parents
	{
		get{ return m_Parent; }
		set{ m_Parent = value; }
	}

	public virtual void OnActive()
	{
		NNUtil.SetActive(gameObject, true);
	}

	public virtual void OnDeactive()
	{
		NNUtil.SetActive(gameObject, false);
	}

	public virtual void OnInitialize()
	{

	}

	protected NNTabDialog								m_Parent;
}
