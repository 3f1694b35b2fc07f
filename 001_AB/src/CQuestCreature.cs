/*
 * Abstract base for creatures placed on a quest grid map (players, monsters, town NPCs and
 * facilities), holding their grid cell, facing, 3D models and a floating condition UI of HP bar,
 * effect icons, move number, points label and color charge. Initialize must run first: it checks
 * its inputs, places the models, instantiates the condition prefab under "CreatureUI", finds its
 * child sprites and then resets all effect state, which every later setter relies on. Setters
 * record status, strengthening and timed parameter changes and show their icons. UpdateAtTurnEnd
 * counts their terms down and clears the expired ones. Update moves the UI over the model and lays
 * out the visible icons, reading hit points, counts and color charge from the abstract members
 * that subclasses supply.
 */
using System;
using UnityEngine;

public abstract class CQuestCreature
{
	/// <summary>
	/// Fixed by Initialize; an out-of-range value falls back to PLAYER.
	/// </summary>
	protected CQuestCreature.TYPE type;

	/// <summary>
	/// True for NPC and both facility types; such creatures hide all combat icons, and Update skips
	/// awaken effects and color charge for them.
	/// </summary>
	protected bool isTownCreature;

	/// <summary>
	/// Only stored and read here; Initialize resets both this and isAlreadyDamaged to false.
	/// </summary>
	private bool isAlreadyActed;

	private bool isAlreadyDamaged;

	protected CQuestMap map;

	/// <summary>
	/// Grid cell given to Initialize; SetLocation moves location but never this.
	/// </summary>
	private SVectorI2 initialLocation;

	/// <summary>
	/// Current grid cell; y holds the map's z coordinate. Panel position and UI draw depth are both
	/// derived from it.
	/// </summary>
	protected SVectorI2 location;

	private DIRECTION direction;

	/// <summary>
	/// Yaw in degrees last passed to SetRotation; facility types keep the default 0 until a
	/// rotation is set.
	/// </summary>
	private float rotation;

	/// <summary>
	/// Vertical offset above the model at which Update anchors the UI: the fixed default, the
	/// monster model's height, or 0 for facilities.
	/// </summary>
	protected float height;

	/// <summary>
	/// Controls whether the color charge base sprite shows and whether the condition root is
	/// shifted 26 units right when bit 2 of the USE_COLOR_CHARGE setting is on.
	/// </summary>
	protected bool isColorChargeValid;

	public const int MIN_PLAYER_MOVE_POWER = 1;

	public const int MAX_PLAYER_MOVE_POWER = 6;

	public const int NUM_PLAYER_MOVE_POWER = 6;

	public const int MIN_MAX_PLAYER_MOVE_POWER = 4;

	public const int MAX_MAX_PLAYER_MOVE_POWER = 6;

	public const int MIN_MAX_MONSTER_MOVE_POWER = 0;

	public const int MAX_MAX_MONSTER_MOVE_POWER = 6;

	private CGameData.STRENGTHENING strengtheningID;

	private int strengtheningPower;

	/// <summary>
	/// ClearReacting resets these two, but Update decides the reacting icon from the abstract
	/// GetReactingCount instead.
	/// </summary>
	private CGameData.REACTING reactID;

	private int reactingCount;

	private CGameData.STATUS statusID;

	private int statusTerm;

	/// <summary>
	/// Three slots each, index 0..2 meaning CHANGEABLE_TOP + index. The regular and Immediate
	/// tracks each hold a signed amount and a remaining term in turns, and they share one icon per
	/// slot, which stays while either term is above zero.
	/// </summary>
	private int[] arrayParameterDifference;

	private int[] arrayParameterDifferenceImmediate;

	private int[] arrayParameterTerm;

	private int[] arrayParameterTermImmediate;

	/// <summary>
	/// May be null; null entries are skipped everywhere. SetActive(int) shows one variant, while
	/// the position and rotation setters write to all of them.
	/// </summary>
	protected CModel[] arrayModel;

	/// <summary>
	/// Child of the scene's "CreatureUI" object, positioned in screen space by Update;
	/// conditionRoot is the instantiated prefab beneath it that holds every icon and is scaled by
	/// Update.
	/// </summary>
	protected GameObject uiRoot;

	protected GameObject conditionRoot;

	private UISprite hpBarBaseSpriteUI;

	private UISprite hpBarSpriteUI;

	private GameObject strengtheningSprite;

	private UISprite strengtheningSpriteUI;

	private GameObject reactingSprite;

	private UISprite reactingSpriteUI;

	private GameObject[] arrayParameterSprite;

	private UISprite[] arrayParameterSpriteUI;

	private GameObject awakenSprite;

	private UISprite awakenSpriteUI;

	private GameObject statusSprite;

	private UISprite statusSpriteUI;

	private UISprite moveSpriteUI;

	private GameObject requestPointBaseSprite;

	private UISprite requestPointBaseSpriteUI;

	private GameObject requestPointLabel;

	private UILabel requestPointLabelUI;

	private GameObject colorChargeBaseSprite;

	private UISprite colorChargeBaseSpriteUI;

	private GameObject colorChargeSprite;

	private UISprite colorChargeSpriteUI;

	private GameObject superioritySprite;

	private UISprite superioritySpriteUI;

	protected GameObject awakenEffect;

	protected GameObject awakenEffect1;

	protected GameObject awakenEffect2;

	/// <summary>
	/// Indexed by the STATUS value cast to int; entry 0 is null for NONE, which leaves the status
	/// icon without a sprite.
	/// </summary>
	private static readonly string[] arrayStatusSpriteName = new string[]
	{
		null,
		"04_icon_status_sleep",
		"04_icon_status_poison",
		"04_icon_status_slow",
		"dummy",
		"04_icon_status_invalid"
	};

	/// <summary>
	/// Indexed by STATUS; GetStatusName falls back to entry 0 for unsupported IDs.
	/// </summary>
	private static readonly string[] arrayStatusName = new string[]
	{
		string.Empty,
		"眠り",
		"毒",
		"スロウ",
		string.Empty,
		"状態異常無効"
	};

