/*
 * Controls the event scene's UI parts, a skip button and a monologue panel, found by position in
 * the inherited uiPartsList. InitSub sets the skip button's size, depth, sprite and position,
 * shows it, and hides the monologue panel. The other methods show, hide or disable these parts
 * afterwards.
 */
using UnityEngine;

public class CUIEvent : CUIParts
{
    // ボタンタイプ
    private enum PARTS : int
    {
        /// <summary>
        /// Enum values are indices into uiPartsList, so the parts list must keep the skip button at
        /// 0 and the monologue panel at 1.
        /// </summary>
        SKIP = 0,       // EVENTシーンスキップボタン表示
        MONOLOGUE = 1,  // EVENTシーン独白パネル表示
    }

    public override void OnClick( int userID )
    {
    }
    // 初期化
    public override void InitSub()
    {
        base.InitSub();

        UIAtlas atlas = null;
        atlas = CSingleton<CUIAtlasManager>.Instance.GetAtlas("UI/Atlas/Event/atlasEvent");

        CUIMenuButtonController skip = uiPartsList[(int)PARTS.SKIP].GetComponent<CUIMenuButtonController>();

        skip.SetPartsUserId(CUIManager.UI_PARTS_ID.EVENT, 0);
        skip.SetSize(196f,106f);
        skip.AdjustDepthWidget(25);
        skip.SetActive(true);
        skip.SetBaseSprite(atlas, "40_btn_skip_0", UISprite.Type.Simple);
        skip.SetPosition(436f, 901f);

        // 独白パネルは表示しない
        this.SetMonologue(false);
    }

    // スキップボタン表示
    public void SetSkip(bool bDisp)
    {
        uiPartsList[(int)PARTS.SKIP].SetActive(bDisp);
    }

    // スキップボタン無効化
    public void SetExtraDisableSkip(bool bValue)
    {
        CUIMenuButtonController skip = uiPartsList[(int)PARTS.SKIP].GetComponent<CUIMenuButtonController>();
        skip.SetExtraDisable(bValue);
    }

    // 独白パネル表示
    public void SetMonologue(bool bDisp)
    {
        uiPartsList[(int)PARTS.MONOLOGUE].SetActive(bDisp);
    }

    // 独白パネルゲームオブジェクト取得
    public GameObject GetMonologue()
    {
        return uiPartsList[(int)PARTS.MONOLOGUE];
    }
}
