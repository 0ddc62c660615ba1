/*
 * Holds references to a page's icon, text and number mesh, and places the object at a stored
 * position.
 */
using UnityEngine;

public class PageInfo : MonoBehaviour 
{
	
	[SerializeField] private GameObject _pageIcon;
	[SerializeField] private GameObject _pageText;
	[SerializeField] private TextMesh _pageNum;
	[SerializeField] private Vector3 _pagePosition;
	
	
	void Awake() 
	{		
		// Awake sets the world position, but the PagePosition setter sets the local position; the
		// two agree only under an untransformed parent.
		transform.position = _pagePosition;
	}
	
	public GameObject PageText {
		get 
		{
			return _pageText;
		}
		set 
		{
			_pageText = value;
		}
	}
	
	public GameObject PageIcon {
		get 
		{
			return _pageIcon;
		}
		set 
		{
			_pageIcon = value;
		}
	}
	
	public TextMesh PageNum {
		get 
		{
			return _pageNum;
		}
		set 
		{
			_pageNum = value;
		}
	}
	
	public Vector3 PagePosition {
		get {
			return _pagePosition;
		}
		set 
		{
			_pagePosition = value;
			
			transform.localPosition = _pagePosition;
		}
	}
}
