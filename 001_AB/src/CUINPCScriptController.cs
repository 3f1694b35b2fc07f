using UnityEngine;

/// <summary>
/// NPC の台詞と報酬表示の制御。報酬一覧の行の並び（0 行目が初回クリア報酬、以降がサブクエスト）を定める。
/// </summary>
public class CUINPCScriptController : MonoBehaviour
{
	public enum Reward
	{
		FIRST_CLEAR_BONUS = 0,	// 初回クリア報酬
	}
}
