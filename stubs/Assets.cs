// Stand-ins for outside assets that the game only names: Unity Ads (UnityEngine.Advertisements,
// only its namespace is used) and the low-poly water renderer (LPWAsset, only held by GameManager).
namespace UnityEngine.Advertisements
{
    public static class Advertisement
    {
    }
}

namespace LPWAsset
{
    public class LowPolyWaterScript : UnityEngine.MonoBehaviour
    {
    }
}
