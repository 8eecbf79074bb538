/*
 * Tests that drive the game through the Play base class: the splash handing over to the menu,
 * level loads from the menu, Facebook sign-in, sign-out and feed posting, the saved sound setting
 * and the camera's projection. Each test starts from an engine reset by Play's constructor.
 * PlayerPrefs written before a load decide what the loaded scripts read, and the printed output
 * and the drawn GUI are checked afterwards.
 */
using System.IO;
using System.Linq;
using Facebook;
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void TheSplashFadesIntoTheMenuWhichTheOptionsColliderPreparesAndShowsTheBannerIn()
    {
        // Set before the splash loads so that the menu's options object can pick it up, as the
        // assertion on terrainType checks.
        PlayerPrefs.SetString("TypeOfTerrain", "Tundra");
        Host.Load(Scenes.Splash);
        // The scene must still be the splash after 1.5 seconds and the menu 0.2 seconds later, so
        // the switch falls between those two times.
        Seconds(1.5f);
        Assert.Equal(Scenes.Splash, Host.Scene);
        Seconds(0.2f);
        Assert.Equal(Scenes.Menu, Host.Scene);
        // Two frames give the menu's scripts time to run before they are inspected.
        Host.Frames(2);

        Mainmenu_Script menu = Find<Mainmenu_Script>("Main_Camera");
        Assert.Same(GameObject.Find("Options"), menu.optionsObject);
        Assert.Equal("Tundra", menu.optionsObject.GetComponent<Options_Script>().terrainType);
        Assert.True(menu.home);
        Assert.Null(GameObject.Find("newCollider"));
        Assert.Contains("banner shown", Output.ToString());
    }

    [Fact]
    public void ALevelLoadHandsTheLevelTerrainModeAndTimeTrialToTheHorse()
    {
        PlayerPrefs.SetString("TimeTrial", "True");
        Horsey_Script survival = Level(92);
        Assert.True(survival.survival && survival.timeTrialable);
        Assert.Equal(1, survival.level);
        // TimeTrial is set here but TypeOfTerrain is not, so the horse's terrainType is expected
        // to be empty.
        Assert.Equal("", survival.terrainType);
        Assert.Same(GameObject.Find("Options"), survival.optionsObject);

        // Repeats the constructor's reset and scene registration, so the boss load starts from a
        // fresh engine.
        Host.Reset();
        Scenes.Register();
        PlayerPrefs.SetString("TypeOfTerrain", "Fire");
        Horsey_Script boss = Level(265);
        Assert.True(boss.boss);
        Assert.False(boss.survival || boss.timeTrialable);
        Assert.Equal(201, boss.level);
        Assert.Equal("Fire", boss.terrainType);
    }

    /// <summary>
    /// The level number is derived from the scene index and the terrain: with no terrain, scenes 2
    /// and 101 both give level 1; Tundra gives 107 for 108 but 106 for 160; both Challenge scenes
    /// give 170.
    /// </summary>
    [Theory]
    [InlineData("", 2, 1)]
    [InlineData("", 101, 1)]
    [InlineData("Tundra", 108, 107)]
    [InlineData("Tundra", 160, 106)]
    [InlineData("Tundra", 170, 107)]
    [InlineData("Challenge", 189, 170)]
    [InlineData("Challenge", 198, 170)]
    [InlineData("Fire", 256, 201)]
    public void EachTerrainOffsetsItsLevels(string terrain, int scene, int level)
    {
        PlayerPrefs.SetString("TypeOfTerrain", terrain);
        Assert.Equal(level, Level(scene).level);
    }

    [Fact]
    public void FacebookSignsInAndOutOnTheMenuAndPostsTheFeedFromALevel()
    {
        ToMenu();
        Facebook_Script facebook = Find<Facebook_Script>("Facebook Object");
        Mainmenu_Script menu = Find<Mainmenu_Script>("Main_Camera");
        // Sign-in needs three frames before the menu and the script both report it, while sign-out
        // at the next step takes effect with no frames.
        facebook.FBLogin();
        Host.Frames(3);
        Assert.True(menu.facebookLoggedIn && facebook.loggedIn);

        facebook.FBLogout();
        Assert.False(menu.facebookLoggedIn || facebook.loggedIn || FB.IsLoggedIn);
        Assert.True(menu.home);

        facebook.FBLogin();
        Host.Frames(3);
        Horsey_Script horsey = Level(2);
        // Switched off first, so the later assertion shows that posting the feed turns the GUI
        // back on.
        horsey.enableGUI = false;
        facebook.FeedLinkDescription = "I just scored 100";
        facebook.FBFeeder();
        Host.Frames(2);
        // After posting, the link name is expected to carry the description text.
        Assert.Equal("I just scored 100", facebook.FeedLinkName);
        Assert.True(horsey.enableGUI);
        Assert.Contains("No errors upon sending", Output.ToString());
        Assert.Contains("saying \"I just scored 100\"", Output.ToString());
    }

    [Fact]
    public void TheSoundSettingIsSavedAndPlaysOrMutesTheClipsAndQuitSavesTheWindowSize()
    {
        // A temporary prefs file lets the saved settings be read back after the engine is reset.
        string file = Path.GetTempFileName();
        Host.PrefsFile = file;
        // The 800 by 600 screen is what Quit is expected to store as the saved width.
        Host.SetScreen(800, 600);
        ToMenu();
        Options_Script options = Find<Options_Script>("Options");
        options.miscSound = true;
        Host.Frame();
        Assert.Contains("Sound: Apple_Crunch", Output.ToString());
        Assert.False(options.GetComponent<AudioSource>().mute);

        // With sound off, the audio source is muted and the death clip is not reported as played.
        options.soundBool = false;
        options.horseyDead = true;
        Host.Frame();
        Assert.True(options.GetComponent<AudioSource>().mute);
        Assert.DoesNotContain("Horsey_Dead", Output.ToString());
        Host.Quit();

        // Pointing the fresh engine at the same file means the values checked below come from what
        // Quit saved.
        Host.Reset();
        Host.PrefsFile = file;
        Assert.Equal("Sound off", PlayerPrefs.GetString("sound"));
        Assert.Equal(800, PlayerPrefs.GetInt("Screen Manager Resolution Width"));
        File.Delete(file);
    }

    [Fact]
    public void TheCameraSetsItsProjectionAndDrawsItsBoxOnTheFirstGuiPassOnly()
    {
        // Registers a scene at index 3 holding only the camera.
        Host.AddScene(3, "Camera", () => Scenes.Camera());
        // The camera scene loads in portrait, and the screen is switched to landscape before its
        // first frame runs.
        Host.SetScreen(768, 1024);
        Host.Load("Camera");
        Host.SetScreen(1024, 768);
        Host.Frame();
        Camera camera = Camera.main;
        Assert.True(camera.orthographic);
        // The expected projection has a half-height of 4.2, a half-width of 4.2 × 1.78 ≈ 7.48, a
        // near plane at 0.3 and a far plane at 1000.
        Assert.Equal(Matrix4x4.Ortho(-4.2f * 1.78f, 4.2f * 1.78f, -4.2f, 4.2f, 0.3f, 1000), camera.projectionMatrix);
        // The first GUI pass draws an empty-text box over the whole 1024 by 768 screen, and the
        // next frame draws nothing.
        Assert.Contains(Host.Shown, d => d.Rect.Equals(new Rect(0, 0, 1024, 768)) && d.Text == "");
        Host.Frame();
        Assert.Empty(Host.Shown);

        // ScreenBounds(1) moves only the top bound, from 4.2 to 5.2.
        camera.GetComponent<MainCamera_Script>().ScreenBounds(1);
        Assert.Equal(Matrix4x4.Ortho(-4.2f * 1.78f, 4.2f * 1.78f, -4.2f, 5.2f, 0.3f, 1000), camera.projectionMatrix);
    }
}
