/*
 * Holds received friend data as one array per field and repackages it into two result objects.
 * Fields prefixed FRIEND_LIST_ describe the list entries. Three groups prefixed FRIEND_CHARACTER_
 * (no suffix, _1 and _2) describe characters and share one layout. GET_FRIEND_LIST copies the 26
 * list arrays into an S_UT_FRIEND_LIST, and GET_FRIEND_CHARACTER copies the 90 character arrays
 * into an S_UT_FRIEND_CHARACTER. Neither method reads the other's fields or changes any field, so
 * once the fields are filled the two can be called in any order and any number of times.
 */
using ValraLix;

/// <summary>
/// No constructor or field initializer is declared, so every array below starts as null until
/// something assigns it. Neither getter fills or tests a field, so an unset one is handed to the
/// result's initializer as null.
/// </summary>
public class S_RECV_FRIEND_LIST_DATA : JSONPack
{
    //************************************
    // フレンドリスト
    public string[]    FRIEND_LIST_FRIEND_ID              ;		// フレンドユーザーID
    /// <summary>
    /// NAME, like the ID above, is a string array whose elements may individually be null; no
    /// trimming or validation is done here.
    /// </summary>
    public string[]    FRIEND_LIST_NAME                   ;		// ゲーム名
    /// <summary>
    /// Element types fix the ranges: RANK is a byte, so each entry holds 0 to 255, and a rank of
    /// 256 cannot be stored in this field.
    /// </summary>
    public byte[]      FRIEND_LIST_RANK                   ;		// ランク
    /// <summary>
    /// TIME, APPROVAL_TIME and LOGIN_TIME stay as strings. This class never parses them into a date
    /// type, so their format is whatever the received data carried.
    /// </summary>
    public string[]    FRIEND_LIST_TIME                   ;		// 最終プレイ時間
    /// <summary>
    /// STATE is the only int array in the list group, so its entries can be negative; the meaning
    /// of each value is not defined in this class.
    /// </summary>
    public int[]       FRIEND_LIST_STATE                  ;		// フレンド状態
    public string[]    FRIEND_LIST_APPROVAL_TIME          ;		// フレンド承認時間
    public string[]    FRIEND_LIST_LOGIN_TIME             ;		// ログイン時間
    /// <summary>
    /// COUNT and CAPACITY are unsigned 16-bit, each entry 0 to 65535, and no check here keeps COUNT
    /// at or below CAPACITY.
    /// </summary>
    public ushort[]    FRIEND_LIST_COUNT                  ;		// 加入チームメンバー総数
    public ushort[]    FRIEND_LIST_CAPACITY               ;		// チームメンバー定員
    /// <summary>
    /// From here through SKILL_NUM_C the counts are signed 16-bit, so each entry ranges from -32768
    /// to 32767; a value of 40000 would not fit.
    /// </summary>
    public short[]     FRIEND_LIST_CHALLENGE_CLEAR_NUM    ;		// クリア済みチャレンジクエスト数
    public short[]     FRIEND_LIST_ITEM_NUM               ;		// 所有アイテム数
    public short[]     FRIEND_LIST_EVENT_NUM              ;		// 開催中イベント数
    public short[]     FRIEND_LIST_DRESSUP_NUM            ;		// 所有着せ替え数
    /// <summary>
    /// The six SKILL_NUM_ arrays differ only in their suffix, and GET_FRIEND_LIST copies each one
    /// to the member with the same suffix, SKILL_NUM_SSS through SKILL_NUM_C.
    /// </summary>
    public short[]     FRIEND_LIST_SKILL_NUM_SSS          ;		// ＳＳＳスキル取得数
    public short[]     FRIEND_LIST_SKILL_NUM_SS           ;		// ＳＳスキル取得数
    public short[]     FRIEND_LIST_SKILL_NUM_S            ;		// Ｓスキル取得数
    public short[]     FRIEND_LIST_SKILL_NUM_A            ;		// Ａスキル取得数
    public short[]     FRIEND_LIST_SKILL_NUM_B            ;		// Ｂスキル取得数
    public short[]     FRIEND_LIST_SKILL_NUM_C            ;		// Ｃスキル取得数
    /// <summary>
    /// LAST_MAIN_QUEST, RANKING and the two request ID arrays are unsigned 16-bit, 0 to 65535,
    /// while both ranking group arrays are bytes, 0 to 255.
    /// </summary>
    public ushort[]    FRIEND_LIST_LAST_MAIN_QUEST        ;		// メインクエストID
    public ushort[]    FRIEND_LIST_RANKING                ;		// ランキング順位
    public byte[]      FRIEND_LIST_RANKING_GROUP          ;		// ランキンググループ
    /// <summary>
    /// PLAYING_REQUEST_ID and LAST_MAIN_QUEST are separate arrays of the same type. GET_FRIEND_LIST
    /// copies them to separate members and never relates one to the other.
    /// </summary>
    public ushort[]    FRIEND_LIST_PLAYING_REQUEST_ID     ;		// 挑戦中クエストID
    /// <summary>
    /// The three PRE_TERM_ arrays mirror RANKING, RANKING_GROUP and PLAYING_REQUEST_ID with the
    /// same element types. A value can therefore be compared or moved between a current array and
    /// its PRE_TERM_ counterpart without any cast.
    /// </summary>
    public ushort[]    FRIEND_LIST_PRE_TERM_RANKING       ;       // 前期間ランキング順位
    public byte[]      FRIEND_LIST_PRE_TERM_RANKING_GROUP ;       // 前期間ランキンググループ
    /// <summary>
    /// This last list field maps to PRE_TERM_PLAYING_REQUEST_ID, following the same
    /// prefix-stripping rule as every other list field despite its longer name.
    /// </summary>
    public ushort[]    FRIEND_LIST_PRE_TERM_PLAYING_REQUEST_ID;	// 前期間挑戦中クエストID

