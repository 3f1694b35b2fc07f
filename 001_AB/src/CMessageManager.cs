/*
 * Turns message IDs into display strings with inline values. FinishLoading fills m_Data from the
 * loader, and the ID-based GetMessage indexes m_Data[0]'s list by the ID's integer value, so that
 * step must come first. Callers stage values in six static buffers of PARAM_MAX slots, one per
 * placeholder kind. GetMessage then optionally prefixes a color code, turns bracketed color names
 * into hex codes and replaces each placeholder tag, the n-th tag of a kind taking slot n as
 * counted in m_ReplaceCnt. Buffers are cleared afterwards unless bClear is false; all of this
 * state is static and shared by every call.
 */
using UnityEngine;

/// <summary>
/// メッセージ管理クラス.
/// </summary>
public class CMessageManager : CSingletonMonoBehaviour<CMessageManager>
{
	/// <summary>代入種別</summary>
	private enum REPLACE
	{
		/// <summary>
		/// Each value is an index into m_strReplace and m_ReplaceCnt, so a new kind needs its tag
		/// at the same position and a matching case in ReplaceMessage.
		/// </summary>
		VALUE = 0,	// 数値.
		STRING,		// <STR>文字列.
		CHARACTER,	// キャラクター.
		ITEM,		// アイテム.
		RECIPE,		// レシピ.
		MONSTER,	// 敵.

