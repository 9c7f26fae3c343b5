/*
 * Builds single zombie-side behaviours on bare objects and checks them frame by frame. The cases
 * are the level's timed spawning, the creeping zombie's patrol between ledges, bullet damage
 * through body parts, the delayed headshot, and the fireball's self-removal. Collisions and
 * animation events are raised with SendMessage under the handler names the components listen for.
 * A frame is run after each one, because Unity's Destroy takes effect at the end of a frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : SceneTest
{
    [Fact]
    public void OneZombieSpawnsEveryTwoSecondsAtItsSpawnPoint_Until200()
    {
        LevelController level = new GameObject("Level").AddComponent<LevelController>();
        // Every prefab carries a SpriteRenderer, so counting renderers in the scene counts spawned
        // zombies.
        GameObject[] prefabs = new[] { "zombie1", "zombie2", "zombie3", "zombie4", "ZombieTorch", "creepingZombie" }.Select(Host.Prefab).ToArray();
        foreach (GameObject prefab in prefabs)
        {
            prefab.AddComponent<SpriteRenderer>();
        }
        level.zombie1 = prefabs[0];
        level.zombie2 = prefabs[1];
        level.zombie3 = prefabs[2];
        level.zombie4 = prefabs[3];
        level.ZombieTorch = prefabs[4];
        level.creepingZombie = prefabs[5];
        // Four spawn points ten units apart along x, plus a separate point five units down for the
        // creeping zombie.
        level.spawnPoint = Enumerable.Range(0, 4).Select(i => Child(level.gameObject, "Spawn", new Vector3(10f * i, 0f, 0f)).transform).ToArray();
        level.creepingZombieSpawn = Child(level.gameObject, "CreepingSpawn", new Vector3(0f, -5f, 0f)).transform;
        System.Func<SpriteRenderer[]> spawned = () => (SpriteRenderer[])Object.FindSceneObjectsOfType(typeof(SpriteRenderer));

        // Timeline: one zombie after the first 0.5 s frame, still one at 2 s in total, and a
        // second one at 2.5 s.
        Host.Run(1, 0.5f);
        Assert.Single(spawned());
        Host.Run(1, 1.5f);
        Assert.Single(spawned());
        Host.Run(1, 0.5f);
        Assert.Equal(2, spawned().Length);

        // 250 frames of 2 s would give far more than 200 if spawning went on, so the count shows
        // it stops at 200.
        Host.Run(250, 2f);
        Assert.Equal(200, spawned().Length);
        Vector3[] points = level.spawnPoint.Select(p => p.position).ToArray();
        foreach (SpriteRenderer zombie in spawned())
        {
            // A creeping zombie must sit on its own spawn point; every other kind must sit on one
            // of the four.
            Assert.Contains(zombie.transform.position, zombie.gameObject.name == "creepingZombie" ? new[] { level.creepingZombieSpawn.position } : points);
        }
    }

    [Fact]
    public void CreepingZombieTurnsAtTheLedges()
    {
        GameObject ground = new GameObject("Ground") { layer = 8 };
        // The ground spans x from -5 to 5 and y from -0.5 to 0.5.
        ground.AddComponent<BoxCollider2D>().size = new Vector2(10f, 1f);
        GameObject zombie = new GameObject("CreepingZombie");
        zombie.transform.position = new Vector3(0f, 1f, 0f);
        zombie.transform.localScale = new Vector3(0.4f, 0.4f, 1f);
        Rigidbody2D body = zombie.AddComponent<Rigidbody2D>();
        CreepingZombieMove move = zombie.AddComponent<CreepingZombieMove>();
        move.moveSpeed = 2f;
        move.moveRun = true;
        // Scaled by 0.4, the check point sits one unit ahead of the body and one unit below it, at
        // y 0 inside the ground. It leaves the ground once the zombie passes x 4 or -4. Flipping
        // the scale moves the check to the other side.
        move.edgeCheck = Child(zombie, "EdgeCheck", new Vector3(2.5f, -2.5f, 0f)).transform;
        move.edgeCheckRadius = 0.1f;
        move.whatIsGround = 1 << 8;

        Host.Run(1, 0.1f);
        Assert.Equal(2f, body.velocity.x);
        float least = 0f, most = 0f;
        for (int frame = 0; frame < 200; frame++)
        {
            Host.Run(1, 0.1f);
            // The facing must follow the direction of travel on every frame.
            Assert.Equal(body.velocity.x > 0 ? 0.4f : -0.4f, zombie.transform.localScale.x);
            least = System.Math.Min(least, zombie.transform.position.x);
            most = System.Math.Max(most, zombie.transform.position.x);
        }
        // Turning near x 4 keeps the extremes between 3.5 and 5 on each side.
        Assert.InRange(most, 3.5f, 5f);
        Assert.InRange(least, -5f, -3.5f);
    }

    [Fact]
    public void BulletsOnAPartDealDamageTimesTheFactor_AndTheZombieDiesAtZero()
    {
        GameObject zombie = new GameObject("Zombie");
        Zombie_Healt health = zombie.AddComponent<Zombie_Healt>();
        health.health = 60f;
        GameObject leg = Child(zombie, "Leg", Vector3.zero);
        ZombiePart part = leg.AddComponent<ZombiePart>();
        part.damageFactor = 1.5f;
        part.healt = health;
        Bullet bullet = new GameObject("Bullet").AddComponent<Bullet>();
        bullet.damage = new[] { 10f, 20f };
        // With a set to 1 the bullet deals damage[1], which is 20; the leg's factor of 1.5 makes
        // that 30.
        bullet.a = 1;
        Collider2D bulletCollider = bullet.gameObject.AddComponent<BoxCollider2D>();

        // A collider without a Bullet deals nothing, so only the bullet's hit counts.
        leg.SendMessage("OnTriggerEnter2D", new GameObject("Wall").AddComponent<BoxCollider2D>());
        leg.SendMessage("OnTriggerEnter2D", bulletCollider);
        Host.Run(1, 0.02f);
        Assert.Equal(30f, health.health);
        Assert.True(zombie != null);

        leg.SendMessage("OnTriggerEnter2D", bulletCollider);
        Host.Run(1, 0.02f);
        // The second hit takes health from 30 to 0, which removes the whole zombie, not just the
        // leg.
        Assert.True(zombie == null);
    }

    [Fact]
    public void AHeadshotShowsItsEffectsForASecond_ThenDeals110Damage()
    {
        GameObject zombie = new GameObject("Zombie");
        zombie.transform.position = new Vector3(3f, 0f, 0f);
        Zombie_HealtF health = zombie.AddComponent<Zombie_HealtF>();
        health.health = 150f;
        GameObject head = Child(zombie, "Head", Vector3.zero);
        head.AddComponent<SpriteRenderer>().sprite = new Sprite();
        BoxCollider2D collider = head.AddComponent<BoxCollider2D>();
        ZombieHeadShoot headShoot = head.AddComponent<ZombieHeadShoot>();
        headShoot.HeadShootText = Host.Prefab("HeadShootText");
        headShoot.HeadBlood = Host.Prefab("HeadBlood");
        headShoot.HeadShootTextPoint = Child(head, "TextPoint", new Vector3(0f, 2f, 0f)).transform;
        GameObject bullet = new GameObject("Bullet") { tag = "Bullet" };
        // One frame before the hit lets the head start up.
        Host.Run(1, 0.5f);

        head.SendMessage("OnCollisionEnter2D", new Collision2D(bullet));
        Host.Run(1, 0.5f);
        Assert.True(bullet == null);
        Assert.True(head.GetComponent<SpriteRenderer>().sprite == null);
        Assert.True(collider.isTrigger);
        Transform text = head.transform.Find("HeadShootText");
        Transform blood = head.transform.Find("HeadBlood");
        AssertAt(new Vector3(3f, 2f, 0f), text.position);
        // Both effects are children of the head. The text sits at its text point two units up, and
        // the blood sits one unit up.
        AssertAt(new Vector3(3f, 1f, 0f), blood.position);
        Assert.Equal(150f, health.health);

        Host.Run(1, 0.5f);
        // After a full second the 110 damage lands, taking health from 150 to 40, and both effects
        // are gone.
        Assert.Equal(40f, health.health);
        Assert.True(text == null && blood == null);
    }

    [Fact]
    public void AFireballRemovesItselfOnItsAnimationEvent()
    {
        GameObject fireball = new GameObject("Fireball");
        fireball.AddComponent<Fireball_Hit_Destroy>();
        // Raised the way an animation event would be.
        fireball.SendMessage("Destroy");
        Host.Run(1, 0.02f);
        Assert.True(fireball == null);
    }
}
