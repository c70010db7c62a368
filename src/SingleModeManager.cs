/*
 * Drives one game-mode button. Awake greys its BG image when it is locked, and Start picks the
 * English or Chinese sprite from LanguageManager. Pointer enter and exit scale the image by
 * bigRate after 0.1 seconds, and unlocked buttons also tell SelectModeManager which mode is
 * selected or that the pointer left.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class SingleModeManager : MonoBehaviour {
    public SelectModeManager.GameMode gm;
    public Material Gray;
    public bool IsLock=true;
    public float bigRate = 1.3f;
    private Image img;

    public Sprite EnglishBG;
    public Sprite ChineseBG;

    private void Awake()
    {
        img = transform.Find("BG").GetComponent<Image>();
        // This runs in Awake, so IsLock must already be set in the inspector; changing it later
        // does not update the material.
        InitialBGSprite();
    }
	void Start () {
        InitialBGSpriteByLanguage();
	}
	
    private void InitialBGSprite()
    {
        if (IsLock)
        {
            img.material = Gray;
        }
        else
        {
            img.material = null;
        }
    }

    private void InitialBGSpriteByLanguage()
    {
        // Without a LanguageManager the BG keeps its authored sprite.
        if (LanguageManager.instance == null)
        {
            return;
        }

        if (LanguageManager.instance.English)
        {
            img.sprite = EnglishBG;
        }
        else
        {
            img.sprite = ChineseBG;
        }
    }

    public void WhenPointEnter()
    {
        StartCoroutine(DoPointEnter());
    }

    public void WhenPointExit()
    {
        StartCoroutine(DoExitPointer());
    }

    IEnumerator DoPointEnter()
    {
        yield return new WaitForSeconds(0.1f);

        img.rectTransform.localScale = img.transform.localScale * bigRate;
        if (!IsLock)
            SelectModeManager.Instance.ReceiveSelected(gm,img.gameObject);

    }


    IEnumerator DoExitPointer()
    {
        yield return new WaitForSeconds(0.1f);

        img.rectTransform.localScale = img.transform.localScale / bigRate;

        if (!IsLock)
            SelectModeManager.Instance.ReceiveExit();
    }
}