	/// <summary>
	/// Rows are indexed by PARAMETER value and columns by the three changeable slots; a true marks
	/// a slot that an effect on that parameter changes. For example, row 6 sets slots 0 and 1
	/// together, row 9 sets all three, and rows 0, 1 and 5 change nothing.
	/// </summary>
	protected static readonly bool[,] arraySingleParameter = new bool[,]
	{
		{
			false,
			false,
			false
		},
		{
			false,
			false,
			false
		},
		{
			true,
			false,
			false
		},
		{
			false,
			true,
			false
		},
		{
			false,
			false,
			true
		},
		{
			false,
			false,
			false
		},
		{
			true,
			true,
			false
		},
		{
			true,
			false,
			true
		},
		{
			false,
			true,
			true
		},
		{
			true,
			true,
			true
		}
	};

	/// <summary>
	/// Indexed [slot, 0 for a raise or 1 for a lowering], chosen from the sign of the stored
	/// difference.
	/// </summary>
	private static readonly string[,] arrayParameterSpriteName = new string[,]
	{
		{
			"04_icon_param_atk_0",
			"04_icon_param_atk_1"
		},
		{
			"04_icon_param_def_0",
			"04_icon_param_def_1"
		},
		{
			"04_icon_param_gth_0",
			"04_icon_param_gth_1"
		}
	};

	/// <summary>
	/// Indexed by PARAMETER; GetParameterName falls back to entry 0 for invalid IDs.
	/// </summary>
	private static readonly string[] arrayParameterName = new string[]
	{
		string.Empty,
		"ＨＰ",
		"攻撃力",
		"防御力",
		"採取力",
		"移動力"
	};

	public const int ICON_STATUS_X = 38;

	/// <summary>
	/// Indexed by STRENGTHENING cast to int; entry 0 is null for NONE.
	/// </summary>
	private static readonly string[] arrayStrengtheningSpriteName = new string[]
	{
		null,
		"04_icon_status_boost",
		"04_icon_status_guard"
	};

	public static bool IsTypeValid(CQuestCreature.TYPE type)
	{
		// NUM is only a count marker, so the range check depends on TYPE keeping PLAYER first and
		// NUM last.
		return type >= CQuestCreature.TYPE.PLAYER && type < CQuestCreature.TYPE.NUM;
	}

