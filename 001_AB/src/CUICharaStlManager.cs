/*
 * Puts a character's face texture on an NGUI UITexture for a requested display size. Each
 * CALL_TYPE is mapped to one of the TYPE texture sets, the texture comes from
 * CUICharacterStlLoader, and a few call types crop it with uvRect.
 */
using UnityEngine;

//************************************************************
//キャラスチル管理クラス
//************************************************************
public class CUICharaStlManager : CSingleton<CUICharaStlManager>
{
    public enum CALL_TYPE
    {
        FACE_138x138 = 0,
        FACE_192x156,
        FACE_178x268,
        FACE_440x540,
        FACE_358x872,
        FACE_352x334,
        FACE_1024x1024,

        NUM,
    }

    public enum TYPE
    {
        FACE_128x128 = 0,
        FACE_192x156,
        FACE_256x256,
        FACE_358x872,
        FACE_1024x1024,

        NUM,
    }

    /// <summary>
    /// Entries follow TYPE order, so (int)TYPE indexes the matching size string.
    /// </summary>
    public static readonly string[] textureName = {
    "128x128",
    "192x156",
    "256x256",
    "358x872",
    "1024x1024",
  };

    //テクスチャをセットアップ
    public void SetupTexture(UITexture texture, CALL_TYPE callType, int charaID)
    {
        Global.Assert(texture != null);
        Global.Assert((int)callType < (int)CALL_TYPE.NUM);
        Global.Assert(CGameData.IsCharacterIDValid(charaID));

        // Several display sizes share one texture set: 178x268 and 440x540 use 256x256, and
        // 352x334 uses 128x128.
        var type = CUICharaStlManager.TYPE.FACE_256x256;

        if (callType == CALL_TYPE.FACE_138x138)
            type = CUICharaStlManager.TYPE.FACE_128x128;
        else if (callType == CALL_TYPE.FACE_192x156)
            type = CUICharaStlManager.TYPE.FACE_192x156;
        else if (callType == CALL_TYPE.FACE_178x268)
            type = CUICharaStlManager.TYPE.FACE_256x256;
        else if (callType == CALL_TYPE.FACE_440x540)
            type = CUICharaStlManager.TYPE.FACE_256x256;
        else if (callType == CALL_TYPE.FACE_358x872)
            type = CUICharaStlManager.TYPE.FACE_358x872;
        else if (callType == CALL_TYPE.FACE_352x334)
            type = CUICharaStlManager.TYPE.FACE_128x128;
        else if (callType == CALL_TYPE.FACE_1024x1024)
            type = CUICharaStlManager.TYPE.FACE_1024x1024;

        texture.mainTexture = CUICharacterStlLoader.GetTexture(type, charaID);

        // Only three call types set uvRect; the others leave the rectangle the UITexture already
        // had. For FACE_138x138, the shown area spans 0.2421875 to 0.8046875 horizontally and
        // 0.2109375 to 0.7734375 vertically.
        if (callType == CUICharaStlManager.CALL_TYPE.FACE_138x138)
            texture.uvRect = new Rect(0.2421875f, 0.2109375f, 0.5625f, 0.5625f);
        else if (callType == CUICharaStlManager.CALL_TYPE.FACE_178x268)
            texture.uvRect = new Rect(0.2109375f, 0, 0.60546875f, 0.90625f);
        else if (callType == CALL_TYPE.FACE_440x540)
            texture.uvRect = new Rect(0.08984375f, 0, 0.81640625f, 1f);
    }
}
