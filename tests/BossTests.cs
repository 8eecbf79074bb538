/*
 * Tests the boss fights by building each one in code. BossLevel loads a scene with a camera, the
 * horse, a boss object and the prefabs the boss script needs. It stores the Boss_Script in the
 * boss field, which every test then reads and changes. Some tests wire level-specific spawners
 * onto that boss after BossLevel returns. Each test then moves frames or seconds forward, places
 * the horse by hand and checks health, colours, spawned objects, the results text and saved
 * scores.
 */
using UnityEngine;
using Xunit;

public class BossTests : Play
{
    Boss_Script boss;

    // A boss level: the horse at (-4, 0), and a solid boss at (4, 0) that stands still, with its
    // prefabs.
    Horsey_Script BossLevel(int level, float health, bool shooting = true)
    {
        return Level(101, () =>
        {
            Scenes.Camera();
            Horsey_Script horsey = Scenes.Horsey(-4, 0);
            horsey.LAZER = Host.Prefab("Lazer");
            GameObject kitty = Scenes.Thing("Boss", 4, 0, false, 2, 2);
            kitty.AddComponent<Enemy_Wandering_Script>();
            boss = kitty.AddComponent<Boss_Script>();
            boss.level = level;
            boss.health = health;
            boss.horsey = horsey.gameObject;
            boss.greenApple = Prefab("Green_Apple");
            boss.bullet = Prefab("Bullet");
            // The first test measures this: with speed 1 and the horse as target, the
            // bullet-to-horse gap is expected to shrink by about 0.2 over 0.2 seconds.
            Bullet_Script bullet = boss.bullet.AddComponent<Bullet_Script>();
            bullet.speed = 1;
            bullet.horsey = horsey.gameObject;
            boss.hellsGate = Host.Prefab("Hells_Gate");
            boss.appleSpawner = new GameObject("Apple_Spawner");
            boss.appleSpawner2 = new GameObject("Apple_Spawner_2");
            // The level 8 and 12 tests pass shooting: false and get this preset timer; the level 8
            // test fires its bullets by hand.
            if (!shooting) boss.timer = 1000;
        });
    }

    [Fact]
    public void TheBossDropsGreenApplesAndHomingBulletsAndItsDefeatOpensTheRiftAndEndsTheLevel()
    {
        Horsey_Script horsey = BossLevel(1, 1);
        GameObject apple = GameObject.Find("Green_Apple");
        Assert.Equal(boss.transform.position, apple.transform.position);
        Seconds(0.5f);
        Transform bullet = GameObject.Find("Bullet").transform;
        float gap = Gap(bullet.position, horsey.transform.position);
        Seconds(0.2f);
        Assert.InRange(gap - Gap(bullet.position, horsey.transform.position), 0.19f, 0.21f);

        // One frame with the horse on the apple is expected to take the boss from 1 health to 0,
        // turn its sprite red and spawn a Lazer clone.
        horsey.transform.position = apple.transform.position;
        Host.Frame();
        Assert.Equal(0, boss.health);
        Assert.Equal(Color.red, boss.GetComponent<SpriteRenderer>().color);
        Assert.NotNull(GameObject.Find("Lazer(Clone)"));
        // The gate and the trigger collider are only expected a frame later, so these checks
        // follow a second Host.Frame.
        Host.Frame();
        Assert.NotNull(GameObject.Find("Hells_Gate"));
        Assert.True(boss.GetComponent<Collider>().isTrigger);
        Seconds(0.9f);
        Assert.False(horsey.End);
        Results(horsey);
        Assert.Contains("boss level 1\nBOSS DEFEATED", Shown());
        // With no deaths the saved boss score is 100, and each death takes 2 off, so one death
        // would give 98.
        Assert.Equal(100 - 2 * horsey.horseyDeaths, PlayerPrefs.GetFloat("BossScore1"));
    }

    [Fact]
    public void TheLevelThreeBossDropsAPairOfFadingApplesAndTheNextPairComesAfterADelay()
    {
        Horsey_Script horsey = BossLevel(3, 5);
        Renderer apple = GameObject.Find("Green_Apple").GetComponent<Renderer>();
        Assert.InRange(apple.material.color.a, 0, 0.05f);
        Seconds(1);
        // Alpha goes from near 0 to about 1 within one second, so the apple fades in.
        Assert.InRange(apple.material.color.a, 0.95f, 1.05f);

        horsey.transform.position = apple.transform.position;
        Host.Frame();
        // The horse goes back to its start so that it eats only this apple, taking health from 5
        // to 4.
        horsey.transform.position = new Vector3(-4, 0, 0);
        Assert.Equal(4, boss.health);
        Seconds(1.5f);
        // 1.5 seconds later no object named Green_Apple is found, and a new one is expected within
        // the next second.
        Assert.Null(GameObject.Find("Green_Apple"));
        Seconds(1);
        Assert.NotNull(GameObject.Find("Green_Apple"));
    }

