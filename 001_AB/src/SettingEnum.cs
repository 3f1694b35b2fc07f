/// <summary>
/// Rows of the fixed parameter table (CGameData.GetFixedParameterData) read by the network layer.
/// </summary>
public enum SettingEnum
{
	LPRecoverTime = 1,		// LP回復時間（秒）
}
