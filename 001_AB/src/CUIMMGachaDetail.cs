/*
 * Declares a UI parts type that adds nothing to CUIParts.
 */
using UnityEngine;


public class CUIMMGachaDetail : CUIParts
{
};
