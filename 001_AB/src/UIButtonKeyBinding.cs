using UnityEngine;

/// <summary>
/// Attaching this script to a button will make it clickable by keyboard, joystick, or controller.
/// Upon pressing the keybinding, OnPress(true) function will be sent to the target game object, followed by OnPress(false) when it's released.
/// And of course, OnClick is sent out as well.
/// </summary>

[AddComponentMenu("Game/UI/Button Key Binding")]
public class UIButtonKeyBinding : MonoBehaviour
{
	public KeyCode keyCode;

	// Update is called once per frame
	void Update ()
	{
		// Ignored while a text input has focus, so typing does not press buttons.
		if (!UICamera.inputHasFocus)
		{
			if (keyCode == KeyCode.None) return;

			if (Input.GetKeyDown(keyCode))
			{
				SendMessage("OnPress", true, SendMessageOptions.DontRequireReceiver);
			}

			if (Input.GetKeyUp(keyCode))
			{
				SendMessage("OnPress", false, SendMessageOptions.DontRequireReceiver);
				// OnClick follows OnPress(false), the same order as a pointer click; both go to
				// this object's scripts, with no error if none handle them.
				SendMessage("OnClick", SendMessageOptions.DontRequireReceiver);
			}
		}
	}
}
