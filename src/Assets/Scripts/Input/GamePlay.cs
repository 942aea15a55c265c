/*
 * Runs one gameplay scene from level choice to stage end. Start builds a Basic, Survival or
 * Tutorial mode object for the mode that Awake copied from Main, shows that mode's selection UI
 * and puts GameState in SelectLevel. The level button then spawns the player and pet, reads that
 * level's table row for the monster cap, play time, boss time and lives, and switches to Play.
 * FixedUpdate does work only in Play: it feeds time to the mode, runs a half-second tick and
 * expires picked-up items. Player, zombie and mode code call the public methods to fire bullets,
 * spawn the boss, apply items and end the stage, which pays coins, saves user data and changes
 * scene through Main.
 */
using UnityEngine;
using System.Collections.Generic;

[RequireComponent(typeof(ObjectManager))]
[RequireComponent(typeof(UnitEditor))]
public class GamePlay : Scene
{
	#region variable
	/// <summary>
	/// Seconds of play time collected before the mode's FixedUpdate and the unit-count check run,
	/// so those run about twice a second rather than on every physics step.
	/// </summary>
	const float					m_frameUpdateTime = 0.5f;
	/// <summary>
	/// Seconds a picked-up item lasts before FixedUpdate removes its aura and resets m_pickUpItem
	/// to None.
	/// </summary>
	const float					m_itemSustainTime = 10f;
	const int					m_survivalModeIndex = 4;
	[SerializeField]
	private string				m_playerName;
	/// <summary>
	/// When false, CreateBoss and CheckUnitCount do nothing, so no boss and no unit-count checks
	/// happen in this scene.
	/// </summary>
	[SerializeField]
	private bool					m_isCreateMonster = true;
	[SerializeField]
	private TextMesh				m_timeText;
	[SerializeField]
	private TextMesh				m_milliSecond;
	[SerializeField]
	private TextMesh				m_bestTime;
	[SerializeField]
	private GameObject			m_selectLevelUI;
	[SerializeField]
	private GameObject			m_tutorialUI;
	[SerializeField]
	private Joystick				m_MoveJoystick;
	[SerializeField]
	private Joystick				m_RotationJoystick;
	[SerializeField]
	private ParticleElement		m_shoesAura;
	[SerializeField]
	private ParticleElement		m_gunAura;
	[SerializeField]
	private ParticleElement		m_missionFailEffect;
	[SerializeField]
	private StageEvent			m_stageEvent;
	[SerializeField]
	private InputManager			m_inputManager;
	[SerializeField]
	private List<Image>			m_lifeImage = new List<Image>();
	[SerializeField]
	private GameObject			m_skillButton;
	[SerializeField]
	private GameObject			m_wantedImage;
	
	/// <summary>
	/// One skill use per scene: ClickSkill clears this and no code here sets it back.
	/// </summary>
	private bool					m_isSkill = true;
	/// <summary>
	/// Table unit count for the chosen level. ChangeUnitCount adds to this base rather than to the
	/// current cap, so difficulty steps don't stack: a base of 20 with AddUnit2 = 5 gives a cap of
	/// 25 at Hard, whether or not Normal came first.
	/// </summary>
	private int 					m_originalMaxMonsterCount;
	private UnitEditor 			m_monsterEditor;
	private ObjectManager 		m_objectManager;
	
	private GameObject			m_playerObject;
	private GameObject			m_pet;
	private Player				m_player;
	
	private GamePlayMode 		m_playMode;
	/// <summary>
	/// Difficulty that follows from the level the player picked, set once in InitGameInfo.
	/// m_playGameDifficult below is the one that SetGameDifficult changes during play.
	/// </summary>
	private GameDifficult		m_UserSelectDifficult;
	private GameDifficult		m_playGameDifficult = GameDifficult.Easy;
	private GameMode				m_gameMode;
	/// <summary>
	/// Item now in effect, with None meaning no item. BulletPower, CreateBullet and the FixedUpdate
	/// expiry timer all read it.
	/// </summary>
	private ItemKind 			m_pickUpItem;
	private int					m_bulletPower = 1;
	private bool 				m_isNewRecord;
	/// <summary>
	/// Seconds since the current item took effect. ClickSkill starts it at 5, so the skill's shoes
	/// effect lasts only the remaining 5 of the 10 seconds.
	/// </summary>
	private float 				m_itemSustainDeltaTime;
	/// <summary>
	/// Accumulator for the half-second tick; it is reset to 0 after each tick.
	/// </summary>
	private float 				m_deltaTime;
	private int 					m_maxMonsterCount;
	private int					m_stageLevel;
	
