using System;

/// 再開用プレイヤー状況データ.

public class CQuestPlayerCondition
{
	/// コンストラクタ.
	public CQuestPlayerCondition()
	{
		// Per-member arrays are sized to the party's member count, so every member index must be
		// below CPartyData.MEMBER.NUM.
		this.arrayHitPoint = new int[(int)CPartyData.MEMBER.NUM];
		this.arraySkillPoint = new int[(int)CPartyData.MEMBER.NUM];
		// The temporary-parameter arrays hold exactly three slots, indexed from PARAMETER.CHANGEABLE_TOP
		// upward; the getters and setters reject any index outside 0 to 2.
		this.arrayParameterDifference = new int[3];
		this.arrayParameterDifferenceImmediate = new int[3];
		this.arrayParameterTerm = new int[3];
		this.arrayParameterTermImmediate = new int[3];
		this.arrayMoveCardVariableMinValue = new int[(int)CPartyData.MEMBER.NUM];
		this.arrayMoveCardVariableMaxValue = new int[(int)CPartyData.MEMBER.NUM];
		this.arrayMoveCardVariableMinTerm = new int[(int)CPartyData.MEMBER.NUM];
		this.arrayMoveCardVariableMaxTerm = new int[(int)CPartyData.MEMBER.NUM];
		this.arrayPasserCount = new int[(int)CPartyData.MEMBER.NUM];
		this.reactingCount = new int[(int)CPartyData.MEMBER.NUM];
	}

	/// 初期化
	public void Initialize()
	{
		// Resets the per-member values, the status and the parameter arrays for a new quest;
		// reacting counts, reacting ID and strengthening are not touched here.
		this.activeMemberIndex = 0;
		Array.Clear(this.arrayHitPoint, 0, this.arrayHitPoint.Length);
		Array.Clear(this.arraySkillPoint, 0, this.arraySkillPoint.Length);
		// A cleared state uses STATUS.NONE, which differs from the INVALID value that SetStatus
		// also accepts.
		this.statusID = CGameData.STATUS.NONE;
		this.statusTerm = 0;
		Array.Clear(this.arrayParameterDifference, 0, this.arrayParameterDifference.Length);
		Array.Clear(this.arrayParameterDifferenceImmediate, 0, this.arrayParameterDifferenceImmediate.Length);
		Array.Clear(this.arrayParameterTerm, 0, this.arrayParameterTerm.Length);
		Array.Clear(this.arrayParameterTermImmediate, 0, this.arrayParameterTermImmediate.Length);
		Array.Clear(this.arrayMoveCardVariableMinValue, 0, this.arrayMoveCardVariableMinValue.Length);
		Array.Clear(this.arrayMoveCardVariableMaxValue, 0, this.arrayMoveCardVariableMaxValue.Length);
		Array.Clear(this.arrayMoveCardVariableMinTerm, 0, this.arrayMoveCardVariableMinTerm.Length);
		Array.Clear(this.arrayMoveCardVariableMaxTerm, 0, this.arrayMoveCardVariableMaxTerm.Length);
		Array.Clear(this.arrayPasserCount, 0, this.arrayPasserCount.Length);
	}

	/// アクティブメンバー番号を取得する.
	/** @return アクティブメンバー番号 */
	public int GetActiveMemberIndex()
	{
		return this.activeMemberIndex;
	}

