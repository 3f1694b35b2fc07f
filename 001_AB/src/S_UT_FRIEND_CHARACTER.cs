/// <summary>
/// Holds friend character data as arrays in three matching groups: fields with no suffix, fields
/// ending in _1 and fields ending in _2. Each group carries a character ID, a level, weapon,
/// protector and accessory item IDs, their levels and experience, five added properties for each,
/// limit-break values and a costume ID. Print writes every field to the Unity log, group by group,
/// in declaration order. Nothing here fills the arrays or checks that their lengths agree, so any
/// reader indexing them must check each array's length.
/// </summary>
public class S_UT_FRIEND_CHARACTER
{
	/// <summary>
	/// Character IDs are bytes, so only values 0 to 255 fit. A larger ID needs a new type here and
	/// in the _1 and _2 copies together.
	/// </summary>
	public byte[]	CHARACTER_ID;																//	キャラクターID
	/// <summary>
	/// Levels use ushort, 0 to 65535, which is wider than the byte container levels below.
	/// </summary>
	public ushort[]	LEVEL;																			//	レベル
	/// <summary>
	/// The W, P and A suffixes mark weapon, protector and accessory. Every container field below
	/// repeats this three-way split in the same order.
	/// </summary>
	public ushort[]	CONTAINER_ITEM_ID_W;												//	コンテナアイテムID 武器
	public ushort[]	CONTAINER_ITEM_ID_P;												//	コンテナアイテムID 防具
	public ushort[]	CONTAINER_ITEM_ID_A;												//	コンテナアイテムID アクセ
	/// <summary>
	/// Container levels are bytes, so a level of 256 would not fit and would need a wider type in
	/// all three groups.
	/// </summary>
	public byte[]	CONTAINER_LEVEL_W;														//	コンテナレベル 武器
	public byte[]	CONTAINER_LEVEL_P;														//	コンテナレベル 防具
	public byte[]	CONTAINER_LEVEL_A;														//	コンテナレベル アクセ
	/// <summary>
	/// Experience is uint, ranging from 0 to 4,294,967,295, and cannot hold a negative value.
	/// </summary>
	public uint[]	CONTAINER_EXP_W;															//	コンテナ経験値 武器
	public uint[]	CONTAINER_EXP_P;															//	コンテナ経験値 防具
	public uint[]	CONTAINER_EXP_A;															//	コンテナ経験値 アクセ
	/// <summary>
	/// Properties 0 to 4 give five slots per container, laid out weapon first, then protector, then
	/// accessory: fifteen fields per group.
	/// </summary>
	public ushort[]	CONTAINER_PROPERTY_W0;											//	コンテナ付加能力0 武器
	public ushort[]	CONTAINER_PROPERTY_W1;											//	コンテナ付加能力1 武器
	public ushort[]	CONTAINER_PROPERTY_W2;											//	コンテナ付加能力2 武器
	public ushort[]	CONTAINER_PROPERTY_W3;											//	コンテナ付加能力3 武器
	public ushort[]	CONTAINER_PROPERTY_W4;											//	コンテナ付加能力4 武器
	public ushort[]	CONTAINER_PROPERTY_P0;											//	コンテナ付加能力0 防具
	public ushort[]	CONTAINER_PROPERTY_P1;											//	コンテナ付加能力1 防具
	public ushort[]	CONTAINER_PROPERTY_P2;											//	コンテナ付加能力2 防具
	public ushort[]	CONTAINER_PROPERTY_P3;											//	コンテナ付加能力3 防具
	public ushort[]	CONTAINER_PROPERTY_P4;											//	コンテナ付加能力4 防具
	public ushort[]	CONTAINER_PROPERTY_A0;											//	コンテナ付加能力0 アクセ
	public ushort[]	CONTAINER_PROPERTY_A1;											//	コンテナ付加能力1 アクセ
	public ushort[]	CONTAINER_PROPERTY_A2;											//	コンテナ付加能力2 アクセ
	public ushort[]	CONTAINER_PROPERTY_A3;											//	コンテナ付加能力3 アクセ
	public ushort[]	CONTAINER_PROPERTY_A4;											//	コンテナ付加能力4 アクセ
	/// <summary>
	/// Limit-break values are bytes, one per container kind.
	/// </summary>
	public byte[]	CONTAINER_LIMITBREAK_W;										//	コンテナ限界突破 武器
	public byte[]	CONTAINER_LIMITBREAK_P;										//	コンテナ限界突破 防具
	public byte[]	CONTAINER_LIMITBREAK_A;										//	コンテナ限界突破 アクセ
	/// <summary>
	/// COSTUME_ID closes the unsuffixed group. The next field starts the _1 group, which repeats
	/// the same fields in the same order.
	/// </summary>
	public byte[]	COSTUME_ID;																//	コスチュームID
	/// <summary>
	/// The _1 fields describe the first sortie character, field for field like the unsuffixed
	/// group. A type change in one group should be mirrored here and in the _2 group.
	/// </summary>
	public byte[]	CHARACTER_ID_1;														//	1番目に出撃するキャラクターのID
	/// <summary>
	/// LEVEL_1 keeps the ushort width of LEVEL, 0 to 65535.
	/// </summary>
	public ushort[]	LEVEL_1;																	//	1番目に出撃するキャラクターのレベル
	public ushort[]	CONTAINER_ITEM_ID_W_1;										//	1番目に出撃するキャラクターの武器アイテムID
	public ushort[]	CONTAINER_ITEM_ID_P_1;										//	1番目に出撃するキャラクターの防具アイテムID
	public ushort[]	CONTAINER_ITEM_ID_A_1;										//	1番目に出撃するキャラクターのアクセアイテムID
	public byte[]	CONTAINER_LEVEL_W_1;											//	1番目に出撃するキャラクターの武器レベル
	public byte[]	CONTAINER_LEVEL_P_1;											//	1番目に出撃するキャラクターの防具レベル
	public byte[]	CONTAINER_LEVEL_A_1;											//	1番目に出撃するキャラクターのアクセレベル
	/// <summary>
	/// The first character's experience fields keep the uint width, up to 4,294,967,295.
	/// </summary>
	public uint[]	CONTAINER_EXP_W_1;												//	1番目に出撃するキャラクターの武器経験値
	public uint[]	CONTAINER_EXP_P_1;												//	1番目に出撃するキャラクターの防具経験値
	public uint[]	CONTAINER_EXP_A_1;												//	1番目に出撃するキャラクターのアクセ経験値
	/// <summary>
	/// These are the five weapon properties for the first sortie character, matching
	/// CONTAINER_PROPERTY_W0 to W4 above.
	/// </summary>
	public ushort[]	CONTAINER_PROPERTY_W0_1;							//	1番目に出撃するキャラクターの武器付加能力0
	public ushort[]	CONTAINER_PROPERTY_W1_1;							//	1番目に出撃するキャラクターの武器付加能力1
	public ushort[]	CONTAINER_PROPERTY_W2_1;							//	1番目に出撃するキャラクターの武器付加能力2
	public ushort[]	CONTAINER_PROPERTY_W3_1;							//	1番目に出撃するキャラクターの武器付加能力3
	public ushort[]	CONTAINER_PROPERTY_W4_1;							//	1番目に出撃するキャラクターの武器付加能力4
	public ushort[]	CONTAINER_PROPERTY_P0_1;							//	1番目に出撃するキャラクターの防具付加能力0
	public ushort[]	CONTAINER_PROPERTY_P1_1;							//	1番目に出撃するキャラクターの防具付加能力1
	public ushort[]	CONTAINER_PROPERTY_P2_1;							//	1番目に出撃するキャラクターの防具付加能力2
	public ushort[]	CONTAINER_PROPERTY_P3_1;							//	1番目に出撃するキャラクターの防具付加能力3
	public ushort[]	CONTAINER_PROPERTY_P4_1;							//	1番目に出撃するキャラクターの防具付加能力4
	public ushort[]	CONTAINER_PROPERTY_A0_1;							//	1番目に出撃するキャラクターのアクセ付加能力0
	public ushort[]	CONTAINER_PROPERTY_A1_1;							//	1番目に出撃するキャラクターのアクセ付加能力1
	public ushort[]	CONTAINER_PROPERTY_A2_1;							//	1番目に出撃するキャラクターのアクセ付加能力2
	public ushort[]	CONTAINER_PROPERTY_A3_1;							//	1番目に出撃するキャラクターのアクセ付加能力3
	public ushort[]	CONTAINER_PROPERTY_A4_1;							//	1番目に出撃するキャラクターのアクセ付加能力4
	/// <summary>
	/// These are the first character's limit-break bytes, in weapon, protector, accessory order.
	/// </summary>
	public byte[]	CONTAINER_LIMITBREAK_W_1;							//	1番目に出撃するキャラクターの武器限界突破
	public byte[]	CONTAINER_LIMITBREAK_P_1;							//	1番目に出撃するキャラクターの防具限界突破
	public byte[]	CONTAINER_LIMITBREAK_A_1;							//	1番目に出撃するキャラクターのアクセ限界突破
	public byte[]	COSTUME_ID_1;													//	1番目に出撃するキャラクターのコスチュームID
	/// <summary>
	/// The _2 group repeats the same layout for the second sortie character. Its order matches the
	/// Print calls from CHARACTER_ID_2 onward.
	/// </summary>
	public byte[]	CHARACTER_ID_2;												//	2番目に出撃するキャラクターのID
	public ushort[]	LEVEL_2;															//	2番目に出撃するキャラクターのレベル
	public ushort[]	CONTAINER_ITEM_ID_W_2;								//	2番目に出撃するキャラクターの武器アイテムID
	public ushort[]	CONTAINER_ITEM_ID_P_2;								//	2番目に出撃するキャラクターの防具アイテムID
	public ushort[]	CONTAINER_ITEM_ID_A_2;								//	2番目に出撃するキャラクターのアクセアイテムID
	public byte[]	CONTAINER_LEVEL_W_2;									//	2番目に出撃するキャラクターの武器レベル
	public byte[]	CONTAINER_LEVEL_P_2;									//	2番目に出撃するキャラクターの防具レベル
	public byte[]	CONTAINER_LEVEL_A_2;									//	2番目に出撃するキャラクターのアクセレベル
	/// <summary>
	/// The second character's experience fields are uint, like those in the other groups.
	/// </summary>
	public uint[]	CONTAINER_EXP_W_2;										//	2番目に出撃するキャラクターの武器経験値
	public uint[]	CONTAINER_EXP_P_2;										//	2番目に出撃するキャラクターの防具経験値
	public uint[]	CONTAINER_EXP_A_2;										//	2番目に出撃するキャラクターのアクセ経験値
	/// <summary>
	/// The property slots again run weapon, protector, accessory, five of each.
	/// </summary>
	public ushort[]	CONTAINER_PROPERTY_W0_2;					//	2番目に出撃するキャラクターの武器付加能力0
	public ushort[]	CONTAINER_PROPERTY_W1_2;					//	2番目に出撃するキャラクターの武器付加能力1
	public ushort[]	CONTAINER_PROPERTY_W2_2;					//	2番目に出撃するキャラクターの武器付加能力2
	public ushort[]	CONTAINER_PROPERTY_W3_2;					//	2番目に出撃するキャラクターの武器付加能力3
	public ushort[]	CONTAINER_PROPERTY_W4_2;					//	2番目に出撃するキャラクターの武器付加能力4
	public ushort[]	CONTAINER_PROPERTY_P0_2;					//	2番目に出撃するキャラクターの防具付加能力0
	public ushort[]	CONTAINER_PROPERTY_P1_2;					//	2番目に出撃するキャラクターの防具付加能力1
	public ushort[]	CONTAINER_PROPERTY_P2_2;					//	2番目に出撃するキャラクターの防具付加能力2
	public ushort[]	CONTAINER_PROPERTY_P3_2;					//	2番目に出撃するキャラクターの防具付加能力3
	public ushort[]	CONTAINER_PROPERTY_P4_2;					//	2番目に出撃するキャラクターの防具付加能力4
	public ushort[]	CONTAINER_PROPERTY_A0_2;					//	2番目に出撃するキャラクターのアクセ付加能力0
	public ushort[]	CONTAINER_PROPERTY_A1_2;					//	2番目に出撃するキャラクターのアクセ付加能力1
	public ushort[]	CONTAINER_PROPERTY_A2_2;					//	2番目に出撃するキャラクターのアクセ付加能力2
	public ushort[]	CONTAINER_PROPERTY_A3_2;					//	2番目に出撃するキャラクターのアクセ付加能力3
	public ushort[]	CONTAINER_PROPERTY_A4_2;					//	2番目に出撃するキャラクターのアクセ付加能力4
	/// <summary>
	/// These are the second character's limit-break bytes, in the same three-way order.
	/// </summary>
	public byte[]	CONTAINER_LIMITBREAK_W_2;							//	2番目に出撃するキャラクターの武器限界突破
	public byte[]	CONTAINER_LIMITBREAK_P_2;							//	2番目に出撃するキャラクターの防具限界突破
	public byte[]	CONTAINER_LIMITBREAK_A_2;							//	2番目に出撃するキャラクターのアクセ限界突破
	public byte[]	COSTUME_ID_2;													//	2番目に出撃するキャラクターのコスチュームID

