/*
 * Snaps joystick input to the nearest of four world axes and moves this object along that axis,
 * re-expressed through the main camera, at one unit per second. Awake caches the camera transform
 * that Update needs every frame.
 */
using UnityEngine;

namespace CustomJoystick {
    public class FourWayController : MonoBehaviour
    {
        private Transform _mainCameraTransform;
        private Vector3[] directionalVectors = new Vector3[]
        {
            Vector3.forward,
            Vector3.back,
            Vector3.right,
            Vector3.left
        };

        private void Awake()
        {
            _mainCameraTransform = Camera.main.transform;
        }

        private void Update()
        {
            var direction = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), 0, CnControls.CnInputManager.GetAxis("Vertical"));

            // Near-zero input is treated as no input, so the object stays put instead of snapping
            // to forward.
            if (direction.sqrMagnitude < 0.00001f)
            {
                return;
            }

            // The first vector seeds the search, and the strict comparison below keeps the earlier
            // vector on ties: input (1,0,1) scores 1 for both forward and right, so forward wins.
            var nearestDirectionVector = directionalVectors[0];
            // Keeps the vector with the largest dot product. For input (1,0,0) the dots are 0, 0,
            // 1 and -1, so right is chosen.
            var nearestSqrMagnitude = Vector3.Dot(direction, nearestDirectionVector);

            for (var i = 1; i < directionalVectors.Length; i++)
            {
                var signedSqrMagnitude = Vector3.Dot(direction, directionalVectors[i]);
                if (signedSqrMagnitude > nearestSqrMagnitude)
                {
                    nearestDirectionVector = directionalVectors[i];
                    nearestSqrMagnitude = signedSqrMagnitude;
                }
            }

            var resultDirection = _mainCameraTransform.InverseTransformDirection(nearestDirectionVector);
            // Dropping the vertical part and normalizing keeps the step on the ground plane at
            // unit length.
            resultDirection.y = 0;
            resultDirection.Normalize();

            // Not scaled by any speed setting, so the object moves one world unit per second.
            transform.position += resultDirection * Time.deltaTime;
        }
    }
}
