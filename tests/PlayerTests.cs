/*
 * Exercises the player's side: the infection bar driven by Stats, the weapon switcher, the
 * platformer character under stick and jump input, and the princess meeting. NewStats wires up a
 * ZombieBar, sets Stats' private fields directly and then calls Initialize. NewPlayer builds the
 * character inactive and wakes it once its ground mask is set. Each test then changes one input or
 * value and reads back objects, velocities, scale and Time.timeScale.
 */
using System.Linq;
using CnControls;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Copy._2D;
using Xunit;

public class PlayerTests : SceneTest
{
    static Stats NewStats(float maximum, out ZombieBar bar)
    {
        bar = new GameObject("ZombieBar").AddComponent<ZombieBar>();
        bar.content = new GameObject("Content").AddComponent<Image>();
        bar.ZombiBarTextValue = new GameObject("Value").AddComponent<Text>();
        bar.lerpSpeed = 2f;
        // Each public GameObject field gets a fresh object named after the field, so no reference
        // on the bar is left null.
        foreach (System.Reflection.FieldInfo field in typeof(ZombieBar).GetFields().Where(f => f.FieldType == typeof(GameObject)))
        {
            field.SetValue(bar, new GameObject(field.Name));
        }
        // These start hidden so the tests can see the bar turn them on.
        foreach (GameObject hidden in new[] { bar.Head, bar.Eyes, bar.Body, bar.Arm, bar.Next_Button, bar.Retry_Button, bar.Victory })
        {
            hidden.SetActive(false);
        }
        // The Victory panel's message is read from a Text among its children.
        Child(bar.Victory, "Text", Vector3.zero).AddComponent<Text>();

        Stats stats = new Stats();
        SetField(stats, "bar", bar);
        SetField(stats, "maxVal", maximum);
        SetField(stats, "currentVal", maximum);
        stats.Initialize();
        return stats;
    }

    [Fact]
    public void InfectionShowsTheZombiePartsAt75_50And25Percent_AndTheFillEases()
    {
        Stats stats = NewStats(200f, out ZombieBar bar);
        Assert.Equal(1f, bar.fillAmount);

        // 150 of 200 is 75 percent, and only the eyes show.
        stats.CurrentVal = 150f;
        Assert.True(bar.Eyes.activeSelf);
        Assert.False(bar.Body.activeSelf || bar.Arm.activeSelf || bar.Head.activeSelf);
        // At 50 percent the body and arm appear.
        stats.CurrentVal = 100f;
        Assert.True(bar.Body.activeSelf && bar.Arm.activeSelf);
        Assert.False(bar.Head.activeSelf);
        // At 25 percent the head appears, and the value text shows 50.
        stats.CurrentVal = 50f;
        Assert.True(bar.Head.activeSelf);
        Assert.Equal("50", bar.ZombiBarTextValue.text);

        Host.Run(1, 0.25f);
        // The fill eases toward 50 / 200 = 0.25 with a step of lerpSpeed × dt = 0.5: 1 + (0.25 −
        // 1) × 0.5 = 0.625.
        Assert.Equal(0.625f, bar.content.fillAmount);
        Assert.Equal(1f, Time.timeScale);
    }

    [Fact]
    public void AtZeroTheGameIsLost()
    {
        GameControl control = NewControl();
        control.winLose = true;
        Stats stats = NewStats(100f, out ZombieBar bar);

        // Reaching zero clears winLose, shows the Defeat panel and its buttons, hides the controls
        // and bars, and stops time.
        stats.CurrentVal = 0f;
        Assert.False(control.winLose);
        Assert.Equal("Defeat", bar.Victory.GetComponentInChildren<Text>().text);
        Assert.True(bar.Victory.activeSelf && bar.Next_Button.activeSelf && bar.Retry_Button.activeSelf);
        Assert.All(new[] { bar.JMove, bar.JMove2, bar.JShoot, bar.Jjump, bar.BloodBar, bar.CageHealthBar, bar.CageButtonBar, bar.SembolHead, bar.SembolCage, bar.SembolPotion },
            hidden => Assert.False(hidden.activeSelf));
        Assert.Equal(0f, Time.timeScale);
    }

