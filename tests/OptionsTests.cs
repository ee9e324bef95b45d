/*
 * Drives the options screen through Play's command host and checks three things. Its sliders and
 * buttons change the mixer, bloom, tilt sensitivity, quality and frame rate at once, and are
 * written to PlayerPrefs on Back. A changed name is refused when it is empty or already on the
 * NCMB ScoreRanking class. With the server unreachable, the error's OK closes the options without
 * storing the name. Each test starts from a freshly booted scene, so the values read on first
 * opening are the defaults.
 */
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class OptionsTests : Play
{
    /// <summary>
    /// Helpers that read a slider's value or a text's alpha from the object found by name; the
    /// alpha tells which quality and fps buttons are selected.
    /// </summary>
    static float Slider(string name) => Find(name).GetComponent<Slider>().value;
    static float Alpha(string name) => Find(name).GetComponent<Text>().color.a;

    [Fact]
    public void The_options_open_with_the_saved_values_apply_live_and_are_saved_on_back()
    {
        Do("press Option", "wait 0.6");
        Assert.Equal((10f, 1f, 1f, 1f), (Slider("Sensitivity"), Slider("BGM"), Slider("SE"), Slider("Brightness")));
        Assert.True(Find("Score").GetComponent<Toggle>().isOn);
        // The log count is taken before sliding so the later check sees only the sounds the slides
        // add.
        int piro = Count("Sound: piro");
        Do("slide Sensitivity 4", "slide BGM -10", "slide SE 0.5", "slide SE 0.8", "slide Brightness 0.5", "tilt 0.5", "tilt 0");
        // Tilt 0.5 at the new sensitivity 4 gives the same 2 degrees that a saved sensitivity 4
        // gives in the title test, so the slider applies before any save.
        Assert.Equal(2, Angle, 3);
        // The last SE value, 0.8, drives both _SE and _Wind, and brightness 0.5 shows as bloom
        // intensity 5, just as a saved 0.8 gives 8 at launch.
        Assert.Equal((-10f, 0.8f, 0.8f, 5f), (Mixer("_BGM"), Mixer("_SE"), Mixer("_Wind"), Game<OptionSetting>().post.bloom.settings.bloom.intensity));
        // Two SE moves add exactly one piro line to the log.
        Assert.Equal(piro + 1, Count("Sound: piro"));
        Do("press QualityLow", "press Fps30", "point 3");
        Assert.Equal((0, 30), (QualitySettings.GetQualityLevel(), Application.targetFrameRate));
        Assert.Equal((1f, 0.5f, 0.5f, 1f, 0.5f), (Alpha("Qua_Low"), Alpha("Qua_Middle"), Alpha("Qua_High"), Alpha("fps_30"), Alpha("fps_60")));
        // Pointing at item 3 puts the fourth explain sentence into the Explain text.
        Assert.Equal(Game<OptionSetting>().explain_sentence[3], Text("Explain"));
        Do("toggle Score off", "press OptionBack", "wait 0.6");
        Assert.Equal("Settings saved.", Text("UI_Message_Text"));
        Assert.True(Shown("UI_Message_Text"));
        Assert.False(Find("UI_OptionScreen").activeSelf);
        // The stored values match what was chosen on screen before Back, not the defaults read at
        // opening.
        Assert.Equal((4f, -10f, 0, 30, 0), (PlayerPrefs.GetFloat("osic241kci"), PlayerPrefs.GetFloat("akcut740sk"), PlayerPrefs.GetInt("olamzu81do"), PlayerPrefs.GetInt("nhai104rg"), PlayerPrefs.GetInt("kixjswk555")));
        Do("press Option", "wait 0.6");
        // Reopening reads the saved values back, so the sliders no longer show the defaults.
        Assert.Equal((4f, 0.5f), (Slider("Sensitivity"), Slider("Brightness")));
    }

    [Fact]
    public void A_changed_name_is_checked_on_the_server_before_the_options_are_saved()
    {
        var taken = new NCMBObject("ScoreRanking");
        taken["Name"] = "Taken";
        taken["Score"] = 300;
        taken.SaveAsync(e => { });
        // Escape also closes the options and keeps the typed name, as the stored string shows.
        Do("press Option", "wait 0.6", "type Name Me", "key Escape", "wait 1.2");
        Assert.Equal("Me", PlayerPrefs.GetString("huco981jcu"));
        PlayerPrefs.SetInt("vuienq4093", 0);

        Do("wait 2", "press Option", "wait 0.6", "type Name", "press OptionBack", "wait 0.6");
        Assert.Equal("Enter a user name.", Text("UI_Message_Text"));
        // A name already held by the record seeded above is refused, and the options stay open.
        Do("wait 2", "type Name Taken", "press OptionBack", "wait 0.6");
        Assert.Equal("That name is already taken.", Text("UI_Message_Text"));
        Assert.True(Find("UI_OptionScreen").activeSelf);
        Do("wait 2", "type Name Neo", "press OptionBack", "wait 1.5");
        Assert.False(Find("UI_OptionScreen").activeSelf);
        Assert.Equal("Neo", PlayerPrefs.GetString("huco981jcu"));

        Do("press Ranking", "wait 3");
        // Neo is listed with score 0 below the seeded 300, and the empty third row shows as
        // dashes.
        Assert.Equal(new[] { "Taken 300", "Neo 0", "--- ---" }, Enumerable.Range(1, 3).Select(i => Text("Name" + i) + " " + Text("Score" + i)));
    }

    [Fact]
    public void With_the_server_down_a_changed_name_shows_the_error_whose_ok_closes_the_options()
    {
        NCMBServer.Unreachable = true;
        Do("press Option", "wait 0.6", "type Name Me", "press OptionBack", "wait 0.8");
        Assert.True(Shown("UI_Error"));
        Do("press ErrorOK", "wait 0.8");
        Assert.False(Find("UI_OptionScreen").activeSelf || Shown("UI_Error"));
        // The typed name is not stored when the server could not check it.
        Assert.Equal("", PlayerPrefs.GetString("huco981jcu"));
    }
}
