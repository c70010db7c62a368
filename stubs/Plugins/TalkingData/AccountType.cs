// Stand-in for the TalkingData SDK's AccountType: the kinds of analytics account the game sets.
/// <summary>
/// Kind of analytics account.
/// </summary>
public enum AccountType
{
    ANONYMOUS
}
