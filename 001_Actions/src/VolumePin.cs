/*
 * Draggable pin that sets audio volume for the current profile. Start places the pin from the
 * saved volume. OnMouseDown begins a drag, and Update follows the mouse and clamps x to the
 * limits. It then writes the 0 to 1 volume to both the audio player and the profile until the
 * button is released.
 */
using UnityEngine;

public class VolumePin : MonoBehaviour
{
    [SerializeField]
    private Camera _camera;
	[SerializeField]
    private VolumeType _type;
    [SerializeField]
    private Vector2 _limits;
    private Vector3 _delta = Vector3.zero;
	private float _dist;
    private bool _isDragging;
	void Start()
	{
		_dist = _limits.y - _limits.x;
		float current = _type == VolumeType.Music ? Services.SaveLoad.CurrentProfile.MusicVolume : Services.SaveLoad.CurrentProfile.SoundVolume;
		// With limits (-1, 1) and a saved volume of 0.25, x is -1 + 2 * 0.25 = -0.5.
		float x = _limits.x + _dist * current;
		Vector3 pos = transform.localPosition;
		transform.localPosition = new Vector3(x, pos.y, pos.z);
    }
    void Update()
    {
		if (!_isDragging)
		{
			return;
		}
		if (Input.GetMouseButtonUp(0))
		{
			_isDragging = false;
			return;
		}
        float x;
        float volume;
        Vector3 pos = transform.localPosition;
        Vector2 mousePosInWorldCoords = _camera.ScreenToWorldPoint(Input.mousePosition) - _delta;
        x = mousePosInWorldCoords.x;
		if (x < _limits.x) x = _limits.x;
        if (x > _limits.y) x = _limits.y;
        transform.localPosition = new Vector3(x, pos.y, pos.z);

        volume = (x - _limits.x) / _dist;
		if (_type == VolumeType.Music)
		{
			Services.AudioPlayer.MusicVolume = Services.SaveLoad.CurrentProfile.MusicVolume = volume;
		}
		else
		{
			Services.AudioPlayer.SoundVolume = Services.SaveLoad.CurrentProfile.SoundVolume = volume;
			Services.AudioPlayer.AmbientVolume = Services.SaveLoad.CurrentProfile.AmbientVolume = volume;
			Services.AudioPlayer.SystemVolume = Services.SaveLoad.CurrentProfile.SystemVolume = volume;
		}
    }
    void OnMouseDown()
    {
		_isDragging = true;
        // Offset from pin to click point, subtracted in Update so the pin does not jump under the
        // cursor.
        _delta = _camera.ScreenToWorldPoint(Input.mousePosition) - transform.localPosition;
    }
	private enum VolumeType
	{
		Sound,
		Music
	}
}
