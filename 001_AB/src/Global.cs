using System;
using UnityEngine;
using System.Linq;

/// <summary>
/// 全局配置
/// </summary>
public static class Global
{
	public const float F_VALUE_EPSILON = 1e-5f;

	//////////////////////////////
	// Screen
	//////////////////////////////
	public const float SCREEN_WIDTH = 1080;
	public const float SCREEN_HEIGHT = 1920;
	public static readonly Vector2 ScreenSize = new Vector2( SCREEN_WIDTH, SCREEN_HEIGHT );

	//////////////////////////////
	// Quest
	//////////////////////////////
	// 返信済みサブクエスト状態：通常と延長の全フラグが立っている
	public const byte REPLY_SUB_QUEST_NUM_MAX_TRUE_FLAG = 0x3F;	// サブクエスト3つ分の通常・延長フラグ(6bit)

	//////////////////////////////
	// Message
	//////////////////////////////
	public static void Warn( string strMessage )
	{
	if ( Debug.isDebugBuild == true ) {
		var info = new System.Diagnostics.StackFrame( 1, true );
		Debug.LogError( "Warning " + strMessage + "\n" + info.GetFileName() + ":" + info.GetFileLineNumber() );
	}
	}

	public static void Warn()
	{
	Warn( string.Empty );
	}

	public static bool Assert( bool correctValue, string strMessage )
	{
	if ( Debug.isDebugBuild == true ) {
		if ( correctValue == false ) {
		var info = new System.Diagnostics.StackFrame( 1, true );
		Debug.LogError( "Assertion failed " + strMessage + "\n" + info.GetFileName() + ":" + info.GetFileLineNumber() );
		}
	}
	return correctValue;
	}

	public static bool Assert( bool correctValue )
	{
		return Assert( correctValue, string.Empty );
	}

	//////////////////////////////
	// CheckCalc
	//////////////////////////////
	public static uint LimAdd( ref uint baseValue, uint addValue, uint limitValue = uint.MaxValue )
	{
	// オーバーフローチェック
	try {
		baseValue = checked( baseValue + addValue );
	}
	catch( OverflowException ) {
		baseValue = uint.MaxValue;
	}
	// 上限チェック
	if ( baseValue > limitValue ) {
		baseValue = limitValue;
	}
	return baseValue;
	}

	public static uint LimAdd( uint baseValue, uint addValue, uint limitValue = uint.MaxValue )
	{
		return LimAdd( ref baseValue, addValue, limitValue );
	}

	public static int LimAdd( ref int baseValue, int addValue, int upperLimitValue = System.Int32.MaxValue, int lowerLimitValue = System.Int32.MinValue )
	{
	// オーバーフローチェック
	try {
		baseValue = checked( baseValue + addValue );
	}
	catch( OverflowException ) {
		baseValue = ( addValue >= 0 ) ? Int32.MaxValue : Int32.MinValue;
	}
	// 上限・下限チェック
	if ( baseValue > upperLimitValue ) {
		baseValue = upperLimitValue;
	}
	if ( baseValue < lowerLimitValue ) {
		baseValue = lowerLimitValue;
	}
	return baseValue;
	}

	public static int LimAdd( int baseValue, int addValue, int upperLimitValue = System.Int32.MaxValue, int lowerLimitValue = System.Int32.MinValue )
	{
		return LimAdd( ref baseValue, addValue, upperLimitValue, lowerLimitValue );
	}

	public static uint LimSub( ref uint baseValue, uint subValue, uint limitValue = 0 )
	{
	// オーバーフローチェック
	try {
		baseValue = checked( baseValue - subValue );
	}
	catch( OverflowException ) {
		baseValue = 0;
	}
	// 上限チェック
	if ( baseValue < limitValue ) {
		baseValue = limitValue;
	}
	return baseValue;
	}

	public static uint LimSub( uint baseValue, uint subValue, uint limitValue = uint.MaxValue )
	{
		return LimSub( ref baseValue, subValue, 0 );
	}

	public static int LimSub( ref int baseValue, int subValue, int upperLimitValue = System.Int32.MaxValue, int lowerLimitValue = System.Int32.MinValue )
	{
	// オーバーフローチェック
	try {
		baseValue = checked( baseValue - subValue );
	}
	catch( OverflowException ) {
		baseValue = ( subValue >= 0 ) ? Int32.MinValue : Int32.MaxValue;
	}
	// 上限・下限チェック
	if ( baseValue > upperLimitValue ) {
		baseValue = upperLimitValue;
	}
	if ( baseValue < lowerLimitValue ) {
		baseValue = lowerLimitValue;
	}
	return baseValue;
	}

