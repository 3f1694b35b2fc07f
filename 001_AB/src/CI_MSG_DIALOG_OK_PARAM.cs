/// <summary>
/// What an OK dialog does when its button is pressed (the user ID of the button is passed on).
/// </summary>
public class CI_MSG_DIALOG_OK_PARAM
{
	public System.Action<int> callbackOK0;
}
