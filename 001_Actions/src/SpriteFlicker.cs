/*
 * Makes the exSprite on this object flicker by setting its alpha every frame to a random level
 * between min and max. With useSmooth on, the alpha eases toward the random value; otherwise it
 * jumps straight to it.
 */
using UnityEngine;

public class SpriteFlicker : MonoBehaviour
{
	exSprite light;
	public float 	min = 0.5f;
	public float 	max = 1.0f;
	
	public bool		useSmooth = true;
	public float	smoothTime = 10.0f;
	
	float lightValue = 0.5f;
	
	void Start()
	{
		light = gameObject.GetComponent<exSprite>();
	}
	
	void OneLightChange()
	{
		lightValue = Random.Range(min,max);
		light.color = new Color(1.0f,1.0f,1.0f,lightValue);	
	}
	
	void Update()
	{
		if(useSmooth && light)
		{
			lightValue = Mathf.Lerp(lightValue,Random.Range(min,max),Time.deltaTime * smoothTime);
			light.color = new Color(1.0f,1.0f,1.0f,lightValue);
		}
		else
		{
			OneLightChange();
		}
		
		if(!light)
		print("Please add a light component for light flicker");		
	}
}
