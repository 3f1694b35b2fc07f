/*
 * Wraps Unity PlayerPrefs with typed getters and setters, and builds ulong and string storage on a
 * Base64 binary layer. A ulong becomes eight little-endian bytes passed to SetPPBinary. A string
 * is packed by SerializeString into a small binary record and then Base64-encoded, and the getters
 * undo each step. PPSave calls PlayerPrefs.Save, and decode failures are logged rather than
 * thrown.
 */
using System;
using System.IO;
using System.Text;
using UnityEngine;
using System.Runtime.Serialization;

/**
 * @class　PlayerPrefsManager
 * @brief  プレイヤープリファレンス管理
 */

public class PlayerPrefsManager
{
	#region publicメソッド
	/**
	 * 初期化処理
	 */
	public static void Init()
	{

	}
	
	/* プレイヤープリファレンス保存
	 */
	public static bool PPSave() 
	{
		PlayerPrefs.Save();
		Debug.Log("#### PlayerPrefsManager : SAVE END.");

		return true;
	}	
	
	/* 指定したprefsが存在しているか
	 */
	public static bool IsPPExist(string strName)
	{
		return PlayerPrefs.HasKey(strName);
	}
	
	/* 指定したprefsを削除する
	 */
	public static void PPDeleteKey(string strName)
	{
		PlayerPrefs.DeleteKey(strName);
	}
	
	/* 全PlayerPrefsの削除
	 * 使用する際は細心の注意をはらう
	 */
	public static void PPDeleteAll()
	{
		PlayerPrefs.DeleteAll();
		Debug.Log("#### PlayerPrefsManager : ALL DELETE SAVE DATA.");
	}
		
	/* PlayerPrefs(Int)の取得
	 */
	public static int  GetPPInt(string strName)
	{
		return PlayerPrefs.GetInt(strName);
	}

	/* PlayerPrefs(Int)の取得[初期値付き]
	 */
	public static int GetPPInt(string strName, int iDefault)
	{
		// 未保存なら初期値を保存しておく
		if (!PlayerPrefs.HasKey(strName))
		{
			// Stores the default, so later calls without a default, and IsPPExist, see it; this
			// method does not call PPSave.
			PlayerPrefs.SetInt(strName,iDefault);
		}
		return PlayerPrefs.GetInt(strName, iDefault);
	}
	
	/* PlayerPrefs(Int)の保存
	 */
	public static bool SetPPInt(string strName,int iData)
	{
		PlayerPrefs.SetInt(strName, iData);
		return true;
	}
	
	
	/* PlayerPrefs(float)の取得
	 */
	public static float GetPPFloat(string strName)
	{
		return PlayerPrefs.GetFloat(strName);
	}
	
	/* PlayerPrefs(float)の取得[初期値付き]
	 */
	public static float GetPPFloat(string strName, float fDefault)
	{
		return PlayerPrefs.GetFloat(strName, fDefault);
	}
	
	/* PlayerPrefs(float)の保存
	 */
	public static bool SetPPFloat(string strName,float fData)
	{
		PlayerPrefs.SetFloat(strName, fData);
		return true;
	}		
	
	/* PlayerPrefs(ulong)の保存
	 * 8バイトのバイナリとして保存
	 */
	public static bool SetPPUlong(string strName, ulong ulData)
	{
		// Little-endian: byte 0 holds the lowest 8 bits, e.g. 0x0102 gives {0x02, 0x01, 0, 0, 0,
		// 0, 0, 0}.
		byte[] abyData = new byte[8];
		for (int i = 0; i < 8; i++)
		{
			// 下位から保存
			abyData[i] = (byte)(0xFFul & ulData);
			ulData >>= 8;
		}
		SetPPBinary(strName, abyData);
		return true;
	}

	/* PlayerPrefs(ulong)の取得
	 * データが存在しない場合は0
	 */
	public static ulong GetPPUlong(string strName)
	{
		ulong ulData = 0ul;
		byte[] abyData = GetPPBinary(strName);
		// A missing, empty or non-Base64 entry gives null here, so the result stays 0.
		if (abyData != null)
		{
			for (int i = 0; i < 8; i++)
			{
				// 下位から取得
				ulong ulTemp = ((ulong)abyData[i]) << (8 * i);
				ulData |= ulTemp;
			}
		}
		return ulData;
	}