		NUM			// 数.
	}
	/// <summary>代入パラメータ最大数.</summary>
	public const int PARAM_MAX = 3;
	/// <summary>コンストラクタ.</summary>
	public CMessageManager()
	{
		// The slot cleared here is the static one, so constructing an instance drops any data
		// loaded by FinishLoading.
		for( int i=0; i<1; i++ )
		{
			m_Data[i] = null;
		}
	}
	/// <summary>ローダー.</summary>
	private static CMessageAssetBundleLoader m_Loader = new CMessageAssetBundleLoader();
	/// <summary>メッセージデータ.</summary>
	private static CMessageData[] m_Data = new CMessageData[1];
	/// <summary>データタイプ毎の開始ID</summary>
	private static MSG_ID[] START_ID_TBL =
	{
		MSG_ID.SYSTEM_START,			//0:汎用　
		MSG_ID.MENU_START,				//1:メニュー
		MSG_ID.QUEST_START,				//2:クエスト
		MSG_ID.MIX_START,				//3:クラフト
		MSG_ID.EVENT_START,				//4:読み物
		MSG_ID.CATEGORY_START,			//5:カテゴリ
		MSG_ID.DEVELOP_START,			//6:デバッグ用
		MSG_ID.LOGINBONUS_START,		//7:ログインボーナス
	};
	/// <summary>データタイプ毎の終了ID</summary>
	private static MSG_ID[] END_ID_TBL =
	{
		MSG_ID.SYSTEM_END,			//0:汎用　
		MSG_ID.MENU_END,			//1:メニュー
		MSG_ID.QUEST_END,			//2:クエスト
		MSG_ID.MIX_END,				//3:クラフト
		MSG_ID.EVENT_END,			//4:読み物
		MSG_ID.CATEGORY_END,		//5:カテゴリ
		MSG_ID.DEVELOP_END,			//6:デバッグ用
		MSG_ID.LOGINBONUS_END,			//7:ログインボーナス
	};
	/// <summary>代入バッファ.</summary>
	private static int[]    m_NumberBuf		= new int[PARAM_MAX];
	/// <summary>
	/// Each buffer holds one value per occurrence of its tag: the first &lt;STR&gt; in a message
	/// reads slot 0, the second reads slot 1, and so on.
	/// </summary>
	private static string[] m_StringBuf		= new string[PARAM_MAX];
	private static byte[]   m_CharacterIDBuf	= new byte[PARAM_MAX];
	private static ushort[] m_ItemIDBuf		= new ushort[PARAM_MAX];
	private static ushort[] m_RecipeIDBuf		= new ushort[PARAM_MAX];
	private static ushort[] m_MonsterIDoBuf	= new ushort[PARAM_MAX];
	/// <summary>代入用の文字列.</summary>
	private static  string[] m_strReplace	=
	{
		"<NUM>",		// VALUE
		"<STR>",		// STRING
		"<Character>",	// CHARACTER
		"<Item>",		// ITEM
		"<Recipe>",		// RECIPE
		"<Monster>",	// MONSTER
	};
	/// <summary>代入済みカウンタ</summary>
	private static byte[]	m_ReplaceCnt = new byte[ (int)REPLACE.NUM ];
	
	
	/// <summary>リプレースカウンタクリア</summary>
	private static void		ClearReplaceCnt()
	{
		for( int i=0; i<(int)REPLACE.NUM; i++ )
		{
			m_ReplaceCnt[i] = 0;
		}
	}
	
	
	/// <summary>
	/// Fallback color used when a GetMessage call passes NONE; unlike the substitution buffers it
	/// persists across calls until changed.
	/// </summary>
	private static FONT_COLOR		m_sFontColor	= FONT_COLOR.NONE;
	
	
	/// <summary>表示カラー指定.</summary>
	public static FONT_COLOR	Color
	{
		get
		{
			return	m_sFontColor;
		}
		set
		{
			m_sFontColor	= value;
		}
	}
	
	
	/// <summary>ロード開始.</summary>
	public static void		StartLoading()
	{
		m_Loader.StartLoading();
	}
	/// <summary>ロードを待つ.</summary>
	public static bool		WaitLoading()
	{
		return m_Loader.WaitLoading();
	}
	/// <summary>ロード終了.</summary>
	public static void	FinishLoading()
	{
		for( int i=0; i<1; i++ )
		{
			// GetMessage(MSG_ID) reads m_Data[0], so it can only run after this has copied the
			// loaded content.
			m_Data[i] = (CMessageData)m_Loader.GetContent(i);
		}
	}

	
	/// <summary>指定テーブルのロード.</summary>
	public static bool		Load( MSG_DATA_TYPE Type )
	{
		return true;
	}
	
	
	/// <summary>指定テーブルの破棄.</summary>
	public static void		Unload( MSG_DATA_TYPE Type )
	{
	}
	
	
	/// <summary>全部のメッセージの破棄.</summary>
	public static void		UnloadAll()
	{
	}
	
	
	/// <summary>常駐メモリのみ残し他のメッセージをまとめて解放.</summary>
	public static void		ResidentOnly()
	{
	}


