/*
 * Looks up the TutorialCountEvent object once, at construction, and lets buttons reset or end the
 * CTutorialCount component on it.
 */
using UnityEngine;


/// チュートリアル機能の操作クラス
public class CTutorialCountOperator
{
	GameObject tutorialCountEvent;      // Hierarchy内のチュートリアル.
	CTutorialCount cTutorialCount;      // シーン内の影響力を持つ、チュートリアルコンポーネント.

	/// コンストラクタ.
	public CTutorialCountOperator()
	{
		// 存在確認後、データの取得.
		tutorialCountEvent = GameObject.Find("TutorialCountEvent");
		if (IsExistObject)
		{
			cTutorialCount = tutorialCountEvent.GetComponent("CTutorialCount") as CTutorialCount;
		}
	}

	/// オブジェクトが存在しているか.
	bool IsExistObject
	{
		get
		{
			return tutorialCountEvent != null;
		}
	}

	/// 使用するコンポーネントが存在しているか.
	bool IsExistComponent
	{
		get
		{
			return cTutorialCount != null;
		}
	}


	/// リセット時に呼び出されるメソッド.
	/// リセットボタンのOnClick.Funcに登録.
	public void ResetOnClickFuncs()
	{
		if (IsExistObject)
		{
			if (IsExistComponent == false)	// 存在しない場合はつける.
			{
				// A missing component, for example one that End destroyed, is added again before
				// Reset, so a reset brings the counted tutorial back.
				cTutorialCount = tutorialCountEvent.AddComponent("CTutorialCount") as CTutorialCount;
			}

			cTutorialCount.Reset();
		}
	}


	/// 処理事項ではないものから実行.
	public void DestroyCountTutorial()
	{
		if (IsExistComponent)
			cTutorialCount.Destroy();
	}
}
