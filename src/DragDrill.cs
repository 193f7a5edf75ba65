/*
 * Drives a six-step drilling interaction. Each press shows a pointer over the next hole in
 * DrillHoles, and dragging moves the drill with the cursor. When DrillAfterPick's box overlaps the
 * pointer, the hole grows in while a Tray tween runs as a two-second timer. That tween's
 * completion calls GoBackToPosition, which returns the drill and, through OpenDrag, advances count
 * to the next hole. After the sixth hole the drill slides off, and onComplete lowers Rod and
 * removes this component. iTween finds each callback by its string name, so renaming these methods
 * breaks the chain.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragDrill : MonoBehaviour {

	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject DrillAfterPick;
	public GameObject Pointer;
	public GameObject DrillHoles;
	public GameObject Rod;
	public GameObject Tray;
	public GameObject ToolParticle;
	/// <summary>
	/// Set on a hole hit so OnMouseDrag stops following the cursor while tweens move the drill.
	/// Only OnMouseDown clears it, so following resumes only after a fresh press.
	/// </summary>
	bool isDrag;
	/// <summary>
	/// True from a hole hit until OpenDrag runs. While it is set, OnMouseDown and OnMouseUp ignore
	/// input, so a release during drilling cannot pull the drill off the hole.
	/// </summary>
	bool iscollide;
	/// <summary>
	/// One-based hole number: hole n uses DrillHoles child n-1, so DrillHoles needs at least six
	/// children. It changes only in OpenDrag.
	/// </summary>
	int count=1;


	void OnMouseDown()
	{
		if (!iscollide) {
			ToolParticle.SetActive(false);

			// Cleared here rather than in OpenDrag, so the drill stays still after returning to
			// rest until the player presses again.
			isDrag = false;
			// Sound plays only while held and unmuted. OnMouseUp and GoBackToPosition switch it
			// off again.
			if (!GameManager.Instance.isMute)
			gameObject.GetComponent<AudioSource> ().enabled = true;
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
			// Keeps the grab point under the cursor. For example, with the drill at (0, -4.0211)
			// and the cursor mapping to (0.2, -4.0), offset is (-0.2, -0.0211), and OnMouseDrag
			// adds it back every frame.
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			// Swaps the idle model for DrillAfterPick until release or return. OnMouseDrag tests
			// DrillAfterPick's collider against the pointer, not this object's collider.
			gameObject.GetComponent<MeshRenderer> ().enabled = false;
			DrillAfterPick.SetActive (true);
			gameObject.GetComponent<Animator> ().enabled = false;
			// Puts the pointer on the hole for this step. For example, count 3 places it on
			// DrillHoles child 2.
			if(count==1)
			{

				Pointer.transform.position=DrillHoles.transform.GetChild(0).gameObject.transform.position;
				Pointer.SetActive (true);
			}

			if(count==2)
			{
			
				Pointer.transform.position=DrillHoles.transform.GetChild(1).gameObject.transform.position;
				Pointer.SetActive (true);
			}
			if(count==3)
			{

				Pointer.transform.position=DrillHoles.transform.GetChild(2).gameObject.transform.position;
				Pointer.SetActive (true);
			}
			if(count==4)
			{

				Pointer.transform.position=DrillHoles.transform.GetChild(3).gameObject.transform.position;
				Pointer.SetActive (true);
			}
			if(count==5)
			{

				Pointer.transform.position=DrillHoles.transform.GetChild(4).gameObject.transform.position;
				Pointer.SetActive (true);
			}
			if(count==6)
			{

				Pointer.transform.position=DrillHoles.transform.GetChild(5).gameObject.transform.position;
				Pointer.SetActive (true);
			}
		
		}
	}

	void OnMouseUp()
	{
		if (!iscollide) {
			
			// Returns to the rest spot (0, -4.0211), which GoBackToPosition also uses.
			iTween.MoveTo (gameObject, iTween.Hash ("x",0f, "y", -4.0211f, "time", 0.3f));
			gameObject.GetComponent<AudioSource> ().enabled = false;
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);
		}
	}

	/// <summary>
	/// Called only as the completion of the Tray tween after a hit. For counts 1 to 5 it tweens the
	/// drill back to rest, then calls OpenDrag to unlock input and advance count. For count 6 it
	/// sends the drill off screen and ends in onComplete instead, so count never goes past 6
	/// through this path.
	/// </summary>
	public void GoBackToPosition()
	{
		gameObject.GetComponent<AudioSource> ().enabled = false;


	
			
		
		if (count == 1) {

			DrillHoles.transform.GetChild(0).gameObject.SetActive(true);

			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
		}

		if (count == 2) {

			DrillHoles.transform.GetChild(1).gameObject.SetActive(true);

			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
		}
		if (count == 3) {

			DrillHoles.transform.GetChild(2).gameObject.SetActive(true);

			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
		}
		if (count == 4) {

			DrillHoles.transform.GetChild(3).gameObject.SetActive(true);

			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
		}
		if (count == 5) {

			DrillHoles.transform.GetChild(4).gameObject.SetActive(true);

			iTween.MoveTo (gameObject, iTween.Hash ("x", 0f, "y", -4.0211f, "time", 0.3f,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
		}
		if (count == 6) {

			DrillHoles.transform.GetChild(5).gameObject.SetActive(true);

			// Only x is given, so the drill keeps the y it had over the sixth hole while it slides
			// to x -8.
			iTween.MoveTo (gameObject, iTween.Hash ("x",-8f ,"time", 0.3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
			gameObject.GetComponent<MeshRenderer> ().enabled = true;
			DrillAfterPick.SetActive (false);
			gameObject.GetComponent<Animator> ().enabled = true;
		}


		

	}

	/// <summary>
	/// Runs only when the return tween finishes, so the next hole becomes available only once the
	/// drill is back at rest.
	/// </summary>
	public void OpenDrag()
	{
		iscollide = false;
		count = count+1;
	}



	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y, 0.0f);
		Vector3 currentPosititon = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		transform.position = currentPosititon;



		// count changes only in OpenDrag, so at most one of these branches runs per call.
		if (count == 1) {

			if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {

				Pointer.SetActive (false);
				DrillHoles.transform.GetChild (0).gameObject.SetActive (true);
				// The hole starts at zero scale and the next tween grows it to 1 over 2 s. The
				// Tray tween uses the same 2 s, linear, so its callback fires as the hole reaches
				// full size.
				DrillHoles.transform.GetChild (0).gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
				// Parks the drill 0.85 right of and 0.3 below the hole. For example, a hole at (1,
				// 2) puts the drill at (1.85, 1.7).
				iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (0).gameObject.transform.position.x + 0.85f, "y", DrillHoles.transform.GetChild (0).gameObject.transform.position.y - 0.3f, "time", 0.3f));
				iTween.ScaleTo (DrillHoles.transform.GetChild (0).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
				// The Tray tween doubles as the timer whose end calls GoBackToPosition.
				iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
				// isDrag stops the cursor following, and iscollide blocks mouse up and down until
				// OpenDrag clears it.
				isDrag = true;
				iscollide = true;
			} 
		}
		if (count == 2) {
			if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				DrillHoles.transform.GetChild (1).gameObject.SetActive (true);
				DrillHoles.transform.GetChild (1).gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
				iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (1).gameObject.transform.position.x + 0.85f, "y", DrillHoles.transform.GetChild (1).gameObject.transform.position.y - 0.3f, "time", 0.3f));
				iTween.ScaleTo (DrillHoles.transform.GetChild (1).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
				Pointer.SetActive (false);
				iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
				isDrag = true;
				iscollide = true;
			}
		}
			
			
			
			
		if (count == 3) {
			if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				// Same steps as count 1 with child index 2. The calls are ordered differently, but
				// all of them start within this one call.
				iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (2).gameObject.transform.position.x + 0.85f, "y", DrillHoles.transform.GetChild (2).gameObject.transform.position.y - 0.3f, "time", 0.3f));
				DrillHoles.transform.GetChild (2).gameObject.SetActive (true);
				DrillHoles.transform.GetChild (2).gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
				iTween.ScaleTo (DrillHoles.transform.GetChild (2).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
				Pointer.SetActive (false);
				iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 4) {
			if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (3).gameObject.transform.position.x + 0.85f, "y", DrillHoles.transform.GetChild (3).gameObject.transform.position.y - 0.3f, "time", 0.3f));
				DrillHoles.transform.GetChild (3).gameObject.SetActive (true);
				DrillHoles.transform.GetChild (3).gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
				iTween.ScaleTo (DrillHoles.transform.GetChild (3).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
				Pointer.SetActive (false);
				iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 5) {
			if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (4).gameObject.transform.position.x + 0.85f, "y", DrillHoles.transform.GetChild (4).gameObject.transform.position.y - 0.3f, "time", 0.3f));
				DrillHoles.transform.GetChild (4).gameObject.SetActive (true);
				DrillHoles.transform.GetChild (4).gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
				iTween.ScaleTo (DrillHoles.transform.GetChild (4).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
				Pointer.SetActive (false);
				iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
				isDrag = true;
				iscollide = true;
			}
		}
		if (count == 6) {
			if (DrillAfterPick.GetComponent<BoxCollider> ().bounds.Intersects (Pointer.GetComponent<BoxCollider> ().bounds)) {
				iTween.MoveTo (gameObject, iTween.Hash ("x", DrillHoles.transform.GetChild (5).gameObject.transform.position.x + 0.85f, "y", DrillHoles.transform.GetChild (5).gameObject.transform.position.y - 0.3f, "time", 0.3f));
				DrillHoles.transform.GetChild (5).gameObject.SetActive (true);
				DrillHoles.transform.GetChild (5).gameObject.transform.localScale = new Vector3 (0f, 0f, 0f);
				iTween.ScaleTo (DrillHoles.transform.GetChild (5).gameObject, iTween.Hash ("x", 1f, "y", 1f, "time", 2f, "easetype", iTween.EaseType.linear));
				Pointer.SetActive (false);
				iTween.MoveTo (Tray, iTween.Hash ("x", 0f, "y", -4.09f, "time", 2f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "GoBackToPosition"));
				isDrag = true;
				iscollide = true;
			}
		}
			
	}
		

	/// <summary>
	/// Reached only after the sixth hole. Destroying this component leaves the GameObject in the
	/// scene but ends all mouse handling by this script.
	/// </summary>
	void onComplete()
	{
		ToolParticle.SetActive (true);
		iTween.MoveTo (Rod, iTween.Hash ("y",-4f, "time", 0.3f));
		Destroy (gameObject.GetComponent<DragDrill> ());
	}
}