	/// <summary>メッセージ取得.</summary>
	public static string	GetMessage( MSG_ID messageLabel, FONT_COLOR fontColor = FONT_COLOR.NONE, bool bClear = true )
	{
	    // 先頭にカラーコード付与.
		string ResultMessage = m_Data[0].MessageData.MessageList[(int)messageLabel];		// イベントのメッセージ.
		// 関数が指定しているカラー指定を優先.
		FONT_COLOR tempColor = Color;
		// The argument overrides Color only when it names a real color; NONE or a value at or
		// beyond NUM keeps Color. Example: Color is RED and fontColor is NONE, so the text gets
		// the "[FF4747]" prefix.
		if( FONT_COLOR.NONE != fontColor && fontColor < FONT_COLOR.NUM )
		{
			tempColor = fontColor;
		}
        if((FONT_COLOR.NONE != tempColor) && (tempColor< FONT_COLOR.NUM))
        {
		    string Code = GetColorCode( tempColor );
            ResultMessage = ResultMessage.Insert(0,Code);
        }
		// テキスト用カラー指定文字.
		ReplaceColor( ref ResultMessage );
		// Counters restart for each message, so its first tag of each kind reads slot 0 again.
		ClearReplaceCnt();		// 代入完了カウンタクリア.
		
		int Index = 0;
		// Scans each '<'…'>' span; a span matching a known tag is replaced and Index jumps past
		// the inserted text, so substituted text is never rescanned.
		while( Index < ResultMessage.Length )
		{
			Index = ResultMessage.IndexOf( '<', Index );
			if ( Index < 0 )
			{
				break;
			}
			int PrevIndex = Index;
			
			// The first '>' after Index closes the span, so "<a<NUM>" gives "<a<NUM>", which
			// matches nothing; Index then moves on by one and the next search finds the inner '<'.
			int Index2 = ResultMessage.IndexOf( '>', Index );
			if ( Index2 < 0 )
			{
				break;
			}
			string ReplaceCode = ResultMessage.Substring( Index, Index2-Index+1 );
			
			for ( int i=0; i<(int)REPLACE.NUM; i++ )
			{
				if ( ReplaceCode == m_strReplace[i] )
				{
					// Returns the inserted length, or -1 when this kind already used all PARAM_MAX
					// slots, in which case the tag is left in place.
					int Length = ReplaceMessage( ref ResultMessage, (REPLACE)i, Index );
					if ( Length < 0 )
					{
						Index = -1;
					}
					else
					{
						// Example: "HP <NUM>!" with slot 0 set to 25 finds the tag at 3, gives "HP
						// 25!", returns 2, and Index becomes 5, pointing at "!".
						Index += Length;
					}
				}
			}

			if(Index==-1)
			{
				// Jumping to the end stops the scan, so every tag from the overflowing one onward
				// stays unreplaced.
				Index = ResultMessage.Length;
			}
			
			if ( Index == PrevIndex )
			{
				// Also reached when a replacement inserts nothing, since Index is then unchanged.
				Index++;	// 代入文字が見つからなかったので抜ける.
			}
			
		}
	
		// Passing false keeps the staged values, so a following call can reuse them.
		if(bClear)
		{
			Clear();	// バッファクリア.
		}
		
		return ( ResultMessage );
	}
	
	
	/// <summary>メッセージ取得(数値指定).</summary>
	public static string	GetMessage( MSG_ID messageLabel, int num_0, int num_1=0, int num_2=0, FONT_COLOR fontColor = FONT_COLOR.NONE, bool bClear = true )
	{
		// Unnamed positions are written as 0, so values staged earlier in those slots are
		// overwritten.
		SetNumber( num_0, num_1, num_2 );
		return GetMessage( messageLabel, fontColor, bClear );
	}
	
	
	/// <summary>メッセージ取得(文字列指定).</summary>
	public static string	GetMessage( MSG_ID messageLabel, string str_0, string str_1=null, string str_2=null, FONT_COLOR fontColor = FONT_COLOR.NONE, bool bClear = true )
	{
		// Omitted strings overwrite their slots with null, and a null replacement only removes its
		// tag.
		SetString( str_0, str_1, str_2 );
		return GetMessage( messageLabel, fontColor, bClear );
	}

