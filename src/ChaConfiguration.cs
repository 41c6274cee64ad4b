/*
 * Test configuration component reached through a lazily created singleton, which instantiates a
 * prefab from Resources and exposes the edit-mode login ID chosen by index.
 */
using UnityEngine;


// test configuration
#pragma warning disable 0414
public class ChaConfiguration : MonoBehaviour
{
    public int m_EditModeLoginIndex = 0;            // index key for edit mode login (to test packet process between Authd and Billingd)

    public string[] m_EditModeLoginIDArray = new string[10];

#region instance

	private static ChaConfiguration ms_Instance = null;
	public static ChaConfiguration instance
	{
		get
		{
			if (ms_Instance == null) {
                // On first access the prefab is instantiated and kept across scene loads, so later
                // accesses return the same component.
                GameObject chaConfiguration = Instantiate(Resources.Load("System/ChaConfiguration")) as GameObject;
                DontDestroyOnLoad( chaConfiguration );
				ms_Instance = chaConfiguration.GetComponent<ChaConfiguration>();
			}
			return ms_Instance;
		}
	}
#endregion // instance    

    /// <summary>
    /// Indexes the array directly, so an index below 0 or at least the array length (10 by default)
    /// throws.
    /// </summary>
    public string editModeLoginID { get {  return m_EditModeLoginIDArray[m_EditModeLoginIndex]; } }
        

}
#pragma warning restore 0414
