using System;
using System.Collections;
using UnityEngine;

/// <summary>
/// Coroutine helpers must be driven by StartCoroutine. Fade "time" values are seconds per full unit
/// of alpha, not total length.
/// </summary>
public static class UnityEngineExtensions
{
	//===================================================================================================
	public static IEnumerator FadeTo(this GameObject obj, float to, float time, float from = -1, 
		bool enableSprite = true, bool recursively = true)
	{
		// Elapsed seconds, shared by every sprite so they all fade at one rate.
		float pointInTime = 0.0f;
		if(recursively)
		{
			// Includes the sprite on obj itself as well as its descendants.
			exSprite[] sprites = obj.GetComponentsInChildren<exSprite>();
			int numSprites = sprites.Length;
			float[] startValue = new float[numSprites];
			float[] duration = new float[numSprites];
			float maxDuration = 0.0f;
			// Set the starting alpha value to a custom 'from' value if the specified
			if(from > -1.0f)
			{
				for(int i = 0; i < numSprites; i++)
				{
					Color c = sprites[i].color;
					c.a = from;
					sprites[i].color = c;
				}
			}
			for(int i = 0; i < numSprites; i++)
			{
				// Enable the sprite? try it...
				if(enableSprite)
				{
					sprites[i].enabled = true;
				}
				// Initialization...
				startValue[i] = sprites[i].color.a;
				// Duration scales with the distance to travel. With alpha 0.25, to 1 and time 2,
				// this sprite takes 1.5 s.
				duration[i] = Mathf.Abs(startValue[i] - to) * time;
				// Compute the maximum time ever needed to perform the fading
				if(duration[i] > maxDuration)
				{
					maxDuration = duration[i];
				}
			}
			// Linearly fade with the given speed for all sprites at once
			while(pointInTime <= maxDuration)
			{
				// Perform the fading for all children at once...
				for(int i = 0; i < numSprites; i++)
				{
					// Sprite fading still on-going?
					if(pointInTime <= duration[i])
					{
						Color c = sprites[i].color;
						c.a = Mathf.Lerp(startValue[i], to, pointInTime / duration[i]);
						sprites[i].color = c;
					}
				}
				// Increment...
				pointInTime += Time.deltaTime;
				// For the coroutine...
				yield return null;
			}
			// Make sure the desired alpha value will be set...
			for(int i = 0; i < numSprites; i++)
			{
				Color c = sprites[i].color;
				c.a = to;
				sprites[i].color = c;
			}
		}
		else
		{
			exSprite sprite = obj.GetComponent<exSprite>();
			// Enable sprite?
			if(enableSprite)
			{
				sprite.enabled = true;
			}
			// Set the starting alpha value to a custom 'from' value if the specified
			if(from >= 0.0f)
			{
				Color c = sprite.color;
				c.a = from;
				sprite.color = c;
			}
			float startValue = sprite.color.a;
			float duration = Mathf.Abs(startValue - to) * time;
			while(pointInTime <= duration)
			{
				Color c = sprite.color;
				c.a = Mathf.Lerp(startValue, to, pointInTime / duration);
				sprite.color = c;
				pointInTime += Time.deltaTime;
				yield return null;
			}
			Color cc = sprite.color;
			cc.a = to;
			sprite.color = cc;
		}
	}
	//===================================================================================================
	public static IEnumerator FadeEx2Text(this GameObject obj, float to, float time, float from = -1, 
		bool enableSprite = true, bool recursively = true)
	{
		float pointInTime = 0.0f;
		if(recursively)
		{
			// Text version of FadeTo. Top, bottom and outline alphas all follow one value.
			exSpriteFont[] sprites = obj.GetComponentsInChildren<exSpriteFont>();
			int numSprites = sprites.Length;
			float[] startValue = new float[numSprites];
			float[] duration = new float[numSprites];
			float maxDuration = 0.0f;
			// Set the starting alpha value to a custom 'from' value if the specified
			if(from > -1.0f)
			{
				for(int i = 0; i < numSprites; i++)
				{
					Color topColor = sprites[i].topColor;
					topColor.a = from;
					sprites[i].topColor = topColor;
					Color bottomColor = sprites[i].botColor;
					bottomColor.a = from;
					sprites[i].botColor = bottomColor;
					// The outline colour is only touched while the outline is in use.
					if(sprites[i].useOutline)
					{
						Color outLineColor = sprites[i].outlineColor;
						outLineColor.a = from;
						sprites[i].outlineColor = outLineColor;
					}
				}
			}
			for(int i = 0; i < numSprites; i++)
			{
				// Enable the sprite? try it...
				if(enableSprite)
				{
					sprites[i].enabled = true;
				}
				// Initialization...
				startValue[i] = sprites[i].topColor.a;
				duration[i] = Mathf.Abs(startValue[i] - to) * time;
				// Compute the maximum time ever needed to perform the fading
				if(duration[i] > maxDuration)
				{
					maxDuration = duration[i];
				}
			}
			// Linearly fade with the given speed for all sprites at once
			while(pointInTime <= maxDuration)
			{
				// Perform the fading for all children at once...
				for(int i = 0; i < numSprites; i++)
				{
					// Sprite fading still on-going?
					if(pointInTime <= duration[i])
					{
						Color topColor = sprites[i].topColor;
						topColor.a = Mathf.Lerp(startValue[i], to, pointInTime / duration[i]);
						sprites[i].topColor = topColor;
						Color bottomColor = sprites[i].botColor;
						bottomColor.a = Mathf.Lerp(startValue[i], to, pointInTime / duration[i]);
						sprites[i].botColor = bottomColor;
						if(sprites[i].useOutline)
						{
							Color outLineColor = sprites[i].outlineColor;
							outLineColor.a = Mathf.Lerp(startValue[i], to, pointInTime / duration[i]);
							sprites[i].outlineColor = outLineColor;
						}
					}
				}
				// Increment...
				pointInTime += Time.deltaTime;
				// For the coroutine...
				yield return null;
			}
			// Make sure the desired alpha value will be set...
			for(int i = 0; i < numSprites; i++)
			{
				Color topColor = sprites[i].topColor;
				topColor.a = to;
				sprites[i].topColor = topColor;
				Color bottomColor = sprites[i].botColor;
				bottomColor.a = to;
				sprites[i].botColor = bottomColor;
				if(sprites[i].useOutline)
				{
					Color outLineColor = sprites[i].outlineColor;
					outLineColor.a = to;
					sprites[i].outlineColor = outLineColor;
				}
			}
		}
		else
		{
			exSpriteFont sprite = obj.GetComponent<exSpriteFont>();
			// Enable sprite?
			if(enableSprite)
			{
				sprite.enabled = true;
			}
			// Set the starting alpha value to a custom 'from' value if the specified
			if(from >= 0.0f)
			{
				Color topColor = sprite.topColor;
				topColor.a = from;
				sprite.topColor = topColor;
				Color botColor = sprite.botColor;
				botColor.a = from;
				sprite.botColor = botColor;
				if(sprite.useOutline)
				{
					Color outLineColor = sprite.outlineColor;
					outLineColor.a = from;
					sprite.outlineColor = outLineColor;
				}
			}
			float startValue = sprite.topColor.a;
			float duration = Mathf.Abs(startValue - to) * time;
			while(pointInTime <= duration)
			{
				Color topColor = sprite.topColor;
				topColor.a = Mathf.Lerp(startValue, to, pointInTime / duration);
				sprite.topColor = topColor;
				Color botColor = sprite.botColor;
				botColor.a = Mathf.Lerp(startValue, to, pointInTime / duration);
				sprite.botColor = botColor;
				if(sprite.useOutline)
				{
					Color outLineColor = sprite.outlineColor;
					outLineColor.a = Mathf.Lerp(startValue, to, pointInTime / duration);
					sprite.outlineColor = outLineColor;
				}
				pointInTime += Time.deltaTime;
				yield return null;
			}
			Color topc = sprite.topColor;
			topc.a = to;
			sprite.topColor = topc;
			Color botc = sprite.botColor;
			botc.a = to;
			sprite.botColor = botc;
			if(sprite.useOutline)
			{
				Color outLineColor = sprite.outlineColor;
				outLineColor.a = to;
				sprite.outlineColor = outLineColor;
			}
		}
	}
	//===================================================================================================
	public static IEnumerator AppearRecursively(this GameObject go, float time)
	{
		MonoBehaviour mb = go.AddComponent<Common.Unity.Threading.MainMono>();
		Renderer[] children = go.GetComponentsInChildren<Renderer>();
		foreach(Renderer child in children)
		{
			// Each renderer gets its own coroutine, so all children fade in parallel.
			mb.StartCoroutine(Appear(child, time));
		}
		// Waits the nominal fade time before removing the helper behaviour.
		yield return new WaitForSeconds(time);
		UnityEngine.Object.Destroy(mb);
	}
	//===================================================================================================
	public static IEnumerator DisappearRecursively(this GameObject go, float time)
	{
		MonoBehaviour mb = go.AddComponent<Common.Unity.Threading.MainMono>();
		Renderer[] children = go.GetComponentsInChildren<Renderer>();
		foreach(Renderer child in children)
		{
			mb.StartCoroutine(Disappear(child, time));
		}
		yield return new WaitForSeconds(time);
		UnityEngine.Object.Destroy(mb);
	}
	//===================================================================================================
	public static IEnumerator Appear(this Renderer renderer, float time)
	{
		// If it was an exSprite, interpolate its alpha value
		if(renderer.GetComponent<exSprite>())
		{
			exSprite sprite = renderer.GetComponent<exSprite>();
			// Needed to enable children that present ON/OFF functionality
			sprite.enabled = true;
			Color currentColor = sprite.color;
			currentColor.a = 0.0f;
			sprite.color = currentColor;
			// The loop exits only once alpha has passed 1, and the lines after it clamp it back.
			while(sprite.color.a <= 1.0f)
			{
				sprite.color += new Color(0, 0, 0, (1.0f / time) * Time.deltaTime);
				yield return null;
			}
			// Just to be sure nothing went wrong...
			currentColor.a = 1.0f;
			sprite.color = currentColor;
		}
		// Otherwise its alpha value through its material
		else
		{	// Needed to enable children that present ON/OFF functionality
			renderer.enabled = true;
			// renderer.material gives this renderer its own material instance, so other renderers
			// sharing the material are not faded.
			Color currentColor = renderer.material.color;
			currentColor.a = 0.0f;
			renderer.material.color = currentColor;
			while(renderer.material.color.a <= 1.0f)
			{
				renderer.material.color += new Color(0, 0, 0, (1.0f/time) * Time.deltaTime);
				yield return null;
			}
			// Just to be sure nothing went wrong...
			currentColor.a = 1.0f;
			renderer.material.color = currentColor;
		}
	}
	//===================================================================================================
	public static IEnumerator Disappear(this Renderer renderer, float time)
	{
		// If it was an exSprite, interpolate its alpha value
		if(renderer.GetComponent<exSprite>())
		{
			exSprite sprite = renderer.GetComponent<exSprite>();
			Color currentColor = sprite.color;
			// Alpha always restarts at 1, whatever it was before.
			currentColor.a = 1.0f;
			sprite.color = currentColor;
			while(sprite.color.a >= 0.0f)
			{
				sprite.color -= new Color(0, 0, 0, (1.0f / time) * Time.deltaTime);
				yield return null;
			}
			// Just to be sure nothing went wrong...
			currentColor.a = 0.0f;
			sprite.color = currentColor;
			// Needed to hide children that present ON/OFF functionality
			sprite.enabled = false;
		}		
		// Otherwise its alpha value through its material
		else
		{
			Color currentColor = renderer.material.color;
			currentColor.a = 1.0f;
			renderer.material.color = currentColor;
			while(renderer.material.color.a >= 0.0f)
			{
				renderer.material.color -= new Color(0, 0, 0, (1.0f/time) * Time.deltaTime);
				yield return null;
			}
			// Just to be sure nothing went wrong...
			currentColor.a = 0.0f;
			renderer.material.color = currentColor;
			// Needed to hide children that present ON/OFF functionality
			renderer.enabled = false;
		}
	}
	//===================================================================================================
	public static void Show(this Renderer renderer)
	{
		// If it was an exSprite, set its alpha value directly
		if(renderer.GetComponent<exSprite>())
		{
			exSprite sprite = renderer.GetComponent<exSprite>();
			// Needed to enable children that present ON/OFF functionality
			sprite.enabled = true;
			Color currentColor = sprite.color;
			currentColor.a = 1.0f;
			sprite.color = currentColor;
		}		
		// Otherwise set its alpha value through its material
		else
		{	
			// Needed to enable children that present ON/OFF functionality
			renderer.enabled = true;
			Color currentColor = renderer.material.color;
			currentColor.a = 1.0f;
			renderer.material.color = currentColor;
		}
	}
	//===================================================================================================
	public static void Hide(this Renderer renderer)
	{
		// If it was an exSprite, set its alpha value directly
		if(renderer.GetComponent<exSprite>())
		{
			exSprite sprite = renderer.GetComponent<exSprite>();
			Color currentColor = sprite.color;
			currentColor.a = 0.0f;
			sprite.color = currentColor;
			// Needed to hide children that present ON/OFF functionality
			sprite.enabled = false;
		}		
		// Otherwise its alpha value through its material
		else
		{
			Color currentColor = renderer.material.color;
			currentColor.a = 0.0f;
			renderer.material.color = currentColor;
			// Needed to hide children that present ON/OFF functionality
			renderer.enabled = false;
		}
	}
	//===================================================================================================
	public static void Show(this Renderer renderer, GameObject sender, EventArgs e)
	{
		Show(renderer);
	}
	//===================================================================================================
	public static void Hide(this Renderer renderer, GameObject sender, EventArgs e)
	{
		Hide(renderer);
	}
	//===================================================================================================
	public static void Activate(this Transform t)
	{
		t.gameObject.SetActive(true);
		foreach(Transform child in t)
		{
			child.Activate();
		}
	}
	//===================================================================================================
	public static void Deactivate(this Transform t)
	{
		// The list is taken before anything is deactivated and includes t itself. Children that
		// are already inactive are not listed and stay inactive.
		Transform[] children = t.GetComponentsInChildren<Transform>();
		foreach(Transform child in children)
		{
			child.gameObject.SetActive(false);
		}
	}
	//===================================================================================================
	public static void Activate(this Transform t, GameObject sender, EventArgs e)
	{
		// t.transform is t itself.
		Activate(t.transform);
	}
	//===================================================================================================
	public static void Deactivate(this Transform t, GameObject sender, EventArgs e)
	{
		Deactivate(t.transform);
	}
	//===================================================================================================
	public static IEnumerator Slide(this Transform t, Vector3 start, Vector3 finish, float time)
	{
		t.position = start;
		Vector3 segment = new Vector3(finish.x - start.x, finish.y - start.y, finish.z - start.z);
		// Constant speed. From (0,0,0) to (4,2,0) in 2 s gives (2,1,0) units per second.
		Vector3 velocity = segment / time;
		while((start.x < finish.x ? t.position.x < finish.x : t.position.x > finish.x) || 
			(start.y < finish.y ? t.position.y < finish.y : t.position.y > finish.y) || 
			(start.z < finish.z ? t.position.z < finish.z : t.position.z > finish.z))
		{
			// Each axis stops on its own once it reaches or passes finish. An axis whose start
			// equals finish never moves.
			if(start.x < finish.x ? t.position.x < finish.x : t.position.x > finish.x)
				t.position += new Vector3(velocity.x * Time.deltaTime, 0.0f, 0.0f);
			if(start.y < finish.y ? t.position.y < finish.y : t.position.y > finish.y)
				t.position += new Vector3(0.0f, velocity.y * Time.deltaTime, 0.0f);
			if(start.z < finish.z ? t.position.z < finish.z : t.position.z > finish.z)
				t.position += new Vector3(0.0f, 0.0f, velocity.z * Time.deltaTime);
			yield return null;
		}
		// Removes any overshoot from the last frame's step.
		t.position = finish;
		yield return null;
	}
	//===================================================================================================
	public static IEnumerator Scale(this Transform t, Vector3 scale, float time)
	{
		Vector3 start = t.localScale;
		bool isFinished = false;
		// The finish test runs before the step, so one more step is applied after the target is
		// reached, then the snap below.
		while(!isFinished)
		{
			// The direction comes from the starting scale: finished once every axis has reached or
			// passed its target that way. An axis whose start equals its target never moves.
			if(start.x < scale.x || start.y < scale.y || start.z < scale.z)
			{
				if((start.x < scale.x ? t.localScale.x >= scale.x : t.localScale.x <= scale.x) && 
					(start.y < scale.y ? t.localScale.y >= scale.y : t.localScale.y <= scale.y) && 
					(start.z < scale.z ? t.localScale.z >= scale.z : t.localScale.z <= scale.z))
				{
					isFinished = true;
				}
			}
			else
			{
				if(t.localScale.x <= scale.x && t.localScale.y <= scale.y && t.localScale.z <= scale.z)
				{
					isFinished = true;
				}
			}
			// Constant speed, as in Slide: the whole change from start over time.
			Vector3 segment = new Vector3(scale.x - start.x, scale.y - start.y, 
				scale.z - start.z);
			Vector3 velocity = segment  / time;
			t.localScale += (velocity * Time.deltaTime);
			yield return null;
		}
		// Just to be sure nothing went wrong...
		t.localScale = scale;
	}
	//===================================================================================================
	public static void Enable(this MonoBehaviour mb, GameObject sender, EventArgs e)
	{
		mb.enabled = true;
	}
	//===================================================================================================
	public static void Disable(this MonoBehaviour mb, GameObject sender, EventArgs e)
	{
		mb.enabled = false;
	}
	//===================================================================================================
	public static void Enable(this MonoBehaviour mb)
	{
		// Unity's overloaded != also treats a destroyed component as null, so destroyed behaviours
		// are skipped as well.
		if(mb != null)
		{
			mb.enabled = true;
		}
	}
	//===================================================================================================
	public static void Disable(this MonoBehaviour mb)
	{
		if(mb != null)
		{
			mb.enabled = false;
		}
	}
}