	public static int LimSub( int baseValue, int subValue, int upperLimitValue = System.Int32.MaxValue, int lowerLimitValue = System.Int32.MinValue )
	{
		return LimSub( ref baseValue, subValue, upperLimitValue, lowerLimitValue );
	}

	public static int DivRoundUp( int baseValue, int divValue )
	{
	// ゼロ割チェック
	if ( divValue == 0 ) {
		Global.Assert( false );
		return baseValue;
	}
	int mod = ( baseValue % divValue );
	baseValue = ( baseValue / divValue );
	if ( mod > 0 ) {
		baseValue++;
	}
	return baseValue;
	}

	public static int DivRoundOff( int baseValue, int divValue )
	{
	// ゼロ割チェック
	if ( divValue == 0 ) {
		Global.Assert( false );
		return baseValue;
	}
	int mod = ( baseValue % divValue );
	baseValue = ( baseValue / divValue );
	if ( ( mod * 2 ) >= divValue ) {
		baseValue++;
	}
	return baseValue;
	}

	public static int GetPercentage( int value, int percentage )
	{
	  value *= percentage;
	  return ( value / 100 );
	}

	public static int AddPercentage( int value, int percentage )
	{
	  value *= ( 100 + percentage );
	  return ( value / 100 );
	}

	public static int SubPercentage( int value, int percentage )
	{
	  value *= ( 100 - percentage );
	  return ( value / 100 );
	}

	/// <summary>
	/// 値の範囲制限
	/// </summary>
	public static int Range( int value, int valueLimit1, int valueLimit2 )
	{
	// 昇順の値範囲
	if ( valueLimit1 < valueLimit2 ) {
		return Mathf.Min( Mathf.Max( value, valueLimit1 ), valueLimit2 );
	}
	// 降順の値範囲
	if ( valueLimit1 > valueLimit2 ) {
		return Mathf.Min( Mathf.Max( value, valueLimit2 ), valueLimit1 );
	}
	// 上限値 == 下限値
	return valueLimit1;
	}
	public static float Range( float value, float valueLimit1, float valueLimit2 )
	{
	// 昇順の値範囲
	if ( valueLimit1 < valueLimit2 ) {
		return Mathf.Min( Mathf.Max( value, valueLimit1 ), valueLimit2 );
	}
	// 降順の値範囲
	if ( valueLimit1 > valueLimit2 ) {
		return Mathf.Min( Mathf.Max( value, valueLimit2 ), valueLimit1 );
	}
	// 上限値 == 下限値
	return valueLimit1;
	}

	/// <summary>
	/// 値の範囲制限(アサーション有)
	/// </summary>
	public static int AssertRange( int value, int valueLimit1, int valueLimit2 )
	{
	// 昇順の値範囲
	if ( valueLimit1 < valueLimit2 ) {
		Global.Assert( ( ( value >= valueLimit1 ) && ( !( value > valueLimit2 ) ) ) );
		return Mathf.Min( Mathf.Max( value, valueLimit1 ), valueLimit2 );
	}
	// 降順の値範囲
	if ( valueLimit1 > valueLimit2 ) {
		Global.Assert( ( ( value >= valueLimit2 ) && ( !( value > valueLimit1 ) ) ) );
		return Mathf.Min( Mathf.Max( value, valueLimit2 ), valueLimit1 );
	}
	// 上限値 == 下限値
	Global.Assert( value == valueLimit1 );
	return valueLimit1;
	}
	public static float AssertRange( float value, float valueLimit1, float valueLimit2 )
	{
	// 昇順の値範囲
	if ( valueLimit1 < valueLimit2 ) {
		Global.Assert( ( ( value >= valueLimit1 ) && ( value <= valueLimit2 ) ) );
		return Mathf.Min( Mathf.Max( value, valueLimit1 ), valueLimit2 );
	}
	// 降順の値範囲
	if ( valueLimit1 > valueLimit2 ) {
		Global.Assert( ( ( value >= valueLimit2 ) && ( value <= valueLimit1 ) ) );
		return Mathf.Min( Mathf.Max( value, valueLimit2 ), valueLimit1 );
	}
	// 上限値 == 下限値
	Global.Assert( value == valueLimit1 );
	return valueLimit1;
	}

