/*
 * Fades the screen with an overlay made from a prefab. It fades in from black on Start and fades
 * out to black before a level load. When auto-handling is on, it moves to the next level, wrapping
 * to level 0 after the last one, once HiddenObject reports everything collected.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScreenFader : MonoBehaviour {

	[SerializeField]
	private GameObject fadePrefab;
	
	private GameObject fade;

	[SerializeField]
	private bool _autoHandleHiddenObjects = true;
	
	void Start () {
		if (_autoHandleHiddenObjects)
		{
			HiddenObject.onCollected += OnHiddenObjectsCollected;
		}

		StartCoroutine(Appear());
	}
	
	public float effectTime  
	{
		// Fade length in seconds. Alpha changes by 1/effectTime per second.
		get { return 1f;}
	}
	
	
	public IEnumerator Disappear()
	{
		fade = (GameObject)Instantiate (fadePrefab );
		
		Color color = new Color (0, 0, 0, 0);
		fade.renderer.material.color = color;
		// The loop ends once alpha passes 1, so it runs for about one second. Afterwards alpha is
		// pinned to exactly 1.
		while (color.a <= 1f)
		{
			color.a += 1.0f/effectTime*Time.deltaTime;
			if (fade!=null) { fade.renderer.material.color = color;}
			yield return null;
		}
		// The black overlay is left in place, so the screen stays covered until the level load.
		if (fade!=null) { fade.renderer.material.color = new Color (0, 0, 0, 1);}
	}
	
	public IEnumerator Appear()
	{
		fade = (GameObject)Instantiate (fadePrefab );
		
		Color color = new Color (0, 0, 0, 1);
		fade.renderer.material.color = color;
		while (color.a >= 0f)
		{
			color.a -= 1.0f/effectTime*Time.deltaTime;
			if (fade!=null) { fade.renderer.material.color = color;}
			yield return null;
		}
		if (fade!=null) { fade.renderer.material.color = new Color (0, 0, 0, 0);}
		
		
		// Only fade-ins destroy their overlay.
		DestroyObject (fade);
	}
	
	public IEnumerator LoadLevel(int level) 
	{
		// Waits for the full fade-out before the level loader is called.
		yield return StartCoroutine(Disappear());
		Services.LevelLoader.LoadLevel(level);
	}

	public void LoadNextLevel()
	{
		int nextLevel = Application.loadedLevel + 1;
		// Wraps: with 5 levels and level 4 loaded, next is 5, which equals the count, so level 0
		// loads.
		if (nextLevel == Application.levelCount)
		{
			nextLevel = 0;
		}
		StartCoroutine(LoadLevel(nextLevel));
	}

	private void OnHiddenObjectsCollected(GameObject sender, System.EventArgs e)
	{
		LoadNextLevel();
	}

	void OnDestroy()
	{
		HiddenObject.onCollected -= OnHiddenObjectsCollected;
	}
}