    [Fact]
    public void TheLastOwnedWeaponIsShownWithOnlyItsArm_AndItsFirePointHandedOn()
    {
        Switch_Weapon switcher = new GameObject("Player").AddComponent<Switch_Weapon>();
        switcher.weapons_s = new GameObject("Weapons");
        WeaponShooting shooting = switcher.weapons_s.AddComponent<WeaponShooting>();
        switcher.weapons = Enumerable.Range(0, 3).Select(i => new GameObject("Weapon")).ToArray();
        switcher.bulletPoints = Enumerable.Range(0, 3).Select(i => new GameObject("BulletPoint")).ToArray();
        switcher.right_arms = Enumerable.Range(0, 3).Select(i => new GameObject("Arm")).ToArray();
        switcher.weapon_bool = new[] { true, false, true };
        Host.Run(1, 0.02f);

        // Index 2 is the last true entry in weapon_bool, so it is chosen even though index 0 is
        // owned too.
        Assert.Equal(2, switcher.selectedWeapon);
        Assert.Equal(new[] { false, false, true }, switcher.weapons.Select(w => w.activeSelf));
        Assert.Equal(new[] { false, false, true }, switcher.right_arms.Select(a => a.activeSelf));
        // The chosen weapon's bullet point is handed to the WeaponShooting on weapons_s.
        Assert.Same(switcher.bulletPoints[2].transform, shooting.firePoint);
    }

    /// <summary>
    /// The player standing on ground of layer 8, as the level holds it.
    /// </summary>
    static Rigidbody2D NewPlayer()
    {
        GameObject ground = new GameObject("Ground") { layer = 8 };
        // The ground's top is at y 0.5 and the ground check sits at y 0.4, inside it, so the
        // player starts grounded.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(20f, 1f);
        GameObject player = new GameObject("Player") { tag = "Player" };
        // Inactive, so Unity holds back the character's Awake until m_WhatIsGround is set.
        player.SetActive(false);
        player.transform.position = new Vector3(0f, 1f, 0f);
        Child(player, "GroundCheck", new Vector3(0f, -0.6f, 0f));
        player.AddComponent<Animator>();
        Rigidbody2D body = player.AddComponent<Rigidbody2D>();
        SetField(player.AddComponent<PlatformerCharacter2D>(), "m_WhatIsGround", (LayerMask)(1 << 8));
        player.AddComponent<Platformer2DUserControl>();
        player.SetActive(true);
        return body;
    }

    [Fact]
    public void TheStickRunsThePlayerAndTurnsItToFaceTheWay()
    {
        Rigidbody2D body = NewPlayer();
        CnInputManager.SetAxis("Horizontal", -0.5f);
        Host.Run(2, 0.02f);
        // Half stick gives half of a top speed of 10. A negative x scale shows the player turned
        // left.
        Assert.Equal(-5f, body.velocity.x);
        Assert.True(body.transform.localScale.x < 0);

        CnInputManager.SetAxis("Horizontal", 1f);
        Host.Run(1, 0.02f);
        Assert.Equal(10f, body.velocity.x);
        Assert.True(body.transform.localScale.x > 0);
    }

    [Fact]
    public void AJumpPressAddsTheJumpForceOnceOnTheGround_AndNothingInTheAir()
    {
        Rigidbody2D body = NewPlayer();
        Host.Run(1, 0.02f);
        CnInputManager.PressButton("Jump");
        Host.Run(3, 0.02f);
        // Three frames after a single press still show 8, so the force was added once, not every
        // frame.
        Assert.Equal(8f, body.velocity.y);

        // At y 5 the ground check is far above the ground, so the jump press must leave the body
        // still.
        body.transform.position = new Vector3(0f, 5f, 0f);
        body.velocity = new Vector2(0f, 0f);
        CnInputManager.PressButton("Jump");
        Host.Run(3, 0.02f);
        Assert.Equal(0f, body.velocity.y);
    }

    [Fact]
    public void ThePlayerTouchingThePrincessPausesAndShowsTheChat_SkipGoesToScene2_AndSheIsNotMetAgain()
    {
        GameControl control = NewControl();
        GameObject princess = new GameObject("Princess");
        FinishChat chat = princess.AddComponent<FinishChat>();
        chat.chatBlog = new GameObject("Chat");
        chat.chatBlog.SetActive(false);
        Host.Run(1, 0.02f);

        // Only an object tagged Player starts the meeting; a zombie changes nothing.
        princess.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Zombie")));
        Assert.False(chat.chatBlog.activeSelf || control.PrincessSaved);
        Assert.Equal(1f, Time.timeScale);
        princess.SendMessage("OnCollisionEnter2D", new Collision2D(new GameObject("Player") { tag = "Player" }));
        Assert.True(chat.chatBlog.activeSelf && control.PrincessSaved);
        Assert.Equal(0f, Time.timeScale);

        // Skip loads scene 2 and resumes time.
        chat.Skip();
        Assert.Equal(2, Application.loadedLevel);
        Assert.Equal(1f, Time.timeScale);
        GameObject again = new GameObject("Princess");
        again.AddComponent<FinishChat>();
        // With PrincessSaved set, a later princess removes herself on her first frame.
        Host.Run(1, 0.02f);
        Assert.True(again == null);
    }
}
