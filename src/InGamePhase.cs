using UnityEngine;


public class InGamePhase : MonoBehaviour {

    public InGamePhase nextPhaseObject;

	// Use this for initialization
	protected virtual  void Start () {
        
	}
	
	// Update is called once per frame
    protected virtual void Update()
    {
	
	}

    public virtual void Play()
    {

    }

    /// <summary>
    /// Phases form a chain; the last one has no next phase, so nothing happens after it.
    /// </summary>
    public virtual void NextPhase()
    {
        if (nextPhaseObject != null)
            nextPhaseObject.Play();
    }
}
