/// <summary>
/// Bits of the FLAG byte sent with SIGN_IN (an SFlag of one bit).
/// </summary>
public enum SIGN_IN_DATA_FLAG
{
	DATA = 0,		// 端末がプレイデータを持っている
}
