/// <summary>
/// Maps small integer ids to effect resource names in four fixed tables: 3D, UI, card and skill
/// effects. Each table has a pair of static methods. One returns how many ids the table holds. The
/// other builds a fresh CFixedEffectData whose fileName is chosen by a switch on the id. Valid ids
/// run from 0 to that count minus one, and id 0 in every table gives the name dummy. The counts and
/// the case labels are kept by hand in separate places, so adding or removing an entry means
/// changing both, and no state is kept between calls.
/// </summary>
public class CFixedEffectDataManager  
{
	/// <summary>
	/// Every member is static, so an instance carries no data and this constructor does no work.
	/// </summary>
	public CFixedEffectDataManager()
	{
	}
	
	// ------------------------- 3Dエフェクト ---------------------
	// 3Dエフェクトファイル数取得
	static public int	GetFixed3DEffectDataNum()
	{
		// Equals the highest case label in GetFixed3DEffectData plus one (22 + 1 = 23); keep it in
		// step whenever a case is added or removed.
		return 23;
	}
	
	// 3Dエフェクトデータ取得
	static public CFixedEffectData	GetFixed3DEffectData(int id)
	{
		CFixedEffectData	work;
		// A new object is made on every call, so changing a returned object does not affect later
		// lookups.
		work = new CFixedEffectData();
	
		// Each case only assigns fileName, leaving every other member of CFixedEffectData as its
		// constructor set it.
		switch(id)
		{
		case 0:
			// ダミー
			work.fileName = "dummy";
			break;
	
		case 1:
			// フィーバー A：モンスター待機エフェクト
			work.fileName = "Normal/eff_bd_000_fever_a_00";
			break;
		case 2:
			// フィーバー B：パーティ待機エフェクト
			work.fileName = "Normal/eff_bd_000_fever_b_00";
			break;
		case 3:
			// フィーバー C：フィールド床エフェクト
			work.fileName = "Normal/eff_bd_000_fever_c_00";
			break;
		case 4:
			// フィーバー終了エフェクト
			work.fileName = "Normal/eff_bd_000_fever_end_a_00";
			break;
		case 5:
			// スクエアアップエフェクト
			work.fileName = "Normal/eff_bd_001_squares_up_a_00";
			break;
		case 6:
			// モンスター出現エフェクト
			work.fileName = "Normal/eff_bd_002_monster_appear_a_00";
			break;
		case 7:
			// モンスター消滅エフェクト
			work.fileName = "Normal/eff_bd_002_monster_vanish_a_00";
			break;
		case 8:
			// モンスター出現予告エフェクト
			work.fileName = "Normal/eff_bd_002_monster_herald_a_00";
			break;
		case 9:
			// カード獲得エフェクト
			work.fileName = "Normal/eff_bd_003_chip_get_a_00";
			break;
		case 10:
			// カード獲得エフェクト背景
			work.fileName = "Normal/eff_bd_003_chip_get_b_00";
			break;
		case 11:
			// フラグカード獲得
			work.fileName = "Normal/eff_bd_004_flag_chip_get_a_00";
			break;
		case 12:
			// ポジション変更
			work.fileName = "Normal/eff_bd_005_position_change_a_00";
			break;
		case 13:
			// MP回復
			work.fileName = "Normal/eff_bd_006_mp_charge_a_00";
			break;
		case 14:
			// パッシブスキル発動
			work.fileName = "Normal/eff_bd_007_passive_skill_a_00";
			break;
		case 15:
			// フィーバー D
			work.fileName = "Normal/eff_bd_000_fever_d_00";
			// Fever D is at 15, apart from the other fever ids 1 to 4, so entries of one kind are
			// not always contiguous; look them up by id, not by group.
			break;
			
		// Ids 16 to 19 are two gacha sequences, each split into a _01 and a _02 part; the card
		// table keeps only id 16 of these.
		case 16:
			// ガチャ1演出01
			work.fileName = "Normal/eff_bd_300_gatsha_a_01";
			break;
		
		case 17:
			// ガチャ1演出02
			work.fileName = "Normal/eff_bd_300_gatsha_a_02";
			break;
		
		case 18:
			// ガチャ2演出01
			work.fileName = "Normal/eff_bd_300_gatsha_b_01";
			break;
		case 19:
			// ガチャ2演出02
			work.fileName = "Normal/eff_bd_300_gatsha_b_02";
			break;
		
		case 20:
			// スクエアストップエフェクト
			work.fileName = "Normal/eff_bd_008_stop_squares_a_00";
			break;
		
		// アイテム受取(ガチャ)
		case 21:
			// ガチャ演出：アイテムボックス
			work.fileName = "eff_item_000";
			break;
		// Like id 21, this entry is a bare name with no Normal/ prefix.
		case 22:
			// ガチャ演出：アイテムボックス(赤色)
			work.fileName = "eff_item_001";
			break;
			
		// Negative and too-large ids land here and return the new object with fileName not
		// assigned by this method.
		default:
			break;
		}
		
		return work;
	}
	
