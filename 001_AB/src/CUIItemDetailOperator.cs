/*
 * Hides the object it is attached to when the item gallery scene is in its TOP or NUM state. Start
 * enables the check only on an object named DialogItemDetail or its clone. Each frame, Update
 * finds the MMScene object and its gallery scene, logs an error and stops if either check fails,
 * and otherwise hides this object in those states.
 */
using UnityEngine;

/// <summary>
/// アイテム詳細クリック用コンポーネント
/// </summary>
public class CUIItemDetailOperator : MonoBehaviour
{
	private const string PREFAB_NAME = "DialogItemDetail";

	private bool activate = false;
	private CMMItemGalleryScene scene = null;

	// Use this for initialization
	void Start()
	{
		activate = gameObject.name == PREFAB_NAME || gameObject.name == "DialogItemDetail(Clone)";
	}

	// Update is called once per frame
	void Update()
	{
		if(activate == false) {
			// アクティベートが正しく設定されていないとき
			Debug.LogError("コンポーネントを付与したオブジェクトを確認してください");
			return;
		}

		GameObject MMSceneBase = GameObject.Find("MMScene");
		scene = (MMSceneBase != null) ? MMSceneBase.GetComponent<CMMItemGalleryScene>() : null;

		// シーンが空のとき
		if(scene == null) {
			Debug.LogError("シーンを確認してください");
			return;
		}

		// アイテムギャラリーのTOPだったら消す
		if(scene.GetCurrentState() == (int)CMMItemGalleryScene.STATE.TOP || scene.GetCurrentState() == (int)CMMItemGalleryScene.STATE.NUM) {
			gameObject.SetActive(false);
		}

	}


}