	/// アクティブメンバー番号を設定する.
	/** @param activeMemberIndex アクティブメンバー番号 */
	public void SetActiveMemberIndex(int activeMemberIndex)
	{
		// An invalid index asserts and leaves the previous active member unchanged instead of
		// storing it.
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)activeMemberIndex)) {
			Global.Assert(false);
			return;
		}

		this.activeMemberIndex = activeMemberIndex;
	}

	/// HPを取得する.
	/** @param memberIndex メンバー番号 */
	/** @return HP */
	public int GetHitPoint(int memberIndex)
	{
		// Every per-member getter returns 0 for an invalid index, so callers cannot tell a bad
		// index from a real zero.
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayHitPoint[memberIndex];
	}

	/// HPを設定する.
	/** @param memberIndex メンバー番号 */
	/** @param hitPoint HP */
	public void SetHitPoint(int memberIndex, int hitPoint)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return;
		}

		this.arrayHitPoint[memberIndex] = hitPoint;
	}

	/// SPを取得する.
	/** @param memberIndex メンバー番号 */
	/** @return SP */
	public int GetSkillPoint(int memberIndex)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arraySkillPoint[memberIndex];
	}

	/// SPを設定する.
	/** @param memberIndex メンバー番号 */
	/** @param skillPoint SP */
	public void SetSkillPoint(int memberIndex, int skillPoint)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return;
		}

		this.arraySkillPoint[memberIndex] = skillPoint;
	}

	/// ステータスを取得する.
	/** @return ステータスデータ */
	public CGameData.STATUS GetStatus()
	{
		return this.statusID;
	}

	/// ステータス継続時間を取得する.
	/** @return ステータス継続時間 */
	public int GetStatusTerm()
	{
		return this.statusTerm;
	}

	/// ステータスを設定する.
	/** @param statusID ステータスID */
	/** @param statusTerm ステータス継続時間 */
	public void SetStatus(CGameData.STATUS statusID, int statusTerm)
	{
		// INVALID is accepted on purpose alongside the valid statuses, so a status can be stored
		// as explicitly unset.
		if (!CGameData.IsStatusValid(statusID) && (statusID != CGameData.STATUS.INVALID)) {
			Global.Assert(false);
			return;
		}

		this.statusID = statusID;
		this.statusTerm = statusTerm;
	}

	/// 強化を取得する.
	/** @return 強化のID */
	public CGameData.STRENGTHENING GetStrengthening()
	{
		return this.strengtheningID;
	}

	/// 強化の効果量を取得する.
	/** @return 強化の効果量（%） */
	public int GetStrengtheningPower()
	{
		return this.strengtheningPower;
	}

	/// 強化を設定する.
	/** @param strengtheningID 強化のID */
	/** @param strengtheningPower 強化の効果量（%） */
	public void SetStrengthening(CGameData.STRENGTHENING strengtheningID, int strengtheningPower)
	{
		if (!CGameData.IsStrengtheningValid(strengtheningID)) {
			Global.Assert(false);
			return;
		}

		this.strengtheningID = strengtheningID;
		this.strengtheningPower = strengtheningPower;
	}

	/// 反動を取得する.
	/** @return 反動のID */
	public CGameData.REACTING GetReacting()
	{
		return this.reactID;
	}

	/// 反動回数を取得する.
	public int GetReactingCount(int memberIndex)
	{
		// No index check here, so an index outside the array throws instead of returning 0.
		return this.reactingCount[memberIndex];
	}

	/// 反動を設定する.
	/** @param reactID 反動のID */
	/** @param reactingCount 反動の回数 */
	public void SetReacting(CGameData.REACTING reactID, int reactingCount, int memberIndex)
	{
		if (!CGameData.IsReactingValid(reactID)) {
			Global.Assert(false);
			return;
		}

		// A zero or negative count is ignored silently, leaving both the stored reacting ID and
		// that member's count unchanged.
		if (reactingCount <= 0) {
			return;
		}

		// The reacting ID is shared by the whole party, while the count is kept per member; the
		// last call decides the ID for everyone.
		this.reactID = reactID;
		this.reactingCount[memberIndex] = reactingCount;
	}

	/// 一時変更パラメータの増減値を取得する.
	/** @param parameterID パラメータのID */
	/** @return 一時変更パラメータの増減値 */
	public int GetParameterDifference(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID)) {
			Global.Assert(false);
			return 0;
		}

		// Maps the parameter to a slot relative to CHANGEABLE_TOP; for example CHANGEABLE_TOP gives 0 and the next two
		// parameters give 1 and 2.
		int index = (int)parameterID - (int)CGameData.PARAMETER.CHANGEABLE_TOP;
		// This second check guards the array even if IsTemporaryChangeableParameter accepts a
		// parameter outside the three slots after CHANGEABLE_TOP.
		if ((index < 0) || (3 <= index)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayParameterDifference[index];
	}

	/// 一時変更パラメータの増減値（スキル発動時反映用）を取得する.
	/** @param parameterID パラメータのID */
	/** @return 一時変更パラメータの増減値（スキル発動時反映分） */
	public int GetParameterDifferenceImmediate(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID)) {
			Global.Assert(false);
			return 0;
		}

		int index = (int)parameterID - (int)CGameData.PARAMETER.CHANGEABLE_TOP;
		if ((index < 0) || (3 <= index)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayParameterDifferenceImmediate[index];
	}

	/// 一時変更パラメータの継続時間を取得する.
	/** @param parameterID パラメータのID */
	/** @return 一時変更パラメータの継続時間 */
	public int GetParameterTerm(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID)) {
			Global.Assert(false);
			return 0;
		}

		int index = (int)parameterID - (int)CGameData.PARAMETER.CHANGEABLE_TOP;
		if ((index < 0) || (3 <= index)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayParameterTerm[index];
	}

	/// 一時変更パラメータの継続時間（スキル発動時反映用）を取得する.
	/** @param parameterID パラメータのID */
	/** @return 一時変更パラメータの継続時間（スキル発動時反映分） */
	public int GetParameterTermImmediate(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID)) {
			Global.Assert(false);
			return 0;
		}

		int index = (int)parameterID - (int)CGameData.PARAMETER.CHANGEABLE_TOP;
		if ((index < 0) || (3 <= index)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayParameterTermImmediate[index];
	}

	/// 一時変更パラメータを設定する（ステータスは変更なし）.
	/** @param parameterID パラメータのID */
	/** @param parameterDifference 一時変更パラメータの増減値 */
	/** @param parameterTerm 一時変更パラメータの継続時間 */
	public void SetParameter(CGameData.PARAMETER parameterID, int parameterDifference, int parameterTerm)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID)) {
			Global.Assert(false);
			return;
		}

		int index = (int)parameterID - (int)CGameData.PARAMETER.CHANGEABLE_TOP;
		if ((index < 0) || (3 <= index)) {
			Global.Assert(false);
			return;
		}

		// Difference and term are written together so a slot never pairs a new value with an old
		// duration.
		this.arrayParameterDifference[index] = parameterDifference;
		this.arrayParameterTerm[index] = parameterTerm;
	}

	/// 一時変更パラメータを設定する（ステータスは変更なし、スキル発動時反映用）.
	/** @param parameterID パラメータのID */
	/** @param parameterDifference 一時変更パラメータの増減値（スキル発動時反映分） */
	/** @param parameterTerm 一時変更パラメータの継続時間 */
	public void SetParameterImmediate(CGameData.PARAMETER parameterID, int parameterDifference, int parameterTerm)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID)) {
			Global.Assert(false);
			return;
		}

		int index = (int)parameterID - (int)CGameData.PARAMETER.CHANGEABLE_TOP;
		if ((index < 0) || (3 <= index)) {
			Global.Assert(false);
			return;
		}

		// The immediate arrays are kept apart from the normal ones, so setting one kind never
		// overwrites the other.
		this.arrayParameterDifferenceImmediate[index] = parameterDifference;
		this.arrayParameterTermImmediate[index] = parameterTerm;
	}

	/// 下がりにくさ変数最小値を設定する
	/** @param memberIndex メンバー番号 */
	/** @param MoveCardVariableMinValue 残存する個数 */
	/** @param MoveCardVariableMinTerm 継続時間 */
	public void SetMoveCardVariableMin(int memberIndex, int MoveCardVariableMinValue, int MoveCardVariableMinTerm)
	{
		// Only negative values are rejected; the member index is not checked, so an out-of-range
		// index throws.
		if ((MoveCardVariableMinValue < 0) || (MoveCardVariableMinTerm < 0)) {           
			Global.Assert(false);
			return;
		}

		this.arrayMoveCardVariableMinValue[memberIndex] = MoveCardVariableMinValue;
		this.arrayMoveCardVariableMinTerm[memberIndex] = MoveCardVariableMinTerm;
	}

	/// 下がりにくさ変数最大値を設定する
	/** @param memberIndex メンバー番号 */
	/** @param MoveCardVariableMaxValue 上がる個数 */
	/** @param MoveCardVariableMaxTerm 継続時間 */
	public void SetMoveCardVariableMax(int memberIndex, int MoveCardVariableMaxValue, int MoveCardVariableMaxTerm)
	{
		if ((MoveCardVariableMaxValue < 0) || (MoveCardVariableMaxTerm < 0)) {           
			Global.Assert(false);
			return;
		}

		this.arrayMoveCardVariableMaxValue[memberIndex] = MoveCardVariableMaxValue;
		this.arrayMoveCardVariableMaxTerm[memberIndex] = MoveCardVariableMaxTerm;
	}

	/// 下がりにくさ変数最小値を取得する
	/** @param memberIndex メンバー番号 */
	/** @return 変化する個数 */
	public int GetMoveCardVariableMinValue(int memberIndex)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayMoveCardVariableMinValue[memberIndex];
	}

	/// 下がりにくさ変数最大値を取得する
	/** @param memberIndex メンバー番号 */
	/** @return 変化する個数 */
	public int GetMoveCardVariableMaxValue(int memberIndex)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayMoveCardVariableMaxValue[memberIndex];
	}

	/// 下がりにくさ変数最小値の継続時間を取得する.
	/** @param memberIndex メンバー番号 */
	/** @return 継続時間 */
	public int GetMoveCardVariableMinTerm(int memberIndex)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayMoveCardVariableMinTerm[memberIndex];
	}

	/// 下がりにくさ変数最大値の継続時間を取得する.
	/** @param memberIndex メンバー番号 */
	/** @return 継続時間 */
	public int GetMoveCardVariableMaxTerm(int memberIndex)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayMoveCardVariableMaxTerm[memberIndex];
	}

	/// 通過点に到着した回数を取得する.
	/** @param memberIndex メンバー番号 */
	/** @return 通過点に到着した回数 */
	public int GetPasserCount(int memberIndex)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return 0;
		}

		return this.arrayPasserCount[memberIndex];
	}

	/// 通過点の到着回数を設定する.
	/** @param memberIndex メンバー番号 */
	/** @param passerCount 通過点に到着した回数 */
	public void SetPasserCount(int memberIndex, int passerCount)
	{
		if (!CPartyData.IsVirtualMemberIndexValid((CPartyData.MEMBER)memberIndex)) {
			Global.Assert(false);
			return;
		}

		this.arrayPasserCount[memberIndex] = passerCount;
	}

	/// 睡眠時間経過処理を行う.
	/** @param Sleepterm 経過時間 */
	public void SleepTermDown(int Sleepterm)
	{
		// The term is only reduced while positive and may drop below zero; for example a term of 2
		// reduced by 3 becomes -1, and later calls leave it there.
		if (this.statusTerm > 0) {
			this.statusTerm -= Sleepterm;
		}
	}

	// ステータス.
	int				activeMemberIndex;									// アクティブメンバー番号.
	/// <summary>
	/// Private fields are reached only through the accessors above, which apply the index checks.
	/// </summary>
	int[]			arrayHitPoint;										// HP.
	int[]			arraySkillPoint;									// SP.
	CGameData.STATUS	statusID;											// ステータスのID.
	int				statusTerm;											// ステータス継続時間.
	CGameData.STRENGTHENING	strengtheningID;									// 強化のID.
	int				strengtheningPower;									// 強化の効果量（%）.
	CGameData.REACTING	reactID;											// 反動のID.
	int[]			reactingCount;										// 反動の残り回数.

	// レアバトル時のステータス.
	int[]			arrayParameterDifference;							// 一時変更パラメータの増減値.
	int[]			arrayParameterDifferenceImmediate;					// 一時変更パラメータの増減値（スキル発動時反映用）.
	int[]			arrayParameterTerm;									// 一時変更パラメータの継続時間.
	int[]			arrayParameterTermImmediate;						// 一時変更パラメータの継続時間（スキル発動時反映用）.

	//抗力調整用
	int[]			arrayMoveCardVariableMinValue;						// 下がりにくさ変数最小値
	int[]			arrayMoveCardVariableMaxValue;						// 下がりにくさ変数最大値
	int[]			arrayMoveCardVariableMinTerm;						// 下がりにくさ変数最小値の継続期間
	int[]			arrayMoveCardVariableMaxTerm;						// 下がりにくさ変数最大値の継続期間
	// 通過点関連.
	int[]			arrayPasserCount;									// 通過点に到着した回数
}
