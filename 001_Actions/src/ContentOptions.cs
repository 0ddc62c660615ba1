using UnityEngine;

/// <summary>
/// This class defines content on book page
/// </summary>
public class ContentOptions : MonoBehaviour 
{
    /// <summary>
    /// The value's name is what BookContent matches against saved records.
    /// </summary>
    public Actions.BookContents NAME;


	public ContentOptions()
	{
	}
}