	/// <summary>
	/// Must run before any other member, because every setter and Update dereference the sprites,
	/// arrays and roots set up here.
	/// </summary>
	protected virtual void Initialize(CQuestCreature.TYPE type, int id, CQuestMap map, int nX, int nZ, DIRECTION direction, CModel[] arrayModel, bool isBattle, bool isExtended, bool isColorChargeValid, int level)
	{
		// Invalid arguments trigger an assert but do not abort: type falls back to PLAYER, the
		// cell to (0,0) and direction to DOWN, so setup always completes.
		if (!CQuestCreature.IsTypeValid(type))
		{
			Global.Assert(false);
			type = CQuestCreature.TYPE.PLAYER;
		}
		this.type = type;
		this.isTownCreature = (type == CQuestCreature.TYPE.NPC || type == CQuestCreature.TYPE.FACILITY_MODEL || type == CQuestCreature.TYPE.FACILITY_BILLBOARD);
		this.isAlreadyActed = false;
		this.isAlreadyDamaged = false;
		this.map = map;
		if (!CFixedMapData.IsLocationValid(nX, nZ))
		{
			Global.Assert(false);
			nX = 0;
			nZ = 0;
		}
		// Both the initial and the current cell start at the same grid position.
		this.initialLocation.x = nX;
		this.initialLocation.y = nZ;
		this.location.x = nX;
		this.location.y = nZ;
		if (!GameDefs.IsDirectionValid(direction))
		{
			Global.Assert(false);
			direction = DIRECTION.DIRECTION_DOWN;
		}
		this.direction = direction;
		// Players and NPCs get a fixed yaw, monsters face their direction, and facilities keep
		// rotation at its default.
		if (type == CQuestCreature.TYPE.PLAYER || type == CQuestCreature.TYPE.NPC)
		{
			this.rotation = -135f;
		}
		else if (type == CQuestCreature.TYPE.MONSTER)
		{
			this.rotation = CQuest.GetModelRotation(direction);
		}
		this.arrayModel = arrayModel;
		// ResetPosition and SetRotation assert on a null model array, so they run only when models
		// exist.
		if (arrayModel != null)
		{
			this.ResetPosition();
			this.SetRotation(this.rotation);
		}
		// Default anchor height, overridden below for monsters and facilities.
		this.height = (float)CGameData.GetFixedParameterData((int)DefsFixEnum.E_FIX_DEFS_ADJUST_PARAM_ID.PLAYER_HEIGHT).floatValue;
		if (type == CQuestCreature.TYPE.MONSTER)
		{
			CFixedMonsterData fixedMonsterData = CGameData.GetFixedMonsterData(id);
			if (Global.Assert(fixedMonsterData != null))
			{
				int modelID = fixedMonsterData.modelID;
				CFixedMonsterModelData fixedMonsterModelData = CGameData.GetFixedMonsterModelData(modelID);
				if (Global.Assert(fixedMonsterModelData != null))
				{
					this.height = (float)fixedMonsterModelData.height;
					// Monsters need a non-null arrayModel with a non-null first entry here, since
					// the model scale is applied to element 0 only.
					arrayModel[0].model.transform.SetLocalScale(fixedMonsterModelData.scale);
				}
			}
		}
		else if (type == CQuestCreature.TYPE.FACILITY_MODEL || type == CQuestCreature.TYPE.FACILITY_BILLBOARD)
		{
			this.height = 0f;
		}
		// The scene must contain an object named "CreatureUI"; the condition prefab differs
		// between monsters and every other type.
		GameObject gameObject = GameObject.Find("CreatureUI");
		this.uiRoot = NGUITools.AddChild(gameObject);
		this.uiRoot.name = "UIRoot";
		if (type == CQuestCreature.TYPE.MONSTER)
		{
			this.conditionRoot = NGUITools.AddChild(this.uiRoot, (GameObject)Resources.Load("Quest/Condition/MonsterCondition", typeof(GameObject)));
		}
		else
		{
			this.conditionRoot = NGUITools.AddChild(this.uiRoot, (GameObject)Resources.Load("Quest/Condition/PlayerCondition", typeof(GameObject)));
		}
		this.isColorChargeValid = isColorChargeValid;
		// With bit 2 of the setting on and color charge valid, the condition root shifts 26 units
		// right to make room; Update recalculates this shift every time it runs.
		if ((CGameData.GetFixedParameterData(CFixedParameterData.ID.USE_COLOR_CHARGE).intValue & 2) != 0 && isColorChargeValid)
		{
			this.conditionRoot.transform.SetLocalPosX(26f);
		}
		// Each child is looked up by name, so the prefab must contain all of them. Combat icons
		// start hidden for town creatures, and the effect clears below hide most of them again
		// anyway.
		Transform transform = this.conditionRoot.transform.FindChild("BaseSprite");
		this.hpBarBaseSpriteUI = transform.GetComponent<UISprite>();
		transform.gameObject.SetActive(!this.isTownCreature);
		transform = this.conditionRoot.transform.FindChild("HPBarSprite");
		this.hpBarSpriteUI = transform.GetComponent<UISprite>();
		transform.gameObject.SetActive(!this.isTownCreature);
		this.strengtheningSprite = this.conditionRoot.transform.FindChild("StrengtheningSprite").gameObject;
		this.strengtheningSpriteUI = this.strengtheningSprite.GetComponent<UISprite>();
		this.strengtheningSprite.SetActive(!this.isTownCreature);
		this.reactingSprite = this.conditionRoot.transform.FindChild("ReactingSprite").gameObject;
		this.reactingSpriteUI = this.reactingSprite.GetComponent<UISprite>();
		this.reactingSprite.SetActive(!this.isTownCreature);
		this.arrayParameterSprite = new GameObject[3];
		this.arrayParameterSpriteUI = new UISprite[3];
		for (int i = 0; i < 3; i++)
		{
			this.arrayParameterSprite[i] = this.conditionRoot.transform.FindChild("Parameter" + i + "Sprite").gameObject;
			this.arrayParameterSpriteUI[i] = this.arrayParameterSprite[i].GetComponent<UISprite>();
			this.arrayParameterSprite[i].SetActive(!this.isTownCreature);
		}
		this.awakenSprite = this.conditionRoot.transform.FindChild("AwakenSprite").gameObject;
		this.awakenSpriteUI = this.awakenSprite.GetComponent<UISprite>();
		this.awakenSprite.SetActive(!this.isTownCreature);
		this.statusSprite = this.conditionRoot.transform.FindChild("StatusSprite").gameObject;
		this.statusSpriteUI = this.statusSprite.GetComponent<UISprite>();
		this.statusSprite.SetActive(!this.isTownCreature);
		if (type == CQuestCreature.TYPE.MONSTER)
		{
			transform = this.conditionRoot.transform.FindChild("MoveSprite");
			this.moveSpriteUI = transform.GetComponent<UISprite>();
			// An extended monster uses arrayDropItem[2].level as its move value when that is
			// positive, otherwise its base move. The value is clamped to 0..6 and appended to the
			// sprite name: move 3 gives "04_prt_map_num_3", and a level of 9 is clamped to 6.
			int num = 0;
			CFixedMonsterData fixedMonsterData2 = CGameData.GetFixedMonsterData(id);
			if (Global.Assert(fixedMonsterData2 != null))
			{
				if (isExtended)
				{
					num = fixedMonsterData2.arrayDropItem[2].level;
					if (num <= 0)
					{
						num = fixedMonsterData2.move;
					}
				}
				else
				{
					num = fixedMonsterData2.move;
				}
			}
			num = Global.Range(num, 0, 6);
			this.moveSpriteUI.spriteName = "04_prt_map_num_" + num;
			this.requestPointBaseSprite = this.conditionRoot.transform.FindChild("RequestPointBaseSprite").gameObject;
			this.requestPointBaseSpriteUI = this.requestPointBaseSprite.GetComponent<UISprite>();
			this.requestPointLabel = this.conditionRoot.transform.FindChild("RequestPointLabel").gameObject;
			this.requestPointLabelUI = this.requestPointLabel.GetComponent<UILabel>();
			// Adjusted quest levels take priority: the QP value comes from the growth curve at
			// (adjusted level - 1). Otherwise a positive parameter shows as "pt"; for a boss it is
			// raised by arrayDropItem[2].level * level, so parameter 100, drop level 5 and level 3
			// give "115pt".
			if (CGameData.IsAdjustQuestLevel() && fixedMonsterData2.GetGeneralParameter() > 0)
			{
				this.requestPointLabelUI.text = CGameData.CalcLevelupQuestRiseStatus(fixedMonsterData2.GetGeneralParameter(), CFixedGrowthCurveData.ID.LEVELUP_QUEST_QP_VALUE, CGameData.GetAdjustQuestLevel() - 1) + "QP";
			}
			else if (fixedMonsterData2.GetGeneralParameter() > 0)
			{
				if (fixedMonsterData2.bossFlag)
				{
					this.requestPointLabelUI.text = string.Concat(new object[]
					{
						fixedMonsterData2.GetGeneralParameter() + fixedMonsterData2.arrayDropItem[2].level * level,
						"pt"
					});
				}
				else
				{
					this.requestPointLabelUI.text = fixedMonsterData2.GetGeneralParameter() + "pt";
				}
			}
			else
			{
				// With no points to show, both widgets are hidden and their references nulled so
				// that Update skips setting their depth.
				this.requestPointBaseSprite.gameObject.SetActive(false);
				this.requestPointLabelUI.gameObject.SetActive(false);
				this.requestPointBaseSpriteUI = null;
				this.requestPointLabelUI = null;
			}
		}
		else
		{
			// Non-monsters have no move number or points label; the null references make Update
			// skip them.
			this.moveSpriteUI = null;
			this.requestPointBaseSpriteUI = null;
			this.requestPointLabelUI = null;
		}
		// The color charge base follows isColorChargeValid, while the charge icon and superiority
		// arrow stay hidden until Update or SetSuperiority turns them on.
		this.colorChargeBaseSprite = this.conditionRoot.transform.FindChild("ColorChargeBaseSprite").gameObject;
		this.colorChargeBaseSprite.SetActive(isColorChargeValid);
		this.colorChargeBaseSpriteUI = this.colorChargeBaseSprite.GetComponent<UISprite>();
		this.colorChargeSprite = this.conditionRoot.transform.FindChild("ColorChargeSprite").gameObject;
		this.colorChargeSprite.SetActive(false);
		this.colorChargeSpriteUI = this.colorChargeSprite.GetComponent<UISprite>();
		this.superioritySprite = this.conditionRoot.transform.FindChild("SuperioritySprite").gameObject;
		this.superioritySprite.SetActive(false);
		this.superioritySpriteUI = this.superioritySprite.GetComponent<UISprite>();
		// These clears hide sprites, so they must follow the lookups above. The four parameter
		// arrays must be allocated before ClearParameter and ClearParameterImmediate write to
		// them.
		this.ClearStrengthening();
		this.ClearReacting();
		this.ClearStatus();
		this.arrayParameterDifference = new int[3];
		this.arrayParameterDifferenceImmediate = new int[3];
		this.arrayParameterTerm = new int[3];
		this.arrayParameterTermImmediate = new int[3];
		this.ClearParameter();
		this.ClearParameterImmediate();
		this.ClearParameterSprite();
	}

