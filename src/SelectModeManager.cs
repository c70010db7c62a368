/*
 * Drives a menu where the pointed-at item is reported through ReceiveSelected and a global
 * single-click notification acts on it. Clicks are ignored unless an item is selected and no start
 * sequence is running. Otherwise a gun sound plays and the item's GameObject name picks the
 * action: volume, audio mode, the exit window or the start sequence. The start sequence tweens the
 * item, EndRotate sets isEnd, and Update then hands the next scene index to the fade object.
 * Entering or leaving the start item raises two actions that hide or show a start effect object.
 */
using System;
using System.Collections.Generic;
using Assets.TORDEZO.VelnoTo;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class SelectModeManager : MonoBehaviour
{
    public enum GameMode
    {
        Normal = 0,
        Survive = 1,
        KillingSpring = 2
    }

    public float RotateTime = 1f;
    public float BtnStepSpeed = 1f;
    /// <summary>
    /// Set in Awake; OnEnable subscribes through it, which works because Awake runs before OnEnable
    /// on the same object.
    /// </summary>
    public static SelectModeManager Instance;
    public GameObject GunEffect;
    public AudioClip GunClip;
    public GameObject _goStartEffectUi;

    public Transform Target;
    public UISceneFadeInOut sfi;

    private GameObject SelectedGamObject;
    /// <summary>
    /// Set once the start rotation completes; from then on every Update passes the next scene index
    /// to the fade object.
    /// </summary>
    private bool isEnd;
    /// <summary>
    /// True once the start sequence begins, after which click handling returns early.
    /// </summary>
    private bool isExe;

    private Transform cacheTransform;
    private float CurrentStep;
    private bool isSelected;

    private SelectModeManager.GameMode SelectedMode;
    public Action _actEnterStartGameItem;
    public Action _actLeaveStartGameItem;
    private static Dictionary<string, int> dp;
    public void InvokeEnterStartGameItem()
    {
        if (_actEnterStartGameItem != null)
        {
            _actEnterStartGameItem();
        }
    }
    public void InvokeLeaveStartGameItem()
    {
        if (_actLeaveStartGameItem != null)
        {
            _actLeaveStartGameItem();
        }
    }
    private void Awake()
    {
        Instance = this;

        cacheTransform = transform;

        // Paired with the removal in OnDestroy.
        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, OnSingleClick);

        sfi.gameObject.SetActive(true);
    }

    private AudioSource mAudioSource;
    void Start()
    {
        // Click sound player placed at the main camera's position; Play is skipped while it is
        // still sounding, so rapid clicks don't restart the clip.
        GameObject go = new GameObject("AudioSource");
        mAudioSource = go.AddComponent<AudioSource>();
        mAudioSource.playOnAwake = false;
        mAudioSource.clip = GunClip;
        go.transform.position = Camera.main.transform.position;
    }

    void Update()
    {
        EndScene();
    }


    private void HandleClickEvent()
    {
        if (!isSelected)
            return;
        if (isExe)
            return;
        if (GunClip != null && mAudioSource != null && !mAudioSource.isPlaying)
        {
            mAudioSource.Play();
        }

        // Dispatch is by the selected object's name; a name not listed here still plays the sound
        // but does nothing else.
        switch (SelectedGamObject.name)
        {
            case "StartGameItem":
                HandleStartGameItem();
                break;
            case "ProductionTeam":
                HandleProductionTeam();
                break;
            case "LeaveGameItem":
                HandleLeaveGame();
                break;
            case "AudioMode":
                HandleChangeAudioMode();
                break;
            case "AddVolume":
                HandleAddVolume();
                break;
            case "ReduceVolume":
                HandleReduceVolume();
                break;
        }
    }

    private void HandleReduceVolume()
    {
        // Volume is kept in 0..10: at 0 a decrement gives -1, which is reset to 0 before listeners
        // are told.
        AudioDataSingleton.Instance._nVolume--;
        if (AudioDataSingleton.Instance._nVolume < 0)
        {
            AudioDataSingleton.Instance._nVolume = 0;
        }
        AudioDataSingleton.Instance.InvokeChangeVolume(AudioDataSingleton.Instance._nVolume);
    }

    private void HandleAddVolume()
    {
        // At 10 an increment gives 11, which is clamped back to 10.
        AudioDataSingleton.Instance._nVolume++;
        if (AudioDataSingleton.Instance._nVolume > 10)
        {
            AudioDataSingleton.Instance._nVolume = 10;
        }
        AudioDataSingleton.Instance.InvokeChangeVolume(AudioDataSingleton.Instance._nVolume);
    }

    private void HandleChangeAudioMode()
    {
        // Cycles Mute to SpeakerPlay to EarphonePlay and back to Mute; any other value also
        // becomes Mute.
        if (AudioDataSingleton.Instance._audioOutputMode == AudioOutputMode.Mute)
        {
            AudioDataSingleton.Instance._audioOutputMode = AudioOutputMode.SpeakerPlay;
    }
        else if (AudioDataSingleton.Instance._audioOutputMode == AudioOutputMode.SpeakerPlay)
        {
            AudioDataSingleton.Instance._audioOutputMode = AudioOutputMode.EarphonePlay;
        }
        else
        {
            AudioDataSingleton.Instance._audioOutputMode = AudioOutputMode.Mute;
        }
        AudioDataSingleton.Instance.InvokeChangeAudioMode(AudioDataSingleton.Instance._audioOutputMode);
    }

    private void HandleLeaveGame()
    {
        PLUIManage.Instance.OpenWindow(ResourcePath.SelectChapterExit, null, null);
    }

    private void HandleProductionTeam()
    {
        Debug.Log("HandleProductionTeam");
    }

    private void HandleStartGameItem()
    {
        // Tweens the item's x rotation to 80 over RotateTime seconds; iTween then calls EndRotate
        // on this manager's GameObject, which starts the scene change.
        iTween.RotateTo(SelectedGamObject, iTween.Hash("x", 80, "time", RotateTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndRotate", "oncompletetarget", gameObject));

        isExe = true;
    }

    public void ReceiveSelected(GameMode gm, GameObject go)
    {
        isSelected = true;
        SelectedMode = gm;

        SelectedGamObject = go;

        HandleTipNovice();
    }    
    
    /// <summary>
    /// Overload without a mode, so SelectedMode keeps its earlier value.
    /// </summary>
    public void ReceiveSelected(GameObject go)
    {
        isSelected = true;

        SelectedGamObject = go;

        HandleTipNovice();
    }

    public void ReceiveExit()
    {
        isSelected = false;
        HandleTipNovice();
    }

    /// <summary>
    /// Only the item named StartGameItem raises an action: enter while selected, leave after
    /// ReceiveExit.
    /// </summary>
    private void HandleTipNovice()
    {
        if (isSelected)
        {
            if (SelectedGamObject.name == "StartGameItem")
            {
                Instance.InvokeEnterStartGameItem();
            }
        }
        else
        {
            if (SelectedGamObject.name == "StartGameItem")
            {
                Instance.InvokeLeaveStartGameItem();
            }
        }
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.OnSingleClick, OnSingleClick);
    }

    private void OnSingleClick(object obj, EventArgs args)
    {
        HandleClickEvent();
    }
    private void EndScene()
    {
        if (isEnd)
        {
            // Application.loadedLevel is the current scene's build index, so the fade targets the
            // next scene in build order.
            sfi.EndScene(Application.loadedLevel + 1);
        }
    }
    private void EndRotate()
    {
        isEnd = true;
    }

    private void OnEnable()
    {
        // Entering the start item hides the effect object and leaving shows it again; OnDisable
        // removes the same handlers so re-enabling does not add them twice.
        Instance._actEnterStartGameItem += HandleEnterStartGameItem;
        Instance._actLeaveStartGameItem += HandleLeaveStartGameItem;
    }
    private void OnDisable()
    {
        Instance._actEnterStartGameItem -= HandleEnterStartGameItem;
        Instance._actLeaveStartGameItem -= HandleLeaveStartGameItem;
    }
    private void HandleLeaveStartGameItem()
    {
        _goStartEffectUi.SetActive(true);
    }

    private void HandleEnterStartGameItem()
    {
        _goStartEffectUi.SetActive(false);
    }


}
