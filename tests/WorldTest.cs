// Every test starts from an empty stand-in world (World.Reset destroys the last test's objects,
// whose OnDisable takes their listeners off GlobalEvents) and the game's statics at their start.
// The world is one per process, so the tests run one at a time.
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public abstract class WorldTest
{
    protected WorldTest()
    {
        World.Reset();
        Utils.TapUtils.tapEnabled = true;
        Utils.DebugUtil.ShowDebugs = false;
        MainMenuButton.buttonClicked = false;
    }
}
