/*
 * Its OK button saves the current profile and loads scene 0, and its Cancel button destroys the
 * dialog and raises onDestroyed.
 */
using UnityEngine;
using System;

public class ExitToMenuDialog : MonoBehaviour
{
	public event Handler onDestroyed;

	[SerializeField]
	private Button _okButton;

	[SerializeField]
	private Button _cancelButton;

	void Awake ()
	{
		_cancelButton.onClick += OnCancel;
		_okButton.onClick += OnOk;
	}

	void OnOk (GameObject sender, EventArgs e)
	{
		Services.SaveLoad.SaveCurrentProfile (false);
		Destroy (gameObject);
		Application.LoadLevel (0);
	}

	void OnCancel (GameObject sender, EventArgs e)
	{
        Destroy(gameObject);

		onDestroyed.Fire (gameObject, EventArgs.Empty);
	}
}
