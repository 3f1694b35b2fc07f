/*
 * Specializes the generic select list to int IDs shown through CUIListElementController elements.
 * Its Description presets a hidden container count and five elements per line. It also redeclares
 * each builder method with new, so each calls the base setter and returns this Description type.
 * Chained calls therefore keep the derived type instead of falling back to the base one.
 */
using UnityEngine;
using System.Collections.Generic;

public class CUISelectCharacterList :
	CUISelectList<
		// 管理するデータ型
		int,
		// 要素データのコントローラのクラス型
		CUIListElementController
	>
{
	public new class Description :
		CUISelectList<
			int, CUIListElementController
		>.Description {
		public Description(
			CUIManager.UI_PARTS_ID id,
			List<int> list ) : base(id, list) {
			// These defaults are applied in the constructor, before any chained builder call runs.
			HiddenContainerNum();
			MaxPerLine(5);

		}
		public new Description Position(
			float x, float y ) {
			base.Position( x, y );
			return this;
		}

		public new Description Size(
			float w, float h ) {
			base.Size( w, h );
			return this;
		}

		public new Description SelectedIDList(
			List<int> list ) {
			base.SelectedIDList(list);
			return this;
		}

		public new Description SelectedNum(
			int num) {
			base.SelectedNum(num);
			return this;
		}

		public new Description InitTabIndex( int id ) {
			base.InitTabIndex(id);
			return this;
		}
		public new Description DisableSort() {
			base.DisableSort();
			return this;
		}

		public new Description InitFocusID(
			int id ) {
			base.InitFocusID( id );
			return this;
		}

		public new Description SetSingleSelect() {
			base.SetSingleSelect();
			return this;
		}

		public new Description SetMultiSelect() {
			base.SetMultiSelect();
			return this;
		}

		public new Description AnimIn( UI.ANIM_IN a ) {
			base.AnimIn( a );
			return this;
		}

		public new Description AnimOut( UI.ANIM_OUT a ) {
			base.AnimOut( a );
			return this;
		}
	}
}
