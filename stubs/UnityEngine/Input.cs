// Stand-in for Unity's Input: no device; axes read 0.
namespace UnityEngine
{
    public static class Input
    {
        public static float GetAxis(string axisName)
        {
            return 0;
        }
    }
}
