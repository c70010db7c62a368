using UnityEngine;

/// <summary>
/// Spawn settings only; nothing here reads them.
/// </summary>
public class XCBaseGeneratorManager : MonoBehaviour {
	public float BornTime;						// 出生CD
	public int TotalCount;						// 总数量
	public int OnceCount;						// 生成次数
	public float GenerateTime;					// 生成时间间隔

	public string GenerateObjName;				// 产生的TargetObj的名称
	public string MonsterID;	                // 产生的TargetObj的Data ID
	
}