	/// <summary>
	/// Makes one Debug.Log call per field, 90 calls in all, in declaration order. Debug.Log formats
	/// its argument with ToString, so an array prints as its type name, such as System.Byte[],
	/// rather than its elements, and an unassigned field prints as Null.
	/// </summary>
	public void Print()
	{
		// The calls for the unsuffixed group start here. Adding a field means adding its call at
		// the matching place.
		UnityEngine.Debug.Log(CHARACTER_ID);
		UnityEngine.Debug.Log(LEVEL);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_W);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_P);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_A);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_W);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_P);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_A);
		UnityEngine.Debug.Log(CONTAINER_EXP_W);
		UnityEngine.Debug.Log(CONTAINER_EXP_P);
		UnityEngine.Debug.Log(CONTAINER_EXP_A);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W0);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W3);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W4);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P0);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P3);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P4);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A0);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A3);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A4);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_W);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_P);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_A);
		UnityEngine.Debug.Log(COSTUME_ID);
		// The calls for the _1 group follow, in the same order as its fields.
		UnityEngine.Debug.Log(CHARACTER_ID_1);
		UnityEngine.Debug.Log(LEVEL_1);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_W_1);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_P_1);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_A_1);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_W_1);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_P_1);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_A_1);
		UnityEngine.Debug.Log(CONTAINER_EXP_W_1);
		UnityEngine.Debug.Log(CONTAINER_EXP_P_1);
		UnityEngine.Debug.Log(CONTAINER_EXP_A_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W0_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W1_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W2_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W3_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W4_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P0_1); 
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P1_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P2_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P3_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P4_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A0_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A1_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A2_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A3_1);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A4_1);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_W_1);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_P_1);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_A_1);
		UnityEngine.Debug.Log(COSTUME_ID_1);
		// The calls for the _2 group follow; this block ends the method.
		UnityEngine.Debug.Log(CHARACTER_ID_2);
		UnityEngine.Debug.Log(LEVEL_2);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_W_2);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_P_2);
		UnityEngine.Debug.Log(CONTAINER_ITEM_ID_A_2);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_W_2);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_P_2);
		UnityEngine.Debug.Log(CONTAINER_LEVEL_A_2);
		UnityEngine.Debug.Log(CONTAINER_EXP_W_2);
		UnityEngine.Debug.Log(CONTAINER_EXP_P_2);
		UnityEngine.Debug.Log(CONTAINER_EXP_A_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W0_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W1_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W2_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W3_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_W4_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P0_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P1_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P2_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P3_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_P4_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A0_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A1_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A2_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A3_2);
		UnityEngine.Debug.Log(CONTAINER_PROPERTY_A4_2);
		// The limit-break and costume calls close the _2 group, mirroring the last four fields.
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_W_2);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_P_2);
		UnityEngine.Debug.Log(CONTAINER_LIMITBREAK_A_2);
		UnityEngine.Debug.Log(COSTUME_ID_2);
	}
}
