/*
 * Turns loaded prefabs into live models: monster, character, weapon and gacha prefabs are
 * instantiated, their shaders are re-resolved by BindShaderProc, and a CModel component is added.
 * Character creation first normalizes the model ID with CorrectCharaModelID and the weapon ID with
 * CorrectWeaponModelID, the same helpers the static loaders use when queueing, so the IDs it looks
 * up match the ones that were loaded. Gacha models come from an instance loader held in
 * gachaLoader. It is used in the order StartLoadingGachaModel, WaitLoadingGachaModel polled until
 * done, CreateGachaModel, then DisposeGachaModel.
 */
using System;
using UnityEngine;

public class CModelManager : CSingleton<CModelManager>
{
    /// <summary>
    /// Null until StartLoadingGachaModel runs and again after DisposeGachaModel;
    /// WaitLoadingGachaModel and CreateGachaModel dereference it directly.
    /// </summary>
    CGachaModelAssetBundleLoader gachaLoader;

    // コンストラクタ
	public CModelManager()
	{
        // Prepares CModel's shared state-name hashes when this manager is constructed, before any
        // CModel is created through it.
        CModel.InitStateNameHashs();
	}
	
    /// <summary>
    /// 敵モデル生成.
    /// </summary>
    public CModel CreateMonsterModel(int monsterModeId)
    {
		// GetPrefab throws for an ID that was never loaded, so this null check only catches a
		// stored null, which occurs when the bundle content was not a GameObject.
		GameObject prefab = CMonsterModelLoader.GetPrefab(monsterModeId);
		if (prefab == null)
		{
			Debug.Log("Not Found ModelID : " + monsterModeId);
			Global.Assert(false);
			return(null);
		}

        // Each call makes a new scene copy and leaves the cached prefab untouched.
        GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        
        BindShaderProc(obj);
        
		CModel model = obj.AddComponent<CModel>();

		return(model);
    }
    
    /// <summary>
	/// キャラクターモデル番号を正規化する。
	/// </summary>
	/// <returns>
	/// The character model identifier.
	/// </returns>
    ///  暫定ローカル処理
	public static int CorrectCharaModelID(int charaModelID, out int characterID)
	{
        // ベースCHARAMDLIDと装備CHARAMDLを分離
        characterID = (int)(charaModelID / 100);
        // The hundreds and above select a row of tbl, and the last two digits pass through
        // unchanged: 1305 gives row 13 and 5, tbl[13] is 2, so the result is 205 with characterID
        // 2.
        int colorN = charaModelID % 100;

        // 同一モデルのテクスチャ違いCharaModelID指定処理を追加
        int[] tbl = 
        {
            1,  // 0 dmy
            1,  // 1
            2,  // 2
            3,  // 3
            4,  // 4
            5,  // 5
            6,  // 6
            7,  // 7
            8,  // 8
            9,  // 9
            10, //10
            11, //11
            1,  //12
            2,  //13
            3,  //14
            3,  //15
            2,  //16
            1,  //17
            1,  //18
            1,  //19
            1,  //20
            1,  //21
            1,  //22
            1,  //23
            1,  //24
            25, //25
            26, //26
            27, //27
            1,  //28
            1,  //29
            1,  //30
            1,  //31
            1,  //32
            1,  //33
            1,  //34
            1,  //35
            1,  //36
            1,  //37
            1,  //38
            1,  //39
            1,  //40
            1,  //41
            1,  //42
            1,  //43
            1,  //44
            1,  //45
            1,  //46
            1,  //47
            1,  //48
            1,  //49
            1,  //50
            1,  //51
            1,  //52
            1,  //53
            1,  //54
            1 ,  //55
            1,
            1,
            1,
            1,
            1,
            1,
            1,
            1,
        };
        
        // tbl has 64 entries, so the quotient must be 0 to 63 or this index throws; the out
        // parameter reports the remapped row value, not the raw quotient.
        characterID = tbl[characterID];
        
        // 最終的な CharaModelID を確定
		return( characterID * 100 + colorN);
	}