	private List<ItemElement> 	m_equipItems = new List<ItemElement>();
	#endregion
	
	//Init
	public override void Awake()
	{
		base.Awake();
		
		m_main.CurrentScene = this;
		
		m_monsterEditor = GetComponent<UnitEditor>();
		m_objectManager = GetComponent<ObjectManager>();
		
		m_monsterEditor.PlayScene = this;
		m_playMode = m_main.PlayMode;
	}
	
	//Properties
	public int BulletPower
	{
		// The Gun item doubles the power that is read, so a stored 1 reads as 2. The setter stores
		// the base value, so the doubling goes away once the item expires.
		get
		{
			if(ItemKind.Gun == m_pickUpItem)
			{
				return m_bulletPower * 2;	
			}
			return m_bulletPower;
		}
		set
		{
			m_bulletPower = value;
		}
	}
	
	public GamePlayMode PlayMode{ get{ return m_playMode; } set{ m_playMode = value; } }
	public GameDifficult SelectGameDifficult{ get{ return m_UserSelectDifficult; } }
	public GameDifficult GameDifficult{ get{ return m_playGameDifficult; } }
	
	public ItemKind PickUpState
	{
		get
		{
			return m_pickUpItem;			
		}
	}
	
	public Vector3 PlayerPosition
	{
		get
		{
			// Valid only after CreatePlayer has run, since m_playerObject is first assigned there.
			return m_playerObject.transform.position;
		}
	}
	
	//Functions
	

	
	//Button - Callback
	private void SelectGameMode(string parameter)
	{ 
		// Button callback whose parameter is the level number as text; int.Parse throws on
		// non-numeric text. It hides all three selection panels, whichever was shown, and then
		// enters Play, which lets FixedUpdate start running.
		int selectedLevel		= int.Parse(parameter);
		
		InitGameInfo(selectedLevel);
		m_selectLevelUI.SetActiveRecursively(false);
		m_tutorialUI.SetActiveRecursively(false);
		m_wantedImage.SetActiveRecursively(false);
		GameState.Instance.ChangeState(GamePlayState.Play);
	}
	
	//Call By Game Manager
	private void InitStage(GamePlayMode mode)
	{
		// Each mode gets its own mode object with a back-reference to this scene. Survival also
		// zeroes the play time, shows the stored best time and the wanted image. Basic and
		// Tutorial hide the best-time panel and show their own selection panel. All three leave
		// GameState in SelectLevel until a level is chosen.
		switch(mode)
		{
			case GamePlayMode.Basic:
				m_gameMode = new Basic();
				m_gameMode.PlayScene = this;
				
				GameState.Instance.ChangeState(GamePlayState.SelectLevel);
				m_bestTime.transform.parent.gameObject.SetActiveRecursively(false);
				m_selectLevelUI.SetActiveRecursively(true);
				break;
			case GamePlayMode.Survival:
				m_gameMode = new Survival();
				m_gameMode.PlayScene = this;
				
				m_gameMode.GamePlayTime = 0f;
				
				m_bestTime.transform.parent.gameObject.SetActiveRecursively(true);
				
				m_bestTime.text = GlobalFunction.Instance.UpdateTime(m_main.BestTime);
				
				m_wantedImage.SetActiveRecursively(true);
				
				GameState.Instance.ChangeState(GamePlayState.SelectLevel);
				
				break;
			case GamePlayMode.Tutorial:
				m_gameMode = new Tutorial();
				m_gameMode.PlayScene = this;
				
				GameState.Instance.ChangeState(GamePlayState.SelectLevel);
				m_bestTime.transform.parent.gameObject.SetActiveRecursively(false);
				m_tutorialUI.SetActiveRecursively(true);
				break;
		}
		
		m_gameMode.Start();
	}
	