	/// <summary>メッセージ取得.</summary>
	public static string	GetMessage( string message, FONT_COLOR fontColor = FONT_COLOR.NONE, bool bClear = true )
	{
	    // 先頭にカラーコード付与.
		string ResultMessage = message;		// イベントのメッセージ.
		// 関数が指定しているカラー指定を優先.
		FONT_COLOR tempColor = Color;
		// Runs the same color and placeholder pipeline on caller-supplied text; it never reads
		// m_Data, so it works before loading.
		if( FONT_COLOR.NONE != fontColor && fontColor < FONT_COLOR.NUM )
		{
			tempColor = fontColor;
		}
        if((FONT_COLOR.NONE != tempColor) && (tempColor< FONT_COLOR.NUM))
        {
		    string Code = GetColorCode( tempColor );
            ResultMessage = ResultMessage.Insert(0,Code);
        }
		// テキスト用カラー指定文字.
		ReplaceColor( ref ResultMessage );
		ClearReplaceCnt();		// 代入完了カウンタクリア.
		
		int Index = 0;
		while( Index < ResultMessage.Length )
		{
			Index = ResultMessage.IndexOf( '<', Index );
			if ( Index < 0 )
			{
				break;
			}
			int PrevIndex = Index;
			
			int Index2 = ResultMessage.IndexOf( '>', Index );
			if ( Index2 < 0 )
			{
				break;
			}
			string ReplaceCode = ResultMessage.Substring( Index, Index2-Index+1 );
			
			for ( int i=0; i<(int)REPLACE.NUM; i++ )
			{
				if ( ReplaceCode == m_strReplace[i] )
				{
					int Length = ReplaceMessage( ref ResultMessage, (REPLACE)i, Index );
					if ( Length < 0 )
					{
						Index = -1;
					}
					else
					{
						Index += Length;
					}
				}
			}

			if(Index==-1)
			{
				Index = ResultMessage.Length;
			}
			
			if ( Index == PrevIndex )
			{
				Index++;	// 代入文字が見つからなかったので抜ける.
			}
			
		}
	
		if(bClear)
		{
			Clear();	// バッファクリア.
		}
		
		return ( ResultMessage );
	}

	/// <summary>メッセージ取得(全部指定).</summary>
	public static string	DoMessage( MSG_ID messageLabel, 
		int[] numTbl=null, string[] strTbl=null, byte[]	charTbl=null,	
		ushort[] itemTbl=null, ushort[] recipeTbl=null, ushort[] monsterTbl=null, FONT_COLOR fontColor = FONT_COLOR.NONE, bool bClear=true )
	{
		// A null table leaves its buffer untouched and earlier staged values still apply; a table
		// longer than PARAM_MAX is cut to its first three entries.
		SetNumber( numTbl );
		SetString( strTbl );
		SetCharacter( charTbl );
		SetItem( itemTbl );
		SetRecipe( recipeTbl );
		SetMonster( monsterTbl );
		
		return GetMessage( messageLabel, fontColor, bClear );
	}

	/// <summary>代入バッファクリア.</summary>
	public static void		Clear()
	{
		// Resets numbers and IDs to 0 and strings to null.
		ClearParam<int>   ( m_NumberBuf );
		ClearParam<string>( m_StringBuf );
		ClearParam<byte>  ( m_CharacterIDBuf );
		ClearParam<ushort>( m_ItemIDBuf );
		ClearParam<ushort>( m_RecipeIDBuf );
		ClearParam<ushort>( m_MonsterIDoBuf );
	}
	
	
	/// <summary>数値バッファに代入.</summary>
	public static void		SetNumber( int num_0, int num_1=0, int num_2=0 )
	{
		SetParam<int>( m_NumberBuf, num_0, num_1, num_2 );
	}
	/// <summary>数値バッファに代入.</summary>
	public static void		SetNumber( int[] numTbl )
	{
		SetParam<int>( m_NumberBuf, numTbl );
	}
	
	
	/// <summary>文字列バッファに代入.</summary>
	public static void		SetString( string str_0, string str_1=null, string str_2=null )
	{
		SetParam<string>( m_StringBuf, str_0, str_1, str_2 );
	}
	/// <summary>文字列バッファに代入.</summary>
	public static void		SetString( string[] strTbl )
	{
		SetParam<string>( m_StringBuf, strTbl );
	}

	
	/// <summary>ID(キャラクター)バッファに代入.</summary>
	public static void		SetCharacter( byte id_0, byte id_1=0, byte id_2=0 )
	{
		SetParam<byte>( m_CharacterIDBuf, id_0, id_1, id_2 );
	}
	/// <summary>ID(キャラクター)文字列バッファに代入.</summary>
	public static void		SetCharacter( byte[] idTbl )
	{
		SetParam<byte>( m_CharacterIDBuf, idTbl );
	}

	
	/// <summary>ID(アイテム)バッファに代入.</summary>
	public static void		SetItem( ushort id_0, ushort id_1=0, ushort id_2=0 )
	{
		SetParam<ushort>( m_ItemIDBuf, id_0, id_1, id_2 );
	}
	/// <summary>ID(アイテム)文字列バッファに代入.</summary>
	public static void		SetItem( ushort[] idTbl )
	{
		SetParam<ushort>( m_ItemIDBuf, idTbl );
	}


