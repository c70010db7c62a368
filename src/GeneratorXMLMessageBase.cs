/*
 * Saves a component's public settings to a per-stage XML file in the editor and loads them back at
 * startup. Awake first takes the chapter and stage from PlayerPrefs, then reads
 * StreamingAssets/{ChapterID}{StageID}.xml and assigns values by position to the public fields
 * found by reflection. Writing uses the same reflection walk under a Data root, with one element
 * per UniqueID, so subclasses add settings simply by declaring public fields. GameObject and
 * Transform fields and arrays of them are skipped in both directions.
 */
using UnityEngine;
using System.Xml;
using System;
using System.Globalization;
using System.Reflection;

//代码实现将UI编辑界面的文件保存成XML
public class GeneratorXMLMessageBase : MonoBehaviour
{
    #region 属性
    //写数据路径
    static string xmlPath = "Assets/StreamingAssets/";
    private string readPath;

    //代表权限
    public int ChapterID = 1;
    //代表关数
    public int StageID = 1;
    //代表B/S
    public string UniqueID = "1";
    #endregion

    #region 方法
    /// <summary>
    /// The ids must be read first because they choose the file that ReadMessageFromXml opens;
    /// overriding classes should keep this order.
    /// </summary>
    protected virtual void Awake()
    {
        ReadIDFromPlayerPrefs();

        ReadMessageFromXml();
    }

