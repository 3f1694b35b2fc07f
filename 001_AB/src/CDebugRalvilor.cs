/*
 * Debug screen whose buttons run standalone checks and write the results to the Unity log. A ping
 * and an HTTP POST go to a host name read from a text resource. Another button erases stored
 * PlayerPrefs, and a test button checks the sub-quest clear flags of quest 0. Start initializes
 * the system and the game data, and Unity runs it before the first OnGUI pass. That order lets the
 * quest test read loaded data.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class CDebugRalvilor : MonoBehaviour
{
    // コンストラクタ
	public CDebugRalvilor()
	{
	}

    // 初期化関数
	void	Start()
	{
        // システムの初期化
        CSystem.Initialize();

        // アセットプリロード
        CGameData.Initialize();
	}

    // フレーム更新の停止
	void	Update()
	{
	}
    // ================================================================================
    // コールバック関数：解放
    // ================================================================================
    void OnDestroy()
    {

    }

    // ================================================================================
    // コールバック関数：GUI描画
    // ================================================================================
    void OnGUI()
    {
        if(GUI.Button(new Rect(10, 10 , 100, 40), "PingTest"))
        {
            // The coroutine is started by its name string, so renaming PingTest or PhpTest
            // silently breaks these buttons.
            StartCoroutine( "PingTest" );
        }
        if(GUI.Button(new Rect(120, 10, 100, 40), "プロキシテスト"))
        {
            StartCoroutine( "PhpTest" );
        }

        if(GUI.Button(new Rect(10, 60 , 100, 40), "StartWebView"))
        {
            StartWebView();
        }
        if(GUI.Button(new Rect(120, 60 , 100, 40), "EndWebView"))
        {
            EndWebView();
        }
        
        
        if(GUI.Button(new Rect(230, 10 , 100, 100), "PPDeleteAll"))
        {
            PPDeleteAll();
        }
        
        if(GUI.Button(new Rect(10, 110 , 100, 40), "Test"))
        {
            this.Test();
        }

        GUI.enabled = true;
    }
    
    // ================================================================================
    // コールチン：PINGテスト
    // ================================================================================
    IEnumerator PingTest()
    {
        // The host is read again from the resource on every press, so editing the text file
        // changes the target without other code changes.
        Ping ping = new Ping( GetDebugHost() );
        
        yield return ping;
        
        // The round-trip time is logged only if the ping has finished when the coroutine resumes.
        // The IP and the end marker are logged either way.
        if( ping.isDone )
        {
            Debug.Log( ping.time.ToString() );
            Debug.Log( "Ping:Done" );
        }
        
        Debug.Log( ping.ip.ToString() );
        Debug.Log( ping.GetHashCode() );
        Debug.Log( ping.GetType() );
        Debug.Log( "Ping:END" );
    }

    // ================================================================================
    // コールチン：プロキシテスト
    // ================================================================================
    IEnumerator PhpTest()
    {
        WWWForm wfm = new WWWForm();
		// The form's header table is taken here so an Authorization entry can be added to it and
		// handed to WWW together with the form body.
		Hashtable headers = wfm.headers;
		
		// Basic認証ができなかったので、直接認証はる
		headers["Authorization"] = "Basic " + System.Convert.ToBase64String(System.Text.Encoding.ASCII.GetBytes("USERNAME"+":"+"PASSWORD"));
		// Two fields are posted: proto set to 0 and id set to 1.
		wfm.AddField( "proto", 0 );
		wfm.AddField( "id", 1 );
		
		// Supplying form data makes WWW send a POST to /phpinfo.php on the debug host over plain
		// http.
		WWW www = new WWW( "http://" + GetDebugHost() + "/phpinfo.php", wfm.data, headers );
        
        // Yielding the WWW resumes once the request completes. The URL, the error (null on
        // success) and the response body are then logged.
        yield return www;
        
        
        
        Debug.Log( www.url.ToString() );
        Debug.Log( www.error );
        Debug.Log( www.text );
        Debug.Log( "PHPTest:END" );
	}

    // ================================================================================
    // 接続先（設定ファイル Net/External/DebugHost）
    // ================================================================================
    string GetDebugHost()
    {
        // Loads the TextAsset at Resources path Net/External/DebugHost and trims surrounding
        // whitespace, so a trailing newline in the file does not end up in the host name. If the
        // asset is missing or not text, the cast gives null and reading .text throws.
        return ( Resources.Load( "Net/External/DebugHost" ) as TextAsset ).text.Trim();
    }

    void StartWebView()
    {
    }

    void EndWebView()
    {
    }

    // ================================================================================
    // Player_Prefsのデバッグ全部消す機能
    // ================================================================================
    void   PPDeleteAll()
    {
        // All PlayerPrefs entries are cleared through the manager. The login-ID key, whose name
        // comes from the network manager, is then deleted explicitly as well.
        PlayerPrefsManager.PPDeleteAll();
        PlayerPrefsManager.PPDeleteKey( CNetMgr.Instance.GetPPLoginIDString() );
    }

    void Test()
    {
        // Round-trip check on quest 0. Sub-quests 0 to 2 are first set to not cleared and any that
        // still report cleared are logged. All three are then set to cleared and logged again.
        // When setter and getter agree, the first block prints nothing and the second prints HOGE0
        // to HOGE2.
        CQuestData data = CGameData.GetQuestData(0);
        
        data.SetSubQuestCleared( 0, false );
        data.SetSubQuestCleared( 1, false );
        data.SetSubQuestCleared( 2, false );
        
        if( data.IsSubQuestCleared(0,true) ) Debug.Log( "HOGE0" );
        if( data.IsSubQuestCleared(1,true) ) Debug.Log( "HOGE1" );
        if( data.IsSubQuestCleared(2,true) ) Debug.Log( "HOGE2" );
    
        data.SetSubQuestCleared( 0, true );
        data.SetSubQuestCleared( 1, true );
        data.SetSubQuestCleared( 2, true );
        
        if( data.IsSubQuestCleared(0,true) ) Debug.Log( "HOGE0" );
        if( data.IsSubQuestCleared(1,true) ) Debug.Log( "HOGE1" );
        if( data.IsSubQuestCleared(2,true) ) Debug.Log( "HOGE2" );
    
    }
    
}
