using UnityEngine;

public class IphoneHideButton : MonoBehaviour
{

    public GameObject[] hiddenButton;
    
    // Use this for initialization
    void Start()
    {
    #if UNITY_IPHONE
        foreach (GameObject button in hiddenButton)
        {
            NGUITools.SetActive(button, false);
        }
    #endif
    }
}
