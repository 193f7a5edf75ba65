/*
 * Mirrors DragElectrode1 for the second electrode. A press shows the pointer at a fixed spot, and
 * dragging onto it snaps the electrode to (1, -1). If the other electrode already sits at x -0.3,
 * the machine slides in and the same timed X-ray chain runs. That chain is ShowXrayAnim, then
 * ShowXrayPointer after 0.5 s, then RemoveMachine after 2.5 s, whose Machine tween calls
 * onComplete to set GameManager.Instance.isXrayDone, bring in NextTool and remove this component.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragElectrode2 : MonoBehaviour {
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject Pointer;

	public GameObject ElectrodeAfterPick;
	public GameObject Electrode2;
	public GameObject Background;
	public GameObject Machine;
	public GameObject Xray;
	public GameObject XrayPointer;
	public GameObject ToolParticle;
	/// <summary>
	/// Set on the pointer hit and never cleared, so a placed electrode ignores further presses,
	/// drags and releases.
	/// </summary>
	bool isDrag;
	public GameObject NextTool;
	bool isMachine;



	void OnMouseDown()
	{
		if (!isDrag) {

			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint (gameObject.transform.position);
		
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint (new Vector3 (Input.mousePosition.x, Input.mousePosition.y, 0.0f));

			Pointer.transform.position = new Vector3 (0.6686892f, -0.7871631f);
			gameObject.GetComponent<Animator> ().enabled = false;
			Pointer.SetActive (true);
		}
	}

	void OnMouseUp()
	{
		if (!isDrag) {
			gameObject.GetComponent<Animator> ().enabled = true;

			// Rest spot for this electrode when released away from the pointer.
			iTween.MoveTo (gameObject, iTween.Hash ("x", 0.8f, "y", -4.49f, "time", 0.3f));


			Pointer.SetActive (false);
		}
	
	}


	public void ShowXrayPointer()
	{
		XrayPointer.SetActive (true);
		// The ping-pong loop keeps the marker pulsing between its current scale and 0.7 with no
		// end of its own.
		iTween.ScaleTo (XrayPointer, iTween.Hash ("x", 0.7f, "y", 0.7f, "time", 0.3f, "easetype", iTween.EaseType.linear, "looptype", iTween.LoopType.pingPong));
		Invoke ("RemoveMachine",2.5f);
	}

	public void RemoveMachine()
	{
		

		Background.SetActive (false);
		iTween.MoveTo (gameObject, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Electrode2, iTween.Hash ("x", -8f, "time", 1f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo (Machine, iTween.Hash ("x", -8f,  "time", 0.5f, "easetype", iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
	}

	public void ShowXrayAnim()
	{
		Xray.SetActive (true);
		Invoke ("ShowXrayPointer",0.5f);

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
			GetComponent<AudioSource> ().enabled = true;
			iTween.MoveTo(gameObject,iTween.Hash("x",1f,"y",-1f,"time",0.3f));
			// Exact comparison with -0.3, the x DragElectrode1 snaps its electrode to, so the
			// machine starts only when this electrode is placed second.
			if (Electrode2.transform.localPosition.x == -0.3f) {
				iTween.MoveTo (Machine, iTween.Hash ("x", -0.3f, "time", 1f, "easetype", iTween.EaseType.linear, "oncompletetarget", gameObject, "oncomplete", "ShowXrayAnim"));
				isMachine = true;
			}
			isDrag = true;
		}


	}

	void Update()
	{

		if (isMachine == true) {

			if (Background.GetComponent<tk2dSprite> ().color.a < 1f) {
				Background.GetComponent<tk2dSprite> ().color = new Color (1, 1, 1, Background.GetComponent<tk2dSprite> ().color.a + 0.01f);
				
			}
			else
				isMachine = false;

		}


	}

	void onComplete()
	{
		ToolParticle.SetActive (true);
		Background.SetActive (false);
		GameManager.Instance.isXrayDone = true;
		iTween.MoveTo (NextTool, iTween.Hash ("x", 0f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		Destroy (gameObject.GetComponent<DragElectrode2> ());
	}
	




}
