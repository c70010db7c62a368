/*
 * Drives a world-space health and armor bar that follows the boss's anchor point and copies the
 * player's rotation. Each frame it compares the boss's current life and armor fractions with last
 * frame's. On a change, the solid bar jumps to the new value, and a coroutine starts after a
 * delay: it drains a trailing ghost bar down to the new value and makes the bar visible.
 * Visibility is a CanvasGroup alpha that fades out once a short hold timer runs out. Start must
 * run first, so that the images, the boss reference and the new parent canvas exist.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class BossUIHPLogic : MonoBehaviour
{
    private Image PenetrateCanYing;//穿甲残影
    private Image PenetrateValue;//穿甲值
    private Image HPCanYing;//血量残影
    private Image HPValue;//血量值

    private BossStateInitial BSI;

    public float CanYingSpeed = 0.5f;
    public float CanYingBeginTime = 0.4f;//延时
    private float lastPenetrateRate;//上一帧穿甲百分比
    private float lastHPRate;//上一帧血量百分比

    private bool isAttacked = false;
    private bool isPentrateCut = false;

    private Transform SpaceTransform;//位置
    private Transform m_Player;
    private CanvasGroup cg;
    private float m_fadeSpeed = 5f;
    private float m_DelayTime = 0.5f;
    private float m_timer = 0.5f;

    void Start()
    {
        // The four images are looked up by child name, so the hierarchy must contain children with
        // exactly these names.
        PenetrateCanYing = transform.Find("PenetrateCanYing").GetComponent<Image>();
        PenetrateValue = transform.Find("PenetrateValue").GetComponent<Image>();
        HPCanYing = transform.Find("HPCanYing").GetComponent<Image>();
        HPValue = transform.Find("HPValue").GetComponent<Image>();
        BSI = GameManager.instance.Boss.GetComponent<BossStateInitial>();
        lastHPRate = 1;
        lastPenetrateRate = 1;
        m_Player = GameObject.FindGameObjectWithTag("Player").transform;
        // A new world-space canvas object is created and this bar is reparented under it at its
        // origin, so the bar renders in 3D space.
        GameObject go = new GameObject();
        Canvas c = go.AddComponent<Canvas>();
        c.renderMode = RenderMode.WorldSpace;
        c.sortingOrder = 2;
        if (BSI != null)
        {
            SpaceTransform = BSI.BossHpPosition;
        }
        RectTransform rt = this.GetComponent<RectTransform>();
        rt.SetParent(go.transform);
        rt.localPosition = new Vector3(0, 0, 0);
        cg = this.gameObject.AddComponent<CanvasGroup>();
        // The bar starts invisible and only appears when a change in life or armor triggers one of
        // the coroutines.
        cg.alpha = 0;
    }

    void Update()
    {
        // If the boss component was not found in Start, it is fetched again here, along with its
        // anchor.
        if (BSI == null)
        {
            BSI = GameManager.instance.Boss.GetComponent<BossStateInitial>();
            SpaceTransform = BSI.BossHpPosition;
        }
        transform.position = SpaceTransform.position;
        transform.eulerAngles = m_Player.eulerAngles;
        // At exactly zero life the bar stops updating and the last-frame rates are left as they
        // were.
        if (BSI.life == 0)
        {
           return;
        }

        float HPRate = BSI.GetHPRate();
        float PentrateRate = BSI.GetArmRate();

        // lastHPRate starts at 1, so the first drop below full life is noticed.
        if(lastHPRate != HPRate)
        {
            HPValue.fillAmount = HPRate;
            StartCoroutine(StartHPCanYing());
        }

        if (lastPenetrateRate != PentrateRate)
        {
            PenetrateValue.fillAmount = PentrateRate;
            StartCoroutine(StartArmCanYing());
        }

        if (isAttacked == true)
        {
            // The ghost bar drains by CanYingSpeed of fill per second and then snaps to the exact
            // rate. At 0.5, going from 0.8 down to 0.5 takes 0.6 s.
            HPCanYing.fillAmount -= Time.deltaTime * CanYingSpeed;
            if (HPCanYing.fillAmount <= HPRate)
            {
                isAttacked = false;
                HPCanYing.fillAmount = HPRate;
            }
        }

        if (isPentrateCut == true)
        {
            PenetrateCanYing.fillAmount -= Time.deltaTime * CanYingSpeed;
            if (PenetrateCanYing.fillAmount <= PentrateRate)
            {
                isPentrateCut = false;
                PenetrateCanYing.fillAmount = PentrateRate;
            }
        }

        m_timer -= Time.deltaTime;

        // With m_fadeSpeed 5, a fully visible bar fades in 0.2 s once the 0.5 s hold timer has
        // expired.
        if (cg.alpha > 0f && m_timer <= 0f)
        {
            cg.alpha -= Time.deltaTime * m_fadeSpeed;
            if (cg.alpha < 0f)
            {
                cg.alpha = 0f;
            }
        }
        lastHPRate = HPRate;
        lastPenetrateRate = PentrateRate;
    }

    IEnumerator StartHPCanYing()
    {
        // Each coroutine waits CanYingBeginTime, so the solid bar moves first and the ghost
        // lingers. Each one then restarts the hold timer, which keeps the bar visible while hits
        // keep coming.
        yield return new WaitForSeconds(CanYingBeginTime);
        isAttacked = true;
        cg.alpha = 1f;
        m_timer = m_DelayTime;
    }

    IEnumerator StartArmCanYing()
    {
        yield return new WaitForSeconds(CanYingBeginTime);
        isPentrateCut = true;
        cg.alpha = 1f;
        m_timer = m_DelayTime;
    }
}