    /// <summary>
	/// ウェポンモデル番号を正規化する。PVP.
	/// キャラが武器を持っていないならデータからIDを引っ張ってくる.
	/// </summary>
	/// <returns>
	/// 武器IDか
	/// </returns>
    ///  暫定ローカル処理
	public static int CorrectWeaponModelID(int characterID, int wpnModelID)
	{
		//武器を持っていないので、0に上書き
		if (characterID == 3 || characterID == 11)
		{
			// Characters 3 and 11 never get a weapon model, whatever ID was passed in.
			wpnModelID = 0;
		}

		//武器を生成してねキャラ
		if (characterID != 1
		&& characterID != 2
		&& characterID != 4
		&& characterID != 5
		&& characterID != 6
		&& characterID != 7
		&& characterID != 8
		&& characterID != 9
		&& characterID != 10
		&& characterID != 25
		&& characterID != 26
		&& characterID != 27) {
			// For characters outside the list above, any nonzero ID is swapped for that
			// character's default weapon model from CGameData, and 0 stays 0, which callers treat
			// as no weapon; listed characters keep the ID they were given.
			if (wpnModelID != 0) {
				//指定した武器じゃないのでデフォ武器を生成する
				wpnModelID = CGameData.GetDefaultWeaponModelID(characterID);
			}
		}

		return(wpnModelID);
	}

