/*
 * Drag the scalpel to the cut mark. When its ScalCollider child overlaps the Pointer, it snaps
 * beside the pointer and moves down 1.74 units, while Cut scales to 1 over 1.5 s with sound.
 * onComplete then restarts the star particle, slides the retractor to x=0 and destroys the
 * scalpel. The ScaleTo pulse is paused while the scalpel is held.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragScalpel : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	public GameObject ScalCollider;
	public GameObject Pointer;
	public GameObject Cut;
	public GameObject Retracter;
	public GameObject StarParticle;
	private bool isCollide;
	private bool IsDrag;
	private int count;
	void OnMouseDown()
	{
		if(!isCollide)
		{
			IsDrag=false;
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			// Pausing ScaleTo stops its per-frame scale writes from overriding the shrink to 0.5;
			// release enables it again.
			gameObject.GetComponent<ScaleTo>().enabled=false;	
			Pointer.transform.position=Cut.transform.position;
			iTween.RotateTo(gameObject,new Vector3(0,0,22),0.2f);
			iTween.ScaleTo(gameObject,new Vector3(0.5f,0.5f,0.5f),0.2f);
			Pointer.SetActive(true);
		}
	}
	/// <summary>
	/// This is keyed to IsDrag, not isCollide, so once the cut starts, release no longer sends the
	/// scalpel back to (0,-4.4).
	/// </summary>
	void OnMouseUp()
	{
		if(!IsDrag)
		{
			iTween.RotateTo(gameObject,new Vector3(0,0,72),0.2f);
			iTween.ScaleTo(gameObject,new Vector3(0.5f,0.5f,0.8f),0.2f);
			gameObject.GetComponent<ScaleTo>().enabled=true;	
			iTween.MoveTo(gameObject,new Vector3(0,-4.4f,0),0.2f);
			Pointer.SetActive(false);
		}
	}
	void OnMouseDrag()
	{
		if (IsDrag)
			return;
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		// The test uses the ScalCollider child, not this object's own box, against the Pointer's
		// box, which OnMouseDown placed on Cut.
		if(ScalCollider.GetComponent<BoxCollider>().bounds.Intersects(Pointer.GetComponent<BoxCollider>().bounds))
		{
			IsDrag=true;
			isCollide=true;
			Pointer.SetActive(false);
			gameObject.GetComponent<AudioSource>().enabled = true;
			// Offset from the pointer: a pointer at (0,1) puts the scalpel at (0.67,0.06), and it
			// then cuts down to y=-1.68.
			gameObject.transform.position=new Vector3(Pointer.transform.position.x+0.67f,Pointer.transform.position.y-0.94f,0);
		iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y-1.74f,"time",1.5f,"easetype",iTween.EaseType.linear));
			iTween.ScaleTo(Cut,iTween.Hash("x",1f,"y",1f,"time",1.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}
		
	}
	public void DestroyObect()
	{
		Destroy(gameObject);
	}
	void onComplete()
	{
		gameObject.GetComponent<AudioSource>().enabled = false;
		StarParticle.SetActive(false);
		// Turning it off before on makes it go through activation again even if it was already
		// active.
		StarParticle.SetActive(true);
		Retracter.SetActive(true);
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.5f,"easetype",iTween.EaseType.linear));
		// The scalpel is destroyed when the retractor tween ends; its own slide to x=-8 runs
		// during the same 0.5 s.
		iTween.MoveTo(Retracter,iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","DestroyObect"));
	}
} 