	// ------------------------- UIエフェクト ---------------------
	// UIエフェクトファイル数取得
	static public int	GetFixedUIEffectDataNum()
	{
		// 28 is the highest case label below (27) plus one.
		return 28;
	}
	
	// UIエフェクトデータ取得
	static public CFixedEffectData	GetFixedUIEffectData(int id)
	{
		CFixedEffectData	work;
		work = new CFixedEffectData();
	
		// Apart from id 0, every name in this table starts with the UI/ folder.
		switch(id)
		{
		case 0:
			// ダミー
			work.fileName = "dummy";
			break;
	
		case 1:
			// クエストクリアエフェクト
			work.fileName = "UI/eff_ui_000_quest_clear_a_00";
			break;
		case 2:
			// クエスト失敗エフェクト
			work.fileName = "UI/eff_ui_000_quest_ｆailure_a_00";
			break;
		case 3:
			// クエスト開始エフェクト
			work.fileName = "UI/eff_ui_000_quest_start_a_00";
			break;
		case 4:
			// ボックス開封エフェクト
			work.fileName = "UI/eff_ui_001_box_opens_a_00";
			break;
		case 5:
			// サブクエストクリアエフェクト
			work.fileName = "UI/eff_ui_001_sub_quest_clear_a_00";
			break;
		case 6:
			// アイテムトレイル
			work.fileName = "UI/eff_ui_100_trajectory_a_00";
			break;
		
		case 7:
			// アイテムホワイトアウト
			work.fileName = "UI/eff_ui_100_whiteout_a_00";
			break;
		
		case 8:
			// アイテムライト
			work.fileName = "UI/eff_ui_100_light_a_00";
			break;
		
		case 9:
			// アイテムコンプリート
			work.fileName = "UI/eff_ui_100_complete_a_00";
			break;
		
		case 10:
			// アイテムパーティクル
			work.fileName = "UI/eff_ui_100_particle_a_00";
			break;
		
		case 11:
			// アイテム合成
			work.fileName = "UI/eff_ui_101_mix_start_a_00";
			break;
		
		case 12:
			// アイテム合成完了
			work.fileName = "UI/eff_ui_102_mix_complete_a_00";
			break;
		
		case 13:
			// アイテム強化
			work.fileName = "UI/eff_ui_103_strengthen_a_00";
			break;
			
		// Ids 13, 14 and 15 all return the same file name, so more than one id can point at one
		// resource.
		case 14:
			// アイテム強化
			work.fileName = "UI/eff_ui_103_strengthen_a_00";
			break;
		
		case 15:
			// アイテム強化
			work.fileName = "UI/eff_ui_103_strengthen_a_00";
			break;
		
		case 16:
			// レア度Aエフェクト
			work.fileName = "UI/eff_ui_200_get_rare_a_00";
			break;
		case 17:
			// レア度Bエフェクト
			work.fileName = "UI/eff_ui_200_get_rare_b_00";
			break;
		case 18:
			// レア度Cエフェクト
			work.fileName = "UI/eff_ui_200_get_rare_c_00";
			break;
		
		case 19:
			// ガチャ演出A
			work.fileName = "UI/eff_ui_300_gatsha_a_00";
			break;
		
		// From here the series numbers in the names (010, 800, 020) no longer rise with the id, so
		// the name gives no hint of its id.
		case 20:
			// MP回復エフェクト
			work.fileName = "UI/eff_ui_010_mp_charge_a_00";
			break;
		case 21:
			// バトルカード飛び出し
			work.fileName = "UI/eff_ui_800_card_jump_out_a_00";
			break;
		case 22:
			// アクティブスキル待機エフェクト演出A
			work.fileName = "UI/eff_ui_020_skill_icon_on_a_00";
			break;
		case 23:
			// アクティブスキル待機エフェクト演出B
			work.fileName = "UI/eff_ui_020_skill_icon_on_b_00";
			break;
		case 24:
			// アクティブスキル待機エフェクト演出C
			work.fileName = "UI/eff_ui_020_skill_icon_on_c_00";
			break;
		
		// This rare effect uses the 210 series while ids 16 to 18 use 200, so rare-effect names
		// are split over two id ranges.
		case 25:
			// レア度Xエフェクト
			work.fileName = "UI/eff_ui_210_get_rare_a_00";
			break;
		
		// A _01 variant of the name that ids 13 to 15 share with the ending _00.
		case 26:
			// 属性強化エフェクト(演出) 
			work.fileName = "UI/eff_ui_103_strengthen_a_01";
			break;
		case 27:
			// 立体おめかし
			work.fileName = "UI/eff_ui_030_card_add_a_00";
			break;
			
		// As in the 3D table, an unknown id gives an object without fileName set here.
		default:
			break;
		}
		
		return work;
	}
	
	
	// ------------------------- カードエフェクト ---------------------
	// カードエフェクトファイル数取得
	static public int	GetFixedCardEffectDataNum()
	{
		// 17 is the highest case label plus one; this table repeats 3D ids 0 to 16 name for name,
		// so an edit to one of those entries may need the same edit in the other table.
		return 17;
	}
	
