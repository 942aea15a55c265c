/// <summary>
/// Declares one callback type and the enumerations the game uses for unit, animation, input, item,
/// UI and play states, each member with an explicit integer value. The delegate gives its handler a
/// string key together with a UnityEngine.WWW instance. Most enums put None at 0, so a default or
/// zeroed field reads as None; the comments below note where that does not hold.
/// </summary>
public delegate void ExecuteDelegate(string key, UnityEngine.WWW assetBundleLoader);

public enum AIType
{
	None = 0,
	Move = 1,
	PointToPointGuard = 2,
	Chase = 3,
}

/// <summary>
/// Each value is a distinct power of two, so states can be combined with bitwise OR and tested with
/// AND. For example, Walk | Attack = 2 | 4 = 6, and (6 &amp; Attack) != 0 holds.
/// </summary>
public enum AniState
{
	None = 0,
	Idle = 1,
	Walk = 2,
	Attack = 4,
	StandAttack = 8,
	RightWalkAttack = 16,
	LeftWalkAttack = 32,
	BackWalkAttack = 64,
	Dead = 128,
	Spawn = 256,
	Strike = 512,
	Run = 1024,
}

public enum ButtonMessage
{
	Action = 0,
}

/// <summary>
/// None is 4 here, not 0, so default(ButtonState) and any unset field read as Up.
/// </summary>
public enum ButtonState
{
	Up = 0,
	Down = 1,
	Pressed = 2,
	Moved = 3,
	None = 4,
}

public enum DragType
{
	None = 0,
	Horizontality = 1,
	Verticality = 2,
	SameObject = 3,
}

public enum EmotionKind
{
	None = 0,
	Pet = 1,
	Greeting = 2,
	Prepare = 3,
	Emotion = 4,
	Dance = 5,
	Finish = 6,
}

public enum FadeType
{
	None = 0,
	Loop = 1,
	Action = 2,
}

public enum GameDifficult
{
	None = 0,
	Easy = 1,
	Normal = 2,
	Hard = 3,
	Expert = 4,
	Tutorial = 5,
}

public enum GameEndType
{
	None = 0,
	Fail = 1,
	Succece = 2,
}

public enum GameLayer
{
	Player = 10,
	Enemy = 11,
}

public enum GameModeKind
{
	None = 0,
	Basic = 1,
	Survival = 2,
	FreePlay = 3,
}

public enum GamePlayMode
{
	None = 0,
	Basic = 1,
	Survival = 2,
	Tutorial = 3,
}

public enum GamePlayState
{
	None = 0,
	SelectLevel = 1,
	Pause = 2,
	Play = 3,
	Ready = 4,
	Ending = 5,
	PlayerDeadAction = 6,
	Fail = 7,
	ClearStage = 8,
	MissionSuccess = 9,
	RewardEventOpening = 10,
	RewardEventEnding = 11,
}

public enum HandType
{
	None = 0,
	Right = 1,
	Left = 2,
}

public enum InputDeviceType
{
	Keyboard = 0,
	Mouse = 1,
	Touch = 2,
	Joystick = 3,
	Gyro = 4,
}

public enum InputStateType
{
	Horizontal = 0,
	Vertical = 1,
	Attack = 2,
	Avoid = 3,
	ChangeWeapon = 4,
	BackAttack = 5,
	GoToGameMenu = 6,
	GoToGameScene = 7,
	NewGame = 8,
	ContinueGame = 9,
	UseSkill = 10,
	UseSkillSlot1 = 11,
	UseSkillSlot2 = 12,
	Pause = 13,
}

public enum ItemAcquireType
{
	None = 0,
	Provide = 1,
	Special = 2,
	Store = 3,
}

public enum ItemKind
{
	None = 0,
	Shoes = 1,
	Gun = 2,
	Watch = 3,
}

public enum ItemType
{
	None = 0,
	Accessory = 1,
	Hair = 2,
	Leg = 3,
	Body = 4,
}

