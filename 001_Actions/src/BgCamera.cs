using UnityEngine;
using System.Collections;

public class BgCamera : MonoBehaviour
{
	[SerializeField]
	private Vector3 _initialPosition = Vector3.zero;
	[SerializeField]
	private Vector3 _targetPosition = Vector3.zero;

	[SerializeField]
	private float _time = 5.0f;

	private void Start()
	{
        transform.position = _initialPosition;
		
		StartCoroutine(Move(_time));
	}

	public IEnumerator Move(float time)
	{
		// Z is left out, so the camera only moves in x and y.
		Vector3 distance = new Vector3(_targetPosition.x - transform.position.x , _targetPosition.y - transform.position.y);
        // The easing below adds up to atan(time) over time seconds, so the eased steps cover the
        // distance in that time.
        Vector3 velocity = distance / Mathf.Atan2(time, 1f);

		float elapsedTime = 0;

		while (transform.position.x <= _targetPosition.x &&
			   transform.position.y <= _targetPosition.y)
		{
			elapsedTime += Time.deltaTime;
			// Speed falls over time: after 1 s it is at half speed, after 3 s at one tenth.
			float speedFactor = 1 / (1 + (elapsedTime * elapsedTime));
			transform.position += velocity * Time.deltaTime * speedFactor;
            yield return null;
		}
		
		// Snaps to the target, since the eased steps can overshoot.
		transform.position = _targetPosition;
	}
}