	private void InitGameInfo(int stagelevel)
	{
		// InitUnit must run first because it creates m_player, which the Life assignment and
		// CheckPlayerLife use.
		InitUnit(stagelevel);
		
		StageLevelProperty levelProperty 	= Shared.Table.Table<StageLevelProperty>.GetProperty(stagelevel);
		m_gameMode.BossCreateTime 		= levelProperty.QueenSpawnTime;
		
		// The cap is set through ChangeMaxMonsterCount so that ObjectManager gets the same value.
		m_originalMaxMonsterCount			= levelProperty.UnitCount;
		ChangeMaxMonsterCount(m_originalMaxMonsterCount);
		m_gameMode.GamePlayTime	 			= levelProperty.PlayTime;
		m_player.Life						= levelProperty.Life;
		m_stageLevel						= stagelevel;
		
		switch(stagelevel)
		{
			case GameLevel.Easy:
				m_UserSelectDifficult = GameDifficult.Easy;
				break;
			case GameLevel.Normal:
				m_UserSelectDifficult = GameDifficult.Normal;
				break;
			case GameLevel.Hard:
				m_UserSelectDifficult = GameDifficult.Hard;
				break;
			case GameLevel.Survival:
				m_UserSelectDifficult = GameDifficult.None;
				break;
			case GameLevel.Tutorial:
				m_UserSelectDifficult = GameDifficult.Tutorial;
				break;
			default:
				m_UserSelectDifficult = GameDifficult.None;
				break;
		}
		
		// Createitem reads m_UserSelectDifficult, so it must follow the switch that sets it.
		Createitem();
		CheckPlayerLife();
		
		m_main.PlayDifficult = m_UserSelectDifficult;
		
		SoundManager.Instance.PlaySound("gamestart");
	}
	
	private void InitUnit(int gameLevel)
	{
		// The player must exist before the pet, because the pet is placed from and follows the
		// player's transform.
		CreatePlayer();
		CreatePet();
		
		// Reparenting the auras under the player makes them move with it.
		if(null != m_gunAura)
			m_gunAura.gameObject.transform.parent = m_player.transform;
		if(null != m_shoesAura)
			m_shoesAura.gameObject.transform.parent = m_player.transform;
		
		m_inputManager.InitPlayer();

		m_monsterEditor.SetMonsterCreationPercent(gameLevel);
	}

	private void CreatePlayer()
	{
		// The same name is both the resource to load and the name of the new object, which is
		// parented under this scene object. Equipment chosen in Main is attached before play.
		m_playerObject					=	ResourceManager.Instance.CreateObject(m_playerName);
		m_playerObject.name				= m_playerName;
		m_playerObject.transform.parent	= gameObject.transform;
		m_player						= m_playerObject.GetComponent<Player>();
		m_player.PlayScene				= this;
		
		m_equipItems						= m_main.EquipItemList;
		m_playerObject.GetComponent<PartsSystem>().AttachEquipItem(m_playerObject, m_equipItems);
	}
	
	private void CreatePet()
	{
		// No pet unless Main.IsPet is set. Otherwise the pet is put one unit behind the player,
		// facing the same way.
		if(!m_main.IsPet)
		{
			return;	
		}
		
		m_pet = ResourceManager.Instance.CreateObject("pet");
		m_pet.GetComponent<Pet>().TargetTransform = m_playerObject.transform;
		m_pet.transform.position = m_playerObject.transform.position + m_playerObject.transform.forward * -1;
		m_pet.transform.forward = m_playerObject.transform.forward;
	}
	
	//Call By Framework
	public void UpdateTime(string timeText, string milliSecond)
	{
		m_timeText.text = timeText;
		m_milliSecond.text = milliSecond;
	}
	
