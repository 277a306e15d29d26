/*
 * Scrolls a vertical page of level choices between two y limits and keeps a scrollbar in step with
 * it in both directions. A press to the right of world x = -3 starts a drag that moves pagesParent
 * by the pointer's world-space y offset. When no drag is active, a scrollbar change of more than
 * 0.01 moves the pages instead. Escape or the back button returns to the start screen.
 */
using UnityEngine;

public class ChooseLevelControl : MonoBehaviour {

	public AudioSource bgMusic;
	public tk2dUIItem b_Goback;
	public GameObject loadingPlayerPrefs;
	public GameObject pagesParent;
	/// <summary>
	/// x is the lowest allowed local y of pagesParent and y is the highest; percent maps x to 0 and
	/// y to 1.
	/// </summary>
	public Vector2 limitVector;
	public tk2dUIScrollbar silder;
	private float percent;
	private Vector3 begin;
	private Vector3 tempPos;
	private float initPos;
	private bool isTouch;
	private static ChooseLevelControl instance;

	public static ChooseLevelControl GetInstance(){
		return instance;
	}

	void OnEnable(){
		b_Goback.OnClick += GameData.LoadStartSurface;
	}

	void OnDisable(){
		b_Goback.OnClick -= GameData.LoadStartSurface;
	}

	void Awake(){
		instance = this;
	}

	void Start () {
		GameData.loadingPlayerPrefs = loadingPlayerPrefs;
		tempPos = pagesParent.transform.localPosition;
		tempPos.y = limitVector.x;
		pagesParent.transform.localPosition = tempPos;
		percent = 0f;
		silder.Value = percent;
	}

	void Update () {
		if(Input.GetKeyUp(KeyCode.Escape)){
			Application.LoadLevel("StartSurface");
		}
		if(Input.GetMouseButtonDown(0)){
			begin = camera.ScreenToWorldPoint(Input.mousePosition);
			if(begin.x > -3f){
				initPos = pagesParent.transform.localPosition.y;
				isTouch = true;
			}
		}
		if(isTouch){
			tempPos.y = initPos + (camera.ScreenToWorldPoint(Input.mousePosition).y - begin.y);
			// When the drag passes a limit, the pages are clamped and the drag origin is reset at
			// that point. Reversing direction then moves the pages at once, instead of first
			// undoing the overshoot.
			if(tempPos.y > limitVector.y){
				tempPos.y = limitVector.y;
				pagesParent.transform.localPosition = tempPos;
				begin = camera.ScreenToWorldPoint(Input.mousePosition);
				initPos = pagesParent.transform.localPosition.y;
			}else if(tempPos.y < limitVector.x){
				tempPos.y = limitVector.x;
				pagesParent.transform.localPosition = tempPos;
				begin = camera.ScreenToWorldPoint(Input.mousePosition);
				initPos = pagesParent.transform.localPosition.y;
			}else{
				pagesParent.transform.localPosition = tempPos;
			}
			// Example: limits (0, 10) and tempPos.y 4 give percent 0.4.
			percent = (tempPos.y - limitVector.x) / (limitVector.y - limitVector.x);
			silder.Value = percent;
		}else if(Mathf.Abs(silder.Value - percent) > 0.01f){
			tempPos.y = limitVector.x + (limitVector.y - limitVector.x) * silder.Value;
			pagesParent.transform.localPosition = tempPos;
			percent = silder.Value;
		}
		if(Input.GetMouseButtonUp(0)){
			isTouch = false;
		}
	}
}
