/*
 * Animates the in-game pause menu in and out with HOTween and keeps the shared pause flag in step
 * with it. Start parks the buttons at their hidden x positions and collapses the menu. Show grows
 * the background, then bounces the four buttons in one after another; Hide slides them back out in
 * reverse order. Callbacks attached to the tweens set GameData.isStop and enable or disable
 * GameMain's stop button, so the pause state changes when the animation reaches that point, not
 * when Show or Hide is called.
 */
using UnityEngine;
using Holoville.HOTween;
using Holoville.HOTween.Core;

public class StopMenu : MonoBehaviour 
{
	public tk2dUIItem continueButton;
	public tk2dUIItem chooseButton;
	public tk2dUIItem retryButton;
	public tk2dUIItem backButton;
	
	public tk2dSprite textSprite;
	/// <summary>
	/// One entry per button, indexed 0 continue, 1 retry, 2 choose, 3 back: x is the on-screen x
	/// position and y is the hidden x position.
	/// </summary>
	public Vector2[] tweenVector;
	
	public Vector3 tempPosition;
	
	public AudioSource menuChange;
	public GameObject menubg;
	public GameObject collider;
	
	/// <summary>
	/// Base tween length in seconds; every duration and stagger delay in Show and Hide is a
	/// multiple of it.
	/// </summary>
	private float m_time = 0.5f;
	
	public tk2dUIToggleButton stopButton;
	
	/// <summary>
	/// Adding here and removing in OnDisable keeps exactly one subscription per enable cycle, so
	/// the handlers do not pile up.
	/// </summary>
	void OnEnable()
	{
		backButton.OnClick 		  += GameData.LoadStartSurface;
		chooseButton.OnClick	  += GameData.LoadChooseLevel;
	}
	
	void OnDisable()
	{
		backButton.OnClick 		  -= GameData.LoadStartSurface;
		chooseButton.OnClick	  -= GameData.LoadChooseLevel;
	}

	// Use this for initialization
	void Start () 
	{
		continueButton.OnClick	   		+= ContinueGame;
		retryButton.OnClick		   		+= OnReset;
		
		// A zero x and y scale keeps the menu invisible until StartShowPauseMenu restores it.
		transform.localScale = new Vector3(0, 0, 1);
		tempPosition                     = continueButton.transform.localPosition;
		// Each button keeps its y and z and only moves in x, so Show and Hide slide them
		// horizontally.
		tempPosition.x					 = tweenVector[0].y;
		continueButton.transform.localPosition			= tempPosition;
		tempPosition                     = retryButton.transform.localPosition;
		tempPosition.x					 = tweenVector[1].y;
		retryButton.transform.localPosition				= tempPosition;
		tempPosition                     = chooseButton.transform.localPosition;
		tempPosition.x					 = tweenVector[2].y;
		chooseButton.transform.localPosition			= tempPosition;
		tempPosition                     = backButton.transform.localPosition;
		tempPosition.x					 = tweenVector[3].y;
		backButton.transform.localPosition				= tempPosition;
		// The background starts with zero width (1 becomes 0 on x), and Show grows it back to
		// Vector3.one.
		tempPosition 					 = Vector3.one;
		tempPosition.x 					 = 0;
		menubg.transform.localScale 					= tempPosition;
		menuChange.volume = GameData.soundValue;
		
	}
	
	// Update is called once per frame
	void Update () 
	{
		
	}
	
	/// <summary>
	/// Clears the game state first and then reloads the active scene, which restarts the level from
	/// scratch.
	/// </summary>
	void OnReset()
	{
		GameData.Reset();
		Application.LoadLevel( Application.loadedLevelName );
	}
	
