/*
 * Tests of the rules that end a level: the score and status for each mode, how a tied record is
 * kept, when killers take effect and when the next level unlocks. The Ended helper loads a level
 * from the menu, writes the deaths, the time and the time left straight onto the horse, and calls
 * horseyScoring. It then waits for the results screen, whose text and saved prefs the tests check.
 */
using UnityEngine;
using Xunit;

public class RuleTests : Play
{
    /// <summary>
    /// timeLeft defaults to 10, so a level only runs out of time when a test passes 0. The
    /// 2.5-second wait is the same one the Results helper uses.
    /// </summary>
    static Horsey_Script Ended(int scene, int deaths, float time, float timeLeft = 10)
    {
        Horsey_Script horsey = Level(scene);
        horsey.horseyDeaths = deaths;
        horsey.horseyTime = time;
        horsey.timeTrialTime = timeLeft;
        horsey.horseyScoring();
        Seconds(2.5f);
        return horsey;
    }

    /// <summary>
    /// Scene 2 is a normal level, 101 a boss and 92 survival. Zero deaths at 10 seconds scores 100,
    /// and one death scores 99 at 9 seconds but 94 at 10. Sixty deaths is still AVERAGE at 40,
    /// while 61 drops to BAD at 39.
    /// </summary>
    [Theory]
    [InlineData(2, 0, 10, 10, "PERFECT HORSEY", 100)]
    [InlineData(2, 1, 9, 10, "AMAZING HORSEY", 99)]
    [InlineData(2, 1, 10, 10, "AMAZING HORSEY", 94)]
    [InlineData(2, 0, 25.4f, 10, "GOOD HORSEY", 80)]
    [InlineData(2, 60, 5, 10, "AVERAGE HORSEY", 40)]
    [InlineData(2, 61, 5, 10, "BAD HORSEY", 39)]
    [InlineData(2, 50, 100, 10, "RAGE HORSEY", 0)]
    [InlineData(101, 2, 30, 10, "BOSS DEFEATED", 96)]
    [InlineData(101, 0, 30, 0, "Out of Time", 0)]
    [InlineData(92, 3, 42.4f, 10, "SURVIVAL HORSEY", 42)]
    public void TheScoreAndStatusFollowTheModeTheDeathsAndTheTime(int scene, int deaths, float time, float timeLeft, string status, int score)
    {
        Ended(scene, deaths, time, timeLeft);
        // The displayed time is cut to whole seconds, so 25.4 shows as 25.
        Assert.Contains(status + "\nHorsey Deaths: " + deaths + "\nHorsey Time: " + (int)time + "\nHorsey Score: " + score, Shown());
    }

    /// <summary>
    /// The record keys have no prefix for normal levels and "Boss" for boss levels. Where the
    /// scores tie, 94 and 96, the lower of the stored time and the new time is kept: 12 becomes 10,
    /// while 8 and 40 become 8 and 30.
    /// </summary>
    [Theory]
    [InlineData(2, "", 1, 10, 94, 1, 12, 10)]
    [InlineData(2, "", 1, 10, 94, 1, 8, 8)]
    [InlineData(2, "", 2, 9, 98, 1, 12, 12)]
    [InlineData(101, "Boss", 2, 30, 96, 0, 40, 30)]
    public void ATiedRecordTakesTheLowerTime(int scene, string record, int deaths, float time, float score, float storedDeaths, float storedTime, float keptTime)
    {
        PlayerPrefs.SetFloat(record + "Score1", score);
        PlayerPrefs.SetFloat(record + "Time1", storedTime);
        PlayerPrefs.SetFloat(record + "Deaths1", storedDeaths);
        Ended(scene, deaths, time);
        Assert.Equal(keptTime, PlayerPrefs.GetFloat(record + "Time1"));
    }

    [Theory]
    [InlineData("Cat")]
    [InlineData("Bullet")]
    [InlineData("FireBall")]
    public void KillersWaitOutImmunityAndSpareAHorseWhoseLevelHasEnded(string killer)
    {
        // The horse and the killer both start at the origin, with no walls.
        Horsey_Script horsey = Level(2, () =>
        {
            Scenes.Camera();
            Scenes.Horsey(0, 0);
            GameObject thing = Scenes.Thing(killer, 0, 0, true);
            if (killer == "Cat") thing.AddComponent<Enemy_Wandering_Script>();
            if (killer == "Bullet") thing.AddComponent<Bullet_Script>().horsey = GameObject.Find("Horsey");
            if (killer == "FireBall")
            {
                FireBall_Script ball = thing.AddComponent<FireBall_Script>();
                ball.randomNumber = 4;
                ball.despawnTimer = 100;
            }
        });
        // With 0.6 seconds of immunity, the horse is still alive at 0.5 seconds and dead by 0.9.
        horsey.immunityTime = 0.6f;
        Seconds(0.5f);
        Assert.False(horsey.Dead);
        Seconds(0.4f);
        Assert.True(horsey.Dead);

        // By 1.1 seconds later the horse is alive again.
        Seconds(1.1f);
        Assert.False(horsey.Dead);
        // After scoring, the killer still on the horse adds no death, so the count stays at one.
        horsey.horseyScoring();
        Seconds(1);
        Assert.Equal(1, horsey.horseyDeaths);
    }

    [Fact]
    public void OnlyAWinOnTheNewestLevelWithTimeLeftUnlocksTheNextLevel()
    {
        PlayerPrefs.SetString("TimeTrial", "True");
        // A time-trial win with no time left leaves levelMax at 1.
        Ended(2, 0, 5, 0);
        Assert.Equal(1, PlayerPrefs.GetInt("levelMax"));

        for (int play = 0; play < 2; play++)
        {
            Click(Screen.width / 5.6f, Screen.height / 1.25f, Screen.width / 1.6f, Screen.height / 6.3f);
            Until(() => Host.Scene == Scenes.Menu, 5);
            // With time trial cleared, the first pass unlocks level 2. The replay of level 1 on
            // the second pass leaves levelMax at 2.
            PlayerPrefs.SetString("TimeTrial", "");
            Ended(2, 0, 5);
            Assert.Equal(2, PlayerPrefs.GetInt("levelMax"));
        }
    }
}