	// カードエフェクトデータ取得
	static public CFixedEffectData	GetFixedCardEffectData(int id)
	{
		CFixedEffectData	work;
		work = new CFixedEffectData();
	
		switch(id)
		{
		case 0:
			// ダミー
			work.fileName = "dummy";
			break;
	
		case 1:
			// フィーバー A：モンスター待機エフェクト
			work.fileName = "Normal/eff_bd_000_fever_a_00";
			break;
		case 2:
			// フィーバー B：パーティ待機エフェクト
			work.fileName = "Normal/eff_bd_000_fever_b_00";
			break;
		case 3:
			// フィーバー C：フィールド床エフェクト
			work.fileName = "Normal/eff_bd_000_fever_c_00";
			break;
		case 4:
			// フィーバー終了エフェクト
			work.fileName = "Normal/eff_bd_000_fever_end_a_00";
			break;
		case 5:
			// スクエアアップエフェクト
			work.fileName = "Normal/eff_bd_001_squares_up_a_00";
			break;
		case 6:
			// モンスター出現エフェクト
			work.fileName = "Normal/eff_bd_002_monster_appear_a_00";
			break;
		case 7:
			// モンスター消滅エフェクト
			work.fileName = "Normal/eff_bd_002_monster_vanish_a_00";
			break;
		case 8:
			// モンスター出現予告エフェクト
			work.fileName = "Normal/eff_bd_002_monster_herald_a_00";
			break;
		case 9:
			// カード獲得エフェクト
			work.fileName = "Normal/eff_bd_003_chip_get_a_00";
			break;
		case 10:
			// カード獲得エフェクト背景
			work.fileName = "Normal/eff_bd_003_chip_get_b_00";
			break;
		case 11:
			// フラグカード獲得
			work.fileName = "Normal/eff_bd_004_flag_chip_get_a_00";
			break;
		case 12:
			// ポジション変更
			work.fileName = "Normal/eff_bd_005_position_change_a_00";
			break;
		case 13:
			// MP回復
			work.fileName = "Normal/eff_bd_006_mp_charge_a_00";
			break;
		case 14:
			// パッシブスキル発動
			work.fileName = "Normal/eff_bd_007_passive_skill_a_00";
			break;
		case 15:
			// フィーバー D
			work.fileName = "Normal/eff_bd_000_fever_d_00";
			break;
		case 16:
			// ガチャ1演出
			work.fileName = "Normal/eff_bd_300_gatsha_a_01";
			break;
		
		default:
			break;
		}

		
		return work;
	}
	
	
	
	// ------------------------- スキルエフェクト ---------------------
	// スキルエフェクトファイル数取得
	static public int	GetFixedSkillEffectDataNum()
	{
		// 71 is the highest case label below (70) plus one.
		return 71;
	}
	
