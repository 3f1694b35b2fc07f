/*
 * Forwards each drag delta to callbackOnDrag, ignoring drags while it is unset.
 */
using UnityEngine;

public class CUIOnDragZoom : MonoBehaviour {
    public System.Action<Vector2> callbackOnDrag = null;
    private void OnDrag(Vector2 delta)
    {
        if (callbackOnDrag != null) {
            callbackOnDrag(delta);
        }
    }
}
