/*
 * Cycles three lights in turn, keeping exactly one on and holding each for its entry in
 * lightTimes. Start swaps elements 1 and 2 of both arrays, so the cycle order follows inspector
 * elements 0, 2, 1. It begins at index 1, which is inspector element 2 after the swap.
 */
using UnityEngine;

public class TrafficLightControl : MonoBehaviour 
{
	public Light[] lights;
	
	public int[]	lightTimes;
	public float	lightLeftTime;
	
	public int currentLightIndex = 1;
	
	void Start () 
	{
			Light temp = lights[1];
			lights[1] = lights[2];
			lights[2] = temp;
			
			int tempInt = lightTimes[1];
			lightTimes[1] = lightTimes[2];
			lightTimes[2] = tempInt;
		
		for (int i = 0; i < 3; i++)
		{
			lights[i].enabled = false;
		}
		lightLeftTime  = lightTimes[currentLightIndex];
		lights[currentLightIndex].enabled = true;
	}
	
	// Update is called once per frame
	void Update () 
	{
		lightLeftTime -= Time.deltaTime;
		
		// The countdown is reset rather than carried over, so any overshoot past zero is dropped.
		// The modulo wraps index 2 back to 0.
		if (lightLeftTime < 0.0f)
		{
			lights[currentLightIndex].enabled = false;
			currentLightIndex++;
			currentLightIndex %= 3;
			lightLeftTime  = lightTimes[currentLightIndex];
			lights[currentLightIndex].enabled = true;
		}
	}
}