    //生成xml方法（注意：需要输入的数据在子类中添加）
    [ContextMenu("WriteMessageToXML")]
    public virtual void WriteMessageToXml()
    {
        // Writing only happens in the Windows editor; on any other platform the call does nothing.
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            // xmlPath is static and reset here so repeated calls don't keep appending names; for
            // example, chapter 1 stage 2 gives Assets/StreamingAssets/12.xml.
            xmlPath = "Assets/StreamingAssets/";
            xmlPath += ChapterID.ToString() + StageID.ToString() + (".xml");
            // UniqueID must not be empty. The 'S' prefix is added because XML element names cannot
            // start with a digit: the default "1" is written, and read, as "S1".
            if (UniqueID[0] != 'S')
                UniqueID = 'S' + UniqueID;
            //判断文件路径单文件是否存在
            if (!System.IO.File.Exists(xmlPath))
            {
                XmlDocument xmlDoc = new XmlDocument();
                XmlElement rootElement = xmlDoc.CreateElement("Data");
                xmlDoc.AppendChild(rootElement);

                XmlElement ElementID = xmlDoc.CreateElement(UniqueID);
                rootElement.AppendChild(ElementID);

                // GetFields returns public fields, including inherited ones such as ChapterID,
                // StageID and UniqueID, so those are written as well.
                FieldInfo[] fieldInfoArray = this.GetType().GetFields();
                for (int i = 0; i < fieldInfoArray.Length; i++)
                {
                    FieldInfo fi = fieldInfoArray[i];
                    if (fi.FieldType == typeof(GameObject) || fi.FieldType == typeof(Transform) || fi.FieldType == typeof(Transform[]) || fi.FieldType == typeof(GameObject[]))
                        continue;
                    // An array becomes a NameArray element whose children are Value1 to ValueN,
                    // numbered from 1.
                    if (fi.FieldType.BaseType == typeof(Array))
                    {
                        XmlElement ArrayElement = xmlDoc.CreateElement(fi.Name + "Array");
                        ElementID.AppendChild(ArrayElement);

                        Array array = (Array)fi.GetValue(this);
                        int arrayIndex = 0;
                        foreach (var item in array)
                        {
                            arrayIndex++;

                            XmlElement eachElement = xmlDoc.CreateElement("Value" + arrayIndex.ToString());
                            eachElement.InnerText = item.ToString();
                            ArrayElement.AppendChild(eachElement);
                        }
                    }
                    else
                    {
                        XmlElement xmlEle = xmlDoc.CreateElement(fi.Name);
                        // Invariant culture keeps a float such as 1.5 as "1.5" whatever the
                        // machine's locale, which matches float.Parse in SetValueByType.
                        xmlEle.InnerText = Convert.ToString(fi.GetValue(this), CultureInfo.InvariantCulture);
                        ElementID.AppendChild(xmlEle);
                    }
                }

                //创建类型声明节点
                XmlDeclaration xmlDec = xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", string.Empty);
                xmlDoc.InsertBefore(xmlDec, rootElement);
                xmlDoc.Save(xmlPath);

                Debug.Log("xml create ok!~");
            }
            else
            {
                XmlDocument xmlDoc = new XmlDocument();
                // With no resolver, external DTDs or entities referenced by the file are not
                // fetched.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(xmlPath);

                XmlNode xn = xmlDoc.SelectSingleNode("Data/" + UniqueID);
                if (xn != null)
                {
                    // An existing entry for this UniqueID is removed and rebuilt, so the rewritten
                    // entry moves to the end of Data and entries for other ids are left untouched.
                    xn.ParentNode.RemoveChild(xn);

                    Generate(xmlDoc);
                }
                else
                {
                    Generate(xmlDoc);
                }

                Debug.Log("xml is Update!~");

                xmlDoc.Save(xmlPath);
            }
        }
    }
    /// <summary>
    /// Appends a new UniqueID element under the existing Data root, using the same field walk as
    /// the new-file branch; the two walks must stay identical or the order used when reading back
    /// breaks.
    /// </summary>
    private void Generate(XmlDocument xmlDoc)
    {
        XmlNode root = xmlDoc.SelectSingleNode("Data");

        XmlElement ElementID = xmlDoc.CreateElement(UniqueID);
        root.AppendChild(ElementID);

        FieldInfo[] fieldInfoArray = this.GetType().GetFields();
        for (int i = 0; i < fieldInfoArray.Length; i++)
        {
            FieldInfo fi = fieldInfoArray[i];
            if (fi.FieldType == typeof(GameObject) || fi.FieldType == typeof(Transform) || fi.FieldType == typeof(Transform[]) || fi.FieldType == typeof(GameObject[]))
                continue;
            if (fi.FieldType.BaseType == typeof(Array))
            {
                XmlElement ArrayElement = xmlDoc.CreateElement(fi.Name + "Array");
                ElementID.AppendChild(ArrayElement);

                Array array = (Array)fi.GetValue(this);
                int arrayIndex = 0;
                foreach (var item in array)
                {
                    arrayIndex++;

                    XmlElement eachElement = xmlDoc.CreateElement("Value" + arrayIndex.ToString());
                    eachElement.InnerText = item.ToString();
                    ArrayElement.AppendChild(eachElement);
                }
            }
            else
            {
                XmlElement xmlEle = xmlDoc.CreateElement(fi.Name);
                xmlEle.InnerText = Convert.ToString(fi.GetValue(this), CultureInfo.InvariantCulture);
                ElementID.AppendChild(xmlEle);
            }
        }
    }

    //读取xml方法（注意：需要输入的数据在子类中添加）
    public virtual void ReadMessageFromXml()
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            readPath = "file://" + Application.streamingAssetsPath + "/" + ChapterID.ToString() + StageID.ToString() + (".xml");
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            readPath = Application.streamingAssetsPath + "/" + ChapterID.ToString() + StageID.ToString() + (".xml");
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            readPath = "file://" + Application.dataPath + "/Raw/" + ChapterID.ToString() + StageID.ToString() + (".xml");
        }
        else
        {
            readPath = "file://" + Application.streamingAssetsPath + "/" + ChapterID.ToString() + StageID.ToString() + (".xml");
        }
        WWW www = new WWW(readPath);
        // Spins until the request finishes, blocking the current frame.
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
            // A malformed or missing file leaves every field at its Inspector value.
            return;
        }


        //读取配置信息
        XmlNode dataNode = xmlDoc.SelectSingleNode("Data/" + (UniqueID[0] != 'S' ? "S" + UniqueID : UniqueID));
        // If the UniqueID element is absent, nothing is assigned.
        XmlNodeList xn = dataNode != null ? dataNode.ChildNodes : null;
        int Begin = 0;
        if (xn != null)
        {
            FieldInfo[] fieldInfoArray = this.GetType().GetFields();
            // Fields added after the file was written keep their Inspector values.
            for (int i = 0; i < fieldInfoArray.Length && Begin < xn.Count; i++)
            {
                FieldInfo fi = fieldInfoArray[i];
                if (fi.FieldType == typeof(GameObject) || fi.FieldType == typeof(Transform) || fi.FieldType == typeof(Transform[]) || fi.FieldType == typeof(GameObject[])) continue;

                // Values are matched by position, not by element name. Each non-skipped field
                // consumes one child, and an array field consumes its Array element without
                // reading its values back. Reordering public fields, or inserting one before
                // existing ones, shifts every later value.
                if (fi.FieldType.BaseType == typeof(Array))
                {
                    Begin++;
                }
                else
                {
                    // A type that SetValueByType does not handle still consumes its child but
                    // keeps its value; a parse failure throws out of this method.
                    SetValueByType(fi.FieldType, fi, xn[Begin].InnerText);
                    Begin++;
                }
            }
        }
    }

    //根据类型设置值
    public string SetValueByType(Type type, FieldInfo fi, string inner)
    {
        // Returns the name of the handled type, or null with the field unchanged for any other
        // type; bool.Parse accepts the "True" and "False" that Convert.ToString writes.
        if (type == typeof(int))
        {
            fi.SetValue(this, int.Parse(inner));
            return "int";
        }
        if (type == typeof(float))
        {
            fi.SetValue(this, float.Parse(inner, CultureInfo.InvariantCulture));
            return "float";

        }
        if (type == typeof(string))
        {
            fi.SetValue(this, inner);
            return "string";
        }
        if (type == typeof(bool))
        {
            fi.SetValue(this, bool.Parse(inner));
            return "bool";
        }

        return null;
    }

    //从开始面板读取数据
    public void ReadIDFromPlayerPrefs()
    {
        // If either key is missing, the Inspector's ChapterID and StageID are kept.
        if (!PlayerPrefs.HasKey(KeyManager.NowChapterID) || !PlayerPrefs.HasKey(KeyManager.NowStageID))
        {
            Debug.LogError("Data Error!");
            return;
        }

        ChapterID = PlayerPrefs.GetInt(KeyManager.NowChapterID);
        StageID = PlayerPrefs.GetInt(KeyManager.NowStageID);
    }
    #endregion
}
