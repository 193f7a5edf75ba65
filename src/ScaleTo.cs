/*
 * Pulses its object's scale forever. It shrinks x and y by Speed each frame until y is at most
 * ScaleDown, then grows them until x is at least ScaleUp. The step is per frame, so the pulse rate
 * follows the frame rate.
 */
using UnityEngine;

public class ScaleTo : MonoBehaviour {
	bool isScalein =true;bool isScaleOut = false;
	public float ScaleUp, ScaleDown, Speed;
	// Use this for initialization
	void Start () 
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
		if(isScalein)
		{
			// z is forced to 0 every frame, whatever scale was set before, so a z such as 0.8 is
			// lost once this runs.
			gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x -Speed, gameObject.transform.localScale.y - Speed, 0);
			if(gameObject.transform.localScale.y <= ScaleDown)
			{
				isScalein = false;
				isScaleOut = true;
			}
		}
		// When the shrink phase ends, this grow step runs in the same frame. With Speed 0.01 and
		// ScaleDown 0.9, y reaches 0.9 and comes back to 0.91 before the frame ends.
		if(isScaleOut)
		{
			gameObject.transform.localScale = new Vector3(gameObject.transform.localScale.x +Speed, gameObject.transform.localScale.y + Speed, 0);
			if(gameObject.transform.localScale.x >= ScaleUp)
			{
				isScalein = true;
				isScaleOut = false;
			}
		}
	}
}