/// <summary>
/// None is 2 here, so default(JoyStickAxis) is Horizontal.
/// </summary>
public enum JoyStickAxis
{
	Horizontal = 0,
	Vertical = 1,
	None = 2,
}

/// <summary>
/// Values run consecutively, so ButtonN = 330 + N; for example, Button7 = 337. This lets an index
/// be turned into a code by adding 330.
/// </summary>
public enum JoyStickCode
{
	Button0 = 330,
	Button1 = 331,
	Button2 = 332,
	Button3 = 333,
	Button4 = 334,
	Button5 = 335,
	Button6 = 336,
	Button7 = 337,
	Button8 = 338,
	Button9 = 339,
	Button10 = 340,
	Button11 = 341,
	Button12 = 342,
	Button13 = 343,
	Button14 = 344,
	Button15 = 345,
	Button16 = 346,
	Button17 = 347,
	Button18 = 348,
	Button19 = 349,
}

public enum JoystickType
{
	None = 0,
	Move = 1,
	Rotation = 2,
}

public enum MessageBoxText
{
	None = 0,
	GamePlay = 1,
	MissionFail = 2,
	MissionSuccess = 3,
	NewRecord = 4,
	Pause = 5,
	GameQuit = 6,
	ResetData = 7,
}

public enum MessageBoxType
{
	None = 0,
	SingleButton = 1,
	DoubleButton = 2,
}

public enum MoveDirection
{
	None = 0,
	Left = 1,
	Right = 2,
	Front = 3,
	Back = 4,
}

/// <summary>
/// MaxObserverCount equals the number of members before it (0 to 2), so it can serve as an array
/// size or loop bound rather than as a kind.
/// </summary>
public enum ObserverType
{
	Unit = 0,
	Bullet = 1,
	Item = 2,
	MaxObserverCount = 3,
}

public enum ParticleType
{
	None = 0,
	BulletMark = 1,
	Appear = 2,
	EmptyBullet = 3,
	Dead = 4,
	DeadBlood = 5,
}

public enum PlayerState
{
	None = 0,
	Unbeatable = 1,
}

public enum ReactionType
{
	ButtonDown = 0,
	ButtonUp = 1,
	ButtonMove = 2,
}

public enum RotationType
{
	None = 0,
	Horizontality = 1,
	Verticality = 2,
}

public enum SpawnType
{
	None = 0,
	Fix = 1,
	Random = 2,
}

public enum StartType
{
	None = 0,
	Auto = 1,
	Passive = 2,
}

public enum SuccessEvent
{
	None = 0,
	Ready = 1,
	Reward = 2,
}

public enum TimeTextType
{
	None = 0,
	PlayScene = 1,
	MenuScene = 2,
}

/// <summary>
/// DragInOut = DragOut | DragIn = 1 | 2 = 3, while DragStart and DragMove take their own bits, 4
/// and 8.
/// </summary>
public enum TouchableOption
{
	None = 0,
	DragOut = 1,
	DragIn = 2,
	DragInOut = 3,
	DragStart = 4,
	DragMove = 8,
}

public enum UnitClass
{
	None = 0,
	Human = 1,
	Monster = 2,
	Boss = 3,
}

public enum UnitKind
{
	None = 0,
	Zombie = 1,
	FunkyHairZombie = 2,
	CapZombie = 3,
	LuxuryZombie = 4,
	KingZombie = 5,
	ZombieQueen = 6,
}

public enum UnitMoveState
{
	None = 0,
	Move = 1,
	Stop = 2,
}

/// <summary>
/// Values are sequential, not bit flags, so unlike AniState they cannot be combined.
/// </summary>
public enum UnitState
{
	None = 0,
	Idle = 1,
	Spawn = 2,
	Walk = 3,
	Run = 4,
	Attack = 5,
	StandAttack = 6,
	WalkAttack = 7,
	Dead = 8,
	Strike = 9,
	Emotion = 10,
	Active = 11,
}
