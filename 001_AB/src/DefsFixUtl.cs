/// <summary>
/// Row numbers of the fixed data tables, for CGameData.GetFixedXxxData(int).
/// </summary>
public class DefsFixUtl
{
	/// <summary>
	/// Rows of the parameter table (CGameData.GetFixedParameterData).
	/// </summary>
	public enum PARAMETER_DATA
	{
		/// <summary>
		/// 0 skips the welcome narration of the main menu.
		/// </summary>
		VISUAL_MENU_SKILL_VALUE = 120,
	}
}
