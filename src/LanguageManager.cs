/*
 * Chooses the interface language at startup from Language.xml in StreamingAssets, setting exactly
 * one of the three language flags, and publishes itself as a singleton that survives scene loads.
 * ReturnChanelID reads ChanelID.xml the same way and returns its text. Both loads build a
 * platform-specific URL and wait synchronously for it.
 */
using UnityEngine;
using System.Xml;
using System;

public class LanguageManager : MonoBehaviour {

    #region 属性

    //中文开关
    public bool SimpleChinese;
    //繁体中文开关
    public bool TradionnalChinese;
    //英文开关
    public bool English;

    //单例
    public static LanguageManager instance;

    //读取路径
    static string path;
    #endregion
   
    #region Unity周期函数
    void Awake()
    { 
          //单例
          instance = this;

        // Only the exact text SimpleChinese selects Simplified Chinese. Any other value, including
        // the English fallback for a bad file, selects English, and TradionnalChinese is always
        // cleared here.
        string DataLanguage = SetPathAndSet();

        //设置语言
        if (DataLanguage == "SimpleChinese")
        {
            English = false;
            TradionnalChinese = false;
            SimpleChinese = true;
        }
        else
        {
            English = true;
            TradionnalChinese = false;
            SimpleChinese = false;
        }
    }

    void Start()
    {
        DontDestroyOnLoad(this);
    }

    void Update()
    {
       
    }
    #endregion

    #region xml文件操作
    // 获取语言数据
    string SetPathAndSet()
    { 
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = "file://" + Application.streamingAssetsPath + "/" + "Language" + (".xml");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.streamingAssetsPath + "/" + "Language" + (".xml");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.dataPath + "/Raw/" + "Language" + (".xml");
        }
        else
        {
            path = "file://" + Application.streamingAssetsPath + "/" + "Language" + (".xml");
        }
        WWW www = new WWW(path);
        // Busy-waits on the request, so Awake blocks until the file is read.
        while (!www.isDone) { }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.LoadXml(www.text);
        }
        catch (Exception e)
        {
            Debug.LogError("Xml has some Wrong!" + e);

            return "English";
        }

        //读取配置信息
        XmlNode xn = xmlDoc.SelectSingleNode("Data/" + "Language");

        // The file must contain Data/Language; otherwise xn is null and this line throws.
        return xn.InnerText;
    }
    /// <summary>
    /// Loads ChanelID.xml with the same steps and returns the Data/ChanelID text, or a fixed
    /// fallback string if the file cannot be parsed; it overwrites the shared static path.
    /// </summary>
    public string ReturnChanelID()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            path = "file://" + Application.streamingAssetsPath + "/" + "ChanelID" + (".xml");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            path = Application.streamingAssetsPath + "/" + "ChanelID" + (".xml");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            path = "file://" + Application.dataPath + "/Raw/" + "ChanelID" + (".xml");
        }
        else
        {
            path = "file://" + Application.streamingAssetsPath + "/" + "ChanelID" + (".xml");
        }
        WWW www = new WWW(path);
        while (!www.isDone) { }

        XmlDocument xmlDoc = new XmlDocument();
        xmlDoc.XmlResolver = null;

        try
        {
            xmlDoc.LoadXml(www.text);
        }
        catch (Exception e)
        {
            Debug.LogError("Xml has some Wrong!" + e);

            return "未打上渠道";
        }

        //读取配置信息
        XmlNode xn = xmlDoc.SelectSingleNode("Data/" + "ChanelID");

        return xn.InnerText;
    }
    #endregion
}