	public bool IsPlayer()
	{
		// Every type other than MONSTER, including NPC and facilities, counts as a player here;
		// this decides the model tilt in SetRotation and the sleep cap in SetStatus.
		return this.type != CQuestCreature.TYPE.MONSTER;
	}

	public bool IsAlreadyActed()
	{
		return this.isAlreadyActed;
	}

	public void SetAlreadyActed(bool isAlreadyActed)
	{
		this.isAlreadyActed = isAlreadyActed;
	}

	public bool IsAlreadyDamaged()
	{
		return this.isAlreadyDamaged;
	}

	public void SetAlreadyDamaged(bool isAlreadyDamaged)
	{
		this.isAlreadyDamaged = isAlreadyDamaged;
	}

	public SVectorI2 GetInitialLocation()
	{
		return this.initialLocation;
	}

	public SVectorI2 GetLocation()
	{
		return this.location;
	}

	/// <summary>
	/// Snaps the models to the centre of the new panel, discarding any offset set by
	/// SetPositionOffset.
	/// </summary>
	public void SetLocation(SVectorI2 location)
	{
		this.location = location;
		this.SetPosition(CQuest.GetPanelPosition(location));
	}

	public CGameData.STRENGTHENING GetStrengthening()
	{
		return this.strengtheningID;
	}

	public int GetStrengtheningPower()
	{
		return this.strengtheningPower;
	}

	/// <summary>
	/// An invalid ID triggers an assert and leaves the current strengthening untouched; a valid one
	/// replaces it whatever its power.
	/// </summary>
	public void SetStrengthening(CGameData.STRENGTHENING strengtheningID, int strengtheningPower)
	{
		if (!CGameData.IsStrengtheningValid(strengtheningID))
		{
			Global.Assert(false);
			return;
		}
		this.strengtheningID = strengtheningID;
		this.strengtheningPower = strengtheningPower;
		this.strengtheningSprite.SetActive(true);
		this.strengtheningSpriteUI.spriteName = CQuestCreature.arrayStrengtheningSpriteName[(int)strengtheningID];
	}

	public void ClearStrengthening()
	{
		this.strengtheningID = CGameData.STRENGTHENING.NONE;
		this.strengtheningPower = 0;
		this.strengtheningSprite.SetActive(false);
	}

	public CGameData.REACTING GetReacting()
	{
		return this.reactID;
	}

	/// <summary>
	/// Only turns on the icon; the next Update sets its visibility again from GetReactingCount.
	/// </summary>
	public void SetReactingSprite()
	{
		this.reactingSprite.SetActive(true);
	}

	public void ClearReacting()
	{
		this.reactID = CGameData.REACTING.NONE;
		this.reactingCount = 0;
		this.reactingSprite.SetActive(false);
	}

	public CGameData.STATUS GetStatus()
	{
		return this.statusID;
	}

	public int GetStatusTerm()
	{
		return this.statusTerm;
	}

	/// <summary>
	/// Rejected input (an invalid ID or a term of zero or less) keeps the current status. A valid
	/// status always overwrites the previous one, and NUM_SINGLE is first replaced by a random ID
	/// from Global.RandRange(1, 3).
	/// </summary>
	public void SetStatus(CGameData.STATUS statusID, int statusTerm)
	{
		if (!CGameData.IsStatusAilmentEffectValid(statusID))
		{
			Global.Assert(false);
			return;
		}
		if (statusTerm <= 0)
		{
			Global.Assert(false);
			return;
		}
		if (statusID == CGameData.STATUS.NUM_SINGLE)
		{
			statusID = (CGameData.STATUS)Global.RandRange(1, 3);
		}
		// Sleep longer than two turns is shortened: players are capped at 2, and boss monsters are
		// halved with a floor of 2, so a boss term of 7 becomes 3 and a term of 3 becomes 2.
		// Non-boss monsters keep the full term.
		if (statusID == CGameData.STATUS.SLEEP && statusTerm > 2)
		{
			if (this.IsPlayer())
			{
				statusTerm = 2;
			}
			CQuestMonster cQuestMonster = this as CQuestMonster;
			if (cQuestMonster != null && cQuestMonster.GetMonsterData().bossFlag)
			{
				statusTerm = Mathf.Max(2, statusTerm / 2);
			}
		}
		this.statusID = statusID;
		this.statusTerm = statusTerm;
		this.statusSprite.SetActive(true);
		this.statusSpriteUI.spriteName = CQuestCreature.arrayStatusSpriteName[(int)statusID];
	}

