/*
 * Drives a tweezers tool through three stages. First, dragging it onto the cotton swaps in the
 * cotton-holding picker. Next, touching the bottle starts a tween chain (tilt, dip, bob, return)
 * that ends with the medicated picker. Finally, rubbing over CottonEffect raises its alpha and the
 * progress bar. The active flags of PickerWithMedic, PickerWithCotton and Cotton mark the stage.
 * isDrag and iscollide lock input while scripted tweens run. Once alpha passes 1, the tool leaves,
 * the next tools come in and this component removes itself.
 */
using UnityEngine;

[RequireComponent(typeof(BoxCollider))]
public class DragPicker : MonoBehaviour
{
	private Vector3 screenPoint;
	private Vector3 offset;
	
	public GameObject Cotton;
	public GameObject PickerWithCotton;
	public GameObject PickerWithMedic;
	public GameObject Bottle;
	public GameObject Pointer;
	public GameObject cotonpoint;
	public GameObject bottlepoint;
	public GameObject Injection;
	public GameObject CottonEffect;
	public GameObject Detol;
	public GameObject pbar;
	public GameObject ToolParticle;
	/// <summary>
	/// When true, OnMouseDrag returns at once; it is set when a scripted tween takes over and
	/// cleared only by the next accepted press.
	/// </summary>
	private bool isDrag;
	/// <summary>
	/// When true, press and release are ignored so OnMouseUp cannot tween the tool back
	/// mid-sequence; only OpenDrag clears it.
	/// </summary>
	private bool iscollide;
	/// <summary>
	/// Drives both the bar's y scale and CottonEffect's alpha; it starts at 0 and gains 0.01 per
	/// drag frame over the target, so about 100 frames of overlap fill it.
	/// </summary>
	private float progress;
	
