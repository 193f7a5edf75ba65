/*
 * Drag the pin onto the wound. On overlap it snaps into place, at a height that depends on
 * isScene, and StitchWound moves it 5 units down over 8 s while the wound animations play.
 * onComplete then hides the skin, sends the pin off to x=-8, raises the bandage and removes this
 * component. Until the wound is reached, release puts the pin back at (0,-4.0211).
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]

public class DragPin : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject Pointer;
	public GameObject PinAfterPick;
	public GameObject WoundPart;
	public GameObject WoundAnim;
	public GameObject WoundStitchAnim;
	public GameObject Bandage;
	public GameObject ToolParticle;
	public GameObject Skin;
	/// <summary>
	/// Set on the first overlap and never cleared, so every later press, release and drag is
	/// ignored.
	/// </summary>
	private bool isDrag;
	void OnMouseDown()
	{
		if(!isDrag)
		{
			// The skin is shown on pickup and hidden again only in onComplete.
			Skin.SetActive(true);
			ToolParticle.SetActive(false);
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Pointer.transform.position=WoundPart.transform.position;
			// While held, the real mesh is hidden and PinAfterPick stands in for it; OnMouseUp
			// swaps them back if the wound was not reached.
			gameObject.GetComponent<MeshRenderer>().enabled=false;
			PinAfterPick.SetActive(true);
			gameObject.GetComponent<Animator>().enabled=false;
			Pointer.SetActive(true);
		}
	}
	void OnMouseUp()
	{
		if(!isDrag)
		{
			iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.0211f,"time",0.3f));
			gameObject.GetComponent<MeshRenderer>().enabled=true;
			PinAfterPick.SetActive(false);
			gameObject.GetComponent<Animator>().enabled=true;
			
			Pointer.SetActive(false);
		}
	}
	public void StitchWound()
	{
		PinAfterPick.GetComponent<Animator>().enabled=true;
		// Both branches start the same 8 s move 5 units down; from y=3.72368 the pin ends near
		// -1.28.
		if(GameManager.Instance.isScene)
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y - 5,"time",8f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));	
		}
		else
		{
			iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y - 5,"time",8f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}
				WoundAnim.SetActive(true);
				WoundAnim.GetComponent<Animator>().enabled=true;
				WoundStitchAnim.SetActive(true);
	}
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(WoundPart.GetComponent<BoxCollider>().bounds))
		{	
			// The snap height follows the scene layout: 3.72368 when isScene is true, 4.2
			// otherwise, with the same x in both.
			if(GameManager.Instance.isScene)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",-0.04176885f,"y",3.72368f,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","StitchWound"));
			}
			else if(!GameManager.Instance.isScene)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",-0.04176885f,"y",4.2f,"time",0.5f,"oncompletetarget",gameObject,"oncomplete","StitchWound"));
			}
					Pointer.SetActive(false);
			// Locking in the overlap frame stops later drag frames from restarting the snap tween.
			isDrag=true;
		}
	}
	void onComplete()
	{
		Skin.SetActive(false);
		ToolParticle.SetActive(true);
		PinAfterPick.GetComponent<Animator>().enabled=false;
		iTween.MoveTo(gameObject,iTween.Hash("x",-8f,"time",0.3f));
		iTween.MoveTo(Bandage,iTween.Hash("y",-4f,"time",0.3f));
		// Only the script is destroyed; the pin object stays where the x=-8 tween leaves it.
		Destroy(gameObject.GetComponent<DragPin>());
	}
}
