/*
 * Creates the healer and attacker units once and connects four UI buttons. Button 1 drops a fire
 * projectile from above the left side of the view. Buttons 2 and 3 send in the healer and the
 * attacker with a buff icon. Button 4 spends Candy and shows an invincibility icon. Initialize
 * must run before PrepareSupportFire and before any button or stage event, because those use the
 * created units.
 */
using System;
using UnityEngine;


public class SupportFireHandler
{
	private SupportFireFlyHealer flyHealer;
	private SupportFireFlyAttacker flyAttacker;

	/// <summary>
	/// The healer sits at index 0 and the attacker at index 1; ListenToStageChangeEvent walks both.
	/// </summary>
	private SupportFireBattler[] battlers;

	/// <summary>
	/// These drop-fire values are set in Initialize but not read in this class.
	/// </summary>
	public float DropFireAffect { get; private set; }
	public int DropFireAffectCount { get; private set; }
	public float DropFireAffectPeriod { get; private set; }

    public void Initialize()
    {
        battlers = new SupportFireBattler[2];

		SupportFireBattler tempSupportFireBattler;
		tempSupportFireBattler = createSupportFireBattler(App.Instance.FXElements.SupportFireFlyHealer.gameObject, eSupportFireBattlerState.Spawn);
		// The as cast yields null if the prefab carries a different SupportFireBattler subclass.
		flyHealer = tempSupportFireBattler as SupportFireFlyHealer;
		battlers[0] = flyHealer;

		tempSupportFireBattler = createSupportFireBattler(App.Instance.FXElements.SupportFireFlyAttacker.gameObject, eSupportFireBattlerState.Spawn);
		flyAttacker = tempSupportFireBattler as SupportFireFlyAttacker;
		battlers[1] = flyAttacker;

		// Drop Fire Affect

		DropFireAffect = 1.0f;
		DropFireAffectCount = 4;
		DropFireAffectPeriod = 0.4f;
    }

	public void PrepareSupportFire()
	{
		UISupportFires uiSupportFires = GameHost.Bind.Battle.UISupportFires;
		uiSupportFires.OnClickSupportFire1Broadcaster.Subscribe(ListenToSupportFire1ButtonEvent);
		uiSupportFires.OnClickSupportFire2Broadcaster.Subscribe(ListenToSupportFire2ButtonEvent);
		uiSupportFires.OnClickSupportFire3Broadcaster.Subscribe(ListenToSupportFire3ButtonEvent);
		uiSupportFires.OnClickSupportFire4Broadcaster.Subscribe(ListenToSupportFire4ButtonEvent);
	}

	/// <summary>
	/// Only active units are handled: a unit already leaving is deactivated at once, and any other
	/// is reset to Spawn at the left edge.
	/// </summary>
	public void ListenToStageChangeEvent()
	{
		for (int i = 0; i < battlers.Length; i++)
		{
			if (battlers[i].IsActivate)
			{
				if (battlers[i].CurrentState == eSupportFireBattlerState.ExitBattle)
				{
					battlers[i].ExitTheBattle();
				}
				else
				{
					battlers[i].SetStageChangeStatus();
				}
			}
		}
	}

	public void ListenToSupportFire1ButtonEvent()
	{
		Camera battleCamera = App.Instance.BattleCamera;

		var orthoSize = battleCamera.orthographicSize;
		var quarterOfOrthoSize = orthoSize * 0.75f;

		// 0.55 of the width puts the start just past the left view edge at 0.5; the target x is 25
		// units to the right of it.
		float popX = battleCamera.transform.position.x - GameHost.GameScreen.BattleWorldWidth*0.55f;
		// Example: with orthoSize 5 and the camera at y=0, popY = 0 + 5 + 3.75 = 8.75, above the
		// top edge at 5.
		float popY = battleCamera.transform.position.y + orthoSize + quarterOfOrthoSize;
		float targetPosY = GameHost.BattleLaneHandler[3].y;

		var resource = GameHost.ProjectileResFactory[eProjectileType.SupportFire_DropFire];
		// A new instance is created on every press instead of taken from a pool; the death
		// callback destroys it.
		var projectile = GameObjectCreator.Instantiate<ProjectilePlayer>(resource.ProjectilePrefab.gameObject, new Vector3(popX, popY, 0.0f));

		var attr = getDropFireProjectileAttr(projectile, popX +25.0f, targetPosY);
		projectile.Initialize(resource, attr);

		projectile.Play();
        GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Support_Dropfire");

	}

	public void ListenToSupportFire2ButtonEvent()
	{
		flyHealer.EnterTheBattle();

		GameHost.Bind.Battle.BuffIconHandler.ActiveBuffIcon(eBuffIconType.SupportFire_Healer, flyHealer.Duration);

		GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Support_Healer");
	}

	public void ListenToSupportFire3ButtonEvent()
	{
		flyAttacker.EnterTheBattle();

		GameHost.Bind.Battle.BuffIconHandler.ActiveBuffIcon(eBuffIconType.SupportFire_Attacker, flyAttacker.Duration);
		GameHost.PlaySFX(eSFX_Priority.Normal, "Battle_Support_Attacker");
	}

    public void ListenToSupportFire4ButtonEvent()
    {
		// Subtracts InvincibilityCost from Candy, then starts only the buff icon for the
		// configured duration.
		UserProperty.Candy.Value -= GameHost.GameDB.InvincibilityCost;

		float duration = GameHost.GameDB.GetInvincibilityDuration();
		GameHost.Bind.Battle.BuffIconHandler.ActiveBuffIcon(eBuffIconType.AT_Field, duration);
    }

	/// <summary>
	/// The order matters: Initialize sets values and the pool, InitializeFSMStates fills StateList,
	/// and InitializeState enters the first state. The object is spawned at the origin under
	/// SupportFireBattlerTrans and left inactive until EnterTheBattle.
	/// </summary>
	private SupportFireBattler createSupportFireBattler(GameObject prefab, eSupportFireBattlerState state)
	{
		var go = GameObjectCreator.Instantiate(prefab, Vector3.zero, GameHost.Bind.Battle.SupportFireBattlerTrans);
		var supportFireBattler = go.GetComponent<SupportFireBattler>();

		supportFireBattler.Initialize();
        supportFireBattler.InitializeFSMStates();
		supportFireBattler.InitializeState(state);

		supportFireBattler.gameObject.SetActive(false);

		return supportFireBattler;
	}

	ProjectileAttr getDropFireProjectileAttr(ProjectilePlayer player, float targetPosX, float targetPosY)
	{
		var attr = GameHost.GameDB.GetProjectileAttr(eProjectileType.SupportFire_DropFire);
		attr.Player = player;
		attr.TargetPosition = new Vector3(targetPosX, targetPosY, 0);

		// Because this projectile is not pooled, its GameObject is destroyed when it dies.
		attr.OnProjectilePlayerDeath = (projectilePlayer) => 
        {
			UnityEngine.Object.Destroy(projectilePlayer.gameObject);
		};

		return attr;
	}
}
