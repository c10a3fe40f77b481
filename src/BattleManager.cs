/*
 * Sets up the battle scene, starts it, and ends it at most once, on a win, a defeat or leaving. A
 * single static instance is kept; when player health reaches 0 the battle clock pauses and a
 * revive for gems or by ad is offered before defeat is accepted.
 */
using UnityEngine;

/// <summary>
/// The manager object that initializes the battle scene and handles general logic for the battle.
/// </summary>
public class BattleManager : MonoBehaviour
{
	static BattleManager instance = null;
	public static BattleManager Instance { get { return instance; } }

	#region Prefab

	public BattleInit battleInit;
	public ManaManager manaManager;
	public GainCardDealer dealer;
	public EnemyDeck enemyDeck;
	public CardHolder cardHolder;
	public BattleOverPanels overPanels;
	public ProjectileManager projectileManager;
	public BattleParticleManager particleManager;
	public BattleInfoLine infoLine;
	public TouchDetector detector;

	public BattleCameraShaker cameraShaker;
	#endregion

	#region Private variables

	bool battleFinished;

	#endregion

	#region Start

	void Awake()
	{
		// The first instance wins; later copies destroy their own game object.
		if(instance == null)
		{
			instance = this;
		}
		else if(instance != this)
		{
			Destroy(gameObject);
		}
	}

	void OnDestroy()
	{
		// Removes the health handler so the avatar no longer calls into a destroyed manager.
		if(Player.AdventureAvatar != null)
		{
			Player.AdventureAvatar.HealthChanged -= AvatarHealthChanged;
		}

		if(instance == this)
			instance = null;
	}

	void Start()
	{
		Player.AdventureAvatar.HealthChanged += AvatarHealthChanged;
		enemyDeck.AllEnemiesDeadEvent += AllEnemiesDead;

		battleInit.Init();

		detector.enabled = false;
		AudioManager.Instance.PlayMusicBattle();
	}

	void AvatarHealthChanged(int oldValue, int health)
	{
		if(health <= 0)
		{
			detector.enabled = false;
			Services.BattleTime.Pause = true;

			// The gem price grows with each gem revive: with a step of 10 and two past revives it
			// is 30; the ad option is offered only until it has been used once.
			int price = (Player.Adventure.RevivedByGemsCount + 1) * Player.Adventure.GemsRevivePriceStep;

			ImmortalUI.RevivePanel.Show(price, !Player.Adventure.RevivedWithAd, OnRevive, OnDie, 10);
		}
	}

	void OnRevive(bool usedGems)
	{
		Player.AdventureAvatar.Health = Player.AdventureAvatar.ReviveHealth;
    Player.AdventureAvatar.ClearCurse();
    Player.AdventureAvatar.ClearBless();

		if(usedGems)
		{
			Player.Adventure.RevivedByGemsCount++;
		}
		else
		{
			Player.Adventure.RevivedWithAd = true;
		}

		Services.BattleTime.Pause = false;
		detector.enabled = true;

		// AllEnemiesDead ignores a wipe while health is 0, so the check runs again after reviving.
		enemyDeck.CheckForAllDead();
	}

	void OnDie()
	{
		Services.BattleTime.Pause = false;

		BattleFinished(false);
	}

	void AllEnemiesDead()
	{
		if(Player.AdventureAvatar.Health > 0)
		{
			BattleFinished(true);
		}
	}

	void BattleFinished(bool won, string nextSceneName = "Adventure")
	{
		// Later calls do nothing, e.g. the wipe reported after DespawnAllEnemies kills the
		// remaining enemies.
		if(!battleFinished)
		{
			battleFinished = true;

			enemyDeck.DespawnAllEnemies();

			Player.Adventure.ComingFromBattle = true;
			Player.Adventure.BattleWon = won;

			Fader.Instance.FadeIn(1.5f).LoadLevel(nextSceneName).FadeOut(0.3f);
		}
	}

	#endregion

	#region Public methods

	public void StartBattle()
	{
		// Clears the finished flag, then starts mana, the enemies' decision loops and touch input.
		battleFinished = false;

		manaManager.StartManaRecharging();
		enemyDeck.StartBattle();

		detector.enabled = true;
	}

  public void CheatWin()
  {
    BattleFinished(true);
  }

  public void BackTapped()
  {
    BattleFinished(false, "MM");
  }


  #endregion
}
