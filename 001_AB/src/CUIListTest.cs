/*
 * Fills a CUIListRoot list with 20 copies of a test prefab labelled 0 to 19. Each copy is tied to
 * the list's draggable camera and given its index as a click id, which OnClick logs.
 */
using UnityEngine;

public class CUIListTest : CUIListRoot {

	// クリック判定
	override public void OnClick( int userId )
	{
		Debug.Log( "CUIListTest - " + userId );
	}
	
	// 初期化時処理関数
	override public void InitSub()
	{
		// The base setup runs before the items are built and added.
		base.InitSub();
		
		// カメラの設定
		UIDraggableCamera	camera = GetUIDraggableCamera();
		
		// バナー読み込み
		GameObject		item = Resources.Load( "UI/ListItemTest" ) as GameObject;
		for( int i = 0; i < 20; ++i )
		{
			GameObject		baseObject = GameObject.Instantiate( item ) as GameObject;
			baseObject.transform.FindChild( "Number" ).gameObject.GetComponent<UILabel>().text = i.ToString();
			baseObject.GetComponent<UIDragCamera>().draggableCamera = camera;
			// The click id equals the label number, so a click logs the number shown on that item.
			baseObject.GetComponent<CUIOnClick>().userId = i;
			
			// アイテム追加
			AddItem( baseObject );
		}
	}
}
