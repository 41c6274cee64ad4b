/*
 * Registers itself as Player.instance.numeric in Start and spawns number displays: each
 * SetNumerick call instantiates the unit prefab under this object and passes it the type, number
 * and target object.
 */
using UnityEngine;

public class InGameNumeric : MonoBehaviour {
    
    public GameObject inGameNemericUnit;
    
	// Use this for initialization
	void Awake () {
	
	}
    
	// Use this for initialization
	void Start () {

        Player.instance.numeric = this;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    public void SetNumerick(InGameNumericUnit.NumericType type, int num, GameObject transObject)
    {
        GameObject inGameNumericUnitObj = GameObject.Instantiate(inGameNemericUnit) as GameObject;
       
        // The new instance is put on the "UI" layer before it is parented and initialised.
        inGameNumericUnitObj.layer = LayerMask.NameToLayer("UI");
        GOStatic.SetParent(inGameNumericUnitObj, this.gameObject);
        InGameNumericUnit igNumericUnit = inGameNumericUnitObj.GetComponent<InGameNumericUnit>();
        igNumericUnit.Init(type, num, transObject);
    }
}
