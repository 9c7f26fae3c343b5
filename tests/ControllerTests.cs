/*
 * Sets CnInputManager axes, runs a few fixed frames, and checks where each camera-relative or
 * touch-driven controller ends up. Rig exists only to expose the protected fields that
 * PivotBasedCameraRig fills in, so they can be read from outside.
 */
using CnControls;
using CustomJoystick;
using Examples.Scenes.TouchpadCamera;
using UnityEngine;
using UnityStandardAssets.Cameras;
using Xunit;

public class ControllerTests : SceneTest
{
    /// <summary>
    /// The camera is tagged MainCamera and turned yaw degrees about up. At 90 its forward is +x and
    /// its right is -z, which is the frame the movement test relies on.
    /// </summary>
    static Transform NewMainCamera(float yaw)
    {
        GameObject camera = new GameObject("Main Camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        camera.transform.rotation = Quaternion.AngleAxis(yaw, Vector3.up);
        return camera.transform;
    }

    [Fact]
    public void ThirdPersonMovesAlongTheCameraFacingThatWay_UnderGravity()
    {
        NewMainCamera(90f);
        GameObject player = new GameObject("Player");
        player.AddComponent<CharacterController>();
        player.AddComponent<ThidPersonExampleController>();
        CnInputManager.SetAxis("Horizontal", 1f);
        Host.Run(10, 0.1f);

        // The camera faces +x, so full right input moves the player along -z. Ten frames of 0.1 s
        // give one unit sideways and a fall of 9.81, and the player ends up facing its travel.
        AssertAt(new Vector3(0f, -9.81f, -1f), player.transform.position);
        AssertAt(new Vector3(0f, 0f, -1f), player.transform.forward);
    }

    [Fact]
    public void FourWayMovesTowardTheNearestDirection_AndNotAtRest()
    {
        NewMainCamera(0f);
        Transform mover = new GameObject("Mover").AddComponent<FourWayController>().transform;
        Host.Run(1, 0.5f);
        AssertAt(Vector3.zero, mover.position);

        CnInputManager.SetAxis("Horizontal", 0.8f);
        CnInputManager.SetAxis("Vertical", -0.3f);
        // Horizontal 0.8 outweighs vertical 0.3, so the whole step goes along +x: one unit per
        // second for 0.5 s gives 0.5.
        Host.Run(1, 0.5f);
        AssertAt(new Vector3(0.5f, 0f, 0f), mover.position);
        CnInputManager.SetAxis("Horizontal", 0.2f);
        CnInputManager.SetAxis("Vertical", -0.9f);
        // Vertical 0.9 now wins, so the next half unit goes along -z and x stays put.
        Host.Run(1, 0.5f);
        AssertAt(new Vector3(0.5f, 0f, -0.5f), mover.position);
    }

    [Fact]
    public void TheTouchpadTurnsTheOriginAboutUp()
    {
        RotateCamera rotate = new GameObject("Touchpad").AddComponent<RotateCamera>();
        rotate.OriginTransform = new GameObject("Origin").transform;
        CnInputManager.SetAxis("Horizontal", 1f);
        Host.Run(3, 1f);

        // Three one-second frames at full input leave the origin yawed 45 degrees, so its forward
        // is (sin 45, 0, cos 45).
        AssertAt(new Vector3(0.7071f, 0f, 0.7071f), rotate.OriginTransform.forward);
    }

    class Rig : PivotBasedCameraRig
    {
        public Transform Cam => m_Cam;
        public Transform Pivot => m_Pivot;
    }

    [Fact]
    public void TheCameraRigFindsItsCameraAndPivot()
    {
        GameObject rig = new GameObject("Rig");
        // The camera sits under the pivot, which sits under the rig, so the lookup has to go two
        // levels deep.
        GameObject pivot = Child(rig, "Pivot", Vector3.zero);
        GameObject camera = Child(pivot, "Camera", Vector3.zero);
        camera.AddComponent<Camera>();
        Rig follower = rig.AddComponent<Rig>();

        Assert.Same(camera.transform, follower.Cam);
        Assert.Same(pivot.transform, follower.Pivot);
    }
}
