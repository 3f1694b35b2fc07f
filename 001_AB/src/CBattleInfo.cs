/*
 * Holds one attack's inputs. Initialize records both creatures and the outcome flags, derives the
 * colour-charge advantage, and scales raw attack and defense into battle values that the getters
 * return.
 */
using UnityEngine;

public class CBattleInfo {
	
	CQuestCreature attacker;
	CQuestCreature defender;
	
	int attack;
	int defense;
	
	bool isCritical;
	bool isGuarded;
	bool isShielded;
	bool isEvaded;
	
	int superiority;	// 有利不利   3:超有利 2:有利 1:微有利 0:通常 -1:微不利 -2:不利 -3:超不利

	public CBattleInfo() {
		this.attacker = null;
		this.defender = null;

		this.attack = 0;
		this.defense = 0;
		
		this.isCritical = false;
		this.isGuarded = false;
		this.isShielded = false;
		this.isEvaded = false;

		this.superiority = 0;
	}

	public void Initialize( CQuestCreature attacker, CQuestCreature defender, bool isCritical, bool isGuarded, bool isShielded, bool isEvaded, bool isNight ) {
		this.attacker = attacker;
		this.defender = defender;
		
		// Guarding cancels a critical hit before the flag is stored.
		if( isGuarded ) {
			isCritical = false;
		}
		this.isCritical = isCritical;
		this.isGuarded = isGuarded;
		this.isShielded = isShielded;
		this.isEvaded = isEvaded;
		
		superiority = CGameData.GetColorChargeSuperiority( attacker.GetColorCharge(), defender.GetColorCharge() );

		attack = attacker.GetAttack( isNight );
		// Attack is cut to two thirds, then a power bonus is applied. Raw 300 gives 200;
		// (int)200^0.9 is 117, and 117/100 is 1, so the scale is 101 and attack becomes 202. Below
		// about 167 the bonus is 0.
		attack *= 2;
		attack /= 3;
		int scale = 100 + (int)Mathf.Pow( (float)attack, 0.9f ) / 100;
		attack *= scale;
		attack /= 100;

		// Defense drops to 60 percent, rounded down, so 50 gives 30.
		defense = defender.GetDefense( isNight ) * 6 / 10;
	}

	public CQuestCreature GetAttacker() {
		return attacker;
	}
	
	public CQuestCreature GetDefender() {
		return defender;
	}
			
	public int GetAttack() {
		return attack;
	}
	
	public int GetDefense() {
		return defense;
	}
	
	public bool IsCritical() {
		return isCritical;
	}
	
	public bool IsGuarded() {
		return this.isGuarded;
	}
	
	public bool IsShielded() {
		return this.isShielded;
	}

	public bool IsEvaded() {
		return this.isEvaded;
	}
	
	public int GetSuperiority() {
		return this.superiority;
	}
}
