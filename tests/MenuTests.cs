/*
 * Checks that GameControl keeps one persistent copy, that it saves and loads through the file in
 * persistentDataPath, and that the main menu buttons load the save, change scene or quit. Clicks
 * play through the AudioSource on GameControl's object, whose played list records each clip.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

public class MenuTests : SceneTest
{
    [Fact]
    public void GameControlKeepsOneCopyAcrossSceneLoads()
    {
        GameControl first = NewControl();
        GameControl second = NewControl();
        GameObject menu = new GameObject("Menu");
        // After one frame the later copy has removed itself, and GameControl.control still holds
        // the first.
        Host.Run(1, 0.02f);

        Assert.True(second == null);
        Assert.Same(first, GameControl.control);
        // Loading a scene removes ordinary objects like the menu, but GameControl survives.
        SceneManager.LoadScene(2);
        Assert.True(menu == null);
        Assert.True(first != null);
    }

    [Fact]
    public void SaveThenLoadGivesBackEveryField_AndNoSaveLeavesThemAsTheyWere()
    {
        GameControl control = NewControl();
        control.levels = 4;
        // SceneTest deletes the save file, so Load finds nothing and levels keeps its value.
        control.Load();
        Assert.Equal(4, control.levels);

        control.high_level = 7;
        control.bitcoins = 12.5f;
        control.potions = 3;
        control.sold = new[] { true, false };
        control.locks = new[] { false, true };
        control.itemCreated[9] = true;
        control.soundMusic = new[] { false, true };
        control.potionPicks = new[] { true };
        control.oldtime = new System.DateTime(2026, 8, 1, 10, 30, 15, System.DateTimeKind.Utc);
        control.PrincessTalk = true;
        control.PrincessSaved = true;
        control.Save();

        // A second component with default fields shows the values come from the file.
        GameControl loaded = new GameObject("Loaded").AddComponent<GameControl>();
        loaded.Load();
        Assert.Equal(4, loaded.levels);
        Assert.Equal(7, loaded.high_level);
        Assert.Equal(12.5f, loaded.bitcoins);
        Assert.Equal(3, loaded.potions);
        Assert.Equal(control.sold, loaded.sold);
        Assert.Equal(control.locks, loaded.locks);
        Assert.Equal(control.itemCreated, loaded.itemCreated);
        Assert.Equal(control.soundMusic, loaded.soundMusic);
        Assert.Equal(control.potionPicks, loaded.potionPicks);
        Assert.Equal(control.oldtime, loaded.oldtime);
        Assert.True(loaded.PrincessTalk && loaded.PrincessSaved);
    }

    [Fact]
    public void StartLoadsTheSaveAndScene2_ExitQuits_EachClickingOnlyWhileSoundIsOn()
    {
        GameControl control = NewControl();
        control.levels = 6;
        control.Save();
        control.levels = 1;
        GameObject menu = new GameObject("Menu");
        Start_Menu start = menu.AddComponent<Start_Menu>();
        start.buttonclick = new AudioClip();
        // The file holds levels 6 while the live value is 1, so reading 6 afterwards shows
        // Start_Button loaded the save.
        Host.Run(1, 0.02f);
        AudioSource clicks = control.GetComponent<AudioSource>();

        start.Start_Button();
        Assert.Equal(6, control.levels);
        Assert.Equal(2, Application.loadedLevel);
        Assert.True(menu == null);
        Assert.Equal(new[] { start.buttonclick }, clicks.played);

        bool quit = false;
        System.Action onQuit = () => quit = true;
        Application.quitting += onQuit;
        // With soundMusic[1] false the game still quits, but no second click is played.
        control.soundMusic[1] = false;
        start.Exit_Button();
        Application.quitting -= onQuit;
        Assert.True(quit);
        Assert.Single(clicks.played);
    }
}