	/// <summary>ID(レシピ)バッファに代入.</summary>
	public static void		SetRecipe( ushort id_0, ushort id_1=0, ushort id_2=0 )
	{
		SetParam<ushort>( m_RecipeIDBuf, id_0, id_1, id_2 );
	}
	/// <summary>ID(レシピ)文字列バッファに代入.</summary>
	public static void		SetRecipe( ushort[] idTbl )
	{
		SetParam<ushort>( m_RecipeIDBuf, idTbl );
	}


	/// <summary>ID(敵)バッファに代入.</summary>
	public static void		SetMonster( ushort id_0, ushort id_1=0, ushort id_2=0 )
	{
		SetParam<ushort>( m_MonsterIDoBuf, id_0, id_1, id_2 );
	}
	/// <summary>ID(敵)文字列バッファに代入.</summary>
	public static void		SetMonster( ushort[] idTbl )
	{
		SetParam<ushort>( m_MonsterIDoBuf, idTbl );
	}


	// テキストの置き換え.
	public static void		ReplaceColor( ref string strSource )
	{
		// Maps bracketed color names to hex codes of the same bracket form; Default and Black
		// share a code, and the names are matched exactly as spelled.
		strSource = strSource.Replace( "[Default]"	, "[491B00]" );
		strSource = strSource.Replace( "[Black]"	, "[491B00]" );
		strSource = strSource.Replace( "[White]"	, "[F8F8F8]" );
		strSource = strSource.Replace( "[Red]"		, "[FF4747]" );
		strSource = strSource.Replace( "[Blue]"		, "[006BCE]" );
		strSource = strSource.Replace( "[Yellow]"	, "[FFDB43]" );
		strSource = strSource.Replace( "[Glay]"		, "[8E8E8E]" );
	}
	// カラーからカラーコードを得る
	public static string	GetColorCode( FONT_COLOR fontColor )
	{
		// Uses the same codes as ReplaceColor; NONE and any unlisted value give an empty string,
		// so no prefix is added.
		switch( fontColor )
		{
		case FONT_COLOR.NONE:
			return string.Empty;
		case FONT_COLOR.DEFAULT:
			return "[491B00]";
		case FONT_COLOR.BLACK:
			return "[491B00]";
		case FONT_COLOR.WHITE:
			return "[F8F8F8]";
		case FONT_COLOR.RED:
			return "[FF4747]";
		case FONT_COLOR.BLUE:
			return "[006BCE]";
		case FONT_COLOR.YELLOW:
			return "[FFDB43]";
		case FONT_COLOR.GLAY:
			return "[8E8E8E]";
		}
		return string.Empty;
	}

	// メッセージIDからデータタイプを得る
	public static MSG_DATA_TYPE GetType( MSG_ID messageLabel )
	{
		// Only the first range is checked; a start ID matches but an end ID does not, and anything
		// outside gives NUM.
		for( int Type = 0; Type < 1; Type++ )
		{
			if( START_ID_TBL[Type] <= messageLabel && messageLabel < END_ID_TBL[Type] )
			{
				return ( (MSG_DATA_TYPE)Type );
			}
		}
		return ( MSG_DATA_TYPE.NUM );
	}


