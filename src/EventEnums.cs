/// <summary>
/// Names of the NotificationCenter events; each value is its own name.
/// </summary>
public static class EventEnums
{
    public const string GameStart = "GameStart";
    public const string OnSingleClick = "OnSingleClick";
    public const string PlayerDead = "PlayerDead";
    public const string SwitchWeapon = "SwitchWeapon";
    public const string UIAddScore = "UIAddScore";
    public const string UIChangeWeaponIcon = "UIChangeWeaponIcon";
    public const string UIDoNotNeedNewHand = "UIDoNotNeedNewHand";
    public const string UIGameStart = "UIGameStart";
    public const string UINewHandIsOver = "UINewHandIsOver";
    public const string WeaponShoot = "WeaponShoot";
}
