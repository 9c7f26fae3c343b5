/*
 * Moves a CharacterController relative to the camera's view from joystick input, turns the body to
 * face the move direction, and adds gravity every frame.
 */
using UnityEngine;

[RequireComponent(typeof (CharacterController))]
public class ThidPersonExampleController : MonoBehaviour {
    private Transform _mainCameraTransform;
    private Transform _transform;
    private CharacterController _characterController;
    public float MovementSpeed = 10f;

    private void OnEnable()
    {
        _mainCameraTransform = Camera.main.GetComponent<Transform>();
        _characterController = GetComponent<CharacterController>();
        _transform = GetComponent<Transform>();
    }

    public void Update () {
        // The vertical axis fills y, so the input lies in the camera's screen plane until
        // TransformDirection maps it into the world.
        var direction = new Vector3(CnControls.CnInputManager.GetAxis("Horizontal"), CnControls.CnInputManager.GetAxis("Vertical"));

        var movement = Vector3.zero;

        // Below the threshold the movement stays zero and the facing direction is kept.
        if (direction.sqrMagnitude > 0.001f)
        {
            movement = _mainCameraTransform.TransformDirection(direction);
            // Flattening removes the camera's tilt so the character doesn't push into or off the
            // ground, and normalizing gives unit speed.
            movement.y = 0;
            movement.Normalize();
            _transform.forward = movement;
        }

        // Gravity is added as a fixed velocity rather than accumulated, so falling happens at a
        // constant rate.
        movement += Physics.gravity;

        _characterController.Move(movement * Time.deltaTime);
    }
}
