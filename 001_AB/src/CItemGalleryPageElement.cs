/*
 * Pairs one gallery data record with the UI cell that shows it, so the cell can be shown or
 * hidden, refreshed and ordered by gallery ID. ResetData swaps in the new record and pushes it to
 * the cell in one step, so the stored data and the cell stay in step.
 */
using UnityEngine;
using System;
using CMExtensions;
using CMExtension.TransformExtension;
using Regulation.ItemGallery;
using Regulation.ColorPerLevel;

public class CItemGalleryPageElement : IComparable {
	// ソート処理のタイプ
	enum SORT_INFO {
		GALLERY_ID,	     // 図鑑管理番号
		NUM,	    	 // 設定された個数
	};
	
	private SORT_INFO sort = SORT_INFO.GALLERY_ID;
	private CMMItemGalleryScene.CItemGalleryData		galleryData;
	private CUIItemGalleryPage.CItemGalleryCellManager	cell;

	// コンストラクタ
	public CItemGalleryPageElement(CMMItemGalleryScene.CItemGalleryData galleryData, CUIItemGalleryPage.CItemGalleryCellManager cell) {
		this.galleryData = galleryData;
		this.cell        = cell;
	}
	

	// ヒットの有無
	public void SetActive(bool active) {
		cell.SetActive(active);
	}
	
	// galleryIDゲッター
	public int GalleryID {
		get { return galleryData.galleryID; }
	}
		
	// データが古い場合(所持数が変わった場合)などの処理
	public void ResetData(CMMItemGalleryScene.CItemGalleryData galleryData) {
		this.galleryData = galleryData;
		cell.SetItemData(galleryData);
	}
	
	// ソート機能
	public int CompareTo(object obj) {
		int ret = 0;
		
		switch(sort) {
			
		case SORT_INFO.GALLERY_ID:
			CItemGalleryPageElement element = obj as CItemGalleryPageElement;
			
			// A null or non-element obj gives 1; otherwise IDs compare ascending, so 5 against 12
			// gives -1 and 12 against 12 gives 0.
			ret = this == null ? -1
				: element == null ? 1
				: GalleryID > element.GalleryID ? 1
				: GalleryID == element.GalleryID ? 0
				: -1;
			
			break;
		}
		
		return ret;
	}
}
