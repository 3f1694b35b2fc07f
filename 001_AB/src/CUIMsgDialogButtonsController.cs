/*
 * Manages the three child buttons of a message dialog. Awake binds children Button0 to Button2 and
 * sets the margin. SetNumButtons activates the first num buttons, styles them and sets default
 * labels. PlaceButtons then positions the active buttons from their current widths and the tallest
 * active height, and GetBtnAreaHeight uses that same height.
 */
using UnityEngine;

public class CUIMsgDialogButtonsController : MonoBehaviour {

	const int DEFAULT_WIDTH  = 200;	// デフォルトボタンサイズ
	const int DEFAULT_HEIGHT = 100;	// デフォルトボタンサイズ
	const int DEFAULT_MARGIN = 40;	// ボタンの左右の間隔
    // ボタンの数
    public const int NUM_BTN = 3;

    // ボタン操作用のコントローラ
	CUIButtonController[] btns = new CUIButtonController[NUM_BTN];

    // アクティブにしているボタン数
	int numBtns = 1;

    // ボタンのタッチ操作可能フラグ
	public bool	enableTouch{
		// Applies to all three buttons, active or not.
		set{ for( int i = 0; i < NUM_BTN; i++ ) { btns[i].enableTouch = value; } }
	}
	
	// ボタンの余白
	public float margin { get; set; }

    // 初期化
	void Awake() {
         // ボタン操作用のコントローラ取得
		for (int i = 0; i < NUM_BTN; ++i) {
			// Each child named Button0 to Button2 must exist and carry a CUIButtonController.
			btns[i]	= transform.FindChild("Button" + i).gameObject.GetComponent<CUIButtonController>();
		}
		margin	= DEFAULT_MARGIN;
	}

    //! 指定したボタンを取得する
	public CUIButtonController GetButtonController(int id) {
		Global.Assert(id < NUM_BTN);
		return btns[id];
	}
	
	//! 設定されている数のボタン高さ
	public int GetBtnAreaHeight() {
		// For example, a tallest active button of 100 with margin 40 gives 140.
		return (int)(GetMaxHeightActiveButton() + margin);
	}

	//! ボタンを設定する
	public void SetNumButtons(int num) {
		Global.Assert(1 <= num && num <= NUM_BTN);
		numBtns	= num;
		
		// ある程度配置しておく
		for (int i = 0; i < NUM_BTN; ++i) {
			// 最初の数のみ表示
			btns[i].SetActive(i < numBtns);

			// スプライト設定
			btns[ i ].SetPartsUserId( CUIManager.UI_PARTS_ID.MSG_DIALOG_OK + num - 1, i );

			// サイズ適当指定
			btns[i].SetSize(DEFAULT_WIDTH, DEFAULT_HEIGHT);
			// Provisional x with defaults: -240, 0, 240. PlaceButtons replaces these.
			btns[i].SetPosition((i - 1) * (DEFAULT_WIDTH + DEFAULT_MARGIN), 0);
			
			// ボタンはフォントサイズに合わせてスケールを変えない。
			UILabel label = btns[i].GetLabel();
			label.fontSize = 48;
			label.effectStyle = UILabel.Effect.Shadow;
			label.effectDistance = new Vector2(5, 5);
			label.overflowMethod = UILabel.Overflow.ClampContent;
		}
		
		// テキスト設定
		if (numBtns == 1) {
			btns[0].GetLabel().text = "OK";
		}
		else if (numBtns == 2) {
			btns[0].GetLabel().text = "はい";
			btns[1].GetLabel().text = "いいえ";
		}
		else {
			btns[0].GetLabel().text = "？？？？？";
			btns[1].GetLabel().text = "？？？？？";
			btns[2].GetLabel().text = "？？？？？";
		}
	}
	
	//! 表示用のボタンの位置を計算する
	public void PlaceButtons(float width, float height) {
		// ボタンの左右の位置を配列にいれる。
		float[] xPos = new float[NUM_BTN];
		if (numBtns == 1) {
			xPos[0] = 0.0f;
		}
		else if(numBtns == 2) {
			// Width 200 and margin 40 put centres at ±140, leaving 80 between button edges.
			xPos[0] = -(btns[0].GetWidth() / 2.0f + margin);
			xPos[1] =  (btns[1].GetWidth() / 2.0f + margin);
		}
		else {
			// Width 200 and margin 40 put the outer centres at ±240, a 40 gap from the centred
			// middle button.
			xPos[0] = -(btns[0].GetWidth() + margin);
			xPos[1] = 0.0f;
			xPos[2] =  (btns[2].GetWidth() + margin);
		}
		// 下からの余白
		float yPos = -height / 2.0f + (GetMaxHeightActiveButton() / 2f + margin);

		for (int i=0; i < numBtns; ++i) {
			btns[i].SetPosition(xPos[i], yPos);
		}
	}

	//! 名前を指定する
	public void SetButtonName(params string[] names) {
		for (int i = 0; i < numBtns; ++i) {
			// names needs at least numBtns entries, and extra entries are ignored.
			btns[i].GetLabel().text = names[i];
		}
	}

	// 一番高さのあるアクティブなボタンを調べる
	float GetMaxHeightActiveButton() {
		float maxHeight = 0.0f;
		for (int i = 0; i < NUM_BTN; ++i) {
			// Inactive buttons are skipped, so the result is 0 when none is active.
			if (btns[i].IsActive()) {
				float height = btns[i].GetHeight();
				maxHeight = Mathf.Max(maxHeight, height);
			}
		}
		return maxHeight;
	}
}
