using UnityEngine;

/// <summary>
/// Контроллер прогреса игры. Дает информацию как скоро мы должны закончить игру.
/// </summary>
public class GameTime : MonoBehaviour
{
	private const float ANGLE_SHIFT = 0f;

	[SerializeField]
	private Transform _minuteArrow;
	[SerializeField]
	private Transform _hourArrow;

	private float _hours;
	private float _minutes;

	private float _lastTime;

	void Update()
	{
		
		if (_minuteArrow == null || _hourArrow == null)
		{
			Debug.LogError("Arrows not set!");
			return;
		}

		ClockCalculator(Services.SaveLoad.CurrentProfile.GameTime);
		
		// rotation clockwise, so add '-' before angle determination
		_minuteArrow.localRotation = Quaternion.Euler(0f, 0f, -_minutes + ANGLE_SHIFT);
		_hourArrow.localRotation = Quaternion.Euler(0f, 0f, -_hours + ANGLE_SHIFT);
	}

	/// <summary>
	/// 30 degrees per hour on a 12-hour face, 6 degrees per minute; for example, 5400 seconds gives
	/// 45 degrees for the hour hand and 180 for the minute hand.
	/// </summary>
	private void ClockCalculator(float seconds)
	{
		_hours = 30f * (((seconds / (3600f/*sec*/)) % 12f));
		_minutes = 6f * ((seconds % (3600f)/*sec*/)/60 % 60 );
	}
}