    [Fact]
    public void TundraBossCatsFreezeAtAFirstBulletDieAtASecondAndTheThirdDropsTheApple()
    {
        Tundra_Boss4_Script spawner = null;
        GameObject cat = Prefab("Ice_Cat");
        BossLevel(8, 5, shooting: false);
        spawner = new GameObject("Tundra").AddComponent<Tundra_Boss4_Script>();
        spawner.catSpawner = new GameObject("Cat_Spawner");
        spawner.cat = cat;
        spawner.hellsGate = new GameObject("Gate").AddComponent<ParticleSystem>();
        boss.etc = spawner.gameObject;
        cat.AddComponent<Enemy_Wandering_Script>().speed = 1;
        cat.AddComponent<Cat_Animation_Script>();
        Freeze_Cat_Script freezing = cat.AddComponent<Freeze_Cat_Script>();
        freezing.frozenCat = new Sprite { name = "Frozen_Cat" };
        freezing.greenApple = Prefab("Green_Apple");

        boss.takingDamage = true;
        Host.Frame();
        Assert.True(spawner.startSpawning && spawner.hellsGate.loop);
        Assert.Equal(5, spawner.spawnCap);
        GameObject third = null;
        // Each counted clone is renamed, so the next Find returns the newest clone and not an
        // earlier one; after the loop, third is the third cat, which is expected to carry the
        // apple.
        for (int spawned = 1; spawned <= 3; spawned++)
        {
            Until(() => spawner.spawnedAmount == spawned, 300);
            third = GameObject.Find("Ice_Cat(Clone)");
            third.name = "Cat " + spawned;
        }
        Assert.True(third.GetComponent<Freeze_Cat_Script>().hasApple);

        Seconds(1.1f);
        // The bullet is renamed plain Bullet, without the (Clone) suffix; this first hit is
        // expected to freeze the cat into a solid, still Wall.
        Object.Instantiate(boss.bullet, third.transform.position, Quaternion.identity).name = "Bullet";
        Host.Frame();
        Assert.Equal("Frozen_Cat", third.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Wall", third.tag);
        Assert.False(third.GetComponent<Collider>().isTrigger || third.GetComponent<Enemy_Wandering_Script>().enabled);

        Seconds(1.1f);
        Object.Instantiate(boss.bullet, third.transform.position, Quaternion.identity).name = "Bullet";
        // The second hit is expected to drop the apple at the cat's position and to remove the cat
        // 1.1 seconds later.
        Host.Frame();
        Assert.Equal(third.transform.position, GameObject.Find("Green_Apple").transform.position);
        Seconds(1.1f);
        // Uses == rather than Assert.Null: a destroyed object keeps its C# reference and equals
        // null only through UnityEngine.Object's == operator.
        Assert.True(third == null);
    }

    [Fact]
    public void AHitOnTheFireBossSendsAFollowerThatDiesAtTheCornerGateAndDropsAnApple()
    {
        Horsey_Script horsey = BossLevel(12, 3, shooting: false);
        FireBoss4_Script fire = boss.gameObject.AddComponent<FireBoss4_Script>();
        fire.catSpawner = new GameObject("Cat_Spawner");
        fire.cat = Prefab("Fire_Cat");
        fire.cat.AddComponent<Enemy_Wandering_Script>().speed = 3;
        Fire_Cat_Script burning = fire.cat.AddComponent<Fire_Cat_Script>();
        burning.greenApple = Prefab("Green_Apple");
        burning.boss = boss.gameObject;
        fire.hellsGate2GO = Prefab("Gate");
        fire.hellsGate2GO.AddComponent<ParticleSystem>();
        Host.Frame();

        boss.takingDamage = true;
        Host.Frames(2);
        GameObject follower = GameObject.Find("Follower");
        Vector3 corner = GameObject.Find("HellsGateGO").transform.position;
        Assert.True(Mathf.Abs(corner.x) == 5 && Mathf.Abs(corner.y) == 2);
        Assert.False(GameObject.Find("Not Really Worth talking about").GetComponent<Collider>().enabled);

        // The gate is at one of the corners (±5, ±2). The horse stands beyond it at 1.3 times the
        // corner, for example (6.5, 2.6) for (5, 2), so the chasing follower passes the gate.
        // Within 150 frames the follower is renamed 0.9 to 1.5 from the corner. Within 60 more
        // frames it is gone, leaving a green apple and no horse death.
        horsey.transform.position = corner * 1.3f;
        Until(() => follower.name != "Follower", 150);
        Assert.InRange(Gap(follower.transform.position, corner), 0.9f, 1.5f);
        Until(() => follower == null, 60);
        Assert.NotNull(GameObject.Find("Green_Apple"));
        Assert.Equal(0, horsey.horseyDeaths);
    }
}
