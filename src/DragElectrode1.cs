/*
 * Lets the player drag one electrode onto a fixed pointer spot, where it snaps into place. If the
 * other electrode is already placed, it also starts the machine and X-ray sequence. That sequence
 * is a chain of timed calls: Machine slides in and calls ShowXrayAnim, which after 0.5 s calls
 * ShowXrayPointer, which after 2.5 s calls RemoveMachine. RemoveMachine's Machine tween ends in
 * onComplete, which sets GameManager.Instance.isXrayDone, brings in NextTool and removes this
 * component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode1 : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;

	public GameObject ElectrodeAfterPick;
	public GameObject Electrode2;
	public GameObject Background;
	public GameObject Machine;
	public GameObject Xray;
	public GameObject XrayPointer;
	public GameObject NextTool;
	public GameObject ToolParticle;
	/// <summary>
	/// Set on the pointer hit and never cleared, so after placement every mouse handler here does
	/// nothing.
	/// </summary>
	bool isDrag;
	bool isMachine;



	void OnMouseDown()
	{

		if (!isDrag) {

			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);

			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			
			Pointer.transform.position = new Vector3(-0.187768f, -0.868176f);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);


		}
	}

	void OnMouseUp()
	{
		if (!isDrag) {
			
			iTween.MoveTo (gameObject, iTween.Hash ("x", -1.03f, "y", -4.49f, "time", 0.3f));
		
			gameObject.GetComponent<Animator> ().enabled = true;
			Pointer.SetActive (false);

		}
	}



	public void ShowXrayAnim()
	{
		Xray.SetActive (true);
		Invoke ("ShowXrayPointer",0.5f);

	}

	public void ShowXrayPointer()
	{
		XrayPointer.SetActive (true);
		iTween.ScaleTo (XrayPointer, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		Invoke ("RemoveMachine",2.5f);
	}

	public void RemoveMachine()
	{
		

		Background.SetActive (false);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Electrode2, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		// The callback rides on Machine's 0.5 s tween, not the 1 s electrode tweens, so onComplete
		// runs while the electrodes are still sliding away.
		iTween.MoveTo (Machine, iTween.Hash ("x", -8f,  "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));

	}


	void OnMouseDrag()
	{
		if (isDrag)
			return;
		Vector3 currentScreenPoint = new Vector3 (Input.mousePosition.x,Input.mousePosition.y, 0.0f);
		Vector3 currentPosititon = Camera.main.ScreenToWorldPoint (currentScreenPoint) + offset;
		transform.position = currentPosititon;
	
		if(GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			Pointer.SetActive (false);

			iTween.MoveTo(gameObject,iTween.Hash("x",-0.3f,"y",-1.2f,"time",0.3f));
			GetComponent<AudioSource> ().enabled = true;
			// Exact float test against 1, the x that DragElectrode2 snaps its object to.
			// DragElectrode2 tests for this script's -0.3 in the same way, so the electrode placed
			// second starts the machine.
			if (Electrode2.transform.localPosition.x == 1f) {
				iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowXrayAnim"));

				isMachine = true;
			}
			isDrag = true;
		}


	}

	void Update()
	{

		if (isMachine == true) {

			// Adds 0.01 alpha per frame, so a fully transparent background needs about 100 frames
			// to become opaque, and RGB is forced to white each step. isMachine stays set here,
			// and the alpha test alone stops the fade at 1.
			if (Background.GetComponent<tk2dSprite> ().color.a < 1f) {
				Background.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Background.GetComponent<tk2dSprite> ().color.a + 0.01f);


			}



		}


	}





	void onComplete()
	{
		Background.SetActive (false);
		GameManager.Instance.isXrayDone = true;
		iTween.MoveTo (NextTool, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		ToolParticle.SetActive (true);
		Destroy (gameObject.GetComponent<DragElectrode1> ());
	}




}
