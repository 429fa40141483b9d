/// <summary>
/// These enums are shared across the game. FireControlSystem indexes its interval and magazine
/// tables by WeaponType's integer value, so the order of WeaponType must match those tables.
/// </summary>
public enum GameState
{
    Start,
    Pause,
    Over
}

public enum GameItemType
{
    Medicine,
    Weapon
}

public enum WeaponType
{
    None,
    Pistol,
    Shotgun,
    RPG,
    MachineGun,
    Grenade,
    AK47
}

/// <summary>
/// Flag builds sprite names from these, such as Flag_Ambo, so renaming a member changes the sprite
/// it looks up.
/// </summary>
public enum FlagType
{
    None,
    Ambo,
    TruckMedic
}

public enum GameBroadcastEventType
{
    SurvivorBeKilledWithGunDown,
    SurvivorBeKilledWithExplosion,
    SurvivorDrowningBeKilledWithPoison,
    SurvivorDrowned,
    ACertainAreaIsFierceFighting,
    SuppliesHaveBeenPutToTheSafetyPoint,
    SupplyPlaneCrashedInACertainAreaALargeNumberOfScatteredSupplies
}

public enum DistrictName
{
    None,
    Town,
    Farm,
    Desert,
    Mountain,
    Beach
}
