/*
 * Runs quality-up for one base container and holds the related recipe, pot, container-list, sale
 * and recipe-book helpers. The static BaseContainerID and ten material slots (an ID array with
 * matching validity flags) are the shared state: SetQualityUpMaterial fills the slots, and the
 * price, experience, property-bonus and costume helpers all read them. GetQualityUpResult charges
 * the price and draws a RESULT_TYPE from the mix-result probability table. QualityUpRun takes a
 * result type and the server's experience, writes the new level, experience, limit break,
 * properties and costume to the base container, shows the result, and deletes the material
 * containers last, after every step that reads them. ClearQualityUpParam resets the slots, the
 * selection index and the bonus flag.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

namespace MIX
{
	public partial class CMix : MonoBehaviour
	{

#region クリエイト

        // DEBUG
        void DebugCreateItemAddContainer(ushort itemID, int AddNum)
        {
            // Capacity grows by AddNum before the containers are added. The sum is done in ushort,
            // so it wraps past 65535.
            ushort n = CGameData.GetPlayerData().GetContainerCapacity();
            n += (ushort)AddNum;

            CGameData.GetPlayerData().SetContainerCapacity(n);

            for (ushort i = 0; i < AddNum; ++i)
            {
                // Each new container starts at level 0 with 0 experience. Its five property slots
                // are seeded from the fixed item's arrayPropertyCategoryID entries.
                CContainerData bd = new CContainerData();
                bd.SetItemID(itemID);
                bd.SetExperience(0);
                bd.SetLevel(0);
                ushort[] n3 = new ushort[5];
                for (int p = 0; p < 5; ++p)
                {
                    n3[p] = (ushort)CGameData.GetFixedItemData(itemID).arrayPropertyCategoryID[p];
                }
                bd.SetProperty(n3);
                CGameData.AddContainerData(bd);
            }

            // The item flag is set once, after all AddNum containers exist, and it is set even
            // when AddNum is 0.
            CGameData.GetItemData().SetFlag(itemID, true);
        }

#region MIX_mixit

		//QUの対象になるベースのコンテナ
		public static ulong BaseContainerID
		{ get{ return m_sBaseContainerID; } set{ m_sBaseContainerID = value; } }
		/// <summary>
		/// Reads whatever container BaseContainerID points at, so BaseContainerID must be set to an
		/// existing container first.
		/// </summary>
		public static ushort GetQUBaseItemID()
		{
			return CGameData.GetContainerData ( BaseContainerID ).GetItemID ();
		}
		public static CFixedItemData GetQUBaseItemData()
		{
			return CGameData.GetFixedItemData ( GetQUBaseItemID () );
		}

		//素材となるコンテナのリスト
		public static ulong GetQUMaterialContainerID ( int listNo )
		{ return m_sQUMaterialContainerID [ listNo ]; }
		public static bool IsValidQUMaterialContainer ( int listNo )
		{ return m_sbQUMaterialContainerValid [ listNo ]; }
		/// <summary>
		/// Returns a new list of slot IDs in slot order 0..9, skipping slots whose flag is false.
		/// Callers may add to it freely, as GetQualityUpResult does with the base ID.
		/// </summary>
		public static List<ulong> GetQUValidMaterialList()
		{
			List<ulong> list = new List<ulong>();
			for( int i = 0 ; i < 10 ; ++i ){
				if( IsValidQUMaterialContainer( i ) == false ) continue;
				list.Add( m_sQUMaterialContainerID [i] );
			}
			return list;
		}
		/// <summary>
		/// All ten slots go back to ID 0 and invalid. Readers only check the flag, so the 0 ID is
		/// never used as a container.
		/// </summary>
		public static void ClearQUMaterial()
		{
			for( int i = 0 ; i < 10 ; ++i ){
				m_sQUMaterialContainerID [i] = 0;
				m_sbQUMaterialContainerValid [i] = false;
			}
		}
		public static int QUMaterialSelectNo
		{ get{ return m_sQUMateiralSelectNo; } set{ m_sQUMateiralSelectNo = value; } }
		/// <summary>
		/// Counts valid flags, not distinct containers. The same ID placed in two slots counts
		/// twice.
		/// </summary>
		public static int GetQUMaterialNum()
		{
			int dataNum = 0;
			for( int i = 0 ; i < 10 ; ++i ){
				if( m_sbQUMaterialContainerValid [i] == false ) continue;
				dataNum++;
			}
			return dataNum;
		}

		// QU使用した武器か防具の中の特性のどれかが保持されているフラグ
		public static bool QUPropertyBonus
		{ get{ return m_bQUPropertyBonus; } set{ m_bQUPropertyBonus = value; } }

		/// <summary>
		/// The full reset of quality-up state: material slots, the selected slot number and the
		/// property-bonus flag.
		/// </summary>
		private void ClearQualityUpParam()
		{
			ClearQUMaterial();
			QUMaterialSelectNo = 0;
			QUPropertyBonus = false;
		}

		/// <summary>
		/// 強化にマテリアル(裏強化に使う素材)を追加
		/// </summary>
		/// <param name="containerID">ContainerID.</param>
		/// <param name="listNo">配列指定.</param>
		public static void SetQualityUpMaterial ( ulong containerID, int listNo = -1 )
		{
			// A slot number of 10 or more asserts and stores nothing.
			if( 10 <= listNo ){
				Global.Assert(false);
				return;
			}

			// QUリストに追加
			if( listNo == -1 ){
				// With listNo -1 the ID goes into the lowest invalid slot. If all ten are in use,
				// the loop ends without storing and without an error.
				for( int i = 0 ; i < 10 ; ++i ){
					if( m_sbQUMaterialContainerValid [i] ) continue;
					m_sQUMaterialContainerID [i] = containerID;
					m_sbQUMaterialContainerValid [i] = true;
					break;
				}
			}
			else{
				// An explicit slot is overwritten whether or not it already held a material.
				m_sQUMaterialContainerID [listNo] = containerID;
				m_sbQUMaterialContainerValid [listNo] = true;
			}
		}

		private void QualityUpRun ( RESULT_TYPE resultType, uint addExp )
		{
			// 武器本体の基礎データ
			CContainerData container = CGameData.GetContainerData ( BaseContainerID );
			
			CFixedItemData baseItemData = 
				CGameData.GetFixedItemData ( container.GetItemID () );

			// 強化前のデータを保存
			CContainerData beforeContainer = new CContainerData ();
			// The snapshot is taken before any field of container changes, so
			// SetResultQUEquipParamInfo can compare the before and after values.
			beforeContainer.Copy ( container );
			
			// 強化結果のデータ
			Global.Assert ( GetQUExp ( resultType ) == addExp,
				"Error!! サーバー側とクライアント側で経験値の計算が違います " + 
				"[サーバー]:" + addExp + " [クライアント]:" + GetQUExp ( resultType ) );
			// The new experience is built from the server's addExp. The client value from GetQUExp
			// is only compared in the assert above.
			uint beforeExperience = container.GetExperience ();
			uint afterExperience = beforeExperience + addExp;
			
			Debug.Log ( "取得経験値：" + addExp + " " + "現在の経験値：" + beforeExperience );
			
			// Lv計算
			byte beforeLevel =  container.GetLevel ();
			// The loop below runs only when the new experience reaches the threshold for the next
			// level.
			uint beforeLevelExperience = 
				(uint)GetGrowthExp ( beforeLevel + 1, container.GetItemID () );
			
			byte addLevel = 0;
			if( beforeLevelExperience <= afterExperience ){
				// Counts consecutive levels whose GetGrowthExp threshold is met, up to level 99.
				// Example: beforeLevel 3 with thresholds 100, 250 and 400 for levels 4 to 6 and
				// afterExperience 300 gives addLevel 2, so the container becomes level 5.
				for( int i = beforeLevel ; i < 99 ; ++i ){
					uint levelExperience = 
						(uint)GetGrowthExp( i + 1, container.GetItemID() );
					if( levelExperience <= afterExperience ){
						addLevel++;
					}
					else{
						break;
					}
				}
			}

			// The cap is read before LimitBreakRun below runs, so this level calculation uses the
			// limit break count from before this run.
			byte maxLevel = (byte)CGameData.GetItemMaxLevel ( BaseContainerID );
			byte afterLevel = (byte)Mathf.Min ( beforeLevel + addLevel, maxLevel );
			// At the cap, surplus experience is dropped. The experience becomes exactly the
			// threshold of the max level, for example arrayExperience[50] when the cap is 50.
			if( afterLevel == maxLevel ){
				afterExperience = (uint)GetGrowthExp ( afterLevel, container.GetItemID () );
			}

			// レベル上限アップ
			if ( 0 < GetLimitBreakItemNum ( GetQUValidMaterialList () ) )
			{
				// LimitBreakRun is called once however many limit-break materials are present, and
				// it raises the count by at most one.
				Debug.Log ( "レベル上限アップ処理を行います" );
				bool isPushedItem = LimitBreakRun ( container );

				// もしレベル上限アップアイテム個数分の回数が行えていない場合はエラー
				Global.Assert ( isPushedItem, "レベル上限アップ処理が失敗しました" );
			}

			// 強化アニメーションを実行
			m_UIResultParts.SetQUAnime ( afterExperience, afterLevel );
	
			// 強化後データに反映
			container.SetLevel ( afterLevel );
			// Level and experience are written after SetQUAnime has been given the same values.
			container.SetExperience ( afterExperience );
			
			// With the bonus flag set, all five property slots are rewritten from GetPropertyList.
			// Slots past the list's length get 0, and list entries beyond the fifth are ignored.
			if( QUPropertyBonus ){
				List<ushort> propertyList = GetPropertyList();
				for( int i = 0 ; i < 5 ; ++i ){
					ushort propertyID = ( i < propertyList.Count ? propertyList[i] : (ushort)0 );
					container.SetProperty( propertyID, i );
				}
			}

            // The costume is replaced only when GetInheritanceCostumeItemNum over the valid
            // materials returns exactly 1.
            if (GetInheritanceCostumeItemNum(GetQUValidMaterialList()) == 1)
            {
                // QUGetInheritanceCostumeID returns 0 when no material qualifies. The validity
                // check below then skips the assignment.
                int costumeID = QUGetInheritanceCostumeID();

                Global.Assert(CGameData.IsCostumeIDValid(costumeID));


				// つけ替えます
                if (CGameData.IsCostumeIDValid(costumeID))
                {
                    container.SetCostumeID((byte)costumeID);
                }
            }
		
			// 強化結果表示
			GameObject contentRoot = m_UIResultParts.GetResultInfo ().transform.FindChild ( "Type_QU" ).gameObject;
			// The result panel is found through the child path "Type_QU" then "Param" under the
			// result info object.
			GameObject paramRoot = contentRoot.transform.FindChild ( "Param" ).gameObject;

			SetResultQUEquipParamInfo ( paramRoot, beforeContainer, container );

			// マテリアル削除
			for( int i = 0 ; i < 10 ; ++i ){
				// This step runs after every earlier step that reads the materials. The slot
				// arrays themselves are not reset here; ClearQUMaterial does that.
				if( m_sbQUMaterialContainerValid [i] == false ) continue;
				CContainerData materialContainer = CGameData.GetContainerData ( m_sQUMaterialContainerID [i] );
				ulong materialContainerID = materialContainer.GetContainerID ();
				CGameData.ClearContainerData ( materialContainerID );
			}
		}

		/// <summary>
		/// The price is charged first, on every call, including the paths that return SUCCESS
		/// without a draw.
		/// </summary>
		private RESULT_TYPE GetQualityUpResult()
		{
			// 金額
			uint money = CGameData.GetPlayerData().GetGameMoney();
			uint price = GetQUPrice();
			money = Global.LimSub( money, price, uint.MaxValue );
			CGameData.GetPlayerData().SetGameMoney( money );
			
			// A base already at max level, or any limit-break material, forces SUCCESS with no
			// draw.
			if( CGameData.IsItemMaxLevel( BaseContainerID ) || 0 < GetLimitBreakItemNum( GetQUValidMaterialList())) return RESULT_TYPE.SUCCESS;
			// A partner-character base also always succeeds.
			if (CGameData.GetFixedItemData (CGameData.GetContainerData(BaseContainerID).GetItemID()).category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA) return RESULT_TYPE.SUCCESS;
			
			// Index i of this table is the probability of RESULT_TYPE i, because the draw result
			// below is cast straight to RESULT_TYPE.
			int max = CGameData.GetFixedMixResultDataNum();
			int[] arrProbability = new int[max];
			for( int i = 0 ; i < max ; ++i ){
				arrProbability[i] = CGameData.GetFixedMixResultData( i ).probability;
			}
			
			// 合成の取得経験値UPと成功確率UPチェック
			List<ulong> materialList = new List<ulong> ( GetQUValidMaterialList () );
			// The base is added to the list so that its own properties count toward the bonus as
			// well.
			materialList.Add ( BaseContainerID );
			
			// 重複が発生したら加算しない
			List<int> propertyBonusList = new List<int>();
			// Collects the distinct ALCHEMYPLUS property IDs, judged by the first effect, across
			// the base and all materials. Example: if the base and a material both carry the same
			// property, it is counted once.
			for( int i = 0 ; i < materialList.Count ; ++i ){
				CContainerData cd = CGameData.GetContainerData( materialList[i] );
				for( int n = 0 ; n < 5 ; ++n ){
					ushort propertyID = cd.GetProperty() [n];
					if (CGameData.IsPropertyIDValid( propertyID ) == false) continue; // ID=0の特性は無効
                    CFixedPropertyData propertyData = CGameData.GetFixedPropertyData(cd.GetProperty()[n]);
					
					// 効果取得
					if( propertyData.arrayEffect[0].category != CFixedPropertyData.PROPERTY_CATEGORY.ALCHEMYPLUS ) continue;
					
					// 重複チェック
					if( 0 <= propertyBonusList.IndexOf( propertyID ) ) continue;
					
					// 特性追加
					propertyBonusList.Add( propertyID );
				}
			}

			// Each bonus property moves param1 points from entry 0 to entry param2. Example:
			// [6000, 3000, 1000] with param1 500 and param2 2 becomes [5500, 3000, 1500]. The
			// total stays 10000 as long as entry 0 covers param1, which the assert checks.
			for( int i = 0 ; i < propertyBonusList.Count ; ++i ){
				CFixedPropertyData fpd = CGameData.GetFixedPropertyData( propertyBonusList[i] );
				Global.Assert( fpd != null, "Error!! 特性データがありません" );
				if( fpd == null ) continue;
				Global.Assert( 0 <= arrProbability[0] - fpd.arrayEffect[0].param1, "Error!! 成功確率が不正です" );
				// 失敗以外減算
				arrProbability[0] = Global.LimSub( arrProbability[0], fpd.arrayEffect[0].param1, 10000, 0 );
				// 抽選する確率テーブルに足す
				arrProbability[fpd.arrayEffect[0].param2] += fpd.arrayEffect[0].param1;
			}
			
			for( int i = 0 ; i < CGameData.GetFixedMixResultDataNum() ; ++i )
			{
				Debug.Log( "成功確率[" + i + "]  " + arrProbability[i] );
			}
			// The draw is made over a total of 10000, and the chosen index becomes the result
			// type.
			RESULT_TYPE res = (RESULT_TYPE)Global.SelectProbabilityTable ( arrProbability, 10000, false );
	
			Debug.Log( "強化結果：" + res );
			return res;
		}
		
		/// <summary>
		/// Prices the materials currently in the valid slots.
		/// </summary>
		public static uint GetQUPrice()
		{
			return GetQUPrice( GetQUValidMaterialList() );
		}
		/// <summary>
		/// price = (base level + 1) × fixed parameter 31 × ordinary material count, plus fixed
		/// parameter 85 × limit-break material count. Example: level 4, parameter 31 = 100, three
		/// materials with one limit-break item and parameter 85 = 5000 give 5×100×2 + 5000 = 6000.
		/// </summary>
		public static uint GetQUPrice( List<ulong> itemList )
		{
			
			// レベル上限アップアイテムの個数取得
			int breakLimitNum = GetLimitBreakItemNum( itemList );
			
			// リストチェック
			int listNum = itemList.Count;
			
			Global.Assert ( breakLimitNum <= listNum, "強化素材数が不正です" );
			
			byte lv = CGameData.GetContainerData ( BaseContainerID ).GetLevel ();
			int mval = CGameData.GetFixedParameterData ( 31 ).intValue;
			uint price = (uint)(lv + 1)*(uint)mval*(uint)(listNum - breakLimitNum);

            price += (uint)CGameData.GetFixedParameterData(85).intValue * (uint)breakLimitNum;
			
			return price;
		}

		/// <summary>
		/// Builds the same valid-slot list as GetQUValidMaterialList and prices it against the base
		/// item.
		/// </summary>
		public static uint GetQUExp ( RESULT_TYPE resultType )
		{
			// マテリアルのリストを作成
			List<ulong> materialList = new List<ulong>();
			for( int i = 0 ; i < 10 ; ++i ){
				if( m_sbQUMaterialContainerValid [i] == false ) continue;
				materialList.Add( m_sQUMaterialContainerID [i] );
			}
			return GetQUExp( GetQUBaseItemID(), materialList, resultType );
		}

		/// <summary>
		/// A null or empty list yields 0 before any result data is read. Per-material experience is
		/// summed and then scaled by the result's ratio percent, floored. Example: 1000 at ratio
		/// 150 gives 1500. If no result data exists for that index, the sum is returned unscaled.
		/// </summary>
		public static uint GetQUExp ( ushort baseItemID, List<ulong> materialList, RESULT_TYPE resultType )
		{
			if( materialList == null || materialList.Count <= 0 ) return 0;

			// マテリアルの素材から予想される経験値を加算合計
			uint materialEXP = 0;
			for ( int i = 0; i < materialList.Count; ++i ) {
				materialEXP += GetQUExp ( materialList [ i ] );
			}
			
			// 強化結果による経験値変化
			CFixedMixResultData mixResultData = 
				CGameData.GetFixedMixResultData ( (int)resultType );
			if ( mixResultData != null ) {
				materialEXP = (uint)Mathf.FloorToInt ( (float)materialEXP * 
				                      (mixResultData.ratio / 100f) );
			}
			
			return materialEXP;
		}

		/// <summary>
		/// Any missing base item, material container or material item asserts and contributes 0.
		/// </summary>
		public static uint GetQUExp ( ulong containerID ) {
			CFixedItemData baseItem = CGameData.GetFixedItemData ( GetQUBaseItemID () );
			if ( baseItem == null ) {
				Global.Assert ( false );
				return 0;
			}
			CContainerData materialContainer = 
				CGameData.GetContainerData ( containerID );
			if ( materialContainer == null ) {
				Global.Assert ( false );
				return 0;
			}
			CFixedItemData materialItem = CGameData.GetFixedItemData ( materialContainer.GetItemID () );
			if ( materialItem == null ) {
				Global.Assert ( false );
				return 0;
			}

			uint totalExp = 0;

			// 経験値上昇特性
			int expPropertyAmount = 0;
			// Sums param1 of every EXPPLUS first effect on the material. Example: properties of 10
			// and 20 make propertyBonus 1.3.
			for ( int i = 0; i < 5; ++i ) {
				if ( CGameData.IsPropertyIDValid ( materialContainer.GetProperty () [ i ] ) == false )
					continue;
				CFixedPropertyData propertyData = CGameData.GetFixedPropertyData ( materialContainer.
				                                                                  GetProperty ()
				                                                 [ i ] );
				Global.Assert ( (propertyData != null), "Error!! 特性データがありません" );
				if ( propertyData == null )
					continue;
				if ( propertyData.arrayEffect [ 0 ].category == CFixedPropertyData.PROPERTY_CATEGORY.EXPPLUS ) {
					expPropertyAmount += propertyData.arrayEffect [ 0 ].param1;
				}
			}
			float propertyBonus = 1.0f + expPropertyAmount / 100f;

			int tmpExp = materialItem.experience;

			float attrBonus = 0f, charBonus = 0f;

			// Fixed parameter 32 is a percentage; 100 means ×1.0.
			float expRate = CGameData.GetFixedParameterData ( 32 ).intValue / 100f;

			// 装備可能な武器か防具を素材にした場合
			if ( 1 <= (int)materialItem.category && (int)materialItem.category <= 3 ) {
				// 属性ボーナス・キャラボーナス
				attrBonus = (baseItem.category == materialItem.category) ? 0.25f : 0f;
				charBonus = (baseItem.character == materialItem.character) ? 0.25f : 0f;

				float subBonus = 1.0f + (attrBonus + charBonus);
				float levelBonus = 1.0f + materialContainer.GetLevel () / 2f;
				uint expBonus = 
					(uint)Mathf.FloorToInt ( (tmpExp * levelBonus) * subBonus * propertyBonus );

				
				totalExp += (uint)Mathf.FloorToInt ( (int)expBonus * expRate );
			}
			// パートナーの場合
			else if ( materialItem.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA ) {
				totalExp += (uint)tmpExp;
			}
			// ワイルドカードFD（シルバー）の場合？
			else if ( IsPartnerWildCard( materialContainer.GetItemID() ) ) {
				totalExp += (uint)tmpExp;
			}
			// その他
			else {
				// 現在レベルによる補正
				float levelBonus = 0f;
				float level = materialContainer.GetLevel ();
				if ( 60 < level ) { // レベル60を超えた分は 1 + (超えた数)÷20
					levelBonus = 1.0f + ( level - 60f ) / 20f;
				} else if ( level == 60f ) {
					levelBonus = 1.0f;
				} else {		 	// 60未満は 1 - (60 - 現在レベル) ÷ 100
					levelBonus = 1.0f - ( 60f - level ) / 100f;
				}

				uint expBonus = (uint)Mathf.FloorToInt ( tmpExp * levelBonus * propertyBonus );

				totalExp += (uint)Mathf.FloorToInt ( (int)expBonus * expRate );
			}

			return totalExp;
		}

		/// <summary>
		/// Returns the total experience needed for the next level minus current experience. The
		/// value is negative if experience already passes that threshold. Here itemID holds the
		/// growth type, not an item ID.
		/// </summary>
		static int GetNextLvRemainExp ( ulong containerID )
		{
			CContainerData cd = CGameData.GetContainerData ( containerID );
			Global.Assert ( cd != null );
			int curLv = cd.GetLevel();
			int itemID = CGameData.GetFixedItemData( cd.GetItemID() ).levelGrowthType;
			int remainExp = CGameData.GetFixedGrowthCurveData( itemID ).arrayExperience [curLv+1] - (int)cd.GetExperience();
			return remainExp;
		}
		/// <summary>
		/// Returns the width of the current level band, the next threshold minus the current one,
		/// whatever progress has been made within it.
		/// </summary>
		static int GetNextLvExp ( ulong containerID )
		{
			CContainerData cd = CGameData.GetContainerData ( containerID );
			Global.Assert ( cd != null );
			int curLv = cd.GetLevel();
			int itemID = CGameData.GetFixedItemData( cd.GetItemID() ).levelGrowthType;
			CFixedGrowthCurveData growthData = CGameData.GetFixedGrowthCurveData( itemID );
			int exp =  growthData.arrayExperience [curLv+1] - growthData.arrayExperience [curLv];
			return exp;
		}

		/// <summary>
		/// Levels of 250 or more return 0. Otherwise it returns the growth-curve entry for the
		/// item's growth type. QualityUpRun compares these entries directly against total
		/// experience.
		/// </summary>
		public static int GetGrowthExp ( int level, int item_id )
		{
			// レベルの設定
			if (250 <= level) return 0;
			// GrowthCurveの指定
			int growth_type = CGameData.GetFixedItemData (item_id).levelGrowthType;
			// レベルに応じた経験値を取得
			return CGameData.GetFixedGrowthCurveData (growth_type).arrayExperience [level];
		}

		// 強化できるかどうか
		public static bool IsMakeQualityUp()
		{
			// 素材が1個もない
			if( GetQUMaterialNum() <= 0 ) return false;
			
			// 金額不足
			ulong money = CGameData.GetPlayerData().GetGameMoney();
			// Requires at least one valid material and money at least equal to the current price.
			// The level cap is not checked here.
			if( money < GetQUPrice() ) return false;
			
			return true;
		}

		// 裏強化での特性が保持されるかどうか
		public bool IsQUPropertyBonus()
		{
			List<ulong> list = GetQUPropertyBonusItemList();
			// The list always starts with the base, so Count > 1 means at least one qualifying
			// material. A combinable property must also exist.
			if( 1 < list.Count && 1 <= GetCombinePropertyList( list, GetQUBaseItemID() ).Count ) return true;
			return false;
		}
		
		
		/// <summary>
		/// The base comes first. A material is kept when it has the same item ID as the base,
		/// shares a valid GetBaseItemID with it, appears in sPropertyBonusItemTbl, or is item 1050
		/// on a partner-character base. Materials whose container is missing are skipped.
		/// </summary>
		public static List<ulong> GetQUPropertyBonusItemList()
		{
			List<ulong> list = new List<ulong>();
			list.Add( BaseContainerID );

			ushort baseItemID = GetQUBaseItemID ();
			List<ulong> materialList = GetQUValidMaterialList ();

			foreach ( var containerID in materialList )
			{
				CContainerData  materialContainerData = CGameData.GetContainerData ( containerID );

				if ( materialContainerData == null ) continue;

				CFixedItemData  baseItemData          = CGameData.GetFixedItemData ( baseItemID );
				CFixedItemData  materialItemData      = CGameData.GetFixedItemData ( materialContainerData.GetItemID() );

				// 引き継ぐ
				bool isInherit = CGameData.IsItemIDValid( baseItemData.GetBaseItemID() ) 
									&& baseItemData.GetBaseItemID() == materialItemData.GetBaseItemID();

				// 裏強化アイテム
				bool isPropertyBonusItem = IsQUPropertyBonusItem( materialContainerData.GetItemID() );

				// パートナーチケット
				bool isPartnerTicket = materialContainerData.GetItemID() == 1050
									&& baseItemData.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA;

				if( baseItemID != materialContainerData.GetItemID()
					&& false == isInherit
					&& false == isPropertyBonusItem
					&& false == isPartnerTicket
				)
					continue;

				list.Add( materialContainerData.GetContainerID() );
			}
			return list;
		}
		public static List<ushort> GetQUCombinePropertyList()
		{
			return GetCombinePropertyList ( GetQUPropertyBonusItemList(), GetQUBaseItemID() );
		}
		public static bool IsQUPropertyBonusItem ( int itemID )
		{
			// A linear scan of sPropertyBonusItemTbl; an ID that is not in the table returns
			// false.
			foreach ( ushort id in sPropertyBonusItemTbl ) {
				if ( itemID == id ) {
					return true;
				}
			}
			return false;
		}
		bool IsQUPropertyBonusItemInMaterialList ()
		{
			// Returns true as soon as any valid material's item is in the property-bonus table.
			foreach ( var containerID in GetQUValidMaterialList () ) {
				CContainerData containerData = CGameData.GetContainerData ( containerID );
				if ( containerData == null ) continue;
				if ( IsQUPropertyBonusItem ( containerData.GetItemID () ) ) return true;
			}
			return false;
		}
	
		int GetQUValidInheritanceCostumeNum()
		{
			// Counts materials that are PROTECTOR items for the base's character and carry a valid
			// costume. A container placed in two slots counts twice.
			int num = 0;
			int baseCharacter = GetQUBaseItemData().character;
			foreach( var containerID in GetQUValidMaterialList() )
			{
				CContainerData containerData = CGameData.GetContainerData( containerID );

				if ( containerData == null ) continue;
					
				CFixedItemData materialItemData = CGameData.GetFixedItemData ( containerData.GetItemID () );

				if( materialItemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR ) continue;
				if( materialItemData.character != baseCharacter ) continue;

                // これが無いと、衣装のないプロテクターを素材にしてエラー
                if (CGameData.IsCostumeIDValid(containerData.GetCostumeID()))
                {
                    num++;
                }
			}
			return num;
		}
	
		// 衣装引き継ぎの技能を保持するかどうか
		// 引いた他のを持ってるかどうか
		int QUGetInheritanceCostumeID()
		{
			// Uses the same filter as GetQUValidInheritanceCostumeNum but returns the first match
			// in slot order, or 0 when none match.
			int baseCharacter = GetQUBaseItemData().character;
			foreach( var containerID in GetQUValidMaterialList() )
			{
				CContainerData containerData = CGameData.GetContainerData( containerID );

				if ( containerData == null ) continue;
					
				CFixedItemData materialItemData = CGameData.GetFixedItemData ( containerData.GetItemID () );

				if( materialItemData.category != CFixedItemData.ITEM_CATEGORY_TAG.PROTECTOR ) continue;
				if( materialItemData.character != baseCharacter ) continue;

				 // これが無いと、衣装のないプロテクターを素材にしてエラー
				if ( CGameData.IsCostumeIDValid ( containerData.GetCostumeID () ) )
				{
					return containerData.GetCostumeID ();
				}
			}
			return 0;
		}
		
		public static bool IsQUInheritBaseItem ( ulong containerID )
		{
			CContainerData containerData = CGameData.GetContainerData ( containerID );
			ushort baseItemID = GetQUBaseItemID ();
            
            // An invalid item ID returns false before any properties are read.
            if (!CGameData.IsItemIDValid(containerData.GetItemID()))
                return false;

            for (int i = 0; i < 5; ++i )
            {
                if (false == CGameData.IsPropertyIDValid(containerData.GetProperty()[i]))
                    continue;

                // True as soon as one valid property slot passes IsInherit against the base item
                // ID.
                if (IsInherit(containerData.GetProperty()[i], baseItemID))
                {
                    return true;
                }
            }
           
            return false;
		}
		
		// レベル上限アップ処理
		bool LimitBreakRun ( CContainerData containerData )
		{
			// メイン武器が見つからないか
			if ( containerData == null ) 
				return false;

			// Refuses when the count has already reached fixed parameter 83, when rank data is
			// missing, or when the new cap would pass 99. On success it only increments the count
			// and leaves level and experience unchanged.
			int maxCount = CGameData.GetFixedParameterData ( 83 ).intValue;
			// もうもとめられているレベル上限数を超えているか
			if ( maxCount <= containerData.GetLimitBreak () ) {
				Debug.Log ( "レベル上限アップ可能最大回数を超えるため、レベル上限アップを行えません" );
				return false;
			}

			// 武器の基本情報のレアリティで基本上限値を変更する
			CFixedItemRankData rankData = CGameData.
				GetFixedItemRankData ( CGameData.GetFixedItemData ( containerData.GetItemID () ).rank );
			if ( rankData == null ) {
				return false;
			}

			// 武器の上限レベル = 武器のレアリティで決定する初期上限レベル + 現在のレベル上限アップ回数 * レベル上限アップ時の上限アップ上昇値
			int baseMaxLevel = rankData.maxLevel
				+ (containerData.GetLimitBreak () + 1)
					* CGameData.GetFixedParameterData ( 84 ).intValue;

			if ( 99 < baseMaxLevel ) {
				Debug.Log ( "100レベルを超える場合はレベル上限アップを行えません" );
				return false;
			}

			containerData.IncLimitBreak ();
			
			return true;
		}


#endregion MIX_mixit

#endregion クリエイト

#region レシピ
#region レシピ数

		public static int GetEnableMakeNum( int recipeID, int maxNum )
		{
			// Starts from maxNum and only ever lowers it, first by per-entry stock, then by
			// overlap, money, rank bonus and the property-bonus item rule.
			int makeNum = maxNum;
			
			int categoryNum = 0;
			CFixedRecipeData recipeData = CGameData.GetFixedRecipeData( recipeID );
			if( recipeData == null ){
				Global.Assert( false, "レシピデータがありません" );
				return 0;
			}
			
			List<ulong>[] arrContainerList = new List<ulong>[ 4 ];
			for( int k = 0 ; k < 4 ; ++k ){
				arrContainerList[k] = new List<ulong>();
			}
			
			for( int k = 0 ; k < 4 ; k++ ){
				// Entries with a non-positive material ID or count are unused and do not constrain
				// the result.
				if( recipeData.arrayMaterialID[k] <= 0 ||
				    recipeData.arrayNumMaterial[k] <= 0 ) continue;
				
				categoryNum++;
				
				// 個体限定系
				if( recipeData.arrayMaterialType[k] == CFixedRecipeData.MATERIAL_TYPE.ITEM ){
					// 個体指定で該当する数計算
					GetContainerList_Item( recipeData.arrayMaterialID[k], ref arrContainerList[k],
					                       recipeData.arrayMaterialQuality[k], false );
				}
				else{
					// 属性指定で該当する数計算
					GetContainerList_Category( recipeData.arrayMaterialID[k], ref arrContainerList[k],
					                           recipeData.arrayMaterialQuality[k], false );
				}
				
				// When stock falls short, makeNum becomes stock divided by the amount needed per
				// craft. Example: 10 wanted with 3 needed each and 14 owned gives 30 > 14, so
				// makeNum becomes 4.
				int useNum = recipeData.arrayNumMaterial[k] * makeNum;
				if( arrContainerList[k].Count < useNum ){
					// 作成できる数を調節する
					makeNum = arrContainerList[k].Count / recipeData.arrayNumMaterial[k];
				}
			}
			
			// カテゴリ指定している物があるなら、重複数を減らす
			if( 0 < makeNum ){
				for( int i = 0 ; i < categoryNum ; ++i ){
					for( int j = i + 1 ; j < categoryNum ; ++j ){
						// Pairs where either entry is a category can draw from the same
						// containers, so makeNum is capped at CountUnique's count divided by both
						// entries' needs combined. Example: count 5 with needs 2 and 1 gives 1.
						if( recipeData.arrayMaterialType[i] == CFixedRecipeData.MATERIAL_TYPE.CATEGORY ||
						    recipeData.arrayMaterialType[j] == CFixedRecipeData.MATERIAL_TYPE.CATEGORY )
						{
							// 重複数カウント
							int count = CountUnique( ref arrContainerList[i], ref arrContainerList[j] );
							if( 0 < count ){
								int useNum = recipeData.arrayNumMaterial[i];
								useNum += recipeData.arrayNumMaterial[j];
								
								// 余っている重複
								int obi = count / useNum;
								if( makeNum > obi ){
									makeNum = obi;
								}
							}
						}
					}
				}
			}
			
			// 所持限度
			int possessionLimitNum = (int)CGameData.GetPlayerData().GetGameMoney() / recipeData.price;
			// Money divided by the recipe price gives how many crafts are affordable. That figure
			// is passed to Global.Range with bounds 0 and makeNum.
			int ret = Global.Range( possessionLimitNum, 0, makeNum );
			
			// 武器防具なら制限
			if ( IsEquipItem ( (ushort)recipeData.itemID ) ) {
				CFixedItemData itemData = CGameData.GetFixedItemData ( recipeData.itemID );
				// Equipment results are further limited by the rank's bonus value.
				ret = Global.Range ( ret, 0, CGameData.GetFixedItemRankData ( itemData.rank ).bonus );
			}

			// 裏強化アイテムなら制限
			if( IsQUPropertyBonusItem( recipeData.itemID ) ) {
				// Recipes that produce a property-bonus item allow at most one craft.
				ret = Global.Range( ret, 0, 1 );
			}
			
			return ret;
		}
		
		public static bool IsEnableMake( int recipeID )
		{
			// Fixed parameter 9 is the upper bound tried. IsEnableMake is true when at least one
			// craft is possible.
			int recipeMaxNum = CGameData.GetFixedParameterData( 9 ).intValue;
			int makeNum = GetEnableMakeNum( recipeID, recipeMaxNum );
			return( 0 < makeNum ? true : false );
		}
		
		public static bool IsEnableMake( int recipeID, int makeNum )
		{
			int recipeMaxNum = CGameData.GetFixedParameterData( 9 ).intValue;
			// True when the requested count does not exceed the computed possible count.
			int enablemakeNum = GetEnableMakeNum( recipeID, recipeMaxNum );
			return ( makeNum <= enablemakeNum ? true : false );
		}
#endregion レシピ数
		
		// 調合できないメッセージ
		public string GetNotMakeMsg()
		{
			// 金額不足
			if( CGameData.GetPlayerData().GetGameMoney() < GetPrice() ){
				// Lack of money takes priority over the reason stored in NotMakeMsgID.
				return CMessageManager.GetMessage( MSG_ID.MIX_RECIPE_INFO_0 );
			}
			if( NotMakeMsgID == MSG_ID.MIX_RECIPE_INFO_2 || NotMakeMsgID == MSG_ID.MIX_RECIPE_INFO_5 ){
				// These messages name a material category, using NotMakeItemID as an index into
				// MaterialCategoryName.
				return CMessageManager.GetMessage( NotMakeMsgID, CFixedItemData.MaterialCategoryName[(int)NotMakeItemID] );
			}
			if( NotMakeMsgID == MSG_ID.MIX_RECIPE_INFO_7 ){
				return CMessageManager.GetMessage( NotMakeMsgID, CFixedItemData.MaterialCategoryName[(int)NotMakeItemID] );
			}
			if( (int)MSG_ID.MIX_RECIPE_INFO_HAVE_COSTUMEITEM_ERROR_0 <= (int)NotMakeMsgID &&
				(int)NotMakeMsgID <= (int)MSG_ID.MIX_RECIPE_INFO_HAVE_COSTUMEITEM_ERROR_2 &&
			    CGameData.IsItemIDValid( NotMakeItemID ) )
			{
				// For the costume-item error range, the item is registered with the message
				// manager first, so the message can refer to it.
				CMessageManager.SetItem ( NotMakeItemID, 0, 0 );
				return CMessageManager.GetMessage( NotMakeMsgID );
			}
			if( NotMakeMsgID == MSG_ID.MIX_RECIPE_INFO_6 ){
				return CMessageManager.GetMessage( NotMakeMsgID );
			}
			// Any other reason falls back to a fixed literal message.
			return "調合できません";
		}
		
#endregion レシピ
		
#region ポット
		
		// 宝石いくつ必要か
		public static int GetNeedGemNum( int potNo )
		{
			int needGemNumber = 0;
			TimeSpan time = new TimeSpan();
			// A pot with no remaining time needs no gems.
			if( GetCompleteRemainingTime( potNo, ref time ) == false ) return 0;
			
			CFixedPurchaseServiceData fpsd = CGameData.GetFixedPurchaseServiceData( 6 );
			
			// Whole effectValue-minute blocks are counted with integer division, plus one extra,
			// times costValue. Example: 95 minutes with effectValue 30 and costValue 2 gives
			// (3+1)×2 = 8.
			needGemNumber = (int)time.TotalMinutes / fpsd.effectValue;
			needGemNumber++; // 一個余分に使用する
			needGemNumber *= fpsd.costValue;
			return needGemNumber;
		}
		
		public static bool IsInPot( int recipeID )
		{
			for( int i = 0, num = CGameData.GetMixDataPossessionNum() ; i < num ; ++i ){
				CMixData md = CGameData.GetMixData( i );
				if( md == null ){
					Global.Assert( false, "調合データがありません" );
					continue;
				}
				// Only occupied pots count. Null entries assert and are skipped.
				if( md.GetState() != DefsFixEnum.E_FIX_DEFS_MIX_STATE.OCCUPIED ) continue;
				if( md.GetRecipeID() == recipeID ){
					return true;
				}
			}
			return false;
		}
		
#endregion ポット
		
#region コンテナリスト系
		
		// レシピ用のアイテムリスト
		// limitLv		: 指定レベル未満を省く
		// containerID	: 指定のContainerIDは省く
		// bLockUse	: お気にいり入りも含めるか
		public static void GetContainerList_Item ( int itemID, ref List<ulong> containerList, int limitLv = 0, bool bLockUse = false )
		{
			// Appends to the caller's list without clearing it. With bLockUse false, favorites and
			// containers in the basket are left out.
			Global.Assert( containerList != null );
			if( containerList == null ) return;
			
			int num = CGameData.GetContainerDataNum();
			for( int i = 0 ; i < num ; ++i ){
				CContainerData cd = CGameData.GetContainerDataFromListIndex( i );
				if( cd.GetItemID() != itemID ) continue;
				if( cd.GetLevel() < limitLv ) continue;
				if( ( bLockUse || ( cd.IsFavorite() == false && IsInBasket( cd.GetContainerID () ) == false ) ) )
					containerList.Add( cd.GetContainerID() );
			}
		}
		
		// レシピ用のアイテムリスト
		// limitLv		: 指定レベル未満を省く
		// containerID	: 指定のContainerIDは省く
		// bLockUse	: お気にいり入りも含めるか
		public static void GetContainerList_Category ( int categoryID, ref List<ulong> containerList, int limitLv = 0, bool bLockUse = false )
		{
			Global.Assert( containerList != null );
			if( containerList == null ) return;
			
			int num = CGameData.GetContainerDataNum();
			for( int i = 0 ; i < num ; ++i ){
				CContainerData containerData = CGameData.GetContainerDataFromListIndex( i );
				
				// Containers with an invalid item ID or missing item data assert and are skipped.
				if ( false == CGameData.IsItemIDValid ( containerData.GetItemID () ) ) {
					Global.Assert ( false,
					     "Error!! コンテナの中にアイテムIDが不正なアイテムがあります " +
					     "ContainerID:" + containerData.GetContainerID () +
					     " ItemID:" + containerData.GetItemID () );
					continue;
				}
				
				CFixedItemData itemData = CGameData.GetFixedItemData ( containerData.GetItemID () );
				if ( itemData == null ) {
					Global.Assert ( false, "Error!! アイテムデータがありません" );
					continue;
				}
				
				for ( int j = 0; j < 5; ++j ) {
					// 装備品の場合には、スロット3～4は除外する
					if ( 3 <= j && CFixedItemData.IsItemCategoryEquipment ( itemData.category ) ) {
						continue;
					}
					if ( (int)itemData.arrayMaterialCategory [ j ] <= 0 )
						continue;
					// 源泉の素材欲しい判定用に、特性持ちの潤水晶のみ水泡空晶のカテゴリに含まれ判定を行わないように
					if( containerData.GetProperty() [ 0 ] == 0 
						&& categoryID == (int)CFixedItemData.ITEM_CATEGORY.ALCHEMY_CRYSTAL_JUN )
					{
						continue;
					}
					if ( (int)itemData.arrayMaterialCategory [ j ] == categoryID
					     && limitLv <= containerData.GetLevel () ) {
						if ( ( bLockUse || ( containerData.IsFavorite () == false && IsInBasket ( containerData.GetContainerID () ) == false ) ) ) {
							// The break adds a container at most once, even when several of its
							// slots match.
							containerList.Add ( containerData.GetContainerID () );
							break;
						}
					}
				}
			}
		}
		
		// 対象のアイテムを持っているかのチェック
		public static int GetContainerItemNum( int itemID, int limitLv = 0, bool bLockUse = false )
		{
			List<ulong> itemList = new List<ulong>();
			GetContainerList_Item( itemID, ref itemList, limitLv, bLockUse );
			// Counts with the same filters as GetContainerList_Item, using a temporary list.
			return itemList.Count;
		}
		
		// 対象のカテゴリのアイテムを持っているかのチェック
		public static int GetContainerCategoryNum( int categoryID, int limitLv = 0, bool bLockUse = false )
		{
			List<ulong> itemList = new List<ulong>();
			GetContainerList_Category( categoryID, ref itemList, limitLv, bLockUse );
			return itemList.Count;
		}
		
		public static List<ulong> GetCategorItemList( int categoryNo )
		{
			List<ulong> itemList = new List<ulong>();
			
			// Uses the currently selected RecipeID and maps categoryNo to a material entry through
			// GetMaterialDataNo.
			CFixedRecipeData rd = CGameData.GetFixedRecipeData( RecipeID );
			int dataNo = GetMaterialDataNo( categoryNo );
			
			if( rd.arrayMaterialType[dataNo] == CFixedRecipeData.MATERIAL_TYPE.CATEGORY ){
				GetContainerList_Category( rd.arrayMaterialID[dataNo], ref itemList, rd.arrayMaterialQuality[dataNo] );
			}
			else{
				GetContainerList_Item( rd.arrayMaterialID[dataNo], ref itemList, rd.arrayMaterialQuality[dataNo] );
			}
			
			// 素材指定から外す
			for( int i = 0 ; i < 4 ; ++i ){
				List<ulong> list = GetMaterialList( i );
				if( 0 < list.Count && i != dataNo ){
					foreach( ulong containerID in list ){
						if( itemList.Contains( containerID ) ){
							itemList.Remove( containerID );
						}
					}
				}
			}
			
			return itemList;
		}
		
#endregion コンテナ
		
#region 処分
		/// 価格を取得する
		public static uint GetSalePrice( CContainerData containerData )
		{
			Global.Assert( containerData != null );
			// A null container asserts and is worth 0.
			if( containerData == null ) return 0;
			
			ushort itemID = containerData.GetItemID();
			
			CFixedItemData cfid = CGameData.GetFixedItemData( itemID );
			
			uint gempoint = 0;
			double improvePropertyRate = 0;
			// 換金額UP
			foreach( int propertyID in containerData.GetProperty() )
			{
				// Adds up param1 of every CHANGE_PRICE first effect on positive property IDs.
				// gempoint stays 0 in this method.
				if( 0 < propertyID ){
					CFixedPropertyData cfpd = CGameData.GetFixedPropertyData( propertyID );
					if( cfpd.arrayEffect[0].category == CFixedPropertyData.PROPERTY_CATEGORY.CHANGE_PRICE ){
						improvePropertyRate += cfpd.arrayEffect[0].param1;
						Global.Assert( cfpd.arrayEffect[1].category == CFixedPropertyData.PROPERTY_CATEGORY.NONE );
					}
				}
			}
			
			// 買取価格計算
			// 武器、防具、パートナー
			double num = cfid.price + gempoint;
			double itemPrice;
			if( ( 1 <= (int)cfid.category && (int)cfid.category <= 3 ) ||
			   cfid.category == CFixedItemData.ITEM_CATEGORY_TAG.PARTNER_CHARA )
			{
				// Equipment and partners gain 10% of the base price per level. Example: price 1000
				// at level 5 gives 1500.
				itemPrice = num + containerData.GetLevel() * num / 10.0;
			}
			// 再接ぎと属性玉
			else
			{
				// Other items use the same level-60 curve as the quality-up experience.
				double levelBonus = 0;
				double level = containerData.GetLevel();
				if( 60 < level ){ // レベル60を超えた分は 1 + (超えた数)÷20
					levelBonus = 1.0 + ( level - 60 ) / 20.0;
				}else if( level == 60 ){
					levelBonus = 1.0;
				}else{		 	// 60未満は 1 - (60 - 現在レベル) ÷ 100
					levelBonus = 1.0 - ( 60 - level ) / 100.0;
				}
				
				itemPrice = num * levelBonus;
			}
			
			float selltime = CGameData.GetFixedParameterData( 33 ).intValue / 100.0f ;
			// Example: 1500 with a 20% property rate and fixed parameter 33 = 50 gives 1500 × 1.2
			// × 0.5 = 900, floored.
			double changePrice = itemPrice * ( improvePropertyRate / 100.0 + 1.0 ) * selltime ;
			return (uint)System.Math.Floor( changePrice );
		}
		
		/// 価格を取得する
		public static uint GetSalePrice( ulong containerID )
		{
			CContainerData cd = CGameData.GetContainerData( containerID );
			return GetSalePrice( cd );
		}
		
		/// パメラポイントを取得する
		public static uint GetSalePricePamela( ulong containerID )
		{
			CContainerData containerData = CGameData.GetContainerData( containerID );
			Global.Assert( containerData != null );
			if( containerData == null ) return 0;
			
			ushort itemID = containerData.GetItemID();
			
			CFixedItemData cfid = CGameData.GetFixedItemData( itemID );
			// The value comes only from the fixed item; level and properties do not affect it.
			uint pamelaPoint = (uint)cfid.GetPamelaPoint();
			// パメラポイント算出
			return pamelaPoint;
		}
		
		public static int GetSaleSelectMaxNum()
		{
			int paramID = 28;
			// The maximum sale selection is fixed parameter 28.
			int recipeMaxNum = CGameData.GetFixedParameterData( paramID ).intValue;
			return recipeMaxNum;
		}
		
#endregion 処分
		
#region 参考書
		
		// 参考書が買えるかどうか
		public static bool IsExistBuyRecipeBook()
		{
			// Book 0 is skipped. A book counts as buyable when it is not unlocked yet and either
			// has no unlock condition or is no longer hidden (the same books the book list shows).
			for( int i = 1 ; i < CGameData.GetFixedRecipeBookDataNum() ; ++i ){
				CFixedRecipeBookData frbd = CGameData.GetFixedRecipeBookData( i );
				CRecipeBookData rbd = CGameData.GetRecipeBookData( i );
				if( frbd.arrayUnlockCondition[0] != 0 && rbd.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.HIDDEN )  continue;
				if( rbd.GetState() == DefsFixEnum.E_FIX_DEFS_RECIPE_BOOK_STATE.UNLOCKED ) continue;
				return true;
			}
			return false;
		}
		
		// 参考書種類
		public static bool IsBuyRecipeBook( int recipeBoolID )
		{
			
			CFixedRecipeBookData fbd = CGameData.GetFixedRecipeBookData( recipeBoolID );
			Global.Assert( fbd != null, "参考書番号が不正です。もしくはデータがありません。" );
			if( fbd == null ) return false;
			
			uint money = CGameData.GetPlayerData().GetGameMoney();
			// Only the price is compared with money; the book's unlock state is not checked here.
			if( fbd.price <= money ){
				return true;
			}
			
			return false;
		}
#endregion 参考書

		
#region GET系
		public static CFixedRecipeData GetRecipeData( int recipeID )
		{
			return CGameData.GetFixedRecipeData( recipeID );
		}
		public static CFixedRecipeData GetRecipeData()
		{
			// Uses the currently selected RecipeID.
			return CGameData.GetFixedRecipeData( RecipeID );
		}
		public static CFixedItemData GetItemData( int itemID )
		{
			return CGameData.GetFixedItemData( itemID );
		}
		public static CFixedItemData GetItemData()
		{
			// Resolves data for the item that GetItemID currently reports.
			int itemID = GetItemID();
			return CGameData.GetFixedItemData( itemID );
		}
#endregion GET系
	}
}