    //************************************
    // フレンドキャラ詳細(主人公)
    public byte[]      FRIEND_CHARACTER_CHARACTER_ID             ;		// キャラクターID
    /// <summary>
    /// The character LEVEL is unsigned 16-bit, up to 65535, while each CONTAINER_LEVEL below is a
    /// byte, up to 255. Copying a character level of 300 into a container level would need an
    /// explicit cast, and an unchecked cast would wrap it to 44.
    /// </summary>
    public ushort[]    FRIEND_CHARACTER_LEVEL                    ;		// レベル
    /// <summary>
    /// Each of the letters W, P and A appears in the same nine fields of a group: item ID, level,
    /// experience, PROPERTY 0 to 4 and limit break. Item IDs are unsigned 16-bit, 0 to 65535.
    /// </summary>
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_W      ;		// アイテムID
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_P      ;		// アイテムID
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_A      ;		// アイテムID
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_W        ;		// レベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_P        ;		// レベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_A        ;		// レベル
    /// <summary>
    /// Experience is the only unsigned 32-bit type in a group, so each entry holds 0 to 4294967295,
    /// far beyond the 65535 ceiling of the 16-bit fields around it.
    /// </summary>
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_W          ;		// 成長経験値
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_P          ;		// 成長経験値
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_A          ;		// 成長経験値
    /// <summary>
    /// The fifteen PROPERTY arrays per group are numbered 0 to 4 under each letter (W0 to W4, P0 to
    /// P4 and A0 to A4), and each is an unsigned 16-bit value from 0 to 65535.
    /// </summary>
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W0    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W1    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W2    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W3    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W4    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P0    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P1    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P2    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P3    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P4    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A0    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A1    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A2    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A3    ;		// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A4    ;		// ステータス値
    /// <summary>
    /// Limit-break values are bytes, 0 to 255, with one array per letter.
    /// </summary>
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W   ;		// リミットブレイクレベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P   ;		// リミットブレイクレベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A   ;		// リミットブレイクレベル
    /// <summary>
    /// COSTUME_ID closes the unsuffixed group and, like CHARACTER_ID, is a byte, so both hold 0 to
    /// 255.
    /// </summary>
    public byte[]      FRIEND_CHARACTER_COSTUME_ID               ;		// 着こなし

