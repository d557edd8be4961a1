/// <summary>
/// Item kinds, with explicit jumps to 7, 10, 21 and 23 between groups.
/// </summary>
public enum ItemKind {
    None,
    Normal,
	Harvest = 7,
    BonusTime = 10,
    BonusTurn,
    BonusBooster,
    NonEmpty = 21,
	Bomb = 23,
	EmptyCage,
	PetBox,
	Balloon,
    Diamond,
    Obstacle,
    Lock,
	Key,
    StaticObstacle,
	NormalX2,
	Spring,
}
