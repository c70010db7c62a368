/*
 * Runs a chapter and stage selection screen: a pointed-at item is recorded with its chapter and
 * stage IDs, and a single click locks the choice, plays a sound and tweens the item. When the
 * tween finishes, the chosen IDs are saved to PlayerPrefs and the fade object loads the scene
 * whose build index is the chapter ID plus 2. Per-chapter data is kept in a list of
 * ChapterInformation filled by Initial and read by chapterInformation, both indexed from 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System;
using UnityEngine.SceneManagement;

public class SeletChapterManager : MonoBehaviour
{
    public class ChapterInformation
    {
        public int ID;
        public int ChapterID;
        public int StageID;
        public bool isLock;
        public long Score;
        public int StarLevel;

        /// <summary>
        /// Defaults describe a locked chapter with zero score and star level 1 until Initial
        /// overwrites it.
        /// </summary>
        public ChapterInformation()
        {
            ID = 0;
            ChapterID = 0;
            StageID = 0;
            isLock = true;
            Score = 0;
            StarLevel = 1;
        }
    }

    public float BtnStepSpeed = 1f;
    public float RotateTime = 1f;
    public int ChapterCount = 5;

    public static SeletChapterManager Instance;
    private Transform cacheTransform;
    private float CurrentStep;

    public AudioClip GunClip;
    public Transform Target;
    public UISceneFadeInOut sfi;

    /// <summary>
    /// Holds ChapterCount entries created in Awake; the list index is the chapter id minus 1.
    /// </summary>
    private List<ChapterInformation> m_chaptersInformation = new List<ChapterInformation>();

    private GameObject SelectedGamObject;
    private bool isEnd;
    private bool isExe;
    public int ChapterLimit = 100;

    private bool isSelected;
    private int SelectedChapterID;
    /// <summary>
    /// Set on the confirming click; afterwards ReceiveSelected returns early so the chosen IDs stay
    /// fixed.
    /// </summary>
    public bool SelectOK;


    private int SelectStageID;
    private void Awake()
    {
        Instance = this;

        cacheTransform = transform;
        UnLockFirstStage();

        for (int i = 0; i < ChapterCount; i++) 
        {
            m_chaptersInformation.Add(new ChapterInformation());
        }

        NotificationCenter.Instance.AddEventHandler(EventEnums.OnSingleClick, OnSingleClick);

        sfi.gameObject.SetActive(true);
    }


    void Update()
    {
        EndScene();
    }

    public void Initial(int id, int chapterID, int stageID, bool isLock, long score, int starLevel)
    {
        if (id < 1)
        {
            Debug.LogError("Chapter ID Must More Than 1");
            return;
        }

        // IDs start at 1: id 3 updates entry 2. The entry's ID field itself is left unchanged.
        ChapterInformation ci = m_chaptersInformation[id - 1];

        ci.ChapterID = chapterID;
        ci.StageID = stageID;
        ci.isLock = isLock;
        ci.Score = score;
        ci.StarLevel = starLevel;

    }

    public ChapterInformation chapterInformation(int id)
    {
        return m_chaptersInformation[id - 1];
    }
    

    public void ReceiveSelected(int ChapterID, int StageID, GameObject go)
    {
        if (SelectOK)
        {
            return;
        }

        isSelected = true;
        SelectedChapterID = ChapterID;
        SelectStageID = StageID;

        SelectedGamObject = go;
    }
    public void ReceiveExit()
    {
        isSelected = false;
    }

    void OnDestroy()
    {
        NotificationCenter.Instance.RemoveEventHandler(EventEnums.OnSingleClick, OnSingleClick);
    }

    private void OnSingleClick(object obj, EventArgs args)
    {
        if (isSelected)
        {
            if (isExe)
                return;
            if (GunClip != null)
                AudioSource.PlayClipAtPoint(GunClip, Camera.main.transform.position);
            SelectOK = true;
            iTween.RotateTo(SelectedGamObject, iTween.Hash("x", 80, "time", RotateTime, "easetype", iTween.EaseType.linear, "oncomplete", "EndRotate", "oncompletetarget", gameObject));

            isExe = true;
        }
    }

    private void EndScene()
    {
        if (isEnd)
        {
            PlayerPrefs.SetInt(KeyManager.NowChapterID, SelectedChapterID);
            PlayerPrefs.SetInt(KeyManager.NowStageID, SelectStageID);
            // Scene index is chapter ID plus 2; for example chapter 1 loads build index 3.
            sfi.EndScene(SelectedChapterID + 2);
        }
    }

    private void EndRotate()
    {
        isEnd = true;
    }

    private void UnLockFirstStage()
    {
       // Writes the key only when it is absent, so an existing value is left as is.
       if( !PlayerPrefs.HasKey("11") )
       {
           PlayerPrefs.SetString("11", "OK");
       }
    }
}