    //************************************
    // フレンドキャラ詳細(仲間1)
    public byte[]      FRIEND_CHARACTER_CHARACTER_ID_1             ;		//// キャラクターID
    public ushort[]    FRIEND_CHARACTER_LEVEL_1                    ;		//// レベル
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_1      ;		//// アイテムID
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_1      ;		//// アイテムID
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_1      ;		//// アイテムID
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_W_1        ;		//// レベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_P_1        ;		//// レベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_A_1        ;		//// レベル
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_W_1          ;		//// 成長経験値
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_P_1          ;		//// 成長経験値
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_A_1          ;		//// 成長経験値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_1    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_1    ;		//// ステータス値
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_1   ;		//// リミットブレイクレベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_1   ;		//// リミットブレイクレベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_1   ;		//// リミットブレイクレベル
    /// <summary>
    /// COSTUME_ID_1 ends the _1 group, whose 30 fields line up one-to-one with the 30 unsuffixed
    /// ones.
    /// </summary>
    public byte[]      FRIEND_CHARACTER_COSTUME_ID_1               ;		//// 着こなし

    //************************************
    // フレンドキャラ詳細(仲間2)
    public byte[]      FRIEND_CHARACTER_CHARACTER_ID_2             ;		//// キャラクターID
    public ushort[]    FRIEND_CHARACTER_LEVEL_2                    ;		//// レベル
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_2      ;		//// アイテムID
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_2      ;		//// アイテムID
    public ushort[]    FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_2      ;		//// アイテムID
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_W_2        ;		//// レベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_P_2        ;		//// レベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LEVEL_A_2        ;		//// レベル
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_W_2          ;		//// 成長経験値
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_P_2          ;		//// 成長経験値
    public uint[]      FRIEND_CHARACTER_CONTAINER_EXP_A_2          ;		//// 成長経験値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_2    ;		//// ステータス値
    public ushort[]    FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_2    ;		//// ステータス値
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_2   ;		//// リミットブレイクレベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_2   ;		//// リミットブレイクレベル
    public byte[]      FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_2   ;		//// リミットブレイクレベル
    /// <summary>
    /// COSTUME_ID_2 is the last field of the class and the last one GET_FRIEND_CHARACTER copies.
    /// </summary>
    public byte[]      FRIEND_CHARACTER_COSTUME_ID_2               ;		//// 着こなし

