/*
 * Plays the game through scripted steps such as press, tilt, wait, key and toggle, then checks the
 * scene's objects, UI texts, saved prefs and counted log lines. The tests cover steering and
 * scoring, the sequence after a crash, keeping the best score, the ranking upload offer, the ad
 * that a roll picks, and UI animations.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class GameOverTests : Play
{
    /// <summary>
    /// Counts the obstacles whose z lies beyond from. Called with the farthest z minus 23.5, it
    /// counts the obstacles in the latest stretch laid ahead.
    /// </summary>
    static int Ahead(float from) => Engine.Objects.Count(o => o.tag == "Enemy" && o.transform.position.z > from);

    [Fact]
    public void Tilt_steers_past_the_obstacles_that_each_level_lays_and_passing_one_scores()
    {
        // Every Random.Range now gives its lowest value, so the layout of the obstacles is the
        // same on each run.
        UnityEngine.Random.Source = (min, max) => min;
        Do("press Start", "tilt 0.5", "wait 0.28", "tilt 0");
        // A tilt of 0.5 held for 0.28 s moves the player to x = 3, checked to two decimal places.
        Assert.Equal(3f, Find("Player_Real").transform.position.x, 2);
        Do("wait 6.48");
        // An obstacle counts as passed once its z is at or behind the player's z.
        var passed = Engine.Objects.Count(o => o.tag == "Enemy" && o.transform.position.z <= Z);
        Assert.True(passed > 0);
        // Each passed obstacle scores 50. For example, 4 passed obstacles show "200".
        Assert.Equal((50 * passed).ToString(), Text("UI_Score_Count"));
        Assert.Equal(Z, Find("Main Camera").transform.position.z);
        float last = Engine.Objects.Max(o => o.transform.position.z) - 23.5f;
        // The farthest object sets the baseline. The stretch laid first holds 24 obstacles, later
        // ones hold 4 and then 3.
        Assert.Equal(24, Ahead(last));
        Do("wait 30");
        last = Engine.Objects.Where(o => o.tag == "Enemy").Max(o => o.transform.position.z) - 23.5f;
        Assert.Equal(4, Ahead(last));
        // Obstacles more than 10.2 behind the player have been removed by this point.
        Assert.DoesNotContain(Engine.Objects, o => o.tag == "Enemy" && Z - o.transform.position.z > 10.2f);
        Do("wait 20");
        last = Engine.Objects.Where(o => o.tag == "Enemy").Max(o => o.transform.position.z) - 23.5f;
        Assert.Equal(3, Ahead(last));
        // The steering missed every obstacle, so no hit sound was played.
        Assert.Equal(0, Count("Sound: hit"));
    }

    [Fact]
    public void Hitting_an_obstacle_stops_the_run_and_shows_a_new_best_with_the_upload_offer()
    {
        Crash(score: true);
        string score = Text("UI_Score_Count");
        Assert.Equal(1, Count("Sound: hit"));
        Assert.False(Shown("UI_ScoreBoard"));
        // Both mixer values drop to -80 after the hit.
        Assert.Equal((-80f, -80f), (Mixer("_BGM"), Mixer("_Wind")));
        Assert.True(Shown("UI_Pika"));
        var (z, angle) = (Z, Find("Player_center").transform.rotation.z);
        Do("tilt 1", "wait 1");
        // Neither the player's z nor its turn changes under a full tilt, so the run has stopped.
        Assert.Equal((z, angle), (Z, Find("Player_center").transform.rotation.z));
        Assert.False(Shown("UI_GameOver_Screen"));
        Do("wait 0.7");
        // The game over screen shows between 1 s and 1.7 s after the crash.
        Assert.True(Shown("UI_GameOver_Screen"));
        Assert.NotEqual("0", score);
        Assert.Equal((score, score), (Text("UI_ThisScore"), Text("UI_BestScore")));
        Assert.Equal(2, Count("[Google ads] banner shown"));
        // The new best is saved as an int pref.
        Assert.Equal(int.Parse(score), PlayerPrefs.GetInt("vuienq4093"));
        Do("wait 0.5");
        Assert.True(Find("UI_BestScore").GetComponent<Text>().color.a < 1);
        // The upload offer and the back button stay hidden until about 2 s more have passed.
        Assert.False(Shown("UI_Ranking_Upload") || Shown("UI_BackBtn"));
        Do("wait 2");
        Assert.True(Shown("UI_Ranking_Upload"));
        Assert.Equal(score, Text("UI_Ranking_Upload_Score"));
    }

    [Fact]
    public void Back_reloads_the_title_keeping_the_best_score_which_a_lower_score_does_not_beat()
    {
        Crash(score: true);
        Do("wait 1.3");
        string best = Text("UI_BestScore");
        // Escape reloads the title, which drops the banner and shows it again, the third time it
        // is shown.
        Do("key Escape", "wait 0.1");
        Assert.Equal(1, Count("[Google ads] banner destroyed"));
        Assert.True(Shown("UI_Title"));
        Assert.Equal(3, Count("[Google ads] banner shown"));
        Crash(score: false);
        Do("wait 1.3");
        // The second run scores 0, so the best score stays as it was.
        Assert.Equal(("0", best), (Text("UI_ThisScore"), Text("UI_BestScore")));
        Do("wait 0.6");
        Assert.True(Shown("UI_BackBtn"));
        Do("wait 2");
        Assert.False(Shown("UI_Ranking_Upload"));
        Do("press Back", "wait 0.1");
        Assert.Equal(2, Count("Sound: poro"));
        Assert.True(Shown("UI_Title"));
        Assert.Equal(best, PlayerPrefs.GetInt("vuienq4093").ToString());
    }

    [Fact]
    public void A_new_best_with_the_upload_toggle_off_shows_the_back_button_instead_of_the_offer()
    {
        // Switches the Score toggle off in the options before playing.
        Do("press Option", "wait 0.6", "toggle Score off", "press OptionBack", "wait 0.6");
        Crash(score: true);
        Do("wait 1.3");
        Assert.True(Shown("UI_BackBtn"));
        Do("wait 2");
        Assert.False(Shown("UI_Ranking_Upload"));
    }

    [Fact]
    public void A_game_over_shows_an_interstitial_two_times_in_eight()
    {
        // A roll of 1 picks the interstitial and not the video.
        Crash(score: false, adRoll: 1);
        Assert.Equal(1, Count("[Google ads] interstitial shown"));
        Assert.Equal(0, Count("[Unity ads] video shown"));
    }

    [Fact]
    public void The_rewarded_ad_pauses_the_game_until_its_result_comes_back()
    {
        // A roll of 0 picks the rewarded video, which sets the time scale to 0 at once.
        Crash(score: false, adRoll: 0);
        Assert.Equal(1, Count("[Unity ads] video shown"));
        Assert.Equal(0, Time.timeScale);
        Do("wait 0.9");
        // The time scale stays at 0 through 0.9 s of waiting and is back to 1 by 1.1 s.
        Assert.Equal(0, Time.timeScale);
        Assert.True(Find("UI_Pika").GetComponent<Image>().color.a < 0.1f);
        Do("wait 0.2");
        Assert.Equal(1, Count("The ad was successfully shown."));
        Assert.Equal(1, Time.timeScale);
        Do("wait 1.3");
        Assert.True(Shown("UI_GameOver_Screen"));
        Assert.Equal(0, Count("[Google ads] interstitial shown"));
    }

    [Fact]
    public void Buttons_shrink_while_pressed_the_loading_circle_turns_while_shown_and_links_and_fps_apply()
    {
        var button = Find("UI_StartBtn");
        button.GetComponent<ButtonInteractive>().OnTouchDown();
        Do("wait 0.05");
        // A pressed button is at scale 0.7 after 0.05 s and back to 1 after release.
        Assert.Equal(0.7f, button.transform.localScale.x);
        button.GetComponent<ButtonInteractive>().OnTouchUp();
        Do("wait 0.05");
        Assert.Equal(1f, button.transform.localScale.x);

        var circle = Find("Circle1").GetComponent<Image>();
        button.GetComponent<ButtonInteractive>().OnTouchDown();
        Find("UI_Loading").SetActive(true);
        // Showing the loading circle restores the pressed button's scale at once, before any frame
        // runs.
        Assert.Equal(1f, button.transform.localScale.x);
        // Checked every 0.25 s to one decimal place: the circle fills clockwise to full in 0.5 s,
        // turns its flag off, empties, and is clockwise again at empty.
        foreach (var (fill, clockwise) in new[] { (0.5f, true), (1f, false), (0.5f, false), (0f, true) })
        {
            Do("wait 0.25");
            Assert.Equal(fill, circle.fillAmount, 1);
            Assert.Equal(clockwise, circle.fillClockwise);
        }
        Find("UI_Loading").SetActive(false);
        Do("wait 0.5");
        float stopped = circle.fillAmount;
        Do("wait 1");
        // Engine sends nothing to an inactive object and drops its coroutines, so the fill stays
        // where it stopped.
        Assert.Equal((stopped, true), (circle.fillAmount, circle.fillClockwise));

        Do("press Credits");
        Assert.Equal(1, Count("Open URL: " + Scene.CreditsAddress));
        Game<FPSChanger>().ChangeFps(30);
        // ChangeFps(30) also makes each later Engine frame last 1/30 s.
        Assert.Equal((30, 0), (Application.targetFrameRate, QualitySettings.vSyncCount));
    }
}
