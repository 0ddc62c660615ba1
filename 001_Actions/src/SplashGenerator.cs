using UnityEngine;

/// <summary>
/// Spawns random batches of Splash copies as children, each placed at a random local position
/// within the X, Y and Z ranges (x is the minimum, y the maximum).
/// </summary>
public class SplashGenerator : MonoBehaviour 
{
	public GameObject	Splash;
	public Vector2	XArea;
	public Vector2	YArea;
	public Vector2	ZArea;
	public int	MaxParticles;
	private int	_counter;
	
	public int	delayed;
	
	// Use this for initialization
	void Start () 
	{
		_counter = delayed;
	}
	
	// Update is called once per frame
	void Update () 
	{
		// With delayed = 3, a batch spawns every fourth frame: three frames count down to zero,
		// and the fourth resets the count and spawns.
		if(_counter <= 0)
			_counter = delayed;
		else
		{
			_counter--;
			return;	
		}
		
		// The batch has between one and MaxParticles copies; a roll of zero is raised to one.
		int count = (int)Mathf.Floor(Random.value * MaxParticles);
		if(count == 0)
			count = 1;
		
		for(int idx = 0; idx < count; ++idx)
		{
			GameObject go = Instantiate(Splash) as GameObject;
			go.transform.parent = transform;
			
			float x = XArea.x + Random.value*(XArea.y - XArea.x);
			float y = YArea.x + Random.value*(YArea.y - YArea.x);
			float z = ZArea.x + Random.value*(ZArea.y - ZArea.x);
			
			go.transform.localPosition  = new Vector3(x,y,z);
		}
	}
}
