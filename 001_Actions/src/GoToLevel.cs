/*
 * Scene transition on click: with a LevelName, the level loader gets the name and a camera target.
 * Without one, its own effect runs for one second: the main camera zooms from orthographic size
 * 384 to 64 while moving to the target, a black overlay fades in, and then OrLevelIndex is loaded.
 * The target is _targetPoint when set, otherwise the object's position plus its box collider
 * center, always at z -50. GoToLevel runs the same overlay fade from script for any level index,
 * without moving the camera. Hovering swaps the cursor icon unless it already shows a transition.
 */
using UnityEngine;
using System.Collections;

[AddComponentMenu("GameLogic/GoToLevel")]
[RequireComponent (typeof (BoxCollider))]

public class gotolevel : MonoBehaviour
{

	private IHUD _hud;

	public string LevelName;

	public int OrLevelIndex;

	public bool _active = true;

	[SerializeField]
	private Vector2 _targetPoint = Vector2.zero;

    [SerializeField]
    private CursorIcon _icon = CursorIcon.Transition;

    [SerializeField]
    private string _soundID = "gotolevel";

    public GameObject pObject;
    private GameObject fadeObject;

	void Start ()
	{
		_hud = Services.HUD;
	}


    public void GoToLevel(GameObject fadePrefab, int levelId)
    {
        // Overwrites the serialized index, which ScreenEffectCallback loads after the fade.
        OrLevelIndex = levelId;

        // Call shuter here:
        fadeObject = (GameObject)Instantiate(fadePrefab);

        fadeObject.renderer.material.color = new Vector4(0, 0, 0, 0);

        StartCoroutine(Fade());
    }

    void OnMouseDown ()
	{
        if (!enabled)
        {
            return;
        }

		if (_hud.TabInventory.TakenTool != null)
		{
			return;
		}

		if (!string.IsNullOrEmpty (LevelName))
		{
			Vector3 targetPoint = transform.position;

			// A zero _targetPoint counts as unset and falls back to the collider center.
			if (_targetPoint != Vector2.zero)
			{
				targetPoint = _targetPoint;
			}
			else if (collider != null)
			{
				targetPoint += ((BoxCollider)collider).center;
			}
			
			targetPoint.z = -50.0f;
			
			Services.LevelLoader.ScreenEffect (LevelName, targetPoint);
		}
		else
		{
			ScreenEffect ();
		}
	}

    IEnumerator Fade()
    {
        fadeObject.renderer.Hide();
        yield return StartCoroutine(fadeObject.renderer.Appear(1f));
        
        ScreenEffectCallback();
    }

	void ScreenEffect ()
	{
		// Disabling first makes later clicks and hovers return early while the effect runs.
		enabled = false;

		// Call shuter here:
		fadeObject = (GameObject)Instantiate (pObject);


		fadeObject.renderer.material.color = new Vector4 (0, 0, 0, 0);

		Vector3 targetPoint = transform.position;

		if (_targetPoint != Vector2.zero)
		{
			targetPoint = _targetPoint;
		}
		else if (collider != null)
		{
			targetPoint += ((BoxCollider)collider).center;
		}

		targetPoint.z = -50.0f;

		iTween.MoveTo (Camera.main.gameObject, iTween.Hash (
				  "time", 1f
				, "position", targetPoint
				, "easetype", iTween.EaseType.linear
				));

		iTween.ValueTo (gameObject, iTween.Hash (
				  "time", 1f
				, "from", 384f
				, "to", 64f
				, "onupdate", "HandleCameraScale"
				,"onupdatetarget", gameObject
		                                        ));

		iTween.ValueTo (fadeObject, iTween.Hash (
			 "time", 1f
			,"from", 0f
			,"to", 1f
			,"onupdate","HandleCameraFade"
			,"oncomplete","ScreenEffectCallback"
			,"oncompletetarget",gameObject
		                                ));
	}

	void HandleCameraScale (float orthoSize)
	{
		Camera.main.orthographicSize = orthoSize;
	}
	void ScreenEffectCallback ()
	{
		// Restores the default zoom before loading so the next scene does not start at size 64.
		Camera.main.orthographicSize = 384f;
		Services.LevelLoader.LoadLevel(OrLevelIndex);
	}

	void OnMouseOver()
	{
		if (!enabled)
		{
			return;
		}

		// A transition icon already shown is left in place.
		if (Services.Cursor.Icon == CursorIcon.Transition)
		{
			return;
		}

		Services.Cursor.Icon = _icon;
	}

	void OnMouseExit()
	{
		if (!enabled)
		{
			return;
		}

		Services.Cursor.Icon = CursorIcon.Arrow;
	}
}
