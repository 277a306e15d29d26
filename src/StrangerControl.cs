/*
 * Moves a pedestrian along a spline and uses Animator flags to switch it between walking and
 * standing. Every stateChangeSpeedTime seconds a random roll picks walk or stand. Non-trigger
 * colliders that overlap its trigger block movement through the stopMoving counter. Hitting the
 * object named Car ends the game. While the game is paused or over, the pedestrian stands still.
 */
using UnityEngine;

[AddComponentMenu("SuperSplines/Animation/Regular Animator")]
public class StrangerControl : MonoBehaviour
{
	public Animator humanAnimator;
	
	public float walkSpeed = 0.02f;
	public Spline pathSpline;
	public WrapMode wrapMode = WrapMode.Loop;
	public float stateChangeSpeedTime = 5.0f;
    public AudioSource groanSound;
	public AudioSource hitSound;
	
	/// <summary>
	/// Added to passedTime before wrapping, so each pedestrian can start at a different point of
	/// the same spline.
	/// </summary>
	public float offSet;
	
	public float passedTime;
	private float clampedParam;
	
	/// <summary>
	/// Counts the non-trigger colliders currently inside this trigger. Walking is allowed only
	/// while it is zero.
	/// </summary>
	public int stopMoving;
	public bool inWalking;
	
	public int currentState;
	
	public float stateLeftTime;
	
    void Start()
    {
        if (groanSound != null)
        {
            groanSound.volume = GameData.soundValue;
            groanSound.mute = !GameData.isOnSound;
        }

		if (hitSound != null)
		{
			hitSound.volume = GameData.soundValue;
			hitSound.mute = !GameData.isOnSound;
		}
		
		SetStandState();
		
		passedTime = 0.0f;
		// Places the pedestrian at its starting spline parameter before the first Update, so it
		// does not sit at its scene position for one frame.
		clampedParam = WrapValue (passedTime + offSet, 0f, 1f, wrapMode);
		transform.position = pathSpline.GetPositionOnSpline(clampedParam);
		transform.rotation = pathSpline.GetOrientationOnSpline(clampedParam);
    }

    // Update is called once per frame
    void Update()
    {
		if(!GameData.isStop && !GameData.isGameOver)
		{
			stateLeftTime -= Time.deltaTime;
			if (stateLeftTime <= 0.0f)
			{
				// Adding the interval, instead of assigning it, carries any overshoot below zero
				// into the next period.
				stateLeftTime += stateChangeSpeedTime;
				// The integer overload excludes 20, so values 0 to 12 (13 of 20, 65%) choose
				// walking.
				currentState = Random.Range (0, 20);
				if (currentState < 13)
				{
					SetWalkState();
				}
				else
				{
					SetStandState();
				}
			}
		
			if (inWalking && stopMoving == 0)
			{
				// Advances in normalized spline units. With walkSpeed 0.02, one full pass from 0
				// to 1 takes 50 seconds.
				passedTime += walkSpeed * Time.deltaTime;
			
				clampedParam = WrapValue (passedTime + offSet, 0f, 1f, wrapMode);
				transform.position = pathSpline.GetPositionOnSpline(clampedParam);
				transform.rotation = pathSpline.GetOrientationOnSpline(clampedParam);
			}
		}
		else
		{
			if(inWalking)
				SetStandState();
		}
    }
	
	/// <summary>
	/// Maps v into [start, end]. In Loop mode 1.3 becomes 0.3, in PingPong it becomes 0.7, and in
	/// the clamp modes it becomes 1. Any other mode returns v unchanged.
	/// </summary>
	float WrapValue (float v, float start, float end, WrapMode wMode)
	{
		switch (wMode)
		{
			case WrapMode.ClampForever :
			case WrapMode.Once:
				return Mathf.Clamp(v, start, end);
			case WrapMode.Loop :
			case WrapMode.Default :
				return Mathf.Repeat(v, end - start) + start;
			case WrapMode.PingPong :
				return Mathf.PingPong(v, end - start) + start;
		}
		
		return v;
	}
	
	/// <summary>
	/// Falls back to standing while something is blocking, so a random walk roll cannot override an
	/// obstacle.
	/// </summary>
	public void SetWalkState()
	{
		if (stopMoving == 0)
		{
			inWalking = true;
			humanAnimator.SetBool("IsStand", !inWalking);
		}
		else
		{
			SetStandState();
		}
	}
	
	public void SetStandState()
	{
		inWalking = false;
		humanAnimator.SetBool("IsStand", !inWalking);
	}
	
	void OnTriggerEnter (Collider other)
	{
		if (!other.isTrigger)
		{
			stopMoving++;
			SetStandState();
		}
	}
	
	void OnTriggerExit (Collider other)
	{
		if (!other.isTrigger)
		{
			stopMoving--;
			// When the last blocker leaves, the pedestrian walks again even if the most recent
			// random roll had chosen standing.
			if (stopMoving == 0)
			{
				SetWalkState();
			}
		}
	}
	
	void OnCollisionEnter( Collision collision )
	{
		if(collision.gameObject.name == "Car")
		{
			GameData.isGameOver = true;
			GameOverMenu.GetInstance().SetGameOverTip(GameData.gameOverMsg[0]);
			if(GameData.isOnSound)
			{
				if (hitSound != null)
				{
					hitSound.Play();
				}
				
				if (groanSound != null)
				{
                    groanSound.Play();
				}
			}
          
			Handheld.Vibrate();
			
		}
	}
}
