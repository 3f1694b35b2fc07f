/*
 * Forwards drag deltas to onDrag if set; a double click asks the parent map controller to change
 * scale.
 */
using UnityEngine;
using System;

public class CUIMapOnDrag : MonoBehaviour
{
	public System.Action< Vector2 > onDrag;
	
	void OnDrag(Vector2 delta)
	{
		if(onDrag != null)
		{
			onDrag(delta);
		}
	}
	
	void OnDoubleClick()
	{
        CUIMapController ctrlMap = gameObject.GetComponentInParent<CUIMapController>();
        if( ctrlMap != null ){
            ctrlMap.ChangeMapScale();
        }
	}
}
