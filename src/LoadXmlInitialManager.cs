/*
 * Loads the game's XML configuration tables when the scene starts and exposes them to other
 * scripts through a static instance. Awake starts LoadDataFromXML, which reads the chapter and
 * stage IDs from PlayerPrefs and then runs six loaders in a fixed order: Chapter, Player, Monster,
 * Creature, Weapon, Skill. Each loader points the shared readPath field at its table through
 * SetReadPath, fetches the file with a blocking WWW request and parses it with XmlDocument. The
 * result is either the stage fields and wave list, or a dictionary keyed by id. When all six
 * finish, GameManager.instance.isLoadDataOK is set; PoolsInitialManager waits on that flag before
 * building enemy generators.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

public class LoadXmlInitialManager : MonoBehaviour
{
    /// <summary>
    /// Assigned in LoadDataFromXML before any table loads, so it is set even if a loader later
    /// throws and the ready flag stays false.
    /// </summary>
    public static LoadXmlInitialManager instance;


    /// <summary>
    /// One enemy wave: a child element of the matched stage in the Chapter table. Every value stays
    /// the raw attribute string, and GetAttribute gives an empty string for a missing attribute;
    /// PoolsInitialManager parses the numbers when it builds generators.
    /// </summary>
    public class RushData
    {
        public string rushmod;
        public string rushtime;
        public string timenum;
        public string monsnum;
        public string monsid;
        public string formattime;
    }


    /// <summary>
    /// One row of the Monster table. life, att, def, arm, hitrate, coolcd and distance are parsed
    /// while loading; the rest stay strings, and creature is a key into allCreatureData.
    /// </summary>
    public class MonsterData
    {
        public string id;
        public string name;
        public string creature;
        public string lv;
        public string rushmod;
        public string camp;
        public string atttype;
        public float life;
        public int att;
        public int def;
        public int arm;
        public float hitrate;
        public float coolcd;
        public string mospeed;
        public string playspeed;
        public string dropid;
        public string points;
        public string skillid;
        public float distance;
        
    }

    /// <summary>
    /// One row of the Creature table; PoolsInitialManager passes files to Resources.Load as the
    /// enemy prefab path.
    /// </summary>
    public class CreatureData
    {
        public string Id;
        public string Name;
        public string files;
        public string Size;

    }
    /// <summary>
    /// One row of the Weapon table, kept as strings; XcPlayerBulletBase.InitialDamge parses hurt
    /// and penetrate into ints.
    /// </summary>
    public class WeaponData
    {
        public string id;
        public string frequency;
        public string hurt;
        public string penetrate;
        public string hot;
        public string totalHot;
        public string cool;
    }
    /// <summary>
    /// One row of the Skill table, with hurt, frequency and attcd parsed while loading.
    /// </summary>
    public class SkillData
    {
        public string Id;
        public int hurt;
        public float frequency;
        public int attcd;
    }

    /// <summary>
    /// Attributes of the matched stage element; if no chapter and stage match, they keep their
    /// previous values.
    /// </summary>
    public  string overprice;
    public  string backmusic;
    public  string playid;
    public  string boss;
    /// <summary>
    /// Rebuilt on each Chapter load and filled in document order; it stays empty when no chapter
    /// and stage match.
    /// </summary>
    public List<RushData> EnemyRushDataList;
    /// <summary>
    /// Stats from the Player row whose id equals playid, kept as strings; unchanged if no row
    /// matches.
    /// </summary>
    public string def;
    public string att;
    public string life;
    /// <summary>
    /// Keyed by each row's id; a duplicate id makes Dictionary.Add throw and stops the rest of the
    /// load.
    /// </summary>
    public Dictionary<string, MonsterData> allMonsterData;
    public Dictionary<string, CreatureData> allCreatureData;
    public Dictionary<string, WeaponData> allWeaponData;
    public Dictionary<string, SkillData> allSkillData;
    /// <summary>
    /// Used as they are when PlayerPrefs lacks either ID key.
    /// </summary>
    public int ChapterID = 2;
    public int StageID = 1;
    /// <summary>
    /// Shared by every loader: each one overwrites it through SetReadPath just before its request,
    /// so it always holds the path of the table loaded last.
    /// </summary>
    public string readPath = "/策划配置表/xml/Chapter.xml";

    void Awake()
    {
        // StartCoroutine runs the coroutine up to its first yield straight away, so every table is
        // loaded within this Awake call.
        StartCoroutine(LoadDataFromXML());
    }

    /// <summary>
    /// 从PlayerPref中读取章节ID和关卡ID
    /// </summary>
    public void ReadIDFromPlayerPrefs()
    {
        // Both keys must exist; if either is missing, both IDs keep their current values and only
        // an error is logged.
        if (PlayerPrefs.HasKey(KeyManager.NowChapterID) && PlayerPrefs.HasKey(KeyManager.NowStageID))
        {
            ChapterID = PlayerPrefs.GetInt(KeyManager.NowChapterID);
            StageID = PlayerPrefs.GetInt(KeyManager.NowStageID);
        }
        else
        {
            Debug.LogError("Data Error!");
        }
    }

    /// <summary>
    /// Finds the chapter element whose chapid equals ChapterID as text, then its child whose id
    /// equals StageID. It copies that stage's attributes and turns each of its children into a
    /// RushData. The match is on strings: ChapterID 2 matches chapid "2" but not "02".
    /// </summary>
    private void InitialChapterXml()
    {
        
        SetReadPath("Chapter");

        EnemyRushDataList = new List<RushData>();

        WWW data = new WWW(readPath);
        // Spins until the request completes, blocking the main thread, so no frame passes while a
        // table loads.
        while (!data.isDone) { }
        XmlDocument xml = new XmlDocument();
        // With no resolver, DTDs or external entities named in the file are not fetched.
        xml.XmlResolver = null;
        xml.LoadXml(data.text);
        // The root must be named chapter, or SelectSingleNode returns null and the next call
        // throws. Each foreach below casts children to XmlElement, so a comment node among them
        // would throw.
        XmlNodeList xmlList_Chapter = xml.SelectSingleNode("chapter").ChildNodes;
        foreach (XmlElement xml1 in xmlList_Chapter)
        {
            string chapid = xml1.GetAttribute("chapid");//值为这个属性的值；
            if (chapid == ChapterID.ToString())
            {
                foreach (XmlElement node2 in xml1.ChildNodes)
                {
                    if (node2.GetAttribute("id") == StageID.ToString())
                    {
                        overprice = node2.GetAttribute("overprice");
                        backmusic = node2.GetAttribute("backmusic");
                        playid = node2.GetAttribute("playid");
                        boss = node2.GetAttribute("boss");
                        
                        foreach (XmlElement node3 in node2.ChildNodes)
                        {
                            RushData temprushdata = new RushData();
                            temprushdata.rushmod = node3.GetAttribute("rushmod");
                            temprushdata.rushtime = node3.GetAttribute("rushtime");
                            temprushdata.timenum = node3.GetAttribute("timenum");
                            temprushdata.monsnum = node3.GetAttribute("monsnum");
                            temprushdata.monsid = node3.GetAttribute("monsid");
                            temprushdata.formattime = node3.GetAttribute("formattime");
                            EnemyRushDataList.Add(temprushdata);
                        }
                        // Only the first matching stage is used.
                        break;
                    }
                }
                // Only the first matching chapter is used.
                break;
            }
        }
    }
    
    /// <summary>
    /// Looks up the Player row whose id equals playid, so it must run after InitialChapterXml has
    /// set playid.
    /// </summary>
    private void InitialPlayerXml()
    {

        SetReadPath("Player");

        WWW data = new WWW(readPath);
        while (!data.isDone) { }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data.text);
        XmlNodeList xmlList_Play = xml.SelectSingleNode("Play").ChildNodes;

        foreach (XmlElement xml1 in xmlList_Play)
        {
            string id = xml1.GetAttribute("id");//值为这个属性的值；
            if (id == playid)
            {
                att = xml1.GetAttribute("att");
                life = xml1.GetAttribute("life");
                def = xml1.GetAttribute("def");
                break;
            }
        }

    }
    /// <summary>
    /// Builds allMonsterData from every child of the Monster root, keyed by id. int.Parse here uses
    /// the device culture, unlike the float parses.
    /// </summary>
    private void InitialMonsterXml()
    {

        SetReadPath("Monster");

        allMonsterData = new Dictionary<string, MonsterData>();



        WWW data = new WWW(readPath);
        while (!data.isDone) { }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data.text);
        XmlNodeList xmlList_Monster = xml.SelectSingleNode("Monster").ChildNodes;

        foreach (XmlElement xml1 in xmlList_Monster)
        {
            MonsterData monster = new MonsterData();
            monster.id = xml1.GetAttribute("id");
            monster.name = xml1.GetAttribute("name");
            monster.creature = xml1.GetAttribute("creature");
            monster.lv = xml1.GetAttribute("lv");
            monster.rushmod = xml1.GetAttribute("rushmod");
            monster.camp = xml1.GetAttribute("camp");
            monster.atttype = xml1.GetAttribute("atttype");
            // Numbers are read with the tables' dot, whatever the device's culture; float.Parse and
            // int.Parse throw on a missing or empty attribute, aborting the rest of the load.
            monster.life = float.Parse(xml1.GetAttribute("life"), CultureInfo.InvariantCulture);
            monster.att = int.Parse(xml1.GetAttribute("att"));
            monster.def = int.Parse(xml1.GetAttribute("def"));
            monster.arm = int.Parse(xml1.GetAttribute("arm"));
            monster.hitrate = float.Parse(xml1.GetAttribute("hitrate"), CultureInfo.InvariantCulture);
            monster.coolcd = float.Parse(xml1.GetAttribute("coolcd"), CultureInfo.InvariantCulture);
            monster.mospeed = xml1.GetAttribute("mospeed");
            monster.playspeed = xml1.GetAttribute("playspeed");
            monster.dropid = xml1.GetAttribute("dropid");
            monster.points = xml1.GetAttribute("points");
            monster.skillid = xml1.GetAttribute("skillid");
            monster.distance = float.Parse(xml1.GetAttribute("distance"), CultureInfo.InvariantCulture);
            allMonsterData.Add(monster.id, monster);
       
        }

    }

    /// <summary>
    /// Builds allCreatureData keyed by the capitalised Id attribute; the Creature table uses
    /// capitalised attribute names.
    /// </summary>
    private void InitialCreatureXML()
    {

        SetReadPath("Creature");

        allCreatureData = new Dictionary<string, CreatureData>();

        WWW data = new WWW(readPath);
        while (!data.isDone) { }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data.text);
        XmlNodeList xmlList_Crea = xml.SelectSingleNode("Creature").ChildNodes;
        foreach (XmlElement xml1 in xmlList_Crea)
        {
            CreatureData tempCrea = new CreatureData();
            tempCrea.Id = xml1.GetAttribute("Id");
            tempCrea.Name = xml1.GetAttribute("Name");
            tempCrea.files = xml1.GetAttribute("files");
            tempCrea.Size = xml1.GetAttribute("Size");
            
            allCreatureData.Add(tempCrea.Id, tempCrea);
        }
    }
    /// <summary>
    /// 初始化武器属性表
    /// </summary>
    private void InitialWeaponXML()
    {

        SetReadPath("Weapon");

        allWeaponData = new Dictionary<string, WeaponData>();

        WWW data = new WWW(readPath);
        while (!data.isDone) { }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data.text);
        XmlNodeList xmlList_Wea = xml.SelectSingleNode("weapon").ChildNodes;

        foreach (XmlElement xml1 in xmlList_Wea)
        {
            WeaponData tempWea = new WeaponData();
            tempWea.id = xml1.GetAttribute("id");
            tempWea.hurt = xml1.GetAttribute("hurt");
            tempWea.frequency = xml1.GetAttribute("frequency");
            tempWea.penetrate = xml1.GetAttribute("penetrate");
            tempWea.cool = xml1.GetAttribute("cool");
            tempWea.hot = xml1.GetAttribute("hot");
            tempWea.totalHot = xml1.GetAttribute("totalhot");
            allWeaponData.Add(tempWea.id, tempWea);
        }
    }
    /// <summary>
    /// 初始化技能属性表
    /// </summary>
    private void InitialSkillXML()
    {

        SetReadPath("Skill");

        allSkillData = new Dictionary<string, SkillData>();

        WWW data = new WWW(readPath);
        while (!data.isDone) { }
        XmlDocument xml = new XmlDocument();
        xml.XmlResolver = null;
        xml.LoadXml(data.text);
        XmlNodeList xmlList_Skill = xml.SelectSingleNode("Skill").ChildNodes;
        foreach (XmlElement xml1 in xmlList_Skill)
        {
            SkillData skill = new SkillData();
            skill.Id = xml1.GetAttribute("Id");
            skill.hurt = int.Parse(xml1.GetAttribute("hurt"));
            skill.frequency = float.Parse(xml1.GetAttribute("frequency"), CultureInfo.InvariantCulture);
            skill.attcd = int.Parse(xml1.GetAttribute("attcd"));
            allSkillData.Add(skill.Id, skill);
        }
    }
    /// <summary>
    /// 统一设置读取xml的路径
    /// </summary>
    /// <param name="filename"></param>
    private void SetReadPath(string filename)
    {
        if (Application.platform == RuntimePlatform.WindowsEditor)
        {
            readPath = "file://" + Application.streamingAssetsPath + "/GameMathLogicData/xml/" + filename + ".xml";
        }
        else if (Application.platform == RuntimePlatform.Android)
        {
            readPath = Application.streamingAssetsPath + "/GameMathLogicData/xml/" + filename + ".xml";
        }
        else if (Application.platform == RuntimePlatform.IPhonePlayer)
        {
            readPath = "file://" + Application.dataPath + "/Raw/GameMathLogicData/xml/" + filename + ".xml";
        }
        else
        {
            readPath = "file://" + Application.streamingAssetsPath + "/GameMathLogicData/xml/" + filename + ".xml";
        }
    }



    /// <summary>
    /// 加载数据协程
    /// </summary>
    /// <returns></returns>
    private IEnumerator LoadDataFromXML()
    {
        ReadIDFromPlayerPrefs();//从PlayerPref文件中读取章节和关卡信息
        instance = this;
        InitialChapterXml();//章节配置文件
        InitialPlayerXml();//玩家配置文件
        InitialMonsterXml();//敌人配置文件
        InitialCreatureXML();//生物配置文件
        InitialWeaponXML();//武器配置文件
        InitialSkillXML();//技能配置文件
        GameManager.instance.isLoadDataOK = true;
        // The single yield only makes this an iterator; all work happens before it.
        yield return null;
    }



}
