/*
 * Global registry of spawn pools, looked up by names such as "FX".
 */
namespace PathologicalGames
{
	
	
	public static class PoolManager
	{
		public static readonly SpawnPoolsDict Pools = new SpawnPoolsDict();
	}
	
	
}
