/*
 * Handles dropping the fusion bone into place. A press puts the pointer on FusionBone's position
 * and dragging follows the cursor. On overlap with the pointer, the dragged piece shrinks to
 * nothing while FusionBone appears. The shrink tween then calls RemoveClamp, which opens both
 * clamps and moves the bones over 1 s. The LowerBone tween's end calls onComplete, which sends the
 * clamp and wrench away and removes this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragFusionBone : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject FusionBone;
	public GameObject Pointer;
	public GameObject LowerBone;
	public GameObject UpperBone;
	public GameObject LowerClamp;
	public GameObject UpperClamp;
	public GameObject Clamp;
	public GameObject Wrench;
	public GameObject ToolParticle;
	public GameObject LoadingScreen;
	/// <summary>
	/// Set on the hit and never cleared, so a finished drop ignores further presses, drags and
	/// releases.
	/// </summary>
	bool isDrag;




	void OnMouseDown()
	{
		if (!isDrag) {
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			Pointer.transform.position = FusionBone.transform.position;
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) {
			// Rest spot the piece returns to when released away from the pointer.
			iTween.MoveTo (gameObject, iTween.Hash ("x",0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	public void RemoveClamp()
	{
		iTween.RotateTo (UpperClamp, iTween.Hash ("z", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.RotateTo (LowerClamp, iTween.Hash ("z", 8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (UpperBone, iTween.Hash ("y",-0.7247735f,"time", 1f, "easetype", iTween.EaseType.linear));
		// Only this tween carries the callback, but all four tweens run 1 s linear, so onComplete
		// fires as they end together.
		iTween.MoveTo (LowerBone, iTween.Hash ("y",-1.096501f, "time", 1f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));

	}

	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y, 0.0f);
		Vector3 currentPosititon = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		transform.position = currentPosititon;

		// Tested against the pointer, which sits on FusionBone, since FusionBone is switched on only
		// after the hit.
		if(GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			// RemoveClamp waits for this 0.5 s shrink, so the clamps open only after the dragged
			// piece has vanished.
			iTween.ScaleTo (gameObject, iTween.Hash ("x", 0f, "y", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","RemoveClamp"));
			FusionBone.SetActive (true);
			Pointer.SetActive (false);
			isDrag = true;
		}


	}

	void onComplete()
	{
		// Runs once, after the bones settle. Destroying this component stops further mouse
		// handling while leaving the object in the scene.
		ToolParticle.SetActive(true);
		iTween.MoveTo (Clamp, iTween.Hash ("x",-8.0f ,"time", 0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo (Wrench, iTween.Hash ("y",-4.0f ,"time", 0.3f));
		Destroy (gameObject.GetComponent<DragFusionBone> ());
	}
}
