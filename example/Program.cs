using System;
using System.Linq;
using UnityEngine;

// The start: does the Unity player's part for one short play (the splash, the main menu, the first
// classic level and back), and prints what the screen shows.
Scenes.Register();
Host.Load(Scenes.Splash);
Console.WriteLine("== " + Host.Scene + " fades out");
Until(() => Host.Scene == Scenes.Menu);
Host.Frames(2);
Console.WriteLine("== " + Host.Scene + " reached");

// The menu's part: the player picks the first level, the banner goes, and the level loads.
GameObject camera = GameObject.Find("Main_Camera");
Admob_Script ads = camera.GetComponent<Admob_Script>();
ads.hideAd = ads.destroyAd = true;
ads.returnObject = camera;
Host.Frame();
if (camera.GetComponent<Mainmenu_Script>().loadingTheLevel) Application.LoadLevel(Scenes.Level);
Host.Frame();
Console.WriteLine("== " + Host.Scene + ": the horse walks right to the golden apple");

Horsey_Script horsey = GameObject.Find("Horsey").GetComponent<Horsey_Script>();
Host.SetAxis("Horizontal", 1);
Until(() => horsey.End);
Host.SetAxis("Horizontal", 0);
Host.Frames(150);
Console.WriteLine("== Results screen:");
foreach (string text in Host.Shown.Select(d => d.Text).Where(t => !string.IsNullOrWhiteSpace(t))) Console.WriteLine("   | " + text.Trim());

Console.WriteLine("== Level Select clicked");
Host.Click(Screen.width / 2, Screen.height / 8);
Until(() => Host.Scene == Scenes.Menu);
Host.Frames(2);
Mainmenu_Script menu = GameObject.Find("Main_Camera").GetComponent<Mainmenu_Script>();
Console.WriteLine("== " + Host.Scene + " again: level select " + (menu.levelSelect ? "open" : "closed") + ", levels unlocked: " + PlayerPrefs.GetInt("levelMax"));
Host.Quit();

// Runs frames until done, for a minute of play at most.
static void Until(Func<bool> done)
{
    for (int frame = 0; frame < 3000 && !done(); frame++) Host.Frame();
}