    /// <summary>
    /// キャラクターモデル生成.
    /// </summary>
    public CModel CreateCharacterModel(int charaModelID, int wpnModelID, bool isGallery = false)
    {
		// ベースCHARAMDLIDと装備CHARAMDLを分離
		int characterID = 0;
        // 同一モデルのテクスチャ違いCharaModelID指定処理を追加
        charaModelID = CorrectCharaModelID(charaModelID, out characterID);
		
		// Needs the normalized ID, because CCharacterModelLoader stores prefabs under the value
		// CorrectCharaModelID returns; an unloaded ID throws here, before the null check is
		// reached.
		GameObject prefab = CCharacterModelLoader.GetPrefab(charaModelID);
		if (prefab == null)
		{
			Debug.Log("Not Found ModelID : " + charaModelID);
			return(null);
		}
		
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(prefab);
        BindShaderProc(obj);
        
        
		CModel copyModel = obj.AddComponent<CModel>();
		// characterID is the remapped value from CorrectCharaModelID, cast straight to the person
		// enum.
		copyModel.Setup((DefsFixEnum.E_FIX_DEFS_PERSON_ID)characterID);
		// The expression material lookup uses the normalized model ID, not the raw one.
		copyModel.SetupExpression(CGameData.GetExpressionMaterialIDCharaModelID(charaModelID));

		// Outside the gallery, ALICE_PVP also needs the HOLOHOLO and ALAGNA prefabs; both must
		// already be in CCharacterModelLoader's cache or GetPrefab throws. Each gets its own
		// shader pass and CModel before both are handed to AddDolls.
		if (!isGallery && characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.ALICE_PVP)
		{
			GameObject dollPrefab  = CCharacterModelLoader.GetPrefab(CCharacterModelLoader.HOLOHOLO_MODEL_ID);
			GameObject dollObj     = (GameObject)UnityEngine.Object.Instantiate(dollPrefab);
			BindShaderProc(dollObj);
			CModel dollModel       = dollObj.AddComponent<CModel>();

			GameObject hingePrefab = CCharacterModelLoader.GetPrefab(CCharacterModelLoader.ALAGNA_MODEL_ID);
			GameObject hingeObj    = (GameObject)UnityEngine.Object.Instantiate(hingePrefab);
			BindShaderProc(hingeObj);
			CModel hingeModel      = hingeObj.AddComponent<CModel>();

			copyModel.AddDolls(dollModel,hingeModel);
		}

		// Normalized again here so that 0 means no weapon, matching the IDs that
		// CWeaponModelLoader.Add skipped.
		wpnModelID = CorrectWeaponModelID(characterID, wpnModelID);
        //生成してねタイプの武器
		if (wpnModelID != 0)
		{
			//武器呼び出し
			GameObject weaponPrefab = CWeaponModelLoader.GetPrefab(wpnModelID);
			// The whole weapon prefab is instantiated; the branches below then attach either all
			// of it or only named children of it to the body.
			GameObject weaponObj    = (GameObject)UnityEngine.Object.Instantiate(weaponPrefab);
			BindShaderProc(weaponObj);
			
			// 双剣
			if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.HAKUBI)
			{
				// HAKUBI's weapon holds two roots that go to the two forearm bones; the body's own
				// weapon00_R and weapon00_L children, if present, are deactivated.
				Transform rwpn = CUIUtl.GetChildTransform(weaponObj.transform, "J_WP_ROOT_R");
				copyModel.AddWeaponR(rwpn.gameObject, "Bip01 R Forearm");
				Transform rr00 = CUIUtl.GetChildTransform(copyModel.transform, "weapon00_R"); 
				if (rr00 != null && rr00.gameObject != null) { rr00.gameObject.SetActive(false); }

				Transform lwpn = CUIUtl.GetChildTransform(weaponObj.transform, "J_WP_ROOT_L");
				copyModel.AddWeaponL(lwpn.gameObject, "Bip01 L Forearm");
				Transform lr00 = CUIUtl.GetChildTransform(copyModel.transform, "weapon00_L"); 
				if (lr00 != null && lr00.gameObject != null) { lr00.gameObject.SetActive(false); }
				
				// 本体は不要
				copyModel.AddWeaponOrg(weaponObj);
			}
			// アライメント 
			else if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.ALICE_PVP)
			{
				// The ALICE_PVP weapon holds WEAPON_R and WEAPON_L children, which attach to body
				// points of the same names; the remaining root is handed to AddWeaponOrg.
				Transform wpn = CUIUtl.GetChildTransform(weaponObj.transform, "WEAPON_R");
				copyModel.AddWeaponR(wpn.gameObject, "WEAPON_R");

				Transform wpn2 = CUIUtl.GetChildTransform(weaponObj.transform, "WEAPON_L");
				copyModel.AddWeaponL(wpn2.gameObject, "WEAPON_L");
				
				// 本体は不要
				copyModel.AddWeaponOrg(weaponObj);
			}
			// 太陽王、アライメント 
			else if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.LUPIN)
			{
				// The blade becomes the right piece and the sheath the left piece, each attached
				// at a point named like itself.
				Transform blade = CUIUtl.GetChildTransform(weaponObj.transform, "Blade_con");
				copyModel.AddWeaponR(blade.gameObject, "Blade_con");

				Transform sheth = CUIUtl.GetChildTransform(weaponObj.transform, "Sheth_con");
				copyModel.AddWeaponL(sheth.gameObject, "Sheth_con");

				// 本体は不要
				copyModel.AddWeaponOrg(weaponObj);
			}
			else if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.IV_PVP) // IV
			{
				// Child names are built from the raw weapon ID with no padding, so weapon 40 looks
				// for weaponmdl_40R_A, unlike the three-digit bundle file name.
				Transform wepR = CUIUtl.GetChildTransform(weaponObj.transform, "weaponmdl_" + wpnModelID + "R_A");
				// Local rotation and scale are saved before AddWeaponR and written back after it,
				// so whatever that call does to them is undone.
				Quaternion refR = wepR.localRotation;
				Vector3 refRs = wepR.localScale;
				copyModel.AddWeaponR(wepR.gameObject, "J_R_WP_ROOT");
				
				wepR.localRotation = refR;
				wepR.localScale = refRs;
				
				Transform wepL = CUIUtl.GetChildTransform(weaponObj.transform, "weaponmdl_" + wpnModelID + "L_A");
				Quaternion refL = wepL.localRotation;
				Vector3 refLs = wepL.localScale;
				copyModel.AddWeaponL(wepL.gameObject, "J_L_WP_ROOT");

				wepL.localRotation = refL;
				wepL.localScale = refLs;
				
				// 必ず隠す
				copyModel.AddWeaponOrg(weaponObj);
				// The weapon root is deactivated after being registered with AddWeaponOrg.
				weaponObj.SetActive(false);
			}
			else if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.PAPERIN_PVP)	//パペリン　PvPベース武器なし
			{
				// PAPERIN_PVP and ACTFORCE_PVP attach the whole weapon object at J_WP_ROOT rather
				// than J_R_WP_ROOT.
				copyModel.AddWeaponR(weaponObj, "J_WP_ROOT");
			}
			else if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.ACTFORCE_PVP)		//アクトフォース　PvPベース武器なし
			{
				copyModel.AddWeaponR(weaponObj, "J_WP_ROOT");
			}
			else if (characterID == (int)DefsFixEnum.E_FIX_DEFS_PERSON_ID.NIKOLA_PVP) { //Woofkin　PvPベース武器あり
                // Outside the gallery, world rotation and position are kept across each attach
                // call, whereas the IV branch keeps local values.
                if (!isGallery) {
                    Transform lwpn = CUIUtl.GetChildTransform(weaponObj.transform, "J_WP_ROOT_R");
                    Quaternion rot = lwpn.rotation;
                    Vector3 pos = lwpn.position;
                    copyModel.AddWeaponR(lwpn.gameObject, "J_1_R_Elbow_00");
                    lwpn.rotation = rot;
                    lwpn.position = pos;

                    Transform rwpn = CUIUtl.GetChildTransform(weaponObj.transform, "J_WP_ROOT_L");
                    Quaternion rrot = rwpn.rotation;
                    Vector3 rpos = rwpn.position;
                    copyModel.AddWeaponL(rwpn.gameObject, "J_1_L_Elbow_00");
                    rwpn.rotation = rrot;
                    rwpn.position = rpos;

                    // 本体は不要
                    copyModel.AddWeaponOrg(weaponObj);
                } else {
                    // In the gallery this character shows no weapon, so the fresh instance is
                    // destroyed.
                    UnityEngine.Object.Destroy(weaponObj);
                }
			}
			else
            {
                // Every other character takes the whole weapon object at the right-hand root.
                copyModel.AddWeaponR(weaponObj, "J_R_WP_ROOT");
			}
		}
		
		return(copyModel);
	}
	
	/// <summary>
	/// ガチャモデルロードリクエスト
	/// </summary>
	public void StartLoadingGachaModel()
	{
		// Each call builds a new loader and starts fetching the gacha bundle; DisposeGachaModel
		// releases it.
		gachaLoader = new CGachaModelAssetBundleLoader();
		gachaLoader.StartLoading();
	}
	
	/// <summary>
	/// ガチャモデルロード待ち
	/// </summary>
	public bool WaitLoadingGachaModel()
	{
		// Returns the loader's WaitLoading result; the static loaders treat true as still in
		// progress, so poll this until it returns false before calling CreateGachaModel.
		return gachaLoader.WaitLoading();
	}
	
	public void DisposeGachaModel()
	{
		// The null check lets this run even if loading never started; the field is cleared
		// afterward, so a later start builds a fresh loader.
		if (gachaLoader != null)
		{
			gachaLoader.Dispose();
		}
        System.GC.Collect();
		gachaLoader = null;
	}
	
    /// <summary>
    /// The values mirror CGachaModelAssetBundleLoader.CONTENT, because CreateGachaModel casts them
    /// straight to content indexes.
    /// </summary>
    public enum GACHA_MDL_ID
    {
        WOOD_BARREL = 0,
        COPPER_BARREL,
        SILVER_BARREL,
        GOLD_BARREL,
        RAINBOW_BARREL,
        RAINBOW2_BARREL,
        CANNON01, //巨大砲台ガチャ用
		CANNON02,
    }


	public CModel CreateGachaModel(GACHA_MDL_ID gachaModelId)
	{
		// Reads the content at that index from the already loaded gacha bundle; nothing is loaded
		// here.
		GameObject gachaModel = (GameObject)gachaLoader.GetContent((int)gachaModelId);
		// Both null checks report through Global.Assert and return null before a CModel is added.
		if (gachaModel == null)
		{
            Global.Assert(false);
			return(null);
		}
		
		GameObject obj = (GameObject)UnityEngine.Object.Instantiate(gachaModel);
		
		if (obj == null)
		{
            Global.Assert(false);
			return(null);
		}
		
		BindShaderProc(obj);

		CModel model = obj.AddComponent<CModel>();
		
		return(model);
	}
	
	public GACHA_MDL_ID GetBarrelModelId(int rank)
	{
		// Thresholds are tested from the highest barrel down, and the first one at or below rank
		// wins: if BARREL05 were 50 and BARREL04 30, rank 40 would give RAINBOW_BARREL.
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_BARREL05_RANK).intValue <= rank){ return GACHA_MDL_ID.RAINBOW2_BARREL; }
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_BARREL04_RANK).intValue <= rank){ return GACHA_MDL_ID.RAINBOW_BARREL; }
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_BARREL03_RANK).intValue <= rank){ return GACHA_MDL_ID.GOLD_BARREL; }
		if(CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.GACHA_BARREL02_RANK).intValue <= rank){ return GACHA_MDL_ID.SILVER_BARREL; }
		// Ranks below every tested threshold get the wooden barrel.
		return GACHA_MDL_ID.WOOD_BARREL;
	}
	
	/// シェーダ再適用.
	////issue#290対応 this指定をstaticに変更
	public static void BindShaderProc(GameObject goTarget)
	{	
		//シーン読み込みしたときなど再度シェーダを適用しなければいけない
		Renderer[] renderers = goTarget.transform.GetComponentsInChildren<Renderer>();
        // GetComponentsInChildren without includeInactive skips renderers on inactive objects, so
        // those keep their current shaders.
        foreach(Renderer r in renderers)
        {
        	// Renderer.materials returns per-renderer material instances, so the shader swap
        	// affects only this object and not the shared material asset.
        	Material[] materials = r.materials;
        	foreach(Material m in materials)
        	{
        		string shaderName = m.shader.name;
        		// Shader.Find looks the name up among the shaders available at runtime; assigning
        		// the result replaces the shader reference that came with the loaded material.
        		Shader shader = Shader.Find(shaderName);
				
        		if(shader != null)
				{
                	m.shader = shader;
				}else{
					// A name that cannot be found is logged, and the material keeps its current
					// shader.
					Debug.LogWarning("unable to refresh shader: " + shaderName + " in material " + m.name);
				}
        	}
        }
	}
	
}
