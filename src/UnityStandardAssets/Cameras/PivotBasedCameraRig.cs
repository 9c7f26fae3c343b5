using UnityEngine;

namespace UnityStandardAssets.Cameras
{
    public abstract class PivotBasedCameraRig : AbstractTargetFollower
    {
        protected Transform m_Cam;                  // the transform of the camera
        protected Transform m_Pivot;                // the point at which the camera pivots around
        protected Vector3 m_LastTargetPosition;


        /// <summary>
        /// Overrides must call base.Awake so m_Cam and m_Pivot get set.
        /// </summary>
        protected virtual void Awake()
        {
            // find the camera in the object hierarchy
            m_Cam = GetComponentInChildren<Camera>().transform;
            // The camera may sit at any depth below this rig; its direct parent serves as the
            // pivot.
            m_Pivot = m_Cam.parent;
        }
    }
}