	// スキルエフェクトデータ取得
	static public CFixedEffectData	GetFixedSkillEffectData(int id)
	{
		CFixedEffectData	work;
		work = new CFixedEffectData();
	
		// Only fileName is set; nothing here checks that the named resource exists.
		switch(id)
		{
		case 0:
			// ダミー
			work.fileName = "dummy";
			break;
	
		// Ids 1 to 48 form eight families of six (slash, shock, blow, aura, fire, ice, ground,
		// thunder), each ordered A_00, B_00, B_01, C_00, C_01, D_00. Family k starts at 1 + 6k, so
		// ice (k = 5) starts at 31 and its C_01 is 31 + 4 = 35.
		case 1:
			// 斬撃A
			work.fileName = "Normal/eff_bt_000_slash_a_00";
			break;
		case 2:
			// 斬撃B
			work.fileName = "Normal/eff_bt_000_slash_b_00";
			break;
		case 3:
			// 斬撃B
			work.fileName = "Normal/eff_bt_000_slash_b_01";
			break;
		case 4:
			// 斬撃C
			work.fileName = "Normal/eff_bt_000_slash_c_00";
			break;
		case 5:
			// 斬撃C
			work.fileName = "Normal/eff_bt_000_slash_c_01";
			break;
		case 6:
			// 斬撃D
			work.fileName = "Normal/eff_bt_000_slash_d_00";
			break;
		
		case 7:
			// 衝撃A
			work.fileName = "Normal/eff_bt_100_shock_a_00";
			break;
		case 8:
			// 衝撃B
			work.fileName = "Normal/eff_bt_100_shock_b_00";
			break;
		case 9:
			// 衝撃B
			work.fileName = "Normal/eff_bt_100_shock_b_01";
			break;
		case 10:
			// 衝撃C
			work.fileName = "Normal/eff_bt_100_shock_c_00";
			break;
		case 11:
			// 衝撃C
			work.fileName = "Normal/eff_bt_100_shock_c_01";
			break;
		case 12:
			// 衝撃D
			work.fileName = "Normal/eff_bt_100_shock_d_00";
			break;
		
		case 13:
			// 打撃A
			work.fileName = "Normal/eff_bt_101_blow_a_00";
			break;
		case 14:
			// 打撃B
			work.fileName = "Normal/eff_bt_101_blow_b_00";
			break;
		case 15:
			// 打撃B
			work.fileName = "Normal/eff_bt_101_blow_b_01";
			break;
		case 16:
			// 打撃C
			work.fileName = "Normal/eff_bt_101_blow_c_00";
			break;
		case 17:
			// 打撃C
			work.fileName = "Normal/eff_bt_101_blow_c_01";
			break;
		case 18:
			// 打撃D
			work.fileName = "Normal/eff_bt_101_blow_d_00";
			break;
		
		case 19:
			// 気魄A
			work.fileName = "Normal/eff_bt_102_aura_a_00";
			break;
		case 20:
			// 気魄B
			work.fileName = "Normal/eff_bt_102_aura_b_00";
			break;
		case 21:
			// 気魄B
			work.fileName = "Normal/eff_bt_102_aura_b_01";
			break;
		case 22:
			// 気魄C
			work.fileName = "Normal/eff_bt_102_aura_c_00";
			break;
		case 23:
			// 気魄C
			work.fileName = "Normal/eff_bt_102_aura_c_01";
			break;
		case 24:
			// 気魄D
			work.fileName = "Normal/eff_bt_102_aura_d_00";
			break;
		
		case 25:
			// 炎A
			work.fileName = "Normal/eff_bt_200_fire_a_00";
			break;
		case 26:
			// 炎B
			work.fileName = "Normal/eff_bt_200_fire_b_00";
			break;
		case 27:
			// 炎B
			work.fileName = "Normal/eff_bt_200_fire_b_01";
			break;
		case 28:
			// 炎C
			work.fileName = "Normal/eff_bt_200_fire_c_00";
			break;
		case 29:
			// 炎C
			work.fileName = "Normal/eff_bt_200_fire_c_01";
			break;
		case 30:
			// 炎D
			work.fileName = "Normal/eff_bt_200_fire_d_00";
			break;
		
		case 31:
			// 氷A
			work.fileName = "Normal/eff_bt_201_ice_a_00";
			break;
		case 32:
			// 氷B
			work.fileName = "Normal/eff_bt_201_ice_b_00";
			break;
		case 33:
			// 氷B
			work.fileName = "Normal/eff_bt_201_ice_b_01";
			break;
		case 34:
			// 氷C
			work.fileName = "Normal/eff_bt_201_ice_c_00";
			break;
		case 35:
			// 氷C
			work.fileName = "Normal/eff_bt_201_ice_c_01";
			break;
		case 36:
			// 氷D
			work.fileName = "Normal/eff_bt_201_ice_d_00";
			break;
		
		case 37:
			// 大地A
			work.fileName = "Normal/eff_bt_202_ground_a_00";
			break;
		case 38:
			// 大地B
			work.fileName = "Normal/eff_bt_202_ground_b_00";
			break;
		case 39:
			// 大地B
			work.fileName = "Normal/eff_bt_202_ground_b_01";
			break;
		case 40:
			// 大地C
			work.fileName = "Normal/eff_bt_202_ground_c_00";
			break;
		case 41:
			// 大地C
			work.fileName = "Normal/eff_bt_202_ground_c_01";
			break;
		case 42:
			// 大地D
			work.fileName = "Normal/eff_bt_202_ground_d_00";
			break;
		
		case 43:
			// 雷A
			work.fileName = "Normal/eff_bt_203_thunder_a_00";
			break;
		case 44:
			// 雷B
			work.fileName = "Normal/eff_bt_203_thunder_b_00";
			break;
		case 45:
			// 雷B
			work.fileName = "Normal/eff_bt_203_thunder_b_01";
			break;
		case 46:
			// 雷C
			work.fileName = "Normal/eff_bt_203_thunder_c_00";
			break;
		case 47:
			// 雷C
			work.fileName = "Normal/eff_bt_203_thunder_c_01";
			break;
		case 48:
			// 雷D
			work.fileName = "Normal/eff_bt_203_thunder_d_00";
			break;
		
		// Recovery breaks the six-entry pattern with four entries (A_00, A_01, B_00, B_01) at 49
		// to 52, so ids after 52 no longer follow 1 + 6k.
		case 49:
			// 回復A
			work.fileName = "Normal/eff_bt_204_recovery_a_00";
			break;
		case 50:
			// 回復A
			work.fileName = "Normal/eff_bt_204_recovery_a_01";
			break;
		case 51:
			// 回復B
			work.fileName = "Normal/eff_bt_204_recovery_b_00";
			break;
		case 52:
			// 回復B
			work.fileName = "Normal/eff_bt_204_recovery_b_01";
			break;
		
		case 53:
			// 毒
			work.fileName = "Normal/eff_bt_300_poison_a_00";
			break;
		case 54:
			// 睡眠
			work.fileName = "Normal/eff_bt_300_sleep_a_00";
			break;
		case 55:
			// 麻痺
			work.fileName = "Normal/eff_bt_300_palsy_a_00";
			break;
		case 56:
			// 減速
			work.fileName = "Normal/eff_bt_300_slow_a_00";
			break;
		
		case 57:
			// ステータスアップ
			work.fileName = "Normal/eff_bt_300_status_up_00";
			break;
		case 58:
			// ステータスダウン
			work.fileName = "Normal/eff_bt_300_status_down_a_00";
			break;
		
		case 59:
			// ワープ
			work.fileName = "Normal/eff_bt_301_warp_a_00";
			break;
		
		case 60:
			// 移動カードの輝き
			work.fileName = "Normal/eff_bt_400_move_card_shining_a_00";
			break;
		
		case 61:
			// クリティカルエフェクト
			work.fileName = "Normal/eff_bt_110_critical_a_00";
			break;
		
		case 62:
			// 変身
			work.fileName = "Normal/eff_bt_302_change_a_00";
			break;
		
		// Ids 63 to 70 use bare names with no Normal/ folder; warp (67 and 59) and normal attack
		// (68 and 69) each appear under more than one id and name.
		case 63:
			// ダメージ小
			work.fileName = "eff_skill_damage_000";
			break;
		case 64:
			// ダメージ中
			work.fileName = "eff_skill_damage_001";
			break;
		case 65:
			// ダメージ大
			work.fileName = "eff_skill_damage_002";
			break;
		case 66:
			// 回復
			work.fileName = "eff_recovery_000";
			break;
		case 67:
			// ワープ
			work.fileName = "eff_warp_000";
			break;
		case 68:
			// 通常攻撃
			work.fileName = "eff_normal_attack_000";
			break;
		case 69:
			// 通常攻撃
			work.fileName = "eff_normal_attack_001";
			break;
		case 70:
			// ステータスアップ
			work.fileName = "eff_status_up_000";
			break;
			
		// Ids outside 0 to 70 reach here and return the object with fileName not assigned by this
		// method.
		default:
			break;
		}

		
		return work;
	}
};