	/// <summary>
	/// 値の範囲チェック
	/// </summary>
	public static bool IsInRange( int value, int valueLimit1, int valueLimit2 )
	{
	// 昇順の値範囲
	if ( valueLimit1 < valueLimit2 ) {
		return ( ( value >= valueLimit1 ) && ( !( value > valueLimit2 ) ) );
	}
	// 降順の値範囲
	if ( valueLimit1 > valueLimit2 ) {
		return ( ( value >= valueLimit2 ) && ( !( value > valueLimit1 ) ) );
	}
	// 上限値 == 下限値
	return value == valueLimit1;
	}
	public static bool IsInRange( float value, float valueLimit1, float valueLimit2 )
	{
	// 昇順の値範囲
	if ( valueLimit1 < valueLimit2 ) {
		return ( ( value >= valueLimit1 ) && ( value <= valueLimit2 ) );
	}
	// 降順の値範囲
	if ( valueLimit1 > valueLimit2 ) {
		return ( ( value >= valueLimit2 ) && ( value <= valueLimit1 ) );
	}
	// 上限値 == 下限値
	return value == valueLimit1;
	}

	/// <summary>
	/// 数値は０か判定
	/// </summary>
	public static bool IsZeroFloat( float fValue )
	{
		if ( Mathf.Abs( fValue ) < F_VALUE_EPSILON ) {
			return true;
		}
		return false;
	}

	/// <summary>
	/// ２つの数値は等しいか判定
	/// </summary>
	public static bool IsEqualFloat( float fValue0, float fValue1 )
	{
	return IsZeroFloat( fValue0 - fValue1 );
	}

	/// <summary>
	/// 日付が有効か判定
	/// </summary>
	public static bool IsDate( int year, int month, int day )
	{
	// 存在できる年数チェック
	if ( 1900 > year || DateTime.Now.Year < year) {
		return false;
	}
	// 年月日存在チェック
	if ( !((DateTime.MinValue.Year <= year && year <= DateTime.MaxValue.Year) &&
		 (DateTime.MinValue.Month <= month && month <= DateTime.MaxValue.Month) ) ) {
		return false;
	}
	int daysInMonth = DateTime.DaysInMonth( year, month );
	if ( !( (DateTime.MinValue.Day <= day && day <= daysInMonth) ) ) {
		return false;
	}

	return true;
	}

	/// <summary>
	/// 乱数
	/// </summary>
	public static int Rand( int num )
	{
	// 保険
	if ( num <= 1 ) {
		return 0;
	}
	return UnityEngine.Random.Range( 0, num );	// 上限は排他なので+1しない
	}

	public static int RandRange( int min, int max )
	{
		return UnityEngine.Random.Range( min, max + 1 );	// 上限は排他なので+1
	}

	/// <summary>
	/// 確率は有効か抽選（確率は％）
	/// </summary>
	public static bool Probability( int probability )
	{
	return probability > Rand( 100 );
	}

	public static bool ProbabilityPermyriad( int probability )
	{
	return probability > Rand( 10000 );
	}

	public static int SelectProbabilityTable( int[] arrayProbability, int totalProbability, bool permitMiss )
	{
	if ( arrayProbability == null ) {
		Global.Assert( false );
		return 0;
	}
	int count = arrayProbability.Length;
	if ( count == 0 ) {
		Global.Assert( false );
		return 0;
	}
	if ( totalProbability < 0 ) {
		Global.Assert( false );
		return 0;
	}
	int rand = Rand( totalProbability );
	for ( int i = 0; i < count; ++i ) {
		// 選択したか判定
		if ( rand < arrayProbability[i] ) {
		return i;
		}
		rand -= arrayProbability[i];
	}
	// 該当なし
	if ( permitMiss == true ) {
		return count;
	}
	Global.Assert( false );
	return 0;
	}

	public static int SelectProbabilityTable( int[] arrayProbability )
	{
		return SelectProbabilityTable( arrayProbability, CalculateTotalProbability( arrayProbability ), false );
	}

	public static int SelectProbabilityTable( short[] arrayProbability, int totalProbability, bool permitMiss )
	{
	if ( arrayProbability == null ) {
		Global.Assert( false );
		return 0;
	}
	int count = arrayProbability.Length;
	if ( count == 0 ) {
		Global.Assert( false );
		return 0;
	}
	if ( totalProbability < 0 ) {
		Global.Assert( false );
		return 0;
	}
	int rand = Rand( totalProbability );
	for ( int i = 0; i < count; ++i ) {
		// 選択したか判定
		if ( rand < arrayProbability[i] ) {
		return i;
		}
		rand -= arrayProbability[i];
	}
	// 該当なし
	if ( permitMiss == true ) {
		return count;
	}
	Global.Assert( false );
	return 0;
	}

