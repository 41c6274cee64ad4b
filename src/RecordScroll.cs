using UnityEngine;

/// <summary>
/// Clamps a scrolling list between its start position and a bottom limit set by the number of
/// buttons.
/// </summary>
public class RecordScroll : MonoBehaviour {

	public Vector3 beginPos;
	public Vector3 endPos;
	public UIButton[] buttons; // 모든 컴포넌트를 알아들이게;
	
	private float imageHeight = 87; // 이미지 갯수를 알면 구할 수 있다.

	// Use this for initialization
	void Awake() {
	
		beginPos = gameObject.transform.localPosition;
				
		buttons = GetComponentsInChildren<UIButton>();
		
		endPos.x = beginPos.x;
		// The bottom limit is buttons times 87; for example, 10 buttons give 870.
		endPos.y = buttons.Length * imageHeight ;
		endPos.z = beginPos.z;
				
	}
	
	void Start () {		
	}
	
	// Update is called once per frame
	void Update () {
			
		// Runs each frame after dragging, pulling the list back inside the limits on both ends.
		if(transform.localPosition.y < beginPos.y) {
			transform.localPosition = beginPos;
		}
		
		if( transform.localPosition.y > endPos.y) {
			transform.localPosition = endPos;
		}
	}	
}