	/// <summary>バッファをクリアする.</summary>
	private static void		ClearParam<Type>( Type[] Buffer )
	{
		Global.Assert( Buffer != null );

		for( int i=0; i<Buffer.Length; i++ )
		{
			Buffer[i] = default(Type);
		}
	}

	
	/// <summary>バッファに代入する.</summary>
	private static void		SetParam<Type>( Type[] Buffer, Type[] Param )
	{
		// A null buffer or table makes the call do nothing.
		if( Buffer == null || Param == null )
		{
			return;
		}
		
		// Copies the smaller of PARAM_MAX and the table length, so a two-entry table leaves slot 2
		// as it was.
		for( int i=0; i<PARAM_MAX; i++ )
		{
			if ( i < Param.Length )
			{
				Buffer[i] = Param[i];
			}
		}
	}
	
	
	/// <summary>バッファに代入する.</summary>
	private static void		SetParam<Type>( Type[] Buffer, Type param_0, Type param_1, Type param_2 )
	{
		// All three slots are written, so an earlier value never survives this form.
		Buffer[0] = param_0;
		Buffer[1] = param_1;
		Buffer[2] = param_2;
	}

	
	/// <summary>メッセージ置き換え.</summary>
	private static int		ReplaceMessage( ref string strSource, REPLACE replaceType, int index )
	{
		Global.Assert( strSource != null );
		Global.Assert( (int)replaceType < (int)REPLACE.NUM );
		
		// index points at the tag's '<', and the tag's own length is what gets removed.
		int Length = m_strReplace[(int)replaceType].Length;	// 置き換え文字列の長さ.
		
		// 置き換え文字列を削除した文字.
		string strSurplus = strSource.Remove( index, Length );
		
		string	replaceString = string.Empty;
		int		replaceCount  = m_ReplaceCnt[(int)replaceType];
		
		// Checked before strSource is assigned, so an overflowing tag stays in the text.
		if ( CMessageManager.PARAM_MAX <= replaceCount )
		{
			Debug.LogWarning( "代入文字が規定数以上あります：" + replaceType.ToString() );
			return ( -1 );
		}

		// 置き換え文字列の場所に合う文字列にそれぞれの文章を作る.
		switch( replaceType )
		{
		//数字.
		case REPLACE.VALUE:
			replaceString = m_NumberBuf[replaceCount].ToString();	//変換...
			break;
			
		// 文字.
		case REPLACE.STRING:
			replaceString = m_StringBuf[replaceCount];	//変換...
			break;
			
		// 所持キャラクター.
		case REPLACE.CHARACTER:
			// IDs are widened to int for the fixed-data lookups, and the looked-up entry's name is
			// inserted.
			int ID = m_CharacterIDBuf[replaceCount];
			replaceString = CGameData.GetFixedCharacterData( ID ).name;
			// 変換...
			break;
			
		// アイテム.
		case REPLACE.ITEM:
			int itemID = m_ItemIDBuf[replaceCount];
			replaceString = CGameData.GetFixedItemData( itemID ).name;
			// 変換...
			break;
			
		// レシピ.
		case REPLACE.RECIPE:
			// A recipe is shown by the name of the item its data refers to.
			int recipeID	= m_RecipeIDBuf[replaceCount];
			int itemNum		= CGameData.GetFixedRecipeData( recipeID ).itemID;
			replaceString	= CGameData.GetFixedItemData( itemNum ).name;
			// 変換...
			break;
			
		// 敵.
		case REPLACE.MONSTER:
			int monsterID  = m_MonsterIDoBuf[replaceCount];
			replaceString = CGameData.GetFixedMonsterData( monsterID ).name;
			// 変換...
			break;
		
		// 不正.
		default:
			// Returns 0 leaving both strSource and the counter unchanged.
			return 0;
		}
		
		// 置き換え文字列の場所に文字を挿入する.
		if ( replaceString != null )
		{
			// A null replacement just removes the tag.
			strSurplus = strSurplus.Insert( index, replaceString );
		}
		strSource = strSurplus;
		
		// Counts even a null replacement, so the next tag of this kind reads the next slot.
		m_ReplaceCnt[(int)replaceType]++;	// 置き換え完了.
		
		// This length lets GetMessage jump past the inserted text.
		return ( (replaceString != null) ? replaceString.Length : 0 );
	}
}
