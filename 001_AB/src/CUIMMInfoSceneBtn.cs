/*
 * Declares the parts type that CMMInfoScene casts its MM_INFO_URL parts to; it adds nothing to
 * CUIParts.
 */
using UnityEngine;

public class CUIMMInfoSceneBtn : CUIParts {}