	public void ClearStatus()
	{
		this.statusID = CGameData.STATUS.NONE;
		this.statusTerm = 0;
		this.statusSprite.SetActive(false);
		// The sprite name is cleared as well, so a stale icon cannot reappear if the sprite is
		// re-enabled before a new status is set.
		this.statusSpriteUI.spriteName = null;
	}

	public static string GetStatusName(CGameData.STATUS statusID)
	{
		// INVALID is accepted here even when IsStatusValid rejects it; any other unsupported ID
		// maps to NONE.
		if (!CGameData.IsStatusValid(statusID) && statusID != CGameData.STATUS.INVALID)
		{
			Global.Assert(false);
			statusID = CGameData.STATUS.NONE;
		}
		return CQuestCreature.arrayStatusName[(int)statusID];
	}

	public int GetParameterDifference(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
			return 0;
		}
		// Only the three slots starting at CHANGEABLE_TOP are stored; the offset maps them to array
		// indices 0..2.
		int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
		if (num < 0 || num >= 3)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayParameterDifference[num];
	}

	/// <summary>
	/// Same slot mapping as GetParameterDifference, reading the Immediate track.
	/// </summary>
	public int GetParameterDifferenceImmediate(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
			return 0;
		}
		int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
		if (num < 0 || num >= 3)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayParameterDifferenceImmediate[num];
	}

	/// <summary>
	/// Remaining turns for the slot; UpdateAtTurnEnd decrements it and clears the slot when it
	/// reaches zero.
	/// </summary>
	public int GetParameterTerm(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
			return 0;
		}
		int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
		if (num < 0 || num >= 3)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayParameterTerm[num];
	}

	public int GetParameterTermImmediate(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
			return 0;
		}
		int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
		if (num < 0 || num >= 3)
		{
			Global.Assert(false);
			return 0;
		}
		return this.arrayParameterTermImmediate[num];
	}

	/// <summary>
	/// After validation, a lowering below -100 is clamped to -100. Each slot flagged in the
	/// parameter's arraySingleParameter row is replaced only if the new amount has a strictly
	/// larger magnitude. For example, a slot holding +20 hit by -30 becomes -30 with the lowered
	/// icon, but a second -30 changes nothing and does not refresh the term. Returns true if any
	/// slot changed.
	/// </summary>
	public bool SetParameter(CGameData.PARAMETER parameterID, int parameterDifference, int parameterTerm)
	{
		if (!CGameData.IsParameterEffectValid(parameterID))
		{
			Global.Assert(false);
			return false;
		}
		if (parameterDifference == 0)
		{
			Global.Assert(false);
			return false;
		}
		if (parameterDifference < -100)
		{
			Global.Assert(false);
			parameterDifference = -100;
		}
		if (parameterTerm <= 0)
		{
			Global.Assert(false);
			return false;
		}
		bool result = false;
		for (int i = 0; i < 3; i++)
		{
			if (CQuestCreature.arraySingleParameter[(int)parameterID, i])
			{
				if (Mathf.Abs(parameterDifference) > Mathf.Abs(this.arrayParameterDifference[i]))
				{
					result = true;
					this.arrayParameterDifference[i] = parameterDifference;
					this.arrayParameterTerm[i] = parameterTerm;
					this.arrayParameterSprite[i].SetActive(true);
					this.arrayParameterSpriteUI[i].spriteName = CQuestCreature.arrayParameterSpriteName[i, (parameterDifference >= 0) ? 0 : 1];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Same rules as SetParameter but without the -100 clamp, writing the Immediate track. Both
	/// tracks share one icon per slot, so whichever wins last decides the raise or lower variant.
	/// </summary>
	public bool SetParameterImmediate(CGameData.PARAMETER parameterID, int parameterDifference, int parameterTerm)
	{
		if (!CGameData.IsParameterEffectValid(parameterID))
		{
			Global.Assert(false);
			return false;
		}
		if (parameterDifference == 0)
		{
			Global.Assert(false);
			return false;
		}
		if (parameterTerm <= 0)
		{
			Global.Assert(false);
			return false;
		}
		bool result = false;
		for (int i = 0; i < 3; i++)
		{
			if (CQuestCreature.arraySingleParameter[(int)parameterID, i])
			{
				if (Mathf.Abs(parameterDifference) > Mathf.Abs(this.arrayParameterDifferenceImmediate[i]))
				{
					result = true;
					this.arrayParameterDifferenceImmediate[i] = parameterDifference;
					this.arrayParameterTermImmediate[i] = parameterTerm;
					this.arrayParameterSprite[i].SetActive(true);
					this.arrayParameterSpriteUI[i].spriteName = CQuestCreature.arrayParameterSpriteName[i, (parameterDifference >= 0) ? 0 : 1];
				}
			}
		}
		return result;
	}

	/// <summary>
	/// Clears only the stored amount and term; the icon is left to ClearParameterSprite, so
	/// UpdateAtTurnEnd can keep it while the other track is still running.
	/// </summary>
	public void ClearParameter(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
		}
		else
		{
			int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
			if (num < 0 || num >= 3)
			{
				Global.Assert(false);
			}
			else
			{
				this.arrayParameterDifference[num] = 0;
				this.arrayParameterTerm[num] = 0;
			}
		}
	}

	public void ClearParameterImmediate(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
		}
		else
		{
			int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
			if (num < 0 || num >= 3)
			{
				Global.Assert(false);
			}
			else
			{
				this.arrayParameterDifferenceImmediate[num] = 0;
				this.arrayParameterTermImmediate[num] = 0;
			}
		}
	}

	public void ClearParameterSprite(CGameData.PARAMETER parameterID)
	{
		if (!CGameData.IsTemporaryChangeableParameter(parameterID))
		{
			Global.Assert(false);
		}
		else
		{
			int num = parameterID - CGameData.PARAMETER.CHANGEABLE_TOP;
			if (num < 0 || num >= 3)
			{
				Global.Assert(false);
			}
			else
			{
				this.arrayParameterSprite[num].SetActive(false);
				this.arrayParameterSpriteUI[num].spriteName = null;
			}
		}
	}

	public void ClearParameter()
	{
		// Walks the three PARAMETER values starting at CHANGEABLE_TOP, matching array indices
		// 0..2.
		for (CGameData.PARAMETER parameterID = CGameData.PARAMETER.CHANGEABLE_TOP; parameterID < CGameData.PARAMETER.CHANGEABLE_TOP + 3; parameterID++)
		{
			this.ClearParameter(parameterID);
		}
	}

	public void ClearParameterImmediate()
	{
		for (CGameData.PARAMETER parameterID = CGameData.PARAMETER.CHANGEABLE_TOP; parameterID < CGameData.PARAMETER.CHANGEABLE_TOP + 3; parameterID++)
		{
			this.ClearParameterImmediate(parameterID);
		}
	}

	public void ClearParameterSprite()
	{
		for (CGameData.PARAMETER parameterID = CGameData.PARAMETER.CHANGEABLE_TOP; parameterID < CGameData.PARAMETER.CHANGEABLE_TOP + 3; parameterID++)
		{
			this.ClearParameterSprite(parameterID);
		}
	}

	public static string GetParameterName(CGameData.PARAMETER parameterID)
	{
		// Invalid IDs trigger an assert and map to NONE, which returns entry 0 of
		// arrayParameterName.
		if (!CGameData.IsParameterIDValid(parameterID))
		{
			Global.Assert(false);
			parameterID = CGameData.PARAMETER.NONE;
		}
		return CQuestCreature.arrayParameterName[(int)parameterID];
	}

	public void SetSuperiority(CGameData.COLOR_CHARGE baseColorCharge)
	{
		// A positive result from GetColorChargeSuperiority shows the up arrow, a negative one the
		// down arrow, and zero hides it. The arrow lasts until ClearSuperiority, which
		// UpdateAtTurnEnd calls every turn.
		int colorChargeSuperiority = CGameData.GetColorChargeSuperiority(baseColorCharge, this.GetColorCharge());
		if (colorChargeSuperiority > 0)
		{
			this.superioritySprite.SetActive(true);
			this.superioritySpriteUI.spriteName = "04_prt_arrow_up";
		}
		else if (colorChargeSuperiority < 0)
		{
			this.superioritySprite.SetActive(true);
			this.superioritySpriteUI.spriteName = "04_prt_arrow_down";
		}
		else
		{
			this.superioritySprite.SetActive(false);
		}
	}

	public void ClearSuperiority()
	{
		this.superioritySprite.SetActive(false);
	}

	public virtual void UpdateAtTurnEnd()
	{
		// The term is decremented first and then checked, so a status set with term 1 ends at the
		// very next call, while a term of 2 lasts through one call.
		if (this.statusTerm > 0)
		{
			this.statusTerm--;
		}
		if (this.statusTerm <= 0)
		{
			this.ClearStatus();
		}
		// The two tracks count down and expire independently; a slot's icon is hidden only once
		// both terms are zero. For example, regular term 1 and Immediate term 3 clear the regular
		// amount on this call but keep the icon for two more calls.
		for (int i = 0; i < 3; i++)
		{
			if (this.arrayParameterTerm[i] > 0)
			{
				this.arrayParameterTerm[i]--;
			}
			if (this.arrayParameterTermImmediate[i] > 0)
			{
				this.arrayParameterTermImmediate[i]--;
			}
			if (this.arrayParameterTerm[i] <= 0)
			{
				this.ClearParameter(CGameData.PARAMETER.CHANGEABLE_TOP + i);
			}
			if (this.arrayParameterTermImmediate[i] <= 0)
			{
				this.ClearParameterImmediate(CGameData.PARAMETER.CHANGEABLE_TOP + i);
			}
			if (this.arrayParameterTerm[i] <= 0 && this.arrayParameterTermImmediate[i] <= 0)
			{
				this.ClearParameterSprite(CGameData.PARAMETER.CHANGEABLE_TOP + i);
			}
		}
		this.ClearSuperiority();
	}

	/// <summary>
	/// Shows only the model at activeIndex and hides the rest; an out-of-range index hides all of
	/// them. The UI root is left as it is.
	/// </summary>
	public void SetActive(int activeIndex)
	{
		if (this.arrayModel == null)
		{
			return;
		}
		for (int i = 0; i < this.arrayModel.Length; i++)
		{
			CModel cModel = this.arrayModel[i];
			if (!(cModel == null))
			{
				cModel.model.SetActive(i == activeIndex);
			}
		}
	}

	public bool IsActive()
	{
		// Reflects the UI root, not the models, so it follows SetActive(bool) but not
		// SetActive(int).
		return this.uiRoot.activeInHierarchy;
	}

	public void SetActive(bool on)
	{
		// When there are no models this returns before the UI root is toggled.
		if (this.arrayModel == null)
		{
			return;
		}
		CModel[] array = this.arrayModel;
		for (int i = 0; i < array.Length; i++)
		{
			CModel cModel = array[i];
			if (!(cModel == null))
			{
				cModel.model.SetActive(on);
			}
		}
		this.uiRoot.SetActive(on);
	}

	public virtual Vector3 GetPosition()
	{
		if (this.arrayModel == null)
		{
			Global.Assert(false);
			return Vector3.zero;
		}
		// Uses the first non-null model, since SetPosition gives every model the same position.
		foreach (CModel current in this.arrayModel)
		{
			if (!(current == null))
			{
				return current.transform.position;
			}
		}
		Global.Assert(false);
		return Vector3.zero;
	}

	public virtual void SetPosition(Vector3 position)
	{
		if (this.arrayModel == null)
		{
			Global.Assert(false);
			return;
		}
		foreach (CModel current in this.arrayModel)
		{
			if (!(current == null))
			{
				current.transform.position = position;
			}
		}
	}

	public virtual void ResetPosition()
	{
		// Places the models at the centre of their current panel.
		this.SetPosition(CQuest.GetPanelPosition(this.GetLocation()));
	}

	public virtual Vector3 GetPositionOffset()
	{
		if (this.arrayModel == null)
		{
			Global.Assert(false);
			return Vector3.zero;
		}
		foreach (CModel current in this.arrayModel)
		{
			if (!(current == null))
			{
				// Measured from the centre of the current panel, so it is the inverse of
				// SetPositionOffset.
				return current.transform.position - CQuest.GetPanelPosition(this.GetLocation());
			}
		}
		Global.Assert(false);
		return Vector3.zero;
	}

	public virtual void SetPositionOffset(Vector3 offset)
	{
		if (this.arrayModel == null)
		{
			Global.Assert(false);
			return;
		}
		// The reset makes the offset relative to the panel centre rather than cumulative: two
		// calls with (0,1,0) leave the models one unit up, not two.
		this.ResetPosition();
		foreach (CModel current in this.arrayModel)
		{
			if (!(current == null))
			{
				current.transform.position += offset;
			}
		}
	}

	public DIRECTION GetDirection()
	{
		return this.direction;
	}

	public void SetDirection(DIRECTION direction)
	{
		// DIRECTION_ERROR is ignored, keeping the current direction and rotation.
		if (direction == DIRECTION.DIRECTION_ERROR)
		{
			return;
		}
		this.direction = direction;
		this.SetRotation(CQuest.GetModelRotation(direction));
	}

	public float GetRotation()
	{
		return this.rotation;
	}

	public void SetRotation(float rotation)
	{
		if (this.arrayModel == null)
		{
			Global.Assert(false);
			return;
		}
		// The yaw is stored before the per-model loop, so it is recorded even when every model
		// entry is null.
		this.rotation = rotation;
		foreach (CModel current in this.arrayModel)
		{
			if (!(current == null))
			{
				if (this.IsPlayer())
				{
					// Non-monsters are composed as tilt * yaw, so the model is yawed first and
					// then tilted 15 degrees about the fixed (1,0,-1) axis; monsters get yaw
					// alone.
					Quaternion rotation2 = Quaternion.AngleAxis(15f, new Vector3(1f, 0f, -1f));
					rotation2 *= Quaternion.Euler(0f, rotation, 0f);
					current.transform.rotation = rotation2;
				}
				else
				{
					current.transform.rotation = Quaternion.Euler(0f, rotation, 0f);
				}
			}
		}
	}

	public float GetHeight()
	{
		return this.height;
	}

	/// <summary>
	/// Rebuilds the whole condition UI from current state, so icon visibility changes made by the
	/// setters are positioned here.
	/// </summary>
	public virtual void Update(float cameraSizeRate, bool isNight)
	{
		int num = 0;
		// The UI is anchored at the model position raised by height, converted to screen space.
		Vector3 position = CQuest.ConvertWorldToScreenPosition(this.GetPosition() + Vector3.up * this.height);
		this.uiRoot.transform.localPosition = position;
		// Camera rates below 0.6 shrink the UI by the same factor, so 0.4 gives scale 0.4, while
		// 0.8 gives 1.
		float num2 = (cameraSizeRate < 0.6f) ? cameraSizeRate : 1f;
		Vector3 localScale = new Vector3(num2, num2, num2);
		// Draw depth comes from the grid cell. Bases use depth, icons depth + 1 and the points
		// label depth + 3, so creatures on different cells layer consistently.
		int depth = CQuestCreatureUIDepth.GetDepth(this.location.x, this.location.y);
		this.conditionRoot.transform.localScale = localScale;
		this.hpBarBaseSpriteUI.depth = depth;
		this.hpBarSpriteUI.fillAmount = (float)this.GetHitPoint() / (float)this.GetMaxHitPoint();
		this.hpBarSpriteUI.depth = depth + 1;
		// num counts the visible icons; each one is placed at -80 + num * 38 in the order
		// parameter slots, status, strengthening, reacting, awaken. For example, with slot 1 and
		// status active, slot 1 sits at -80 and status at -42.
		for (int i = 0; i < 3; i++)
		{
			this.arrayParameterSpriteUI[i].depth = depth + 1;
			if (this.arrayParameterSprite[i].activeSelf)
			{
				this.arrayParameterSpriteUI[i].transform.SetLocalPosX((float)(-80 + num * 38));
				num++;
			}
		}
		this.statusSpriteUI.depth = depth + 1;
		if (this.statusSprite.activeSelf)
		{
			this.statusSpriteUI.transform.SetLocalPosX((float)(-80 + num * 38));
			num++;
		}
		this.strengtheningSpriteUI.depth = depth + 1;
		if (this.strengtheningSprite.activeSelf)
		{
			this.strengtheningSpriteUI.transform.SetLocalPosX((float)(-80 + num * 38));
			num++;
		}
		// The reacting and awaken icons follow the subclass counts each time, overriding any
		// earlier SetActive call on them.
		if (this.GetReactingCount() > 0)
		{
			this.reactingSprite.SetActive(true);
			this.reactingSpriteUI.depth = depth + 1;
			if (this.reactingSprite.activeSelf)
			{
				this.reactingSpriteUI.transform.SetLocalPosX((float)(-80 + num * 38));
				num++;
			}
		}
		else
		{
			this.reactingSprite.SetActive(false);
		}
		if (this.GetAntiBadCount() > 0)
		{
			this.awakenSprite.SetActive(true);
			this.awakenSpriteUI.depth = depth + 1;
			if (this.awakenSprite.activeSelf)
			{
				this.awakenSpriteUI.transform.SetLocalPosX((float)(-80 + num * 38));
				num++;
			}
		}
		else
		{
			this.awakenSprite.SetActive(false);
		}
		if (this.moveSpriteUI != null)
		{
			this.UpdateMoveSpriteUI(this.moveSpriteUI, isNight);
			this.moveSpriteUI.depth = depth + 1;
		}
		if (this.requestPointBaseSpriteUI != null)
		{
			this.requestPointBaseSpriteUI.depth = depth;
		}
		if (this.requestPointLabelUI != null)
		{
			this.requestPointLabelUI.depth = depth + 3;
		}
		if (!this.isTownCreature)
		{
			// Awaken effects apply only to PLAYER: awaken level 0 shows awakenEffect, 1
			// awakenEffect1 and 2 awakenEffect2, with the others hidden. A missing base effect
			// raises a warning, but missing higher effects do not.
			if (this.type == CQuestCreature.TYPE.PLAYER)
			{
				if (this.GetAwaked() == 0)
				{
					if (this.awakenEffect != null)
					{
						this.awakenEffect.SetActive(true);
					}
					else
					{
						Global.Warn();
					}
				}
				else if (this.awakenEffect != null)
				{
					this.awakenEffect.SetActive(false);
				}
				else
				{
					Global.Warn();
				}
				if (this.GetAwaked() == 1)
				{
					if (this.awakenEffect1 != null)
					{
						this.awakenEffect1.SetActive(true);
					}
				}
				else if (this.awakenEffect1 != null)
				{
					this.awakenEffect1.SetActive(false);
				}
				if (this.GetAwaked() == 2)
				{
					if (this.awakenEffect2 != null)
					{
						this.awakenEffect2.SetActive(true);
					}
				}
				else if (this.awakenEffect2 != null)
				{
					this.awakenEffect2.SetActive(false);
				}
			}
			this.colorChargeBaseSpriteUI.depth = depth;
			CGameData.COLOR_CHARGE colorCharge = this.GetColorCharge();
			// Without a color charge both charge sprites are hidden and, with setting bit 2 on,
			// the 26-unit shift set in Initialize is undone.
			if (colorCharge == CGameData.COLOR_CHARGE.NONE)
			{
				if ((CGameData.GetFixedParameterData(CFixedParameterData.ID.USE_COLOR_CHARGE).intValue & 2) != 0)
				{
					this.conditionRoot.transform.SetLocalPosX(0f);
				}
				this.colorChargeBaseSprite.SetActive(false);
				this.colorChargeSprite.SetActive(false);
			}
			else
			{
				if ((CGameData.GetFixedParameterData(CFixedParameterData.ID.USE_COLOR_CHARGE).intValue & 2) != 0)
				{
					this.conditionRoot.transform.SetLocalPosX((!this.isColorChargeValid) ? 0f : 26f);
				}
				this.colorChargeBaseSprite.SetActive(this.isColorChargeValid);
				this.colorChargeSprite.SetActive(true);
				// The attribute icon name ends in the COLOR_CHARGE value as an integer.
				this.colorChargeSpriteUI.spriteName = "90_icon_attribute_s_" + (int)colorCharge;
				this.colorChargeSpriteUI.depth = depth + 1;
			}
		}
		this.superioritySpriteUI.depth = depth;
	}

	public virtual void Remove()
	{
		// Destroys the condition UI but not the uiRoot object above it. Model entries are nulled
		// as they are destroyed, so a repeated call skips them.
		NGUITools.Destroy(this.conditionRoot);
		this.conditionRoot = null;
		if (this.arrayModel == null)
		{
			return;
		}
		for (int i = 0; i < this.arrayModel.Length; i++)
		{
			if (!(this.arrayModel[i] == null))
			{
				this.arrayModel[i].Destroy();
				this.arrayModel[i] = null;
			}
		}
	}

	/// <summary>
	/// Update relies on GetHitPoint, GetMaxHitPoint, GetReactingCount, GetAntiBadCount, GetAwaked,
	/// GetColorCharge and UpdateMoveSpriteUI; SetSuperiority relies on GetColorCharge.
	/// </summary>
	public abstract int GetCharacterID();

	public abstract int GetAttack(bool isNight);

	public abstract int GetDefense(bool isNight);

	public abstract void UpdateMoveSpriteUI(UISprite moveSpriteUI, bool isNight);

	public abstract int GetCriticalProbability();

	public abstract int GetDamageAbsorbRate();

	public abstract int GetDamageDecoilRate();

	public abstract int GetStatusAilmentProbability(CGameData.STATUS status);

	public abstract int GetStatusAilmentTerm(CGameData.STATUS status);

	public abstract int GetParameterChangeValue(CGameData.PARAMETER parameter);

	public abstract int GetParameterChangeValueImmediate(CGameData.PARAMETER parameter);

	public abstract int GetParameterChangeTerm(CGameData.PARAMETER parameter);

	public abstract int GetParameterChangeTermImmediate(CGameData.PARAMETER parameter);

	public abstract CGameData.SPECIES GetSpecies();

	public abstract CGameData.COLOR_CHARGE GetColorCharge();

	public abstract int GetMaxHitPoint();

	public abstract int GetHitPoint();

	public abstract int SetHitPoint(int value);

	public abstract void AddHitPoint(int value);

	public abstract void SubHitPoint(int value);

	public abstract int GetReactingCount();

	public abstract int GetAntiBadCount();

	public abstract int GetAwaked();

	public abstract void SetMotionID(MOTION_ID motionID);

	/// <summary>
	/// Order matters: IsTypeValid treats PLAYER through the value before NUM as valid.
	/// </summary>
	public enum TYPE
	{
		PLAYER,
		MONSTER,
		NPC,
		FACILITY_MODEL,
		FACILITY_BILLBOARD,
		NUM
	}
}
