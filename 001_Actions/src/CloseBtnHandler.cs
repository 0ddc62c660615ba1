using UnityEngine;

/// <summary>
/// Close button handler.
/// </summary>
public class CloseBtnHandler : MonoBehaviour 
{
	/// <summary>
	/// Unity creates MonoBehaviours itself, so this constructor holds no setup.
	/// </summary>
	public CloseBtnHandler()
	{
	}

    private void OnLeftBtnDown()
    {
        Services.HUD.Book.DestroyBook();
    }
}