	public void Show()
	{
		GameMain.GetInstance().HideTip();
		
		// Stops any show or hide tweens still running, so calling Show during Hide does not leave
		// two tweens driving the same transform.
		KillHotween();
		
		// The background takes m_time * 0.5 (0.25 s). Its OnPlay callback pauses the game as soon
		// as the menu starts to appear.
		HOTween.To(menubg.transform, m_time * 0.5f,
				   new TweenParms().Prop("localScale", Vector3.one)
				 		.OnPlay(StartShowPauseMenu));
		tempPosition = backButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[3].x;
		// With m_time 0.5, the buttons start at 0.25, 0.5, 0.75 and 1.0 s, in the order back,
		// choose, retry, continue. Each bounce lasts 0.5 s.
		HOTween.To(backButton.transform, m_time,
				    new TweenParms().Prop("localPosition", tempPosition)
				    	.Ease(EaseType.EaseOutBounce)
						.OnPlay(PlayEffect)
						.Delay(m_time * 0.5f));
		
		tempPosition = chooseButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[2].x;
		HOTween.To(chooseButton.transform, m_time,
				    new TweenParms().Prop("localPosition", tempPosition)
				    	.Ease(EaseType.EaseOutBounce)
						.OnPlay(PlayEffect)
						.Delay(m_time));
		
		tempPosition = retryButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[1].x;
		HOTween.To(retryButton.transform, m_time,
				    new TweenParms().Prop("localPosition", tempPosition)
				    	.Ease(EaseType.EaseOutBounce)
						.OnPlay(PlayEffect)
						.Delay(m_time * 1.5f));
		
		tempPosition = continueButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[0].x;
		// Continue is the last button to land, at 1.5 s. Its completion is the point where the
		// menu becomes interactive again.
		HOTween.To(continueButton.transform, m_time,
				    new TweenParms()
					.Prop("localPosition", tempPosition).Ease(EaseType.EaseOutBounce)
					.OnPlay(PlayEffect)
					.OnComplete(EndShowPauseMenu)
					.Delay(m_time * 2));
	}
	
	void KillHotween()
	{
		HOTween.Kill(menubg.transform);
		HOTween.Kill(continueButton.transform);
		HOTween.Kill(retryButton.transform);
		HOTween.Kill(chooseButton.transform);
		HOTween.Kill(backButton.transform);
	}
	
	/// <summary>
	/// Also sets the root scale back to one, undoing the collapse from Start or EndHidePauseMenu.
	/// Continue and the stop button stay disabled while the buttons are still moving in.
	/// </summary>
	void StartShowPauseMenu()
	{
		PlayEffect();
		gameObject.transform.localScale = Vector3.one;
		GameData.isStop = true;
		GameMain.GetInstance().stopButton.enabled = false;
		continueButton.enabled = false;
		
	}
	
	void EndShowPauseMenu()
	{
		continueButton.enabled = true;
		GameMain.GetInstance().stopButton.enabled =  true;
	}
	
	/// <summary>
	/// Runs when the back button finishes sliding out. This callback is what unpauses the game and
	/// shows the tip again.
	/// </summary>
	void EndHidePauseMenu()
	{
		gameObject.transform.localScale = Vector3.zero;
		GameData.isStop = false;
		GameMain.GetInstance().ShowTip();
		GameMain.GetInstance().stopButton.enabled = true;
	}
	
	/// <summary>
	/// Does not call Hide itself. It only switches the stop toggle on, and whatever listens to that
	/// toggle decides what happens next.
	/// </summary>
	void ContinueGame()
	{
		stopButton.IsOn = true;
	}
	
	public void Hide()
	{
		KillHotween();
		
		// Hide reverses the Show order: continue leaves at 0, retry at 0.25 s, choose at 0.5 s and
		// back at 0.75 s, with no easing.
		tempPosition = continueButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[0].y;
		HOTween.To(continueButton.transform, m_time,
				    new TweenParms()
					.Prop("localPosition", tempPosition)
					);
		tempPosition = retryButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[1].y;
		HOTween.To(retryButton.transform, m_time,
				    new TweenParms()
					.Prop("localPosition", tempPosition)
					.Delay(m_time * 0.5f));
		
		tempPosition = chooseButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[2].y;
		HOTween.To(chooseButton.transform, m_time,
				    new TweenParms()
					.Prop("localPosition", tempPosition)
					.Delay(m_time));
		
		tempPosition = backButton.gameObject.transform.localPosition;
		tempPosition.x = tweenVector[3].y;
		// Back ends last among the buttons, at 1.25 s, so its OnComplete is where the game
		// resumes.
		HOTween.To(backButton.transform, m_time,
				    new TweenParms()
					.Prop("localPosition", tempPosition)
						.OnComplete(EndHidePauseMenu)
						.Delay(m_time * 1.5f));
		// Target scale (1, 0, 1) collapses the background vertically. This tween starts at 1.0 s,
		// which is after the last button has started moving.
		tempPosition = Vector3.one;
		tempPosition.y = 0;
		HOTween.To(menubg.transform, m_time,
				    new TweenParms()
					.Prop("localScale", tempPosition)
						.Delay(m_time * 2));
	}
	
	/// <summary>
	/// Stopping before playing restarts the clip from the beginning each time. The staggered button
	/// tweens therefore retrigger the sound instead of layering it, and nothing plays when sound is
	/// off.
	/// </summary>
	public void PlayEffect()
	{
		if(GameData.isOnSound)
		{
			menuChange.Stop();
			menuChange.pitch = 1.0f;
			menuChange.Play();
		}
	}
}
