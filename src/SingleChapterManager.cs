/*
 * Drives one chapter-stage button on the selection screen. Start works out its lock state from the
 * unlocked chapter limit and the saved keys, reports its data to SeletChapterManager, and greys
 * out the button if it is locked. Pointer enter and exit scale the BG image by bigRate after 0.1
 * seconds. Only unlocked buttons tell SeletChapterManager about a selection or an exit.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;
public class SingleChapterManager : MonoBehaviour {
    public int ID=1;
    public int ChapterID=1;
    public int StageID=1;
    public long score;
    public bool isLock=true;

    public Material Gray;
    private Image img;
    private Image indexImg;
   
    public int starLevel = 1;
    public GameObject[] Star;

    public float bigRate = 1.3f;
    public Sprite LockSprite;
    private Sprite m_oriSprite;

    private void Awake()
    {
        // Needs children named BG and BG/index with Image components. Both are cached here, before
        // Start uses them.
        img = transform.Find("BG").GetComponent<Image>();
        indexImg = img.transform.Find("index").GetComponent<Image>();

        m_oriSprite = img.sprite;
    }

    void Start()
    {
        // The lock state is computed first, so the values passed on and the material both reflect
        // it.
        IsLock();
        SeletChapterManager.Instance.Initial(ID, ChapterID, StageID, isLock, score, starLevel);
        InitialBGSprite();
    }

    public void WhenPointEnter()
    {
        StartCoroutine(DoPointEnter());
    }

    public void WhenPointExit()
    {
        StartCoroutine(DoExitPointer());
    }

    public void IsLock()
    {

        //如果章节大于当前解锁的章节那么上锁
        if (ChapterID > SeletChapterManager.Instance.ChapterLimit)
        {
            isLock = true;
        }
        else if(PlayerPrefs.HasKey(ChapterID.ToString()+StageID.ToString()))
        {
            // Within the chapter limit, a stage is unlocked only when a save key exists made of
            // the two IDs as text, e.g. chapter 1 stage 2 gives key "12".
            isLock = false;    
        }
        else
        {
            isLock = true;
        }
    }

    public void InitialBGSprite()
    {
        if (isLock)
        {
            img.material = Gray;
        }
        else
        {
            img.material = null;
        }
        // A locked button swaps its index icon only when LockSprite is assigned.
        if (isLock&&LockSprite!=null)
        {
            indexImg.sprite = LockSprite;
            indexImg.material = Gray;
        }
    }

    private void InitialStarSprite()
    {
        if (isLock)
        {
            return;
        }
        for (int i = 0;i<starLevel;i++)
        {
            // Stops at the end of the array, so starLevel 5 with 3 Star objects shows 3 stars.
            if (i == Star.Length)
                break;
             Star[i].gameObject.SetActive(true);
        }
       
    }

    private void InitialText()
    {
        Text LockText = transform.Find("LockText").GetComponent<Text>();
        if (isLock)
        {
            LockText.text = "未解锁";
        }
        else
        {
            LockText.enabled=false;
        }
    }

    IEnumerator DoPointEnter()
    {
        yield return new WaitForSeconds(0.1f);

        // Exit divides by the same rate, so a scale of 1 becomes 1.3 and then returns to 1.
        img.rectTransform.localScale = img.transform.localScale * bigRate;
        if(!isLock)
        SeletChapterManager.Instance.ReceiveSelected(ChapterID, StageID, img.gameObject);
    }


    IEnumerator DoExitPointer()
    {
        yield return new WaitForSeconds(0.1f);

        img.rectTransform.localScale = img.transform.localScale / bigRate;
        
        if (!isLock)
        SeletChapterManager.Instance.ReceiveExit();
    }



}
