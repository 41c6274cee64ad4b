/*
 * On exit, sends functionName to eventObject when both are set, then destroys this object at once.
 */
using UnityEngine;

public class RankBackgound : MonoBehaviour {

    public GameObject eventObject;
    public string functionName;
    
    // Use this for initialization
    void Start () {
	    
    }

    public void OnExit()
    {
        if ( eventObject != null && string.IsNullOrEmpty(functionName) == false )
            eventObject.SendMessage(functionName);

        DestroyImmediate(gameObject);
    }
}
