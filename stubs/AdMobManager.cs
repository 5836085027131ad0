// Stand-in for the ad manager, an ad service that is not rebuilt here: the garage only declares a
// field of it.
using UnityEngine;

namespace solneZo
{
    public class AdMobManager : MonoBehaviour { }
}
