/*
 * Starts TalkingData analytics with the channel ID from LanguageManager and registers the device
 * ID as an anonymous account, keeping this object across scene loads. Pausing ends the session,
 * and resuming starts it again with the same IDs.
 */
using UnityEngine;

public class TakingGameInitial : MonoBehaviour {


    private string  AppID = "YOUR_TALKINGDATA_APP_ID";

    public string Channelld = "DefaultChannel";

	// Use this for initialization
	void Start () {

        Channelld = LanguageManager.instance.ReturnChanelID();

        TalkingDataGA.OnStart(AppID, Channelld);
        TDGAAccount account = TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        account.SetAccountType(AccountType.ANONYMOUS);

        DontDestroyOnLoad(this);

    }


    void OnApplicationPause(bool pauseState)
    {
        if(pauseState)
        {
            TalkingDataGA.OnEnd();
        }
        else
        {
            TalkingDataGA.OnStart(AppID, Channelld);
            TDGAAccount.SetAccount(TalkingDataGA.GetDeviceId());
        }

    }
}
