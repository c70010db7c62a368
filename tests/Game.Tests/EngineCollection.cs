using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    // The engine stand-in is static: every test that runs it shares one collection.
    [CollectionDefinition("Engine")]
    public class EngineCollection
    {
    }
}