	/* PlayerPrefs(string)の保存
	 */
	public static bool SetPPString(string strName, string strData)
	{
		string strDataTemp = strData;
		// Null and empty both store an encoded empty string, so the key exists afterwards.
		if (string.IsNullOrEmpty(strData))
		{
			strDataTemp = string.Empty;
		}
		try{
			string strBase64 = string.Empty;

			strBase64 = System.Convert.ToBase64String(SerializeString(strDataTemp));

			PlayerPrefs.SetString(strName, strBase64);
		}
		catch
		{
			Debug.Log("SetString Exception");
		}
		
		return true;
	}

	/* PlayerPrefs(string)の取得
	 */
	public static string GetPPString(string strName)
	{
		if (PlayerPrefs.HasKey(strName) == true)
		{
			string strTemp = PlayerPrefs.GetString(strName);
			if (!string.IsNullOrEmpty(strTemp))
			{
				string strData = string.Empty;
				try
				{
					// Undoes SetPPString: Base64 to bytes, then the record to text; any failure
					// leaves the empty string.
					strData = DeserializeString(Convert.FromBase64String(strTemp));
				}
				catch
				{
					Debug.Log("GetString Exception");
				}

				return strData;
			}
		}
		// Missing keys and empty stored strings both read as empty.
		return string.Empty;
	}
		
	/* PlayerPrefs(Binary)の保存
	 */
	public static bool SetPPBinary(string strName,byte[] abyData)
	{		
		try{
			string strBase64 = System.Convert.ToBase64String(abyData);
			PlayerPrefs.SetString(strName, strBase64);
		}
		catch
		{
			Debug.Log("SetBinary Exception");
		}
		
		return true;
	}
	
	/* PlayerPrefs(Binary)の取得
	 */
	public static byte[] GetPPBinary(string strName)
	{
		if (PlayerPrefs.HasKey(strName) == true)
		{
			string strTemp = PlayerPrefs.GetString(strName);
			if (!string.IsNullOrEmpty(strTemp))
			{
				// Stays null if the stored text is not valid Base64.
				byte[] result = null;
				try
				{
					result = System.Convert.FromBase64String(strTemp);
				}
				catch
				{	
					Debug.Log("GetBinary Exception");
				}

				return result;
			}
		}
		return null;
	}
	#endregion
	
	/* 文字列を保存形式(バイナリシリアライズ形式の文字列レコード)へ変換
	 */
	private static byte[] SerializeString(string strData)
	{
		// Layout: byte 0, four 32-bit ints (1, -1, 1, 0), record byte 6, int 1, the
		// length-prefixed UTF-8 string, then end byte 11; DeserializeString relies on these
		// offsets.
		MemoryStream ms = new MemoryStream();
		BinaryWriter bw = new BinaryWriter(ms, Encoding.UTF8);
		// ヘッダ
		bw.Write((byte)0);
		bw.Write(1);
		bw.Write(-1);
		bw.Write(1);
		bw.Write(0);
		// 文字列レコード
		bw.Write((byte)6);
		bw.Write(1);
		// BinaryWriter prefixes the UTF-8 bytes with their length, which BinaryReader.ReadString
		// uses to know where to stop.
		bw.Write(strData);
		// 終端
		bw.Write((byte)11);
		bw.Flush();
		return ms.ToArray();
	}

	/* 保存形式から文字列を取り出す(文字列以外は受け付けない)
	 */
	private static string DeserializeString(byte[] abyData)
	{
		BinaryReader br = new BinaryReader(new MemoryStream(abyData), Encoding.UTF8);
		if (br.ReadByte() != 0)
		{
			throw new SerializationException();
		}
		// Skips the four header ints written by SerializeString (4 x 4 bytes).
		br.ReadBytes(16);
		if (br.ReadByte() != 6)
		{
			throw new SerializationException();
		}
		// Skips the record's int; the end byte after the string is never read.
		br.ReadInt32();
		return br.ReadString();
	}
};
