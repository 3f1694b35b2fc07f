using UnityEngine;
using Xunit;

// Part ui, job "dialogs": the title's user-policy question (CTitle on CUIUtl's Yes/No and OK
// dialogs, CUIManager's MSG_DIALOG_PANEL) shows its text, and a press on Yes or No runs the
// title's callback with that answer and closes the dialog.
public class DialogTests
{
	const string Notification = "利用規約確認のお願い";
	const string Question = "利用規約を確認されましたか？";
	const string Refusal = "利用規約に同意されない場合";

	static bool Press(CUIManager.UI_PARTS_ID parts, CTitle.COMMAND command)
	{
		return Session.RunUntil(() => UiPress.Press(parts, (int)command), 60);
	}

	[Fact] public void TheUserPolicyQuestionRunsTheAnswerAndCloses() { Isolated.Run(TheUserPolicyQuestionRunsTheAnswerAndClosesBody); }
	static void TheUserPolicyQuestionRunsTheAnswerAndClosesBody()
	{
		Session.Start();
		Assert.True(Session.RunUntil(() => Player.Host.Tap("CTitle") && Session.Shows(Notification), 300));

		// Agree to the notification: the question opens.
		Assert.True(Press(CUIManager.UI_PARTS_ID.USER_POLICY_NOTIFICATION, CTitle.COMMAND.AGREE));
		Assert.True(Session.RunUntil(() => Session.Shows(Question), 60));

		// No: the question closes and the title's refusal opens; its OK goes back to the title.
		Assert.True(Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, CTitle.COMMAND.NO));
		Assert.True(Session.RunUntil(() => !Session.Shows(Question) && Session.Shows(Refusal), 60));
		Assert.True(Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, CTitle.COMMAND.OK));
		Assert.True(Session.RunUntil(() => !Session.Shows(Refusal), 60));
		Assert.False(PlayerPrefsManager.IsPPExist("USER_POLICY"));

		// Touch again, agree, Yes: the answer is kept and the question closes.
		Assert.True(Session.RunUntil(() => Player.Host.Tap("CTitle") && Session.Shows(Notification), 60));
		Assert.True(Press(CUIManager.UI_PARTS_ID.USER_POLICY_NOTIFICATION, CTitle.COMMAND.AGREE));
		Assert.True(Press(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, CTitle.COMMAND.YES));
		Assert.True(Session.RunUntil(() => PlayerPrefsManager.IsPPExist("USER_POLICY") && !Session.Shows(Question), 60));
		Assert.Null(UiPress.Button(CUIManager.UI_PARTS_ID.MSG_DIALOG_PANEL, (int)CTitle.COMMAND.YES));
	}
}
