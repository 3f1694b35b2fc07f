/*
 * Builds effects by loading a prefab under "Effect/" in Resources for an id, placing it in world
 * or UI space, and tracking it as a handle that holds its particle systems and per-effect material
 * copies. Ids 0 to 91 are world effects and 92 to 134 are UI effects. The id ranges also pick
 * which data table supplies the prefab name. Non-looping effects get a component that destroys
 * them when finished. Looping effects stay until destroyed one by one, or in bulk by the layer of
 * their root.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>エフェクトデータ</summary>
public class CEffectData
{
	public GameObject				root;
	public List<ParticleSystem>	particleSystemList = new List<ParticleSystem>();
	/// <summary>
	/// Copies made by DuplicateMaterials, at most one per material name in this effect; they belong
	/// to the handle and are destroyed with it.
	/// </summary>
	public List<Material>			materials = new List<Material>();
}

/// <summary>エフェクトハンドル</summary>
public class EFF_HANDLE : CEffectData
{
	// ここに独自処理等を追加してもよい
}

/// <summary>エフェクトマネージャー</summary>
public class CEffectManager : CSingleton<CEffectManager>
{
	/// <summary>生成したエフェクト</summary>
	private List<CEffectData>		effectList = new List<CEffectData>();

	/// <summary>ノーマルレイヤー</summary>
	private int normalLayer;
	/// <summary>UIレイヤー</summary>
	private int uiLayer;

	/// <summary>
	/// コンストラクタ
	/// </summary>
	public CEffectManager()
	{
		// Layer indices compared against each root's layer by DestroyEffectAll and
		// DestroyEffectUIAll.
		normalLayer	= LayerMask.NameToLayer( "Default" );
		uiLayer		= LayerMask.NameToLayer( "UINormal" );
	}

	/// <summary>エフェクト生成(ワールド座標系)</summary>
	public EFF_HANDLE CreateEffect( EFFECT_ID id, Vector3 position, Quaternion rotation )
    {
		// World placement accepts only the general 3D range 0 to 21 and the skill range 22 to 91.
		Global.Assert ( 0 <= ( int )id && ( int )id <= 91 );
		
		GameObject root = CreateEffectObject( id );
		
		root.transform.localPosition = position ;
		root.transform.localRotation = rotation ;

		// The Default layer is what DestroyEffectAll later matches on.
		CUIUtl.ChangeLayerAllChildren( root, "Default" );
		
		EFF_HANDLE effHandle = CreateEffectData( root, 0 );

		return effHandle;
	}

	/// <summary>エフェクト生成(UI座標系)</summary>
	public EFF_HANDLE CreateEffectUI( EFFECT_ID id, Vector2 position, bool underUI )
	{
		Global.Assert( 92 <= ( int )id && ( int )id <= 134 );
		
		GameObject root = CreateEffectObject( id ) ;
		
		// If the panel is not found, the effect stays unparented and the given position is not
		// applied.
		GameObject uiRoot = GameObject.Find( "/UI Root (2D)/Camera/Anchor/Panel" ) ;
		if( uiRoot != null ) {
			root.transform.parent = uiRoot.transform ;
			root.transform.localPosition = position ;
		}
		
		CUIUtl.ChangeLayerAllChildren( root, "UINormal" );
		
		// underUI false raises each copied material's queue by 1000, e.g. 3000 becomes 4000, so
		// the effect draws after queue-3000 UI; true leaves it unchanged.
		EFF_HANDLE effHandle = CreateEffectData( root, underUI ? 0 : 1000 );

		return effHandle;
	}

	/// <summary>エフェクト生成(UI座標系)</summary>
	public EFF_HANDLE CreateEffectUI3D( EFFECT_ID id, Vector3 position, bool underUI )
	{
		Global.Assert( 92 <= ( int )id && ( int )id <= 134 );
		
		GameObject root = CreateEffectObject( id );
		
		// Sets a world position with no parent, unlike CreateEffectUI.
		root.transform.position = position;
		
		CUIUtl.ChangeLayerAllChildren( root, "UINormal" );
		
		EFF_HANDLE effHandle = CreateEffectData( root, underUI ? 0 : 1000 );
		
		return effHandle;
	}

	/// <summary>エフェクト生成(UI座標系)</summary>
	public EFF_HANDLE CreateEffectUI3DWithScale( EFFECT_ID id, Vector3 position, bool underUI, Vector3 scale )
	{
		Global.Assert( 92 <= ( int )id && ( int )id <= 134 );
		
		GameObject root = CreateEffectObject( id );
		
		root.transform.position = position;
		root.transform.localScale = scale;
		
		CUIUtl.ChangeLayerAllChildren( root, "UINormal" );
		
		EFF_HANDLE effHandle = CreateEffectData( root, underUI ? 0 : 1000 );
		
		return effHandle;
	}

	/// <summary>エフェクト生成(UI座標系)</summary>
	public EFF_HANDLE CreateEffectUIWithTrans( EFFECT_ID id, Vector2 position, bool underUI, string transName )
	{
		Global.Assert( 92 <= ( int )id && ( int )id <= 134 );
		
		GameObject root = CreateEffectObject( id ) ;
		
		// transName is appended to the panel path; if nothing matches, the same fallback as
		// CreateEffectUI applies.
		GameObject uiRoot = GameObject.Find( "/UI Root (2D)/Camera/Anchor/Panel/" + transName ) ;
		if( uiRoot != null ) {
			root.transform.parent = uiRoot.transform ;
			root.transform.localPosition = position ;
		}
		
		CUIUtl.ChangeLayerAllChildren( root, "UINormal" );
		
		EFF_HANDLE effHandle = CreateEffectData( root, underUI ? 0 : 1000 );
		
		return effHandle;
	}
	/// <summary>エフェクト生成(ワールド座標系)</summary>
	public EFF_HANDLE CreateEffect3DCommon( int index3DCommon, Vector3 position, Quaternion rotation )
	{
		// Returns null for an index the data table rejects, so callers must check the result.
		if ( !CGameData.Is3DEffectIDValid( index3DCommon ) ) {
			return null;
		}

		// The index is 1-based: index 1 gives id 0, which GetPrefabPath maps back to table entry
		// 1.
		EFFECT_ID id = ( EFFECT_ID )( index3DCommon - 1 ) ;

		return CreateEffect( id, position, rotation	);
	}

	/// <summary>エフェクト生成(ワールド座標系)</summary>
	public EFF_HANDLE CreateEffectSkillEffect( int indexSkillEffect, Vector3 position, Quaternion rotation )
	{
		if ( !CGameData.IsSkillEffectIDValid( indexSkillEffect ) ) {
			return null;
		}

		// Skill index 1 gives id 22 and index 70 gives id 91.
		EFFECT_ID id = ( EFFECT_ID )( 22 + ( indexSkillEffect - 1 ) ) ;

		return CreateEffect( id, position, rotation	);
	}

	/// <summary>エフェクト生成(UI座標系)</summary>
	public EFF_HANDLE CreateEffectUIUIEffect( int indexUIEffect, Vector2 position, bool underUI )
	{
		if ( !CGameData.IsUIEffectIDValid( indexUIEffect ) ) {
			return null;
		}

		// UI index 1 gives id 92.
		EFFECT_ID id = ( EFFECT_ID )( 92 + ( indexUIEffect - 1 ) ) ;

		return CreateEffectUI( id, position, underUI );
	}

	/// <summary>エフェクト生成(UI座標系)</summary>
	public EFF_HANDLE CreateEffectUISkillCard( int indexSkillCard, Vector2 position, bool underUI )
	{
		// This index is 0-based: validity is checked with 1 + index, and index 0 gives id 119,
		// which maps to card table entry 1.
		if ( !CGameData.IsCardEffectIDValid( 1 + indexSkillCard ) ) {
			return null;
		}
		
		EFFECT_ID id = ( EFFECT_ID )( 119 + indexSkillCard );
		
		return CreateEffectUI( id, position, underUI );
	}

	/// <summary>エフェクトを破棄(まとめて破棄する場合はDestroyEffectAllを使用すること)</summary>
	public void DestroyEffect( EFF_HANDLE effHandle )
	{
		effectList.Remove( effHandle );

		// Destroying the root also removes its children and any auto-destroy component on it.
		GameObject.DestroyImmediate( effHandle.root );

		// The copies were made with new Material, so they are destroyed separately from the object
		// tree.
		foreach ( Material mat in effHandle.materials ) {
			Object.DestroyImmediate( mat );
		}
		effHandle.materials.Clear();
	}

	/// <summary>ワールド座標系のエフェクトを全て破棄</summary>
	public void DestroyEffectAll()
	{
		// Collected into a separate list first because DestroyEffect removes entries from
		// effectList, which cannot change while it is being walked.
		List<CEffectData> destroyList = effectList.FindAll( ed => ed.root.layer == normalLayer );
		
		// Every tracked entry is created as an EFF_HANDLE in CreateEffectData, so the cast yields
		// the handle.
		destroyList.ForEach( ed => DestroyEffect( ed as EFF_HANDLE ) );
		
		destroyList.Clear();
	}

	/// <summary>UI座標系のエフェクトを全て破棄</summary>
	public void DestroyEffectUIAll()
	{
		List<CEffectData> destroyList = effectList.FindAll( ed => ed.root.layer == uiLayer );
		
		destroyList.ForEach( ed => DestroyEffect( ed as EFF_HANDLE ) );
		
		destroyList.Clear();
	}
	
	/// <summary>プレハブへのパスを取得</summary>
	public string GetPrefabPath( EFFECT_ID id )
	{
		//0 ～ 21 は汎用エフェクト
		if ( 0 <= ( int )id && ( int )id <= 21 ) {
			// The tables are 1-based, so id 5 reads entry 6 and skill id 30 reads skill entry 9.
			return CGameData.GetFixed3DEffectData( 1 + ( int )id ).fileName;
		}

		//22 ～ 91 はスキルエフェクト
		if ( 22 <= ( int )id && ( int )id <= 91 ) {
			return CGameData.GetFixedSkillEffectData( 1 + ( int )id - 22 ).fileName;
		}

		//92 ～ 118 は汎用エフェクト
		if ( 92 <= ( int )id && ( int )id <= 118 ) {
			return CGameData.GetFixedUIEffectData( 1 + ( int )id - 92 ).fileName;
		}

		//119 ～ 134 はカードを使ったときのエフェクト
		if ( 119 <= ( int )id && ( int )id <= 134 ) {
			return CGameData.GetFixedCardEffectData( 1 + ( int )id - 119 ).fileName;
		}

		// Any id outside 0 to 134 asserts and returns null.
		Global.Assert( false );
		return null;
	}

	/// <summary>エフェクトを生成(オブジェクトを生成するだけで、エフェクトの管理はしない)</summary>
	private GameObject CreateEffectObject( EFFECT_ID id )
	{
		GameObject prefab = Resources.Load( "Effect/" + GetPrefabPath( id ) ) as GameObject;
		GameObject root = Object.Instantiate( prefab ) as GameObject;

		return root ;
	}

	/// <summary>エフェクトデータを生成(エフェクトの管理を行う)</summary>
	private EFF_HANDLE CreateEffectData( GameObject effect, int adjustRederQueue )
	{
		EFF_HANDLE effHandle = new EFF_HANDLE();

		// Tracked before setup, so the bulk destroy methods can find it.
		effectList.Add( effHandle );

		effHandle.root = effect;

		ParticleSystem[] particles = effect.GetComponentsInChildren< ParticleSystem >();
		effHandle.particleSystemList.AddRange( particles );

		// Materials are copied before the auto-destroy check so the handle is complete when the
		// component receives it.
		DuplicateMaterials( effHandle, adjustRederQueue );
		
		// A single looping particle system keeps the whole effect alive until it is destroyed
		// explicitly.
		if ( !IsLoop( effHandle ) ) {
			CAutoDestroyParticleSystem component = effect.AddComponent< CAutoDestroyParticleSystem >();
			component.effHandle = effHandle;
		}
		
		return effHandle;
	}

	/// <summary>マテリアルを複製し、マテリアルのレンダーキューを下げる</summary>
	private void DuplicateMaterials( CEffectData effData, int adjustRederQueue )
	{
		foreach ( ParticleSystem ps in effData.particleSystemList ) {
			Material sharedMat = ps.renderer.material;
			Material newMat = null;
			
			// Particle systems in one effect that share a material name share one copy.
			foreach ( Material mat in effData.materials ) {
				if( sharedMat.name == mat.name ) {
					newMat = mat;
					break;
				}
			}
			
			if( newMat != null ) {
				ps.renderer.material = newMat;
			} else {
				newMat = new Material( sharedMat );
				newMat.hideFlags = HideFlags.DontSave;
				// Uses the renderer's material as the template and appends the copy to
				// effData.materials so later systems can reuse it.
				newMat.CopyPropertiesFromMaterial( sharedMat );
				
				// レンダーキューをシェーダ指定値から設定値に下げる
				newMat.renderQueue = sharedMat.renderQueue + adjustRederQueue;
				
				ps.renderer.material = newMat;
				effData.materials.Add( newMat );
			}
		}
	}

	/// <summary>ループするエフェクトか？</summary>
	private bool IsLoop( CEffectData effData )
	{
		// True if any particle system loops.
		return effData.particleSystemList.Exists( ps => ps.loop );
	}
}