	void OnMouseDown()
	{
		if(!iscollide)
		{
			ToolParticle.SetActive(false);
			isDrag=false;
	
			screenPoint = Camera.main.WorldToScreenPoint(gameObject.transform.position);
			offset = gameObject.transform.position - Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0));
			Cotton.GetComponent<Animator>().enabled=true;
			gameObject.GetComponent<Animator>().enabled=false;
			// With isScene false, the hint pointer is moved onto the area to rub; with isScene
			// true, it keeps its placed position.
			if(!GameManager.Instance.isScene)
			{
				Pointer.transform.position=CottonEffect.transform.position;
			}
			iTween.ScaleTo(gameObject,iTween.Hash("x",1.2f,"y",1.2f,"time",0.3f));
			// The bar and pointer appear only at the rubbing stage, once the medicated picker is
			// active.
			if(PickerWithMedic.activeSelf)
			{
				pbar.SetActive(true);
				Pointer.SetActive(true);
			}
			if(Cotton.activeSelf)
				cotonpoint.SetActive(true);
		}
	}
	void OnMouseUp()
	{
	if(!iscollide)
		{
			// The rest spot depends on the stage: x=1.8 before medication, x=0 after, which
			// matches where BackToPosition puts it.
			if(!PickerWithMedic.activeSelf)
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",1.8f,"y",-4.197214f,"time",0.3f));
			}
			else
			{
				iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.197214f,"time",0.3f));
			}
			cotonpoint.SetActive(false);
			iTween.ScaleTo(gameObject,iTween.Hash("x",1f,"y",1f,"time",0.3f));
			
			Cotton.GetComponent<Animator>().enabled=false;
			gameObject.GetComponent<Animator>().enabled=true;
			Bottle.GetComponent<Animator>().enabled=false;
			Pointer.SetActive(false);
		
		}
	}
	/// <summary>
	/// Last link of the dip chain (ShowCottonWithMedic, MoveToolUp, MoveToolDown, here). It swaps
	/// in the medicated picker, drops the bottle to y=-9 and straightens the tool; when the tool is
	/// back at x=0, OpenDrag unlocks input.
	/// </summary>
	public void BackToPosition()
	{
		PickerWithMedic.SetActive(true);
		PickerWithCotton.SetActive(false);
		iTween.MoveTo(Bottle,iTween.Hash("y",-9f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.RotateTo(gameObject,iTween.Hash("z",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
		iTween.MoveTo(gameObject,iTween.Hash("x",0f,"y",-4.197214f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","OpenDrag"));
	
	}
	public void OpenDrag()
	{
		iscollide=false;
		gameObject.GetComponent<Animator>().enabled=true;
	}
	public void ShowCottonWithMedic()
	{
		// Each step reads y when it is called, so the net move is -0.5+0.2-0.2. From -1.8 the tool
		// goes to -2.3, then -2.1, then -2.3.
		iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y+-.5f,"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","MoveToolUp"));
	}
	public void MoveToolUp()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y+0.2f,"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","MoveToolDown"));
	}
	public void MoveToolDown()
	{
		iTween.MoveTo(gameObject,iTween.Hash("y",gameObject.transform.position.y+-0.2f,"time",0.7f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","BackToPosition"));
	}
	void OnMouseDrag()
	{
		if (isDrag)
			return;
		// The animator is off while dragging and is turned back on by release or OpenDrag.
		gameObject.GetComponent<Animator>().enabled=false;
	
		
		Vector3 curScreenPoint = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 0);
		Vector3 curPosition = Camera.main.ScreenToWorldPoint(curScreenPoint) + offset;
		transform.position = curPosition;
		
		// Stage one: before medication, touching the cotton hides this mesh and the cotton, shows
		// the cotton picker and moves the hint to the bottle.
		if(!PickerWithMedic.activeSelf)
		{
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Cotton.GetComponent<BoxCollider>().bounds))
			{
				cotonpoint.SetActive(false);
				bottlepoint.SetActive(true);
				PickerWithCotton.SetActive(true);
				gameObject.GetComponent<MeshRenderer>().enabled=false;
				Cotton.SetActive(false);
			}
		}
		// Stage two: with the cotton held, touching the bottle locks both flags and tilts the tool
		// to 90 degrees. It then moves to (-1,-1.8), and ShowCottonWithMedic runs when that move
		// ends.
		if(!Cotton.activeSelf && PickerWithCotton.activeSelf)
		{
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(Bottle.GetComponent<BoxCollider>().bounds))
			{
				bottlepoint.SetActive(false);
		
				isDrag=true;	
				iscollide=true;
				Bottle.GetComponent<Animator>().enabled=false;
				iTween.RotateTo(gameObject,iTween.Hash("z",90f,"time",0.5f,"easetype",iTween.EaseType.linear));
		
				iTween.MoveTo(gameObject,iTween.Hash("x",-1f,"y",-1.8f,"time",0.5f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","ShowCottonWithMedic"));
			}
		}
		if(PickerWithMedic.activeSelf)
		{
			if(gameObject.GetComponent<BoxCollider>().bounds.Intersects(CottonEffect.GetComponent<BoxCollider>().bounds))
			{
				Pointer.SetActive(false);
				// Alpha is written from progress, so growth stops once progress reaches 1; the
				// bar's y scale follows the same value.
				if(CottonEffect.GetComponent<tk2dSprite>().color.a < 1)
				{
					progress+=.01f;
					pbar.transform.GetChild(0).transform.localScale= new Vector3(1,progress,1);
					CottonEffect.GetComponent<tk2dSprite>().color=new Color(1,1,1,progress);
				}
			}
		
		}
		// Strictly greater than 1 is needed; with 0.01 steps float drift pushes progress just past 1
		// before the overlap check stops adding.
		if(CottonEffect.GetComponent<tk2dSprite>().color.a>1)
		{
			// Locking here stops further drag frames and keeps release from pulling the tool back
			// while it leaves toward x=-7.
			isDrag=true;
			iscollide=true;
		
			iTween.MoveTo(gameObject,iTween.Hash("x",-7f,"time",0.3f,"easetype",iTween.EaseType.linear,"oncompletetarget",gameObject,"oncomplete","onComplete"));
		}
	}
	void onComplete()
	{
		ToolParticle.SetActive(true);
		// Brings in the next tools. Detol drops to y=-2; the injection slides down to y=2.48 when
		// isScene is true, or is activated and slid to x=0 otherwise.
		iTween.MoveTo(Detol,iTween.Hash("y",-2f,"time",0.5f,"easetype",iTween.EaseType.linear));
		if(GameManager.Instance.isScene)
		{
			iTween.MoveTo(Injection,iTween.Hash("y",2.48f,"time",0.5f,"easetype",iTween.EaseType.linear));
		}
		else
		{
			Injection.SetActive(true);
			iTween.MoveTo(Injection,iTween.Hash("x",0f,"time",0.5f,"easetype",iTween.EaseType.linear));
			
		}
		pbar.SetActive(false);
		// Only this script is removed, so the picker object stays but no longer reacts to the
		// mouse.
		Destroy(gameObject.GetComponent<DragPicker>());
	}
	
	
}
