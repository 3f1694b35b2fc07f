/*
 * Builds one title-screen debug menu from the UI/DebugMenu prefab with two actions: clearing the
 * asset bundle cache and removing the stored USER_POLICY preference. Create must run before the
 * position, active-state and destroy methods.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using Mobage;

public class CUITitleDebugMenu
{
    private GameObject                              objDM;
    
    // 生成
    public void Create(GameObject parent)
    {
        GameObject  obj = Resources.Load("UI/DebugMenu") as GameObject;
		
		objDM = UnityEngine.Object.Instantiate( obj ) as GameObject;
        CUIUtl.SetChild( objDM, parent );
		objDM.transform.SetLocalPosXY(240f, 700f);

        var dic = new Dictionary<string, Action>();
		dic.Add("ｱｾｯﾄﾊﾞﾝﾄﾞﾙｷｬｯｼｭｸﾘｱ", ClearAssetBundleCache);
		dic.Add("利用規約確認ﾌﾗｸﾞ削除", DeleteUserPolicy);
        var tmpCUIDebugMenuDescription = new CUIDebugMenu.Description(dic);

        var tmpCUIDebugMenu = objDM.GetComponent<CUIDebugMenu>();
        tmpCUIDebugMenu.Create(tmpCUIDebugMenuDescription);
    }

    // 破棄
    public void Destroy()
    {
		UnityEngine.Object.Destroy( objDM );
    }

    // 位置設定
    public void SetPosition(float x, float y)
    {
        objDM.transform.SetLocalPosXY(x, y);
    }

    // クリック
    public void OnClick(int userId)
    {

    }

    public void SetActive(bool value)
    {
        // Unlike the main menu version, this has no null check, so Create must have run.
        objDM.SetActive(value);
    }

    public bool GetActive()
    {
        return objDM.activeSelf;
    }

	// ｱｾｯﾄﾊﾞﾝﾄﾞﾙのｷｬｯｼｭを削除
	private void ClearAssetBundleCache()
	{
		// Spins until Caching reports ready, then clears the cache.
		while (!Caching.ready) {}
		Caching.CleanCache();
	}

	// 利用規約確認ﾌﾗｸﾞ削除
	private void DeleteUserPolicy()
	{
		// Deletes the key only when it exists, so repeated clicks do nothing further.
		if( PlayerPrefsManager.IsPPExist( "USER_POLICY" ) )	// 存在しているならば
		{
			PlayerPrefsManager.PPDeleteKey("USER_POLICY");
			Debug.Log("Delete Player Prefs USER_POLICY");
		}
	}
}
