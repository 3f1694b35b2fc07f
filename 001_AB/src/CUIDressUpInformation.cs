/*
 * Shows a costume's still image and name in a dialog whose click is reported back to a chosen UI
 * part. InitSub starts the shared costume still loader and DestroySub shuts it down, so the loader
 * lives exactly as long as this part. Create checks the costume ID, points the click handler at
 * the caller's part and user ID, asks the loader for that costume and shows its name.
 * ExecuteAnimIn hands two functions to the tweener manager: WaitFunc, which returns the loader's
 * Load result, and StartFunc, which puts the loader's texture on the still.
 */
using UnityEngine;

public class CUIDressUpInformation : CUIParts
{
	public class Description
	{
		public int				costumeID        = -1;
		public CUIManager.UI_PARTS_ID returnPartsId   = CUIManager.UI_PARTS_ID.NUM;
		public int				returnUserId     = -1;
		
		public Description(int costumeID, CUIManager.UI_PARTS_ID partsId, int userId)
		{
			this.costumeID        = costumeID;
			this.returnPartsId    = partsId;
			this.returnUserId     = userId;
		}
	}

	private UITexture			texStlDressUp;
	private UILabel				lblLblDressUp;

	public CUIDressUpInformation()
	{
	}

	/////////////////////////////////////////////////////////////////////
	// CUIParts Interface
	/////////////////////////////////////////////////////////////////////
	public override void OnClick( int userID )
	{
	} 

	// 初回のみ呼び出し
	public override void InitSub()
	{
		base.InitSub();
		texStlDressUp   = uiParts.transform.FindChild( "StlDressUp"   ).GetComponent<UITexture>();
		lblLblDressUp   = uiParts.transform.FindChild( "LblDressUp"   ).GetComponent<UILabel>();

		CUICostumeStlLLoader.Initialize();
	}

	// Useのタイミングで呼び出し
	protected override void DestroySub()
	{
		base.DestroySub();
		CUICostumeStlLLoader.Terminate();
	}

	public override void ExecuteAnimIn()
	{
		SetAnimationOpenClose(true, uiParts);
		SetTweenerWaitFunc( WaitFunc, StartFunc );
	}

	public override void ExecuteAnimOut()
	{
		SetAnimationOpenClose(false, uiParts);
	}	

	/////////////////////////////////////////////////////////////////////
	// Outside
	/////////////////////////////////////////////////////////////////////
	public virtual void Create( Description description )
	{
		// Either failed check logs the ID, asserts and returns before anything is changed, so the
		// click target and the label keep their previous values.
		if( ! CGameData.IsCostumeIDValid(description.costumeID) ) {
			Debug.Log( "costumeID = " + description.costumeID );
			Global.Assert(false);
			return;
		}

		CFixedCostumeData fixedData = CGameData.GetFixedCostumeData( description.costumeID );
		if( fixedData == null ) {
			Debug.Log( "costumeID = " + description.costumeID );
			Global.Assert(false);
			return;
		}

		CUIOnClick onClick	= uiParts.GetComponent<CUIOnClick>();
		onClick.uiPartsId	= description.returnPartsId;
		onClick.userId      = description.returnUserId;

		CUICostumeStlLLoader.Set(description.costumeID);

		lblLblDressUp.text = fixedData.name;
		
		CUIUtl.AdjustDepthWidget( uiParts, 140 );
	}
	
	public bool WaitFunc()
	{
		if( CUICostumeStlLLoader.Load() ){
			return true;
		}

		return false;
	}
	private void StartFunc()
	{
    	texStlDressUp.mainTexture = CUICostumeStlLLoader.GetTexture();
	}
}
