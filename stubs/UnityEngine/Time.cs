// Stand-in for Unity's Time (UnityEngine), written for this project's scripts: the game clock that
// World.Step advances. Inside FixedUpdate, time and deltaTime are the fixed step's, as in Unity.
namespace UnityEngine
{
    public static class Time
    {
        public static float time
        {
            get { return (float)(World.inFixedStep ? World.fixedNow : World.now); }
        }

        public static float deltaTime
        {
            get { return World.inFixedStep ? fixedDeltaTime : World.deltaTime; }
        }

        public static float fixedDeltaTime
        {
            get { return 0.02f; }
        }

        public static float maximumDeltaTime
        {
            get { return 1f / 3f; }
        }

        public static int renderedFrameCount
        {
            get { return World.frame; }
        }
    }
}
