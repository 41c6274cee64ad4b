using UnityEngine;

public class RotationCar : MonoBehaviour {

    private Transform customTransform;
    public float rotation = 0.0f;
    public float delayTime = 0.0f;

	// Use this for initialization
	void Start ()
    {
        customTransform = transform;
	}

	// Update is called once per frame
	void Update ()
    {
        // Rotation starts only after delayTime seconds; rotation is in degrees per second about
        // the up axis.
        if (delayTime > 0)
        {
            delayTime -= Time.deltaTime;
            return;
        }

        customTransform.Rotate(Vector3.up, Time.deltaTime * rotation);
	}
}
