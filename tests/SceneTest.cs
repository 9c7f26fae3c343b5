using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test starts on an empty scene with no saved game, and builds what its scene holds.
/// </summary>
public abstract class SceneTest
{
    protected SceneTest()
    {
        Host.Reset();
        GameControl.control = null;
        DontDestroyMusic.control = null;
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "zombie-game-tests");
        File.Delete(Application.persistentDataPath + "/playerInfo.dat");
    }

    /// <summary>
    /// The persistent object tagged "GameControl", as the main menu scene holds it.
    /// </summary>
    protected static GameControl NewControl()
    {
        GameObject game = new GameObject("GameControl") { tag = "GameControl" };
        game.AddComponent<AudioSource>();
        GameControl control = game.AddComponent<GameControl>();
        control.soundMusic = new[] { true, true };
        control.itemCreated = new bool[19];
        return control;
    }

    /// <summary>
    /// Sets a private serialized field, as the scene does.
    /// </summary>
    protected static void SetField(object target, string name, object value)
    {
        target.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).SetValue(target, value);
    }

    protected static GameObject Child(GameObject parent, string name, Vector3 localPosition)
    {
        GameObject child = new GameObject(name);
        child.transform.SetParent(parent.transform);
        child.transform.localPosition = localPosition;
        return child;
    }

    protected static void AssertAt(Vector3 expected, Vector3 actual)
    {
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}
