/// アプリケーション情報定義.


/** アプリバージョン定義 */
public class AppDefs
{
	/// <summary>
	/// Const values compile into each caller, so rebuild dependents after changing them.
	/// </summary>
	public const int    MAJOR_VER       = 1;                            /**< メジャーバージョン. */   
	public const int    MINOR_VER       = 490;                          /**< マイナーバージョン. */
}