	public void SetGameDifficult(GameDifficult difficult)
	{
		// Easy keeps the table cap. Normal, Hard and Expert raise the cap through ChangeUnitCount.
		// Expert also turns both timer texts red and switches observed units to chase behaviour.
		m_playGameDifficult 	= difficult;
		
		switch(m_playGameDifficult)
		{
			case GameDifficult.Easy:
				break;
			case GameDifficult.Normal:
				ChangeUnitCount(GameLevel.Normal);
				break;
			case GameDifficult.Hard:
				ChangeUnitCount(GameLevel.Hard);
				break;
			case GameDifficult.Expert:
				ChangeUnitCount(GameLevel.Expert);
				m_timeText.gameObject.GetComponent<MeshRenderer>().sharedMaterial = ResourceManager.Instance.RetrieveMaterial("font_red");
				m_milliSecond.gameObject.GetComponent<MeshRenderer>().sharedMaterial = ResourceManager.Instance.RetrieveMaterial("font_red");
				m_objectManager.SetObserverUnitAiTypeChase();
				break;
		}
	}

	public void CreateBoss()
	{
		// Boss music still plays when m_objectManager is null, but not when monster creation is
		// off.
		if(!m_isCreateMonster)
		{
			return;	
		}
		
		if(null != m_objectManager)
		{
			m_objectManager.CreateBoss();
		}

		SoundManager.Instance.PlayMusic("bgm_boss");
	}

	public void CreateBullet(HandType type)
	{
		// The Gun item switches the bullet resource to the power version. Both hands use the
		// player's facing and yaw, and each uses its own gun point and position.
		switch(type)
		{
			case HandType.Right:
				if(ItemKind.Gun == m_pickUpItem)
				{
					m_objectManager.CreateBullet("powerbullet", m_player.RightGunPoint, m_player.Forward, m_player.transform.localEulerAngles.y, m_player.RightGunPos);
				}
				else
				{
					m_objectManager.CreateBullet("bullet", m_player.RightGunPoint, m_player.Forward, m_player.transform.localEulerAngles.y, m_player.RightGunPos);
				}
				break;
			case HandType.Left:
				if(ItemKind.Gun == m_pickUpItem)
				{
					m_objectManager.CreateBullet("powerbullet", m_player.LeftGunPoint, m_player.Forward, m_player.transform.localEulerAngles.y, m_player.LeftGunPos);
				}
				else
				{
					m_objectManager.CreateBullet("bullet", m_player.LeftGunPoint, m_player.Forward, m_player.transform.localEulerAngles.y, m_player.LeftGunPos);
				}
				break;
		}
	}
	
	private void ChangeMaxMonsterCount(int count)
	{
		// Keeps the local count and ObjectManager's cap in step.
		m_maxMonsterCount = count;
		m_objectManager.MaxUnitCount = m_maxMonsterCount;
	}
	
	private void GameResume()
	{
		MessageBoxAdapter.Instance.DestroyMessageBox();
		// Undoes the time stop set by GamePause and PauseMessageBox.
		Time.timeScale = 1.0f;
		GameState.Instance.ChangeState(GamePlayState.Play);
	}
	
	private void GamePause()
	{
		Time.timeScale = 0f;
		GameState.Instance.ChangeState(GamePlayState.Pause);
		MessageBox.Instance.Send("Pause", gameObject);
	}

	private void Retry()
	{
		// Unit observers are cleared before the scene change, and the next level is a random
		// player scene rather than this one.
		ObserverManager.Instance.ClearObservers(ObserverType.Unit);
		m_main.SetChangeScene(GlobalFunction.Instance.GetRandomPlayerScene());
	}
	
	private void Back()
	{
		// Pause sets timeScale to 0, so it is restored before leaving.
		Time.timeScale = 1.0f;
		m_main.SetChangeScene("GameModeSelect");
	}
	
	public void GoToGameMenu()
	{
		Time.timeScale = 1.0f;
		m_main.SetChangeScene("GameMenu");
	}
	
	public void GoToRewardScene()
	{
		m_main.SetChangeScene("GameRewardScene");
	}
	
