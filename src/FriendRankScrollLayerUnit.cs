/*
 * One pooled row in the friend rank scroll. Set stores a rank record. DoActive builds the content
 * child from the prefab on first use and fills it once per record. Clear hides the row, detaches
 * it and destroys the content child so the row can be reused.
 */
using UnityEngine;

public class FriendRankScrollLayerUnit : MonoBehaviour 
{
	protected CRSystem.RankData m_RankData;
	protected FriendRankScrollUnit m_ContentsUnit = null;
	protected GameObject m_ContentsUnitPrefab;
	
	protected bool m_IsInitUpdateUI = false;
	public bool isInitUpdateUI{ get{ return m_IsInitUpdateUI; } set { m_IsInitUpdateUI = value; } }
    void Awake()
    {
    }
	
	public void Clear()
	{
		DoDeactive();
		
		m_IsInitUpdateUI = false;
		gameObject.transform.parent = null;
        m_RankData = null;
		
		if( m_ContentsUnit )
		{
			// The content child is destroyed instead of reused, so the next DoActive builds it
			// again from whichever prefab Set stored.
			GameObject.DestroyImmediate(m_ContentsUnit.gameObject);
			m_ContentsUnit = null;
		}
	}
	
	public void Set(CRSystem.RankData data, GameObject contentsPrefab)
	{
		// Passing the same record again keeps m_IsInitUpdateUI, so the UI is not filled a second
		// time.
		if( m_RankData == data )
			return;

        m_ContentsUnitPrefab = contentsPrefab;
		m_RankData = data;
		m_IsInitUpdateUI = false;
	}
	
	public void DoActive()
	{
		NNUtil.SetActive(gameObject, true);
		MakeContentsUnit();
		
		// The fill runs only once after each Set; later activations during scrolling only show the
		// row.
		if( m_IsInitUpdateUI == false )
		{
			UpdateUIAll();
			m_IsInitUpdateUI = true;
		}
	}
	
	public void DoDeactive()
	{
		NNUtil.SetActive(gameObject, false);
	}
	
	public void UpdateUIAll()
	{
		// m_ContentsUnit must already exist, which DoActive ensures by calling MakeContentsUnit
		// first.
		m_ContentsUnit.Set(m_RankData);
        m_ContentsUnit.UpdateUIAll();
	}
	
	private void MakeContentsUnit()
	{
		if( m_ContentsUnit != null ) 
			return;
		
		GameObject unitObj = Instantiate(m_ContentsUnitPrefab) as GameObject;
		unitObj.name = "Contents";
		m_ContentsUnit = unitObj.GetComponent<FriendRankScrollUnit>();
       	NNUtil.SetParent( m_ContentsUnit.gameObject, gameObject, true );
	}
}