	public static int SelectProbabilityTable( short[] arrayProbability )
	{
		return SelectProbabilityTable( arrayProbability, CalculateTotalProbability( arrayProbability ), false );
	}

	public static int CalculateTotalProbability( int[] arrayProbability )
	{
	int totalProbability = 0;
	for ( int i = 0; i < arrayProbability.Length; ++i ) {
		int probability = arrayProbability[i];
		if ( probability < 0 ) {
		Global.Assert( false );
		probability = 0;
		}
		totalProbability += probability;
	}
	return totalProbability;
	}

	public static int CalculateTotalProbability( short[] arrayProbability )
	{
	int totalProbability = 0;
	for ( int i = 0; i < arrayProbability.Length; ++i ) {
		int probability = arrayProbability[i];
		if ( probability < 0 ) {
		Global.Assert( false );
		probability = 0;
		}
		totalProbability += probability;
	}
	return totalProbability;
	}

	/// <summary>
	/// 配列シャッフル
	/// </summary>
	public static void Shuffle<T>( T[] array, int length )
	{
	if ( array == null ) {
		Global.Assert( false );
		return;
	}
	if ( length > array.Length ) {
		Global.Assert( false );
		length = array.Length;
	}
	if ( length <= 1 ) {
		return;
	}
	while ( length > 1 ) {
		int index = Rand( length );
		--length;
		T temporaryValue = array[index];
		array[index] = array[length];
		array[length] = temporaryValue;
	}
	}

	public static void Shuffle<T>( T[] array )
	{
		Shuffle<T>( array, array.Length );
	}

	public static void Shuffle<T1, T2>( T1[] array1, T2[] array2, int length )
	{
	if ( array1 == null || array2 == null ) {
		Global.Assert( false );
		return;
	}
	if ( length > array1.Length ) {
		Global.Assert( false );
		length = array1.Length;
	}
	if ( length > array2.Length ) {
		Global.Assert( false );
		length = array2.Length;
	}
	if ( length <= 1 ) {
		return;
	}
	while ( length > 1 ) {
		int index = Rand( length );
		--length;
		T1 temporaryValue1 = array1[index];
		array1[index] = array1[length];
		array1[length] = temporaryValue1;
		T2 temporaryValue2 = array2[index];
		array2[index] = array2[length];
		array2[length] = temporaryValue2;
	}
	}

	public static void Shuffle<T1, T2>( T1[] array1, T2[] array2 )
	{
		Shuffle<T1, T2>( array1, array2, array1.Length );
	}


	public static float StandardRatio()
	{
	return ( ScreenSize.x / ScreenSize.y );
	}

	public static float CurrentRatio()
	{
	return ( (float)Screen.width / (float)Screen.height );
	}

	public static float ResolutionRatio()
	{
	// スクリーンサイズが横基準で横長に設定出来てしまわないよう、基本的には縦で割る.
	return ResolutionRatioY();
	}

	public static float ResolutionRatioX()
	{
	return ( (float)Screen.width / ScreenSize.x );
	}

	public static float ResolutionRatioY()
	{
	return ( (float)Screen.height / ScreenSize.y );
	}

	public static float MagnificationToStandard()
	{
	return ( CurrentRatio() / StandardRatio() );
	}

	public static float MagnificationToStandardClamp()
	{
	const float up = 1.333333f;
	float rate = CurrentRatio() / StandardRatio();
	return Mathf.Clamp( rate, 1.0f, up );
	}

	public static bool HasProLicense()
	{
	return Application.HasProLicense();
	}

	// platformAssetName
	public static string platformAssetName
	{
		get {
		#if UNITY_EDITOR
		if ( Application.platform == RuntimePlatform.IPhonePlayer ) {
			return "iOS";
		}
		else {
			return "Android";
		}
		#else
		return "Android";
		#endif
		}
	}

	/// <summary>
	/// 端末の戻るキー入力確認
	/// </summary>
	public static bool IsReturn()
	{
		// Android or WindowsEditor.
		if ((Application.platform == RuntimePlatform.Android		) ||
			(Application.platform == RuntimePlatform.WindowsEditor) ) {
			if (Input.GetKeyUp(KeyCode.Escape)) {
				return (true);
			}
		}

		return (false);
	}
}