	//Call By Instance
	public void StageClear(float time = 0)
	{
		// The table reward is the default. Tutorial pays it only on the first clear, then sets the
		// flag so later clears pay 0. Survival's CheckBestTime replaces it with a time-based
		// amount.
		GlobalFunction.Instance.RewardCoinCnt = GetRewardCoinCnt();
	
		switch(m_playMode)
		{
			case GamePlayMode.Tutorial:
				if(!m_main.IsTutorialCoin)
				{
					m_main.IsTutorialCoin = true;
				}
				else
				{
					GlobalFunction.Instance.RewardCoinCnt = 0;
				}
				break;
			case GamePlayMode.Survival:
				CheckBestTime(time);
				break;
		}
		
		// The reward is added to the saved coin total here, and GameRewardScene later subtracts it
		// again to count it up on screen.
		m_main.UserCoin += GlobalFunction.Instance.RewardCoinCnt;
		m_main.SaveUserData();
		SoundManager.Instance.PlayMusic("bgm_stageclear");
		m_objectManager.ChangeUnitState(UnitState.Dead);
		// Ending both joystick touches releases any held input before the success state.
		if(null != m_MoveJoystick)
		{
			m_MoveJoystick.TouchEnd(null);
		}
		
		if(null != m_RotationJoystick)
		{
			m_RotationJoystick.TouchEnd(null);
		}
		
		GameState.Instance.ChangeState(GamePlayState.MissionSuccess);	
	}
	
	public void CheckUnitCount()
	{
		if(m_isCreateMonster)
		{
			m_objectManager.CheckGameUnitCount();
		}
	}
	
	//Call By Instance
	public void StageFail()
	{
		// The mode object decides how a failure plays out.
		m_gameMode.GameEnd(GameEndType.Fail);
	}
	
	public void ItemPickUp(ItemKind itemKind)
	{
		// Unbeatable state is cleared and the timer restarts. Any item pickups left on the field
		// are set to Dead, so only one item is active at a time. Gun turns off the shoes aura and
		// sets normal speed, Shoes turns on its aura and fast speed, and any other kind only
		// records the state.
		m_player.UnableUnbeatable();
		
		m_pickUpItem	= itemKind;
		m_objectManager.ChangeItemState(UnitState.Dead);
		m_itemSustainDeltaTime = 0;
		
		switch(itemKind)
		{
			case ItemKind.Gun:
				m_shoesAura.Enable(false);
				m_gunAura.Enable(true);
				m_player.ChangeSpeed(false);
				break;
			case ItemKind.Shoes:
				m_gunAura.Enable(false);
				m_shoesAura.Enable(true);
				m_player.ChangeSpeed(true);
				break;
		}

	}

	private void DestroyItemAura()
	{
		// Undoes only the current item's effects. Gun needs no speed reset because picking up Gun
		// already set normal speed.
		switch(m_pickUpItem)
		{
			case ItemKind.Gun:
				m_gunAura.Enable(false);
				break;
			case ItemKind.Shoes:
				m_shoesAura.Enable(false);
				m_player.ChangeSpeed(false);
				break;
		}
	}
	
	public void ActiveItem()
	{
		m_objectManager.SetItemSpawn();
	}
	
	private void Createitem()
	{
		m_objectManager.Createitem(this, m_UserSelectDifficult);
	}
	
	public void CheckBestTime(float time)
	{
		// A best time of 0 means no record yet, so any time is stored. After that, only a shorter
		// time replaces it, since a lower time is better. The time band then overrides the reward
		// that StageClear took from the table.
		if(0 == m_main.BestTime)
		{
			m_main.BestTime = time;
			m_isNewRecord = true;
		}
		else if(m_main.BestTime > time)
		{
			m_main.BestTime = time;
			m_isNewRecord = true;
		}
		
		GlobalFunction.Instance.RewardCoinCnt = CheckBossKillModeRewardCoin(time);
	}
	#region Change State
	public void DieZombieQueen()
	{
		m_gameMode.GameEnd(GameEndType.Succece);
	}
	
