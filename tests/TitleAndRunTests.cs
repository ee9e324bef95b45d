/*
 * Checks the title screen and a run from launch. It covers saved options applied when the scene
 * reloads, and the Escape-driven quit dialog and when Escape is ignored. It also covers how a run
 * clears the title, speeds up, recolours the tubes and raises the music pitch. Every step goes
 * through Play's command host.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class TitleAndRunTests : Play
{
    [Fact]
    public void Launch_shows_the_title_applies_the_saved_options_and_flies_through_leapfrogging_tubes()
    {
        PlayerPrefs.SetFloat("osic241kci", 4);
        PlayerPrefs.SetFloat("akcut740sk", -10);
        PlayerPrefs.SetFloat("qoievksxu7", -20);
        PlayerPrefs.SetInt("olamzu81do", 5);
        PlayerPrefs.SetInt("nhai104rg", 30);
        PlayerPrefs.SetFloat("aiqorov30h", 0.8f);
        // Reloading scene 0 after writing the preferences makes the scene read them; Play's boot
        // already loaded it once, which is why two banner lines are counted.
        SceneManager.LoadScene(0);
        Engine.Frame();

        Assert.True(Shown("UI_Title") && Shown("UI_StartBtn") && Shown("UI_OptionBtn") && Shown("UI_RankingBtn"));
        Assert.Equal(2, Count("[Google ads] banner shown"));
        // One saved -20 sets both _SE and _Wind, and a saved 0.8 becomes bloom intensity 8.
        Assert.Equal((-10f, -20f, -20f), (Mixer("_BGM"), Mixer("_SE"), Mixer("_Wind")));
        Assert.Equal((5, 30, 8f), (QualitySettings.GetQualityLevel(), Application.targetFrameRate, Game<OptionSetting>().post.bloom.settings.bloom.intensity));
        Assert.Equal(new[] { 0.5f, 24.5f }, new[] { "Tube0", "Tube1" }.Select(t => Find(t).transform.position.z));
        Do("tilt 0.5");
        Assert.Equal(2, Angle, 3);

        Do("tilt 0", "wait 3");
        Assert.Equal(5f, Speed);
        // Tube0 moves from 0.5 to 48.5, two spacings of 24 further on, so it leapfrogs Tube1;
        // Tube1 later does the same, landing at 72.5.
        Assert.Equal(48.5f, Find("Tube0").transform.position.z);
        Do("wait 5");
        Assert.Equal(72.5f, Find("Tube1").transform.position.z);
        // The title flight spawns no Enemy objects.
        Assert.DoesNotContain(Engine.Objects, o => o.tag == "Enemy");
    }

    [Fact]
    public void Escape_opens_the_quit_dialog_and_cancel_escape_or_ok_answer_it()
    {
        // localScale.x is 1 while the quit dialog is open and 0 while it is closed.
        var quit = Find("UI_Quit").transform;
        Do("key Escape", "wait 0.6");
        Assert.Equal(1, Count("Sound: poro"));
        Assert.Equal(1f, quit.localScale.x);
        Do("key Escape", "wait 0.6");
        Assert.Equal(0f, quit.localScale.x);
        Do("key Escape", "wait 0.6", "press QuitCancel", "wait 0.6");
        Assert.Equal(0f, quit.localScale.x);
        Do("key Escape", "wait 0.6", "press QuitOK");
        Assert.True(Application.quitCalled);
    }

    [Fact]
    public void Escape_is_ignored_while_the_options_or_the_ranking_are_open_or_a_run_is_playing()
    {
        Do("press Option", "wait 0.6", "key Escape", "wait 0.6");
        Do("press Ranking", "wait 3", "key Escape", "wait 0.6");
        Do("press Start", "wait 0.1", "key Escape", "wait 0.4");
        // Each Escape above came while the options, the ranking or a run was active, and none of
        // them opened the dialog.
        Assert.Equal(0f, Find("UI_Quit").transform.localScale.x);
    }

    [Fact]
    public void Start_clears_the_title_and_the_run_speeds_up_changes_colour_and_raises_the_pitch()
    {
        // Every random draw returns its lower bound.
        UnityEngine.Random.Source = (min, max) => min;
        Do("press Start", "tilt 0.5", "wait 0.28", "tilt 0");
        Assert.Equal(1, Count("Sound: piroro"));
        Assert.Equal(1, Count("[Google ads] banner hidden"));
        Assert.Equal("0", Text("UI_Score_Count"));
        Assert.True(Shown("UI_Title"));
        Do("wait 0.4");
        // The title and the option screen are destroyed rather than hidden, so Find returns null.
        Assert.Null(Find("UI_Title"));
        Assert.Null(Find("UI_OptionScreen"));
        Do("wait 1.4");
        Assert.Equal(-765f, Find("UI_ScoreBoard").transform.localPosition.x);
        // Speed rises from the title flight's 5 to 5.5, then to 6 five seconds later.
        Assert.Equal(5.5f, Speed);
        Do("wait 5");
        Assert.Equal(6f, Speed);
        var tube = Game<TubeCreate>().tubeColor;
        Do("wait 10");
        // The emission red holds at 0.5 here, then rises within the next 1.2 seconds.
        Assert.Equal(0.5f, tube.GetColor("_EmissionColor").r);
        Do("wait 1.2");
        Assert.True(tube.GetColor("_EmissionColor").r > 0.5f);
        var bgm = Find("Audio_BGM").GetComponent<AudioSource>();
        Do("wait 2.2");
        Assert.Equal(1.1f, bgm.pitch);
        Do("wait 23");
        // The BGM pitch goes from 1.1 to 1.2 over the longer wait.
        Assert.Equal(1.2f, bgm.pitch, 4);
        // No hit sound is logged, so the run survives all of these waits.
        Assert.Equal(0, Count("Sound: hit"));
    }
}
