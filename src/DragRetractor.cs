/*
 * Runs a two-stage drag in which the player drags this object onto the Pointer target, and `count`
 * selects the stage. When the object overlaps the Pointer, it snaps into place and enables
 * Retracter1 in stage 1 or Retracter2 in stage 2. In stage 1 the tween ends by calling OpenDrag,
 * which allows dragging again and moves `count` to 2. In stage 2 the mesh is hidden, OpenSkin
 * slides both retractors apart, and onComplete shows the particles, moves NextButton and removes
 * this component. `iscollide` blocks the press and release handlers during a snap, and `isDrag`
 * blocks further drag moves.
 */
using UnityEngine;
[RequireComponent(typeof (BoxCollider))]
public class DragRetractor : MonoBehaviour
{
	private void OnMouseDown()
	{
		if (!this.iscollide)
		{
			this.ToolParticle.SetActive(false);
			this.BaloonParticle.SetActive(false);
			this.isDrag = false;
			this.screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			// The grab offset is added back in OnMouseDrag, so the object keeps its position
			// relative to the cursor instead of jumping to it.
			this.offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f));
			gameObject.GetComponent<Animator>().enabled = false;
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1.1f, "y", 1.1f, "time", 0.3f));
			if (this.count == 1)
			{
				this.Pointer.transform.position = new Vector3(0.54f, -0.92f, 0.0f);
				iTween.RotateTo(gameObject, iTween.Hash("z", 20f, "time", 0.3f));
				this.Pointer.SetActive(true);
			}
			if (this.count == 2)
			{
				this.Pointer.transform.position = new Vector3(0.1f, -0.92f, 0.0f);
				iTween.RotateTo(gameObject, iTween.Hash("z", 200f, "time", 0.3f));
				this.Pointer.SetActive(true);
			}
		}
	}

	private void OnMouseUp()
	{
		if (!this.iscollide)
		{
			if (this.count == 1)
			{
				iTween.RotateTo(gameObject, iTween.Hash("z", 0f, "time", 0.3f));
				iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4f, "time", 0.3f));
			}
			if (this.count == 2)
			{
				// Stage 2 snaps back to 220 degrees in 0.01 s rather than easing.
				iTween.RotateTo(gameObject, iTween.Hash("z", 220f, "time", 0.01f));
				iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.57f, "time", 0.3f));
			}
			iTween.ScaleTo(gameObject, iTween.Hash("x", 1f, "y", 1f, "time", 0.3f));
			gameObject.GetComponent<Animator>().enabled = true;
			this.Pointer.SetActive(false);
		}
	}

	public void OpenDrag()
	{
		gameObject.GetComponent<Animator>().enabled = true;
		this.iscollide = false;
		// Moves stage 1 to stage 2; a `count` above 2 matches no branch, so pressing and dragging
		// would then only move the object.
		this.count = this.count + 1;
	}

	public void OpenSkin()
	{
		iTween.MoveTo(this.Retracter1, iTween.Hash("x", 1.59f, "time", 1.1616f, "easetype", iTween.EaseType.linear));
		iTween.MoveTo(this.Retracter2, iTween.Hash("x", -0.98f, "time", 1.1616f, "easetype", iTween.EaseType.linear));
		this.SkinOpening.GetComponent<Animator>().enabled = true;
		this.SkinOpening.GetComponent<AudioSource>().enabled = true;
		// Waits 2 s, longer than the 1.1616 s retractor slides, so the particles appear after both
		// have finished.
		Invoke("onComplete", 2f);
	}

	private void OnMouseDrag()
	{
		if (this.isDrag)
		{
			return;
		}
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0.0f);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + this.offset;
		transform.position = curPosition;
		// Overlap is tested after the move, so reaching the Pointer in one frame is enough to
		// snap.
		if (gameObject.GetComponent<BoxCollider>().bounds.Intersects(this.Pointer.GetComponent<BoxCollider>().bounds))
		{
			gameObject.transform.position = new Vector3(0.0f, -6.7f, 0.0f);
			iTween.RotateTo(gameObject, iTween.Hash("z", 220f, "time", 0.01f));
			if (this.count == 1)
			{
				this.iscollide = true;
				this.isDrag = true;
				this.Pointer.SetActive(false);
				this.Retracter1.SetActive(true);
				// OpenDrag runs when this 1 s move ends, which gives stage 2 its drag.
				iTween.MoveTo(gameObject, iTween.Hash("x", 0f, "y", -4.57f, "time", 1f, "oncompletetarget", gameObject, "oncomplete", "OpenDrag"));
			}
			if (this.count == 2)
			{
				this.iscollide = true;
				this.isDrag = true;
				this.Pointer.SetActive(false);
				this.Retracter2.SetActive(true);
				gameObject.GetComponent<MeshRenderer>().enabled = false;
				Invoke("OpenSkin", 0.3f);
			}
		}
	}

	private void onComplete()
	{
		this.BaloonParticle.SetActive(true);
		this.ToolParticle.SetActive(true);
		iTween.MoveTo(this.NextButton, iTween.Hash("x", 2.47f, "time", 0.5f, "easetype", iTween.EaseType.linear));
		// Removing the component stops all mouse handling for this object.
		Destroy(gameObject.GetComponent<DragRetractor>());
	}

	private Vector3 screenPoint;

	private Vector3 offset;

	public GameObject Pointer;

	public GameObject Cut;

	public GameObject Retracter1;

	public GameObject Retracter2;

	public GameObject NextButton;

	public GameObject SkinOpening;

	public GameObject ToolParticle;

	public GameObject BaloonParticle;

	private bool isDrag;

	private bool iscollide;

	private int count = 1;
}
