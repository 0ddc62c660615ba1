/*
 * Switches the child sprites on one per step, then off one per step, repeating. A step fires when
 * the timer reaches speed times the current deltaTime, which is every third frame for speed 3.
 */
using UnityEngine;

public class LightBlinker : MonoBehaviour 
{
	public float speed;
	
	private exSprite[] lights;
	private float timer;
	private int index;
	private bool fire;
	
	void Start ()
	{
		lights = gameObject.GetComponentsInChildren<exSprite>();
		fire = false;
		foreach(exSprite item in lights)
		{
			item.enabled = false;
			timer = 0.0f;
			index = 0;
		}
	}
	void Update () 
	{
		if (timer >= Time.deltaTime * speed)
		{
			if (index < lights.Length)
			{
				lights[index].enabled = !fire;
				index++;
			}
			else
			{
				fire = !fire;
				index = 0;
			}
			timer = 0.0f;
		}
		timer += Time.deltaTime;
	}
}