	public void SurvivalMissionSuccece()
	{
		// Both branches give the message box "Retry" and "Back", the same names as this class's
		// Retry and Back methods, and differ only in the message key.
		if(m_isNewRecord)
		{
			MessageBoxAdapter.Instance.SetMessage("NewRecord");
			MessageBoxAdapter.Instance.Receiver = gameObject;
			MessageBoxAdapter.Instance.Yes = "Retry";
			MessageBoxAdapter.Instance.No = "Back";
		}
		else
		{
			MessageBoxAdapter.Instance.SetMessage("MissionSuccess");
			MessageBoxAdapter.Instance.Receiver = gameObject;
			MessageBoxAdapter.Instance.Yes = "Retry";
			MessageBoxAdapter.Instance.No = "Back";
		}
	}
	
	public void FreeModeSuccece()
	{
		MessageBoxAdapter.Instance.SetMessage("MissionSuccess");
		MessageBoxAdapter.Instance.Receiver = gameObject;
		MessageBoxAdapter.Instance.Yes = "Retry";
		MessageBoxAdapter.Instance.No = "Back";
	}
	#endregion
	
	public void DrawFailEffect()
	{
		// The effect's own local position serves as its offset from the player.
		m_missionFailEffect.gameObject.transform.position = m_player.transform.position + m_missionFailEffect.gameObject.transform.localPosition;
		m_missionFailEffect.Enable(true);
	}
	
	public void DeadMonster(Zombie zombie)
	{
		m_objectManager.DeadMonster(zombie);
	}
	
	public void SetPlayerUnbeatable(bool value)
	{
		// The shoes aura doubles as the visual for unbeatable state.
		if(value)
		{
			m_shoesAura.Enable(true);
		}
		else
		{
			m_shoesAura.Enable(false);
		}
	}
	
	public void UpdatePlayerCamera()
	{
		if(null != m_inputManager)
		{
			m_inputManager.UpdatePlayerCamera();
		}
	}
	
	public void PlayerStrikeByZombie()
	{
		m_player.PlayerStrike();
	}
	
	int CheckBossKillModeRewardCoin(float time)
	{
		// Only Survival pays by time; other modes get 0. Bands are half-open, so 55 s gives 5,
		// 179.9 s gives 2, and exactly 180 s gives 1.
		if(m_playMode != GamePlayMode.Survival)
			return 0;
			
		int rewardCoin = 0;
		
		if(time < 50.0f)
		{
			rewardCoin = 6;
		}
		else if(time < 60.0f)
		{
			rewardCoin = 5;
		}
		else if(time < 90.0f)
		{
			rewardCoin = 4;
		}
		else if(time < 120.0f)
		{
			rewardCoin = 3;
		}
		else if(time < 180.0f)
		{
			rewardCoin = 2;
		}
		else
		{
			rewardCoin = 1;
		}
		
		return rewardCoin;
	}
	
	int GetRewardCoinCnt()
	{
		// Returns 0 when the table has no row for the level.
		StageLevelProperty levelProperty 	= Shared.Table.Table<StageLevelProperty>.GetProperty(m_stageLevel);
		
		if(null == levelProperty)
			return 0;
		
		return levelProperty.RewardCoin;
	}
	
	private void ChangeUnitCount(int difficult)
	{
		// The user's chosen difficulty selects the table row whose AddUnit columns are used.
		// Survival's None has no case, so level 0 is looked up. The `difficult` argument then
		// picks AddUnit1, AddUnit2 or AddUnit3; any other value leaves the cap unchanged.
		int levelForSelectDifficult = 0;
		
		switch(m_UserSelectDifficult)
		{
			case GameDifficult.Easy:
				levelForSelectDifficult = GameLevel.Easy;
				break;
			case GameDifficult.Normal:
				levelForSelectDifficult = GameLevel.Normal;
				break;
			case GameDifficult.Hard:
				levelForSelectDifficult = GameLevel.Hard;
				break;
			case GameDifficult.Tutorial:
				levelForSelectDifficult = GameLevel.Tutorial;
				break;
		}
		
		StageLevelProperty levelProperty 	= Shared.Table.Table<StageLevelProperty>.GetProperty(levelForSelectDifficult);
		
		if(null == levelProperty)
			return;
		
		switch(difficult)
		{
			case GameLevel.Normal:
				ChangeMaxMonsterCount(m_originalMaxMonsterCount + levelProperty.AddUnit1);
				break;
			case GameLevel.Hard:
				ChangeMaxMonsterCount(m_originalMaxMonsterCount + levelProperty.AddUnit2);
				break;
			case GameLevel.Expert:
				ChangeMaxMonsterCount(m_originalMaxMonsterCount + levelProperty.AddUnit3);
				break;
		}
	}
	
