// Stand-in for the TalkingData SDK's TDGAAccount: the analytics account, logged only.
using UnityEngine;

/// <summary>
/// The player's analytics account. Setting it or its type is written to the log.
/// </summary>
public class TDGAAccount
{
    private readonly string m_accountId;

    private TDGAAccount(string accountId)
    {
        m_accountId = accountId;
    }

    public static TDGAAccount SetAccount(string accountId)
    {
        Debug.Log("TalkingData: SetAccount " + accountId);
        return new TDGAAccount(accountId);
    }

    public void SetAccountType(AccountType type)
    {
        Debug.Log("TalkingData: SetAccountType " + type + " for " + m_accountId);
    }
}
