/*
 * Builds the enemy wave generators for the current stage once the XML tables have loaded. Awake
 * fills any unset generator prefab fields from Resources. Start launches a coroutine that checks
 * GameManager.instance.isLoadDataOK every frame. When the flag is set, InitialMonster walks
 * EnemyRushDataList: it resolves each wave's monster to its creature prefab and creates one
 * configured generator per wave under this object. Each distinct prefab is preloaded into
 * "EnemyPool" only once. isBegin is set only after every wave has been processed.
 */
using UnityEngine;
using System.Collections;
using System.Globalization;
using PathologicalGames;

public class PoolsInitialManager : MonoBehaviour {
    private SpawnPool m_EnemyPool;
    public GameObject GroundSpiderGenerator;
    public GameObject AllAirShipGenerator;
    public GameObject DashShipGenerator;
    public GameObject FuCHongAirPlaneGenerator;
    public GameObject TankGenerator;
    void Awake()
    {
        InitialGenerator();
    }
	void Start()
	{
        
        StartCoroutine(MonsterGeneratorBorn());
	}
    //目前预加载只适合同一生物(指同样数量，尤其重要)多次出台，如果把不同生物混置在同一阶段中会导致该阶段数量不固定；
   
     /// <summary>
     /// 找到塔生成器，如果为空，从Resources中动态加载
     /// </summary>
    private void InitialGenerator()
    {
        if (AllAirShipGenerator == null)
        {
            AllAirShipGenerator = Resources.Load<GameObject>("XCPrefab/Enemy/Generator/AirShipAllGenerator");
        }
        if (GroundSpiderGenerator == null)
        {
            GroundSpiderGenerator = Resources.Load<GameObject>("XCPrefab/Enemy/Generator/SpiderGenerator");
        }
        if (DashShipGenerator == null)
        {
            DashShipGenerator = Resources.Load<GameObject>("XCPrefab/Enemy/Generator/DashShipGenerator");
        }
        if (FuCHongAirPlaneGenerator == null)
        {
            FuCHongAirPlaneGenerator = Resources.Load<GameObject>("XCPrefab/Enemy/Generator/FuChongJiGenerator");
        }
        if (TankGenerator == null)
        {
            TankGenerator = Resources.Load<GameObject>("XCPrefab/Enemy/Generator/TankGenerator");
        }
        
    }
    /// <summary>
    /// 根据关卡敌人摆阵，把该关卡相关敌人初始化；
    /// </summary>
    private void InitialMonster() {
        m_EnemyPool = PoolManager.Pools["EnemyPool"];
        LoadXmlInitialManager instance = LoadXmlInitialManager.instance;
        // Every wave gets its own generator, even when several waves use the same monster.
        foreach (LoadXmlInitialManager.RushData rushdata in instance.EnemyRushDataList) {
            string filepath;
            try
            {
                // Goes from monster id to creature key to prefab path; a missing key in either
                // dictionary throws KeyNotFoundException, which the catch turns into a skipped
                // wave with no generator.
                filepath = instance.allCreatureData[instance.allMonsterData[rushdata.monsid].creature].files;
            }
            catch { Debug.Log("Have a Error Data is Skipped!~"); continue; }
            // A files path that does not resolve to a prefab skips the wave in the same way.
            Transform enemyPrefab = Resources.Load<Transform>(filepath);
            if (enemyPrefab == null) { Debug.Log("Have a Error Data is Skipped!~"); continue; }
            BelongToGenerator(rushdata, enemyPrefab.name);
            // A prefab already registered in the pool is not preloaded again; the preload itself
            // passes a count of 0.
            if (m_EnemyPool.prefabs.ContainsKey(enemyPrefab.name))
                continue;
            PoolsManagerHelper.PrealoadToPoolsManager(m_EnemyPool, enemyPrefab.gameObject,0);
        }
    }
    

    /// <summary>
    /// Picks the generator prefab from rushmod: "1" spider, "2" airship, "3" dash ship, "4" FuChong
    /// plane, "5" tank; any other value falls back to the spider generator. The numeric strings are
    /// parsed outside InitialMonster's try, so a bad value throws, aborts the remaining waves and
    /// leaves isBegin false.
    /// </summary>
    private void BelongToGenerator(LoadXmlInitialManager.RushData rd,string MonsterName)
    {
        GameObject generatorPrefab = GroundSpiderGenerator;
        if (rd.rushmod == "1")
        {
            generatorPrefab = GroundSpiderGenerator;
        }
        else if (rd.rushmod == "2")
        {
            generatorPrefab = AllAirShipGenerator;
        }
        else if (rd.rushmod == "3")
        {
            generatorPrefab = DashShipGenerator;
        }
        else if (rd.rushmod == "4")
        {
            generatorPrefab = FuCHongAirPlaneGenerator;
        }
        else if (rd.rushmod == "5")
        {
            generatorPrefab = TankGenerator;
        }
        Transform generator = Instantiate(generatorPrefab).transform;
        generator.SetParent(this.transform);
        XCBaseGeneratorManager genertorManager = generator.GetComponent<XCBaseGeneratorManager>();
        // formattime becomes BornTime, monsnum TotalCount, timenum OnceCount and rushtime
        // GenerateTime; the int parses use the device culture.
        genertorManager.BornTime = float.Parse(rd.formattime, CultureInfo.InvariantCulture);
        genertorManager.MonsterID = rd.monsid;
        genertorManager.TotalCount = int.Parse(rd.monsnum);
        genertorManager.OnceCount = int.Parse(rd.timenum);
        genertorManager.GenerateTime = float.Parse(rd.rushtime, CultureInfo.InvariantCulture);
        genertorManager.GenerateObjName = MonsterName;
    }

    /// <summary>
    /// 等待数据加载完成，初始化地怪
    /// </summary>
    /// <returns></returns>
    private IEnumerator MonsterGeneratorBorn()
    {
        // Polled once per frame rather than awaited, since the flag is set by
        // LoadXmlInitialManager.
        while (!GameManager.instance.isLoadDataOK)
        {
            yield return null;
        }
        InitialMonster();
        GameManager.instance.isBegin = true;
    }



}
