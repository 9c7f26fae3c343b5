/*
 * Turns OriginTransform around its own up axis from horizontal input, at RotationSpeed degrees per
 * second at full deflection.
 */
using UnityEngine;

    namespace Examples.Scenes.TouchpadCamera {
        public class RotateCamera : MonoBehaviour {
            public Transform OriginTransform;
            public float RotationSpeed = 15f;

            public void Update () {
                var direction = CnControls.CnInputManager.GetAxis("Horizontal");

                OriginTransform.Rotate(Vector3.up, direction*Time.deltaTime*RotationSpeed);
            }
        }
    }
