/*
 * Declares the shared enums for seals, clubs, unlock conditions, challenges, upgrades,
 * collectables, obstacles, weather, seal states, poses and tutorial triggers, plus an interface
 * with start and end calls for special events. Several enums end in Invalid or Count, and some
 * jump to explicit values so that members fall into numeric blocks.
 */
using UnityEngine;

public enum SealType
{
	LikesToFeel = 0,
	LotsOfAppeal,
	LoveIsReal,
	HasToSqueal,
	DoesntBuyVeal,
	EatBigMeal,
	FullOfZeal,
	InventedTheWheel,
	LetsMakeDeal,
	MadeOfSteel,
	NameIsNeal,
	NavySeal,
	Sealzebub,
	Surreal,
	TendsToSteal,
	Invalid
}

public enum ClubType
{
	Club,
	Icicle,
	Bat,
	Golf,
	Pipe,
	CandyCane,
	Pen,
	Guitar,
	Hockey,
	Seal,
	Spoon,
	Pan,
	Hammer,
	Plunger,
	Sledgehammer,
	Fish,
	Meat,
	Chair,
	Norse,
	Hacked,
	Invalid
}
	
public enum UnlockCondition
{
	None,
	Launches,
	Nets,
	Contacts,
	Flamed,
	Coins,
	TotalDistance,
	BestDistance,
	Seals,
	Clubs,
	Upgrades,
	Completion,
	Bounce,
	Invalid
}
	
	public enum ChallengeType
{
		None,
	Distance,
	Bounce,
	Penguin,
	PoacherTransform,
	Birds,
	TPM,
	Coins,
	Eagle,
	Missile,
	Power,
	/// <summary>
	/// Count is 11, one past Power, which equals the number of members before it.
	/// </summary>
	Count // last item
}
	
public enum UpgradeItemType
{
	Power,
	Resistance,
	Bird,
	Capacity,
	Recharge,
	Value,
	BombFreq,
	BombPower,
	CashFreq,
	TPMPower,
	Launched,
	Invalid
}

public enum CollectableType
{
	None,
	Coin,
	Power
}

// World
	public enum ObstacleType
{
	None,
	Penguin,
	ExplosiveBird,
	Iceberg,
	Whale,
	Snowman,
	Bomb,
	Snowmound,
	IceChunk,
	PenguinCarryMoney,
	PenguinCarryBomb,
	PenguinCarryTrampoline,
	PenguinCarryEcstasy,
	PenguinAlt1,
	PenguinAlt2,
	/// <summary>
	/// Values jump to 100 here, so Hole2 is 101 and Icewall 102; the later blocks start at 200,
	/// 301, 400, 500 and 600 in the same way.
	/// </summary>
	Hole1 = 100,
	Hole2,
	Icewall,
	Coin = 200,
	CoinCollection,
	Pill = 301,
	SuperPill,
	Walrus = 400,
	PoacherUnarmed,
	PoacherNet,
	Kitten,
	Addison,
	Crad,
	October,
	DangerCar,
	Gaybot,
	Fire,
	Cloud1 = 500,
	Cloud2,
	Cloud3,
	Cloud4,
	Cloud5,
	Cloud6,
	Cloud7,
	Cloud8,
	IcebergWithPenguin = 600
}

public enum WeatherType
{
	Clear,
	Snow,
	Night,
	NightSnow,
	Blizzard,
	Count,
}

public enum SealState
{
	Default,
	EventWindDown,
	/// <summary>
	/// October jumps to 11, so GayBot, Addison and Crad follow as 12, 13 and 14.
	/// </summary>
	October = 11, 
	GayBot,
	Addison,
	Crad,
}

public enum SealPose
{
	Idle,
	Air,
	Stopped,
	Lights,
	Water,
	Fire,
	Net,
	Cart,
	Wall,
	Carry,
}

public interface ISpecialEvent
{
	void StartEvent();
	void EndEvent();
}
public enum TutorialTrigger
{
	BombPenguin = 1,
	CashPenguin,
	PillPenguin,
	Trampoline,
	Bird,
	Poacher,
	IceWall,
	Gaybot,
	Poacher2,
	IceWall2,
    Penguins,
    BoostPenguins,
	
	October = 100,
	Addison,
	Crad,
	
	Welcome = 1000,
	Launch,
	FatBird,
	NorthernLights,
	NorthernLightsRecharge,
	TPM,
	Store1,
	Store2,
	Store3,
	Challenges,
	TPM2,
	
	NorthernLightsConsume,
	NorthernLightsSky,

	/// <summary>
	/// Invalid is declared last but holds zero, which is also the default value of an unassigned
	/// TutorialTrigger.
	/// </summary>
	Invalid = 0,
}