	public void CheckPlayerLife()
	{
		// Shows the first Life icons and hides the rest: 5 icons with Life 3 leaves icons 0 to 2
		// visible.
		for(int i = 0; i < m_lifeImage.Count; i++)
		{
			if(i < m_player.Life)
			{
				m_lifeImage[i].gameObject.active = true;
			}
			else
			{
				m_lifeImage[i].gameObject.active = false;
			}
		}
	}
	
	private void ClickSkill()
	{
		// The current aura is removed before the Shoes effect is applied. The timer is then set to
		// 5 after ItemPickUp has zeroed it, so the boost ends 5 seconds later. The button is
		// hidden because the skill cannot be used again.
		if(!m_isSkill)
			return;
		
		m_isSkill = false;

		DestroyItemAura();
		ItemPickUp(ItemKind.Shoes);
		
		m_itemSustainDeltaTime = 5;
		if(null != m_skillButton)
		{
			m_skillButton.SetActiveRecursively(false);	
		}
	}
	
	#region overriend
	private void Start()
	{
		// Life icons stay hidden until a level is chosen and CheckPlayerLife runs.
		foreach(Image img in m_lifeImage)
		{
			img.gameObject.active = false;	
		}

		// Sets up the mode and selection UI. The stage event gets this scene and the mode after
		// InitStage has run.
		InitStage(m_playMode);
		SoundManager.Instance.PlayMusic("bgm_map");
		m_stageEvent.PlayScene = this;
		m_stageEvent.GameMode = m_playMode;
	}
	
	private void FixedUpdate()
	{
		// Nothing advances during SelectLevel, Pause or end states.
		if(GameState.Instance.CurrentState != GamePlayState.Play)
		{
			return;
		}
		
		m_deltaTime += Time.deltaTime;
		// The mode gets time on every step but its FixedUpdate only on each tick, with the
		// collected amount. With 0.02 s steps, the first tick passes about 0.52 s, because 0.50 is
		// not greater than the threshold.
		m_gameMode.UpdateTime(Time.deltaTime);
	
		if( m_deltaTime > m_frameUpdateTime )
		{
			m_gameMode.FixedUpdate(m_deltaTime);
			m_deltaTime = 0;
			
			CheckUnitCount();			
		}
		
		// The expiry timer runs only while an item is active. On expiry it strips the aura, clears
		// the item and zeroes the timer.
		if(ItemKind.None != m_pickUpItem)
		{
			m_itemSustainDeltaTime += Time.deltaTime;
			if(m_itemSustainDeltaTime > m_itemSustainTime)
			{
				DestroyItemAura();
				m_pickUpItem = ItemKind.None;
				m_itemSustainDeltaTime = 0;
			}
		}
	}
	
	public override void PauseMessageBox()
	{
		// Stops time, enters Pause and sends the "Pause" message box to this object.
		Time.timeScale = 0f;
		GameState.Instance.ChangeState(GamePlayState.Pause);
		MessageBox.Instance.Send("Pause", gameObject);
	}
	
	public override void FailMessageBox()
	{
		MessageBox.Instance.Send("MissionFail", gameObject);
	}
	
	public void UnableItemEffect()
	{
		// Clears the item without zeroing the timer; the next pickup resets it.
		DestroyItemAura();
		m_pickUpItem = ItemKind.None;
	}
	#endregion
}
