// Stand-in for Unity's Screen (UnityEngine), written for this project's scripts: the screen size in
// pixels, which the host may set (1280 x 720 by default).
namespace UnityEngine
{
    public static class Screen
    {
        public static int width = 1280;
        public static int height = 720;
    }
}
