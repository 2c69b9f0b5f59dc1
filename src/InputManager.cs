using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Sits on the scene's InputField and hands out what the player typed there.
/// </summary>
public class InputManager : MonoBehaviour {

	static InputField inputField;

	void Awake () {
		inputField = GetComponent<InputField> ();
	}

	// Read every frame from the first one, so it answers "" before any field is set up.
	public static string InputString () {
		if (inputField == null) {
			return "";
		}
		return inputField.text;
	}
}
