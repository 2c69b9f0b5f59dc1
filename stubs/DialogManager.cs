// Stand-in for the phone's native dialog plugin: prints the dialog and keeps its callback
// until the console host answers it.
using System;
using UnityEngine;

public class DialogManager
{
	static DialogManager instance;

	string yesLabel = "Yes";
	string noLabel = "No";
	Action<bool> openCallback;

	public static DialogManager Instance
	{
		get
		{
			if (instance == null)
			{
				instance = new DialogManager();
			}
			return instance;
		}
	}

	// The message of the open dialog, null when none is open.
	public string OpenMessage { get; private set; }

	// The close label is not shown by a select dialog.
	public void SetLabel(string yes, string no, string close)
	{
		yesLabel = yes;
		noLabel = no;
	}

	public void ShowSelectDialog(string message, Action<bool> callback)
	{
		Debug.Log("[dialog] " + message + " (yes: " + yesLabel + " / no: " + noLabel + ")");
		OpenMessage = message;
		openCallback = callback;
	}

	// For the host: answers the open dialog and closes it. False when none was open.
	public bool Answer(bool yes)
	{
		if (openCallback == null)
		{
			return false;
		}
		Action<bool> callback = openCallback;
		openCallback = null;
		OpenMessage = null;
		callback(yes);
		return true;
	}
}
