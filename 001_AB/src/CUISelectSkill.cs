/*
 * Shows one character's skill slots as a list of numbered cards, five per row, with an
 * obtained/total count, and opens a detail card when an obtained slot is tapped. Create builds the
 * header from the character at description.characterIndex and then instantiates one list item per
 * slot, showing the skill image only where the slot holds a valid skill ID. Taps come back to
 * OnClick with the slot index as the user ID. OnClick ignores CANCEL, which the scene's callback
 * handles, and CLOSE from the detail card destroys that card. skillCardInfo is non-null while a
 * detail card is open.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

// スキルカード選択リスト.
public class CUISelectSkill : CUIListRootV_Panel
{
    /// <summary>
    /// CANCEL comes from the header's return button and CLOSE from the detail card. Both are
    /// negative, so neither can match a slot index, which starts at 0.
    /// </summary>
    public enum COMMAND
    {
        CANCEL  = -1,
        CLOSE   = -2,
    }

    /// <summary>
    /// Indexes into uiPartsList. Create reads the header at 1 and the count labels under index 2.
    /// </summary>
    public enum PARTS
    {
        LIST,
        HEADER,
        WINDOW,
    }

    public class Description
    {
        public int characterIndex;
        public int[] arraySkillID;
        /// <summary>
        /// The default area is 600×500 at the origin. Position and Size change it in place and
        /// return this so calls can be chained.
        /// </summary>
        public CUIDescriptionPosSize scr = new CUIDescriptionPosSize(0.0f,0.0f,600.0f,500.0f);
        
        public Description( int characterIndex, int[] arraySkillID )
        {
            this.characterIndex = characterIndex;
            this.arraySkillID = arraySkillID;
        }

        public Description Position(float x, float y)
        {
            scr.pos.v.Set(x, y);
            return this;
        }
        public Description Size(float w, float h)
        {
            scr.size.v.Set(w, h);
            return this;
        }
    }

    /// <summary>
    /// The slot row passed in by the scene, where 0 or any ID failing IsSkillIDValid marks a slot
    /// that is not obtained.
    /// </summary>
    private int[] arraySkillID = null;

    /// <summary>
    /// Holds the detail card opened by OpenSkillCardInfo, until CLOSE clears it.
    /// </summary>
    public CUISkillCardInformation skillCardInfo = null;

    // セルがタップされた時に呼ばれるコールバック.
    public override void OnClick( int userID )
    {
        // Values of 0 or more are slot indexes. An unfilled slot plays the disabled sound. A
        // filled slot opens a card only when none is open, so repeated taps do not stack cards.
        if ( userID>=0 ) {
            if ( CGameData.IsSkillIDValid( arraySkillID[userID] ) ) {
                if ( skillCardInfo==null ) {
                    OpenSkillCardInfo( userID );
                }
            } else {
                CSoundManager.Instance.PlaySE( SE_ID.DISABLE01 );
            }
        } else if ( userID==(Int32)COMMAND.CLOSE ) {
            if ( skillCardInfo != null ) {
                // Set before DestroyUIParts so the screen mask turned on in OpenSkillCardInfo is
                // hidden once the card is gone.
                skillCardInfo.callbackDestroyFunc = delegate() {
                    CUIScreenMask.SetActive( false );
                };
                skillCardInfo.DestroyUIParts();
                // Clearing the reference lets the next tap open a card and lets the scene's cancel
                // proceed again.
                skillCardInfo = null;
                CSoundManager.Instance.PlaySE( SE_ID.CANCEL01 );
            }
        }
    }

    public override void ExecuteAnimIn()
    {
        base.ExecuteAnimIn();
    }

    public override void ExecuteAnimOut()
    {
        base.ExecuteAnimOut();

        // The header is animated out together with the list.
        CUIMainHeader header = uiPartsList[(int)CUISelectSkill.PARTS.HEADER].GetComponent<CUIMainHeader>();
        header.ExecuteAnimOut();
    }

    public void Create( Description description )
    {
        //  ヘッダーを作成.

        CUIMainHeader header = uiPartsList[(int)CUISelectSkill.PARTS.HEADER].GetComponent<CUIMainHeader>();

        int characterID = CSkillGalleryScene.arrayCharacter[description.characterIndex];
        CFixedCharacterData characterData = CGameData.GetFixedCharacterData( characterID );
        // The header shows the character's name, a fixed label for ID 35, or empty text if the
        // character data is missing.
        string text = Global.Assert(characterData!=null) ? (characterID!=35 ? characterData.name : "パートナー") : string.Empty;

        CUIMainHeader.Description headerDescription = new CUIMainHeader.Description( text );
        // The return button sends CANCEL to this part type.
        headerDescription.AddReturn(CUIManager.UI_PARTS_ID.SELECT_SKILL, (int)COMMAND.CANCEL);
        header.Create( headerDescription );

        //  リストを作成する.

        this.arraySkillID = description.arraySkillID;

        List<GameObject> itemList = new List<GameObject>();

        // The prefab is loaded once and instantiated once per slot.
        GameObject prefab = Resources.Load("UI/MainMenu/Gallery/SkillListItem") as GameObject;

        int gottonNum = 0;
        int allNum = arraySkillID.Length;

        for ( int i = 0; i < allNum; ++i )
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(prefab) as GameObject;
            CUIUtl.ChangeLayerAllChildren(gameObject, "UINormal");

            Transform stl = gameObject.transform.FindChild("StlSkill");

            int skillID = arraySkillID[i];
            // Only slots with a valid ID show the image and count toward the obtained total.
            if ( CGameData.IsSkillIDValid(skillID) )
            {
                stl.gameObject.SetActive(true);
                UITexture rawImage = stl.GetComponent<UITexture>();
                CSingleton<CUISkillCardStlManager>.Instance.SetupTexture( rawImage, skillID );
                gottonNum++;
            }
            else
            {
                stl.gameObject.SetActive(false);
            }

            //  桁数に合わせて、Noの文字の位置を調節する.

            int number = i + 1;
            // The number is the slot index plus one, and the label starts at 23 and moves left 22
            // per extra digit: 7 gives 23, 12 gives 1, 105 gives -21.
            int noWidth = 23;

            stl = gameObject.transform.FindChild("NoSprite1");
            UISprite sprite = stl.GetComponent<UISprite>();
            // The ones digit always shows; the tens and hundreds sprites appear only when the
            // remaining quotient is above 0.
            sprite.spriteName = "90_font_lv_num" + (number%10);
            number /= 10;

            stl = gameObject.transform.FindChild("NoSprite10");
            sprite = stl.GetComponent<UISprite>();
            if ( number > 0 )
            {
                sprite.spriteName = "90_font_lv_num" + (number%10);
                sprite.gameObject.SetActive(true);
                noWidth -= 22;
            }
            else
            {
                sprite.gameObject.SetActive(false);
            }
            number /= 10;

            stl = gameObject.transform.FindChild("NoSprite100");
            sprite = stl.GetComponent<UISprite>();
            if ( number > 0 )
            {
                sprite.spriteName = "90_font_lv_num" + (number%10);
                sprite.gameObject.SetActive(true);
                noWidth -= 22;
            }
            else
            {
                sprite.gameObject.SetActive(false);
            }

            stl = gameObject.transform.FindChild("NoSprite");
            stl.SetLocalPosX( noWidth );

            //  コールバックを登録する.

            CUIButtonClickAnimation buttonClick = gameObject.GetComponent<CUIButtonClickAnimation>();
            buttonClick.callOnClick = CUIButtonClickAnimation.CALL_ONCLICK.BEFORE_ANIM;
            // The user ID is the slot index i, which OnClick uses to look up arraySkillID.
            buttonClick.SetPartsUserId(CUIManager.UI_PARTS_ID.SELECT_SKILL, i);

            itemList.Add(gameObject);
        }

        //  獲得数を表示する.

        Transform compBg = uiPartsList[2].transform.FindChild("Complete");
        // The labels sit under part 2 (WINDOW) and show the obtained count against the slot total.
        Transform lblMyCount = compBg.FindChild("LblMyCount");
        UILabel lblLabel = lblMyCount.GetComponent<UILabel>();
        lblLabel.text = gottonNum.ToString();
        lblMyCount = compBg.FindChild("LblAllCount");
        lblLabel = lblMyCount.GetComponent<UILabel>();
        lblLabel.text = allNum.ToString();

        //  リストを表示する.

        CUIListRootV_Panel.Description d = new CUIListRootV_Panel.Description(itemList)
            .Position(-10.0f, -90.0f)
            .Size(1000.0f, 1050.0f)
            .ItemPadding(9.0f, 9.0f)
            .MaxPerLine(5)
            .AdjustDepthWidget(1);
        // The list lays the items out five per line inside a 1000×1050 area.
        base.Create(d);

		SelfClassSetupAnimationIn( typeof(CUISelectItem) );
	}

    //  スキルのステータスを見る.

    private void OpenSkillCardInfo( int index )
    {
        skillCardInfo = CSingleton<CUIManager>.Instance.CreateUIParts(CUIManager.UI_PARTS_ID.SKILL_CARD_INFORMATION) as CUISkillCardInformation;
        // The card is given the slot's skill ID and reports its close back to this part type as
        // CLOSE.
        CUISkillCardInformation.Description description = new CUISkillCardInformation.Description( arraySkillID[index], CUIManager.UI_PARTS_ID.SELECT_SKILL, (int)COMMAND.CLOSE );
        skillCardInfo.Create( description );

        // A half-transparent black mask at depth 139 is shown while the card is open; the CLOSE
        // handler hides it.
        CUIScreenMask.SetActive( true );
        CUIScreenMask.SetDepth( 139 );
        CUIScreenMask.SetColorColorMask( new Color(0.0f,0.0f,0.0f,0.5f) );
    }
}
