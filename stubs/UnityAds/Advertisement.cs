// Stand-in for the Unity Ads SDK (not its code): no ad network here, so no video is ever ready.
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
        public static bool IsReady() { return false; }
        public static void Show() { Debug.Log("Unity Ads: no ad ready"); }
    }
}
