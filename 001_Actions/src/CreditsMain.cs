/*
 * Sets the shared name indent in Awake, so it is in place before Start methods run, then offsets
 * each credits tile below its anchor.
 */
using UnityEngine;

public class CreditsMain : MonoBehaviour 
{
	public CredistsAlign[] _tiles;
	
	public float _value = 140;
	
	public float _nameIndent = 80;
	
	private void Awake()
	{
		CreditsNames.SetIndent( _nameIndent );
	}
	
	private void Start()
	{
		foreach( CredistsAlign csa in _tiles )
		{
			csa.SetPos( _value );
		}
	}
}