    /// <summary>
    /// 構造体に格納
    /// </summary>
    public S_UT_FRIEND_LIST GET_FRIEND_LIST()
    {
        // Builds a fresh S_UT_FRIEND_LIST through an object initializer, assigning each of the 26
        // FRIEND_LIST_ arrays to the member named without that prefix, for example
        // FRIEND_LIST_RANK to RANK and FRIEND_LIST_PRE_TERM_RANKING to PRE_TERM_RANKING. Nothing
        // is checked or converted on the way, so a null or short array goes into the result as it
        // stands. An object initializer does not require every member, so a list field left out of
        // this block would simply be absent from the result without a compile error.
        return new S_UT_FRIEND_LIST()
        {
            FRIEND_ID                    = FRIEND_LIST_FRIEND_ID             ,
            NAME                         = FRIEND_LIST_NAME                  ,
            RANK                         = FRIEND_LIST_RANK                  ,
            TIME                         = FRIEND_LIST_TIME                  ,
            STATE                        = FRIEND_LIST_STATE                 ,
            APPROVAL_TIME                = FRIEND_LIST_APPROVAL_TIME         ,
            LOGIN_TIME                   = FRIEND_LIST_LOGIN_TIME            ,
            COUNT                        = FRIEND_LIST_COUNT                 ,
            CAPACITY                     = FRIEND_LIST_CAPACITY              ,
            CHALLENGE_CLEAR_NUM          = FRIEND_LIST_CHALLENGE_CLEAR_NUM   ,
            ITEM_NUM                     = FRIEND_LIST_ITEM_NUM              ,
            EVENT_NUM                    = FRIEND_LIST_EVENT_NUM             ,
            DRESSUP_NUM                  = FRIEND_LIST_DRESSUP_NUM           ,
            SKILL_NUM_SSS                = FRIEND_LIST_SKILL_NUM_SSS         ,
            SKILL_NUM_SS                 = FRIEND_LIST_SKILL_NUM_SS          ,
            SKILL_NUM_S                  = FRIEND_LIST_SKILL_NUM_S           ,
            SKILL_NUM_A                  = FRIEND_LIST_SKILL_NUM_A           ,
            SKILL_NUM_B                  = FRIEND_LIST_SKILL_NUM_B           ,
            SKILL_NUM_C                  = FRIEND_LIST_SKILL_NUM_C           ,
            LAST_MAIN_QUEST              = FRIEND_LIST_LAST_MAIN_QUEST       ,
            RANKING                      = FRIEND_LIST_RANKING               ,
            RANKING_GROUP                = FRIEND_LIST_RANKING_GROUP         ,
            PLAYING_REQUEST_ID           = FRIEND_LIST_PLAYING_REQUEST_ID    ,

            PRE_TERM_RANKING             = FRIEND_LIST_PRE_TERM_RANKING      ,
            PRE_TERM_RANKING_GROUP       = FRIEND_LIST_PRE_TERM_RANKING_GROUP,
            PRE_TERM_PLAYING_REQUEST_ID  = FRIEND_LIST_PRE_TERM_PLAYING_REQUEST_ID,
        };
    }

