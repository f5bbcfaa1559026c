// Stand-in for Unity's Light (UnityEngine), written for this project's scripts: state only
// (enabled, intensity, color); nothing is lit.
namespace UnityEngine
{
    public class Light : Behaviour
    {
        public float intensity = 1f;
        public Color color = Color.white;
    }
}
