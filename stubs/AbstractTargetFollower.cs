// Stand-in for the standard assets' camera base class; the rigs built on it come from its caller.
using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class AbstractTargetFollower : MonoBehaviour
    {
    }
}