    /// <summary>
    /// 構造体に格納
    /// </summary>
    public S_UT_FRIEND_CHARACTER GET_FRIEND_CHARACTER()
    {
        // Builds a fresh S_UT_FRIEND_CHARACTER from all three character groups in one call, with
        // 90 assignments in the same order as the fields above. The FRIEND_CHARACTER_ prefix is
        // dropped and any _1 or _2 suffix kept, so FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_2 goes
        // to CONTAINER_PROPERTY_A3_2. As with GET_FRIEND_LIST, no lengths or nulls are checked,
        // and each call returns a new object built from the fields' current values.
        return new S_UT_FRIEND_CHARACTER()
        {
            CHARACTER_ID                    = FRIEND_CHARACTER_CHARACTER_ID                   ,
            LEVEL                           = FRIEND_CHARACTER_LEVEL                          ,
            CONTAINER_ITEM_ID_W             = FRIEND_CHARACTER_CONTAINER_ITEM_ID_W            ,
            CONTAINER_ITEM_ID_P             = FRIEND_CHARACTER_CONTAINER_ITEM_ID_P            ,
            CONTAINER_ITEM_ID_A             = FRIEND_CHARACTER_CONTAINER_ITEM_ID_A            ,
            CONTAINER_LEVEL_W               = FRIEND_CHARACTER_CONTAINER_LEVEL_W              ,
            CONTAINER_LEVEL_P               = FRIEND_CHARACTER_CONTAINER_LEVEL_P              ,
            CONTAINER_LEVEL_A               = FRIEND_CHARACTER_CONTAINER_LEVEL_A              ,
            CONTAINER_EXP_W                 = FRIEND_CHARACTER_CONTAINER_EXP_W                ,
            CONTAINER_EXP_P                 = FRIEND_CHARACTER_CONTAINER_EXP_P                ,
            CONTAINER_EXP_A                 = FRIEND_CHARACTER_CONTAINER_EXP_A                ,
            CONTAINER_PROPERTY_W0           = FRIEND_CHARACTER_CONTAINER_PROPERTY_W0          ,
            CONTAINER_PROPERTY_W1           = FRIEND_CHARACTER_CONTAINER_PROPERTY_W1          ,
            CONTAINER_PROPERTY_W2           = FRIEND_CHARACTER_CONTAINER_PROPERTY_W2          ,
            CONTAINER_PROPERTY_W3           = FRIEND_CHARACTER_CONTAINER_PROPERTY_W3          ,
            CONTAINER_PROPERTY_W4           = FRIEND_CHARACTER_CONTAINER_PROPERTY_W4          ,
            CONTAINER_PROPERTY_P0           = FRIEND_CHARACTER_CONTAINER_PROPERTY_P0          ,
            CONTAINER_PROPERTY_P1           = FRIEND_CHARACTER_CONTAINER_PROPERTY_P1          ,
            CONTAINER_PROPERTY_P2           = FRIEND_CHARACTER_CONTAINER_PROPERTY_P2          ,
            CONTAINER_PROPERTY_P3           = FRIEND_CHARACTER_CONTAINER_PROPERTY_P3          ,
            CONTAINER_PROPERTY_P4           = FRIEND_CHARACTER_CONTAINER_PROPERTY_P4          ,
            CONTAINER_PROPERTY_A0           = FRIEND_CHARACTER_CONTAINER_PROPERTY_A0          ,
            CONTAINER_PROPERTY_A1           = FRIEND_CHARACTER_CONTAINER_PROPERTY_A1          ,
            CONTAINER_PROPERTY_A2           = FRIEND_CHARACTER_CONTAINER_PROPERTY_A2          ,
            CONTAINER_PROPERTY_A3           = FRIEND_CHARACTER_CONTAINER_PROPERTY_A3          ,
            CONTAINER_PROPERTY_A4           = FRIEND_CHARACTER_CONTAINER_PROPERTY_A4          ,
            CONTAINER_LIMITBREAK_W          = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W         ,
            CONTAINER_LIMITBREAK_P          = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P         ,
            CONTAINER_LIMITBREAK_A          = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A         ,
            COSTUME_ID                      = FRIEND_CHARACTER_COSTUME_ID                     ,

            CHARACTER_ID_1                  = FRIEND_CHARACTER_CHARACTER_ID_1                 ,
            LEVEL_1                         = FRIEND_CHARACTER_LEVEL_1                        ,
            CONTAINER_ITEM_ID_W_1           = FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_1          ,
            CONTAINER_ITEM_ID_P_1           = FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_1          ,
            CONTAINER_ITEM_ID_A_1           = FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_1          ,
            CONTAINER_LEVEL_W_1             = FRIEND_CHARACTER_CONTAINER_LEVEL_W_1            ,
            CONTAINER_LEVEL_P_1             = FRIEND_CHARACTER_CONTAINER_LEVEL_P_1            ,
            CONTAINER_LEVEL_A_1             = FRIEND_CHARACTER_CONTAINER_LEVEL_A_1            ,
            CONTAINER_EXP_W_1               = FRIEND_CHARACTER_CONTAINER_EXP_W_1              ,
            CONTAINER_EXP_P_1               = FRIEND_CHARACTER_CONTAINER_EXP_P_1              ,
            CONTAINER_EXP_A_1               = FRIEND_CHARACTER_CONTAINER_EXP_A_1              ,
            CONTAINER_PROPERTY_W0_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_1        ,
            CONTAINER_PROPERTY_W1_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_1        ,
            CONTAINER_PROPERTY_W2_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_1        ,
            CONTAINER_PROPERTY_W3_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_1        ,
            CONTAINER_PROPERTY_W4_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_1        ,
            CONTAINER_PROPERTY_P0_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_1        ,
            CONTAINER_PROPERTY_P1_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_1        ,
            CONTAINER_PROPERTY_P2_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_1        ,
            CONTAINER_PROPERTY_P3_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_1        ,
            CONTAINER_PROPERTY_P4_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_1        ,
            CONTAINER_PROPERTY_A0_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_1        ,
            CONTAINER_PROPERTY_A1_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_1        ,
            CONTAINER_PROPERTY_A2_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_1        ,
            CONTAINER_PROPERTY_A3_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_1        ,
            CONTAINER_PROPERTY_A4_1         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_1        ,
            CONTAINER_LIMITBREAK_W_1        = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_1       ,
            CONTAINER_LIMITBREAK_P_1        = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_1       ,
            CONTAINER_LIMITBREAK_A_1        = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_1       ,
            COSTUME_ID_1                    = FRIEND_CHARACTER_COSTUME_ID_1                   ,

            CHARACTER_ID_2                  = FRIEND_CHARACTER_CHARACTER_ID_2                 ,
            LEVEL_2                         = FRIEND_CHARACTER_LEVEL_2                        ,
            CONTAINER_ITEM_ID_W_2           = FRIEND_CHARACTER_CONTAINER_ITEM_ID_W_2          ,
            CONTAINER_ITEM_ID_P_2           = FRIEND_CHARACTER_CONTAINER_ITEM_ID_P_2          ,
            CONTAINER_ITEM_ID_A_2           = FRIEND_CHARACTER_CONTAINER_ITEM_ID_A_2          ,
            CONTAINER_LEVEL_W_2             = FRIEND_CHARACTER_CONTAINER_LEVEL_W_2            ,
            CONTAINER_LEVEL_P_2             = FRIEND_CHARACTER_CONTAINER_LEVEL_P_2            ,
            CONTAINER_LEVEL_A_2             = FRIEND_CHARACTER_CONTAINER_LEVEL_A_2            ,
            CONTAINER_EXP_W_2               = FRIEND_CHARACTER_CONTAINER_EXP_W_2              ,
            CONTAINER_EXP_P_2               = FRIEND_CHARACTER_CONTAINER_EXP_P_2              ,
            CONTAINER_EXP_A_2               = FRIEND_CHARACTER_CONTAINER_EXP_A_2              ,
            CONTAINER_PROPERTY_W0_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W0_2        ,
            CONTAINER_PROPERTY_W1_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W1_2        ,
            CONTAINER_PROPERTY_W2_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W2_2        ,
            CONTAINER_PROPERTY_W3_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W3_2        ,
            CONTAINER_PROPERTY_W4_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_W4_2        ,
            CONTAINER_PROPERTY_P0_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P0_2        ,
            CONTAINER_PROPERTY_P1_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P1_2        ,
            CONTAINER_PROPERTY_P2_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P2_2        ,
            CONTAINER_PROPERTY_P3_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P3_2        ,
            CONTAINER_PROPERTY_P4_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_P4_2        ,
            CONTAINER_PROPERTY_A0_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A0_2        ,
            CONTAINER_PROPERTY_A1_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A1_2        ,
            CONTAINER_PROPERTY_A2_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A2_2        ,
            CONTAINER_PROPERTY_A3_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A3_2        ,
            CONTAINER_PROPERTY_A4_2         = FRIEND_CHARACTER_CONTAINER_PROPERTY_A4_2        ,
            CONTAINER_LIMITBREAK_W_2        = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_W_2       ,
            CONTAINER_LIMITBREAK_P_2        = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_P_2       ,
            CONTAINER_LIMITBREAK_A_2        = FRIEND_CHARACTER_CONTAINER_LIMITBREAK_A_2       ,
            COSTUME_ID_2                    = FRIEND_CHARACTER_COSTUME_ID_2                   ,
        };
    }
}
