/*
 * Types a message into a UI Text one character at a time while four Images fade in from
 * transparent. Awake uses the Text's own content as the message when it is longer than one
 * character, then blanks the Text. It also sets alpha to zero on the parent and grandparent Images
 * and on the NextTip and ReturnTip child Images. Each Update raises all four alphas until the
 * parent's reaches 0.99, and separately appends one character each time fireTime seconds build up.
 */
using UnityEngine;
using UnityEngine.UI;

public class ComPleteText : MonoBehaviour
{
    /// <summary>
    /// ui集体                     
    /// </summary>
    public GameObject UI;
    /// <summary>
    /// 需要输出的文字
    /// </summary>
    public string target = "骚年打了那么久的飞机，现在是你表现的时候了，是时候展现真正的技术了，Now Show Time!~";
    /// <summary>
    /// 每个字间隔的时间
    /// </summary>
    public float fireTime = 1.5f;
    /// <summary>
    /// text文本
    /// </summary>
    Text m_text;
    /// <summary>
    /// Keeps counting during the fade, so typing runs alongside it.
    /// </summary>
    float m_timer = 0;
    /// <summary>
    /// 次数
    /// </summary>
    int circyle;
    /// <summary>
    /// 是否显示介绍
    /// </summary>
    bool isShow;

    //显示，隐藏              
    Image ima;
    Image imaG;
    /// <summary>
    /// 下一关
    /// </summary>
    Image iamgS;
    /// <summary>
    /// 返回
    /// </summary>
    Image imagR;
    /// <summary>
    /// 显示和隐藏时的渐变速度
    /// </summary>
    public float HideSpeed = 0.2f;
    void Awake()
    {
        m_text = GetComponent<Text>();
        //如果UI里有原有内容，则使用该内容
        if (m_text.text.Length > 1)
        {
            target = m_text.text;
        }
        //然后把UI显示的文字制空，用于逐字显示时作为起始字符串
        m_text.text = string.Empty;

        ima = transform.parent.GetComponent<Image>();
        imaG = transform.parent.parent.GetComponent<Image>();
        iamgS = transform.Find("NextTip").GetComponent<Image>();
        imagR = transform.Find("ReturnTip").GetComponent<Image>();

        //初始化透明度，全部透明度设置为0
        //介绍的面板和确认的面板
        ima.color = new Color(255, 255, 255, 0);
        imaG.color = new Color(255, 255, 255, 0);
        iamgS.color = new Color(255, 255, 255, 0);
        imagR.color = new Color(255, 255, 255, 0);
    }

    void Update()
    {
        //n秒一个字的计时
        m_timer += Time.deltaTime;
        //如果还没有显示，则渐变显示
        if (!isShow)
        {
            isShow = ShowAnimation();
        }
        //如果没有超过时间或者字体已经显示完，则返回
        if (m_timer < fireTime || circyle >= target.Length)
        {
            return;
        }
        //不满足以上条件，重置时间，并初始化UI赋值，循环一次后到下个字
        m_timer = 0;
        // circyle indexes the next character; at the default 1.5 s, a 10-character message
        // finishes after 15 s.
        m_text.text += target[circyle];
        circyle++;
    }

    /// <summary>
    /// 渐变显示
    /// </summary>
    /// <returns></returns>
    bool ShowAnimation()
    {
        //每一帧之间的时间差乘于速度，获得变化的数值，并把他赋值给图片对象               
        ima.color = ima.color + new Color(0f, 0f, 0f, HideSpeed * Time.deltaTime);
        imaG.color = imaG.color + new Color(0f, 0f, 0f, HideSpeed * Time.deltaTime);
        iamgS.color = iamgS.color + new Color(0f, 0f, 0f, HideSpeed * Time.deltaTime);
        imagR.color = imagR.color + new Color(0f, 0f, 0f, HideSpeed * Time.deltaTime);
        // Only the parent is tested because all four start at the same alpha and rise together; at
        // HideSpeed 0.2 this takes about 5 s.
        if (ima.color.a >= 0.99f)
        {
            return true;
        }
        return false;
    }
}
