/*
 * Tests whole levels as a player meets them. Each test loads a numbered scene through Level,
 * optionally with its own setup, or builds one with Host.AddScene. It then steers with axes, keys,
 * clicks and touches and moves the game forward by frames, by seconds or Until a condition holds.
 * The checks read Horsey_Script's positions and timers, saved PlayerPrefs, the GUI text from
 * Shown() and the console Output. PlayerPrefs set before loading, such as TimeTrial or
 * TypeOfTerrain, choose the mode.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Facebook;
using UnityEngine;
using Xunit;

public class LevelTests : Play
{
    [Fact]
    public void TheHorseWalksToTheGoldenAppleAndTheResultsSaveTheRecordAndUnlockTheNextLevel()
    {
        ToMenu();
        Application.LoadLevel(Scenes.Level);
        Host.Frames(2);
        Horsey_Script horsey = Find<Horsey_Script>("Horsey");
        Host.SetAxis("Horizontal", 1);
        Seconds(0.5f);
        Assert.InRange(horsey.transform.position.x, -1.2f, -0.8f);
        Results(horsey);
        Assert.Null(GameObject.Find("Golden_Apple"));
        // A death-free win in about a second shows PERFECT HORSEY with score 100, saves it as
        // Score1 and raises levelMax to 2.
        Assert.Contains("classic level 1\nPERFECT HORSEY\nHorsey Deaths: 0\nHorsey Time: 1\nHorsey Score: 100", Shown());
        Assert.Equal(100, PlayerPrefs.GetFloat("Score1"));
        Assert.Equal(2, PlayerPrefs.GetInt("levelMax"));
    }

    [Theory]
    [InlineData(2, -4.9f, -4.7f)]
    [InlineData(92, 0.1f, 0.3f)]
    public void ARedAppleTakesFiveSecondsOffTheTimeButNotOffASurvivalTime(int scene, float from, float to)
    {
        Horsey_Script horsey = Level(scene, () => { Scenes.Camera(); Scenes.Horsey(-4, 0); Scenes.Thing("Horsey_Apple", -2, 0, true); });
        Host.SetAxis("Horizontal", 1);
        Until(() => GameObject.Find("Horsey_Apple") == null);
        Assert.InRange(horsey.horseyTime, from, to);
    }

    [Fact]
    public void InTimeTrialTheClockRunsOutOnAClassicLevel()
    {
        PlayerPrefs.SetString("TimeTrial", "True");
        Horsey_Script horsey = Level(2);
        Seconds(5);
        // About 5 seconds remain after 5 have passed, so the clock starts near 10, the time the
        // Out of Time screen later reports with score 0.
        Assert.InRange(horsey.timeTrialTime, 4.9f, 5);
        Until(() => horsey.End, 300);
        Assert.True(horsey.Dead);
        Seconds(2.5f);
        Assert.Contains("Out of Time\nHorsey Deaths: 0\nHorsey Time: 10\nHorsey Score: 0", Shown());
    }

    [Fact]
    public void InTimeTrialAnAppleAddsFiveSecondsAndAnotherGrowsOnTheGround()
    {
        PlayerPrefs.SetString("TimeTrial", "True");
        Horsey_Script horsey = Level(92);
        Until(() => GameObject.Find("Horsey_Apple") != null, 5);
        GameObject apple = GameObject.Find("Horsey_Apple");
        Vector3 spot = apple.transform.position;
        Assert.True(spot.x == (int)spot.x && Math.Abs(spot.x) <= 5 && spot.y == (int)spot.y && Math.Abs(spot.y) <= 2 && spot.z == 0);
        // Raycast skips any box that holds its origin, such as the apple's own box, so the first
        // box met along +z must be the ground Cube.
        Assert.True(Physics.Raycast(spot, Vector3.forward, out RaycastHit ground) && ground.collider.name == "Cube");

        float timeLeft = horsey.timeTrialTime, time = horsey.horseyTime;
        horsey.transform.position = spot;
        Host.Frame();
        Assert.True(apple == null);
        // The gain is just under five seconds, 4.97 to 4.99, while horseyTime keeps rising.
        Assert.InRange(horsey.timeTrialTime - timeLeft, 4.97f, 4.99f);
        Assert.True(horsey.horseyTime > time);
        // The new apple appears between 1.9 and 2.1 seconds after eating. It starts near alpha 0
        // and gains about 0.5 alpha in half a second. A second later its spawnerApple_Script is
        // off and its alpha is about 1.
        Seconds(1.9f);
        Assert.Null(GameObject.Find("Horsey_Apple"));
        Seconds(0.2f);
        Renderer grown = GameObject.Find("Horsey_Apple").GetComponent<Renderer>();
        float alpha = grown.material.color.a;
        Assert.InRange(alpha, 0, 0.2f);
        Seconds(0.5f);
        Assert.InRange(grown.material.color.a, alpha + 0.49f, alpha + 0.51f);
        Seconds(1);
        Assert.False(grown.GetComponent<spawnerApple_Script>().enabled);
        Assert.InRange(grown.material.color.a, 1, 1.03f);
    }

    [Fact]
    public void ACatKillsAfterAQuarterSecondAndTheHorseRespawnsAtItsStartImmuneForAWhile()
    {
        Horsey_Script horsey = Level(2, () => { Scenes.Camera(); Scenes.Horsey(-4, 0); Scenes.Cat("Cat", -2, 0).speed = 0; });
        Transform cat = GameObject.Find("Cat").transform;
        Host.SetAxis("Horizontal", 1);
        // The horse dies between 0.2 seconds and 5 frames later after coming within 0.9 of the
        // still cat, which is about a quarter second.
        Until(() => Gap(horsey.transform.position, cat.position) < 0.9f);
        Seconds(0.2f);
        Assert.False(horsey.Dead);
        Until(() => horsey.Dead, 5);
        Assert.Equal(1, horsey.horseyDeaths);

        Host.SetAxis("Horizontal", 0);
        Seconds(1.1f);
        Assert.Contains("Sound: Horsey_Dead", Output.ToString());
        Assert.False(horsey.Dead);
        Assert.Equal(new Vector3(-4, 0, 0), horsey.transform.position);
        // After 1.1 seconds the horse is back at (-4, 0). With the cat on it, the horse is still
        // alive after 0.3 seconds, longer than the kill delay, so it is immune. By 0.5 seconds it
        // has died a second time.
        cat.position = horsey.transform.position;
        Seconds(0.3f);
        Assert.False(horsey.Dead);
        Seconds(0.2f);
        Assert.Equal(2, horsey.horseyDeaths);
    }

    [Fact]
    public void CatsWanderInsideTheWallsFollowersChaseTheHorseAndTheCatsSpriteSwaps()
    {
        Horsey_Script horsey = Level(2, () => { Scenes.Camera(); Scenes.Horsey(-4, -3); Scenes.Walls(); Scenes.Cat("Cat", 0, 0); Scenes.Cat("Follower", 4, 2); });
        Transform cat = GameObject.Find("Cat").transform, follower = GameObject.Find("Follower").transform;
        Cat_Animation_Script animation = cat.GetComponent<Cat_Animation_Script>();
        var sprites = new HashSet<Sprite>();
        // The follower at (4, 2) is expected to close about 2 units on the horse at (-4, -3) over
        // 50 frames, facing y 180, which is left.
        float gap = Gap(follower.position, horsey.transform.position);
        for (int frame = 0; frame < 50; frame++)
        {
            Host.Frame();
            sprites.Add(cat.GetComponent<SpriteRenderer>().sprite);
        }
        Assert.Equal(new HashSet<Sprite> { animation.Cat, animation.catRunning }, sprites);
        Assert.InRange(gap - Gap(follower.position, horsey.transform.position), 1.95f, 2.05f);
        Assert.Equal(180, follower.eulerAngles.y, 3);

        // A wall turns the cat round to face back the way it came: right (0) after moving left.
        Vector3 farthest = Vector3.zero;
        float facing = cat.eulerAngles.y, x = cat.position.x, moved = 0;
        // moved is the cat's x step in the frame before, so each turn is checked against the way
        // the cat was going; the walls keep it within |x| 7 and |y| 4.
        for (int frame = 0; frame < 1000; frame++)
        {
            Host.Frame();
            farthest = new Vector3(Math.Max(farthest.x, Math.Abs(cat.position.x)), Math.Max(farthest.y, Math.Abs(cat.position.y)), 0);
            if (cat.eulerAngles.y != facing) Assert.True(cat.eulerAngles.y == 0 ? moved < 0 : moved > 0);
            (facing, moved, x) = (cat.eulerAngles.y, cat.position.x - x, cat.position.x);
        }
        Assert.InRange(farthest.x, 3, 7);
        Assert.InRange(farthest.y, 3, 4);
    }

    [Fact]
    public void SurvivalSpawnsFadingCatsAndItsFirstDeathEndsTheLevelWithTheTimeSaved()
    {
        Horsey_Script horsey = Level(92, () =>
        {
            Scenes.Camera();
            Scenes.Horsey(-4, 0);
            // A still cat on the horse's start makes the first death certain; that death ends the
            // survival level, and the time is saved and used as the score.
            Scenes.Cat("Cat", -4, 0).speed = 0;
            Survival_Script survival = new GameObject("Survival").AddComponent<Survival_Script>();
            survival.catSpawner = new GameObject("Cat_Spawner");
            survival.cat = Prefab("Survival_Cat");
            // The prefab's startDirections is cleared here, but the spawned clone is expected to
            // have it true.
            survival.cat.AddComponent<Enemy_Wandering_Script>().startDirections = false;
        });
        Results(horsey);
        Assert.Equal(1, horsey.horseyDeaths);
        Assert.Contains("survival level 1\nSURVIVAL HORSEY", Shown());
        Assert.Equal(horsey.horseyTime, PlayerPrefs.GetFloat("SurvivalTime1"));
        Assert.Equal(horsey.horseyTime, horsey.horseyScore);

        Until(() => GameObject.Find("Survival_Cat(Clone)") != null, 200);
        GameObject cat = GameObject.Find("Survival_Cat(Clone)");
        Assert.True(cat.GetComponent<Enemy_Wandering_Script>().startDirections);
        // A spawned cat fades in at about one alpha unit a second: 0 at first, 0.5 after half a
        // second and near 1 after 1.1.
        Assert.Equal(0, cat.GetComponent<Renderer>().material.color.a);
        Seconds(0.5f);
        Assert.InRange(cat.GetComponent<Renderer>().material.color.a, 0.45f, 0.55f);
        Seconds(0.6f);
        Assert.InRange(cat.GetComponent<Renderer>().material.color.a, 0.95f, 1);
    }

    [Fact]
    public void OnFireTerrainFireBallsCrossFromAnEdgeInAStraightLineAndKillTheHorse()
    {
        PlayerPrefs.SetString("TypeOfTerrain", "Fire");
        Horsey_Script horsey = Level(201);
        Transform ball = GameObject.Find("FireBall(Clone)").transform;
        Vector3 start = ball.position;
        // A start beyond |x| 7 means a side edge and a move along x; otherwise the ball moves
        // along y. A start of (9, 1) gives the heading (-1, 0, 0).
        Vector3 heading = Math.Abs(start.x) > 7 ? new Vector3(-Math.Sign(start.x), 0, 0) : new Vector3(0, -Math.Sign(start.y), 0);
        Seconds(0.5f);
        // Four units in half a second is a speed of 8 on a straight line, within 0.01. Two units
        // ahead on that line, the horse dies within 30 frames.
        Assert.True(Gap(ball.position, start + heading * 4) < 0.01f);

        horsey.transform.position = ball.position + heading * 2;
        Until(() => horsey.Dead, 30);
        Assert.Equal(1, horsey.horseyDeaths);
    }

    [Fact]
    public void OnIceTheHorseSlidesUntilItMeetsAWallAndOnlyThenTakesANewDirection()
    {
        Horsey_Script horsey = Level(2, () => { Scenes.Camera(); Scenes.Horsey(-4, 0); Scenes.Walls(); Scenes.Thing("Ice", 2.5f, 0, true, 9, 8); });
        Host.SetAxis("Horizontal", 1);
        Seconds(0.3f);
        Host.SetAxis("Horizontal", 0);
        Host.SetAxis("Vertical", 1);
        // On ice the vertical input is ignored. The horse keeps sliding right at y 0 until it
        // stops at the wall, at x 6.5 to 6.62. Only then does it go up, reaching y 3.5 to 3.7
        // within a second.
        Until(() => horsey.transform.position.x > 6.5f, 100);
        Assert.Equal(0, horsey.transform.position.y);
        Seconds(0.1f);
        Assert.InRange(horsey.transform.position.x, 6.5f, 6.62f);
        Seconds(1);
        Assert.InRange(horsey.transform.position.y, 3.5f, 3.7f);

        Host.SetAxis("Vertical", 0);
        Host.SetAxis("Horizontal", -1);
        Host.Frame();
        for (int frame = 0; frame < 20; frame++)
        {
            Host.Touch(TouchPhase.Moved, 500, 100);
            Host.Frame();
        }
        Assert.InRange(horsey.transform.position.x, 3.8f, 4.2f);
        Assert.InRange(horsey.transform.position.y, 3.5f, 3.7f);
    }

    [Fact]
    public void SpacePausesWithTheBannerResumeResumesAndLevelSelectReturnsToTheMenu()
    {
        Level(2);
        float w = Screen.width, h = Screen.height;
        Host.Press(KeyCode.Space);
        // Three frames after Space, timeScale is 0 and the banner has been shown twice.
        Host.Frames(3);
        Assert.Equal(0, Time.timeScale);
        Assert.Equal(2, Regex.Matches(Output.ToString(), "banner shown").Count);
        Assert.Contains("Level Select\nResume", Shown());

        // For w = 1024 and h = 768 the arguments are about 180, 96, 661 and 256; the Level Select
        // click below differs only in its second argument, about 427.
        Click(w / 5.7f, h / 8, w / 1.55f, h / 3);
        Host.Frame();
        Assert.Equal(1, Time.timeScale);
        Assert.Contains("banner destroyed", Output.ToString());

        Seconds(0.7f);
        Host.Press(KeyCode.Space);
        Host.Frames(2);
        Click(w / 5.7f, h / 1.8f, w / 1.55f, h / 3);
        // The menu opens within 5 frames on level select with timeScale back at 1, and by then the
        // banner has been shown four times.
        Until(() => Host.Scene == Scenes.Menu, 5);
        Host.Frames(2);
        Assert.Equal(1, Time.timeScale);
        Assert.True(Find<Mainmenu_Script>("Main_Camera").levelSelect);
        Assert.Equal(4, Regex.Matches(Output.ToString(), "banner shown").Count);
    }

    static Horsey_Script Won()
    {
        Horsey_Script horsey = Level(2, () => { Scenes.Camera(); Scenes.Horsey(-4, 0); Scenes.Thing("Golden_Apple", -2.5f, 0, true); });
        Host.SetAxis("Horizontal", 1);
        Results(horsey);
        return horsey;
    }

    [Fact]
    public void TheResultsScreenSignsIntoFacebookPostsTheScoresPictureAndGoesToLevelSelect()
    {
        Won();
        float w = Screen.width, h = Screen.height;
        Click(w / 500, h / 1.6f, w / 2, h / 6.3f);
        Host.Frames(2);
        Assert.Contains("Signed into Facebook", Shown());
        Click(w / 2, h / 1.6f, w / 2, h / 6.3f);
        Host.Frames(2);
        Assert.Contains("Posted to Facebook", Shown());
        // The posted photo has at least 10 bytes, as the pattern requires two or more digits.
        Assert.Matches("Facebook: photo of [1-9][0-9]+ bytes posted", Output.ToString());
        Assert.StartsWith("I just scored 100 on  level 1 in", Find<Facebook_Script>("Facebook Object").FeedLinkDescription);

        Click(w / 5.6f, h / 1.25f, w / 1.6f, h / 6.3f);
        Until(() => Host.Scene == Scenes.Menu, 5);
    }

    [Fact]
    public void ATapOnPostToFacebookWithTheSessionGoneShowsThePostingError()
    {
        ToMenu();
        // Signing in and then logging out leaves no session, so a tap on posting to Facebook from
        // the results screen reports that the POST to /me/photos was not signed in.
        Find<Facebook_Script>("Facebook Object").FBLogin();
        Host.Frames(3);
        FB.Logout();
        Won();
        Click(Screen.width / 2, Screen.height / 1.6f, Screen.width / 2, Screen.height / 6.3f, touch: true);
        Host.Frames(2);
        Assert.Contains("Posting error\nNot signed in: POST /me/photos", Shown());
    }

    [Fact]
    public void TheTutorialTurnsPagesOnClickSpaceAndTouchWithTheGameFrozenThenEnds()
    {
        Horsey_Script horsey = Level(2, () =>
        {
            Scenes.Camera();
            Scenes.Horsey(-4, 0);
            new GameObject("Tutorial").AddComponent<First_Level_Script>().horsey = GameObject.Find("Horsey");
        });
        Assert.Contains("Use either the Mouse Click - Space Bar", Shown());
        Host.SetAxis("Horizontal", 1);
        // A click, a Space press and an ended touch each turn a page. The horse stays at x -4
        // under the held right input, so the game is frozen.
        Host.Click(500, 300);
        Host.Frame();
        Assert.Contains("Welcome to the tutorial", Shown());
        Host.Press(KeyCode.Space);
        Host.Frame();
        Assert.Contains("Horsey cant swim", Shown());
        Host.Touch(TouchPhase.Ended, 500, 300);
        Host.Frame();
        Assert.Contains("Cats are evil", Shown());
        Assert.Equal(-4, horsey.transform.position.x);

        // Seven more clicks pass pages 3 to 9. The tutorial is then gone with timeScale 1, and the
        // held input takes the horse past x -2 in half a second.
        for (int page = 3; page <= 9; page++) Click(0, 0, 1000, 600);
        Host.Frame();
        Assert.Null(GameObject.Find("Tutorial"));
        Assert.Equal(1, Time.timeScale);
        Seconds(0.5f);
        Assert.True(horsey.transform.position.x > -2);
    }

    [Fact]
    public void HorseySkinIndexPicksTheSkin()
    {
        PlayerPrefs.SetInt("HorseySkinIndex", 2);
        Horsey_Script horsey = null;
        Host.AddScene(3, "Skin", () => horsey = Scenes.Horsey(0, 0));
        Host.Load("Skin");
        Host.Frames(2);
        Assert.Equal("Dark_Horsey", horsey.GetComponent<SpriteRenderer>().sprite.name);
        Assert.Equal("Dark_Horsey_Walk", horsey.movingHorsey.name);
    }

    [Fact]
    public void OnMobileTheScreenLocksToLandscapeTheJoystickIsDrawnAndTouchSteers()
    {
        Host.SetPlatform(RuntimePlatform.Android);
        Horsey_Script horsey = Level(2, () =>
        {
            Scenes.Camera();
            Scenes.Horsey(-4, 0);
            new GameObject("Tutorial").AddComponent<First_Level_Script>().horsey = GameObject.Find("Horsey");
        });
        Assert.Equal(ScreenOrientation.LandscapeLeft, Screen.orientation);
        Assert.Contains("Touch the screen", Shown());
        // In integer division the joystick's x is 1024/5 - 1024/6 = 204 - 170 = 34 and its y is
        // 768 - 204 = 564, with a size of 170 by 170.
        Assert.Contains(Host.Shown, d => d.Rect.Equals(new Rect(1024 / 5 - 1024 / 6, 768 - 1024 / 5, 1024 / 6, 1024 / 6)));

        // Eleven taps get through the mobile tutorial. Then 25 frames of a touch moved to (320,
        // 120) steer the horse from -4 to about -1.
        for (int page = 0; page <= 10; page++) Click(0, 0, 1000, 600, touch: true);
        for (int frame = 0; frame < 25; frame++)
        {
            Host.Touch(TouchPhase.Moved, 320, 120);
            Host.Frame();
        }
        Assert.InRange(horsey.transform.position.x, -1.1f, -0.9f);
        Assert.Equal(180, horsey.transform.eulerAngles.y, 3);
    }

    [Fact]
    public void TheCleanerTakesOnlyGreenApples()
    {
        Host.AddScene(3, "Apples", () =>
        {
            // Both apples sit by the cleaner at (5, 0); after half a second only the green one is
            // expected to be gone.
            Scenes.Thing("Cleaner", 5, 0, true, 3, 3).AddComponent<AutoDestroy_Script>();
            Scenes.Thing("Green_Apple", 5, 0, true);
            Scenes.Thing("Golden_Apple", 5, 1, true);
        });
        Host.Load("Apples");
        Seconds(0.5f);
        Assert.Null(GameObject.Find("Green_Apple"));
        Assert.NotNull(GameObject.Find("Golden_Apple"));
    }
}
