/*
 * Exercises score upload, rank ordinals and the ranking screen against NCMB's ScoreRanking class.
 * Records are seeded through the SDK and read back to check what the game stored. Seeding and
 * querying both run the engine briefly so the asynchronous callbacks finish before the UI is
 * driven. Scores come from Play's Crash or from a stored integer, and names come from the options
 * screen. Each test thus follows a player's path: set a name, finish a run, then upload or open
 * the ranking.
 */
using System.Linq;
using NCMB;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class RankingTests : Play
{
    static void Seed(params (string name, int score)[] players)
    {
        foreach (var p in players)
        {
            var o = new NCMBObject("ScoreRanking");
            o["Name"] = p.name;
            o["Score"] = p.score;
            o.SaveAsync(e => { });
        }
        // Running 0.3 seconds lets every SaveAsync callback complete, so the records exist before
        // the game queries them.
        Engine.Run(0.3);
    }

    static (string, int)[] Records()
    {
        System.Collections.Generic.List<NCMBObject> found = null;
        new NCMBQuery<NCMBObject>("ScoreRanking").FindAsync((list, e) => found = list);
        Engine.Run(0.3);
        // found is filled only by the callback during the engine run above, and Score comes back
        // as an object, hence Convert.
        return found.Select(r => ((string)r["Name"], System.Convert.ToInt32(r["Score"]))).ToArray();
    }

    static string[] Rows() => Enumerable.Range(1, 5).Select(i => Text("Rank" + i) + " " + Text("Name" + i) + " " + Text("Score" + i)).ToArray();

    /// <summary>
    /// Setting a name goes through the options' server check, so the server must be reachable
    /// whenever this is called.
    /// </summary>
    static void SetName(string name) => Do("press Option", "wait 0.6", "type Name " + name, "press OptionBack", "wait 1.2");

    [Fact]
    public void A_new_best_is_uploaded_under_the_players_name_and_its_rank_shown()
    {
        Seed(("Ann", 5000), ("Bob", 10));
        SetName("Me");
        Crash(score: true);
        Do("wait 3.7", "press Upload", "wait 0.2");
        Assert.True(Shown("UI_Loading"));
        Do("wait 1");
        Assert.False(Shown("UI_Loading"));
        Assert.True(Shown("UI_Success_Score"));
        // 2nd means the run scored between Bob's 10 and Ann's 5000.
        Assert.Equal("2nd", Text("UI_Success_Rank"));
        Assert.Equal(1, Count("Sound: teteden"));
        Assert.Contains(("Me", int.Parse(Text("UI_ThisScore"))), Records());
        // Three records in all, so Me appears once beside Ann and Bob after the upload.
        Assert.Equal(3, Records().Length);
        Do("press SuccessOK", "wait 0.6");
        Assert.False(Shown("UI_Success_Score") || Shown("UI_Ranking_Upload"));
        Assert.True(Shown("UI_BackBtn"));
    }

    [Fact]
    public void The_rank_takes_its_ordinal()
    {
        Seed(Enumerable.Range(1, 25).Select(i => ("P" + i, i * 100)).ToArray());
        // These cover 11, 12 and 13, which take th, while 21, 22 and 23 take st, nd and rd.
        foreach (var rank in new[] { "1st", "2nd", "3rd", "4th", "11th", "12th", "13th", "21st", "22nd", "23rd" })
        {
            // Score 2650 - n*100 against players scoring 100 to 2500 leaves n-1 players above it:
            // for 11th, 1550 is beaten by P16 to P25, ten players. rank[..^2] drops the suffix, so
            // 21st parses as 21.
            Game<LeaderBoards>().MyRanking(2650 - int.Parse(rank[..^2]) * 100);
            Do("wait 0.3");
            Assert.Equal(rank, Text("UI_Success_Rank"));
        }
    }

    [Fact]
    public void Without_a_name_or_with_the_server_down_the_offer_ends_in_the_back_button()
    {
        Crash(score: true);
        Do("wait 3.7", "press Upload", "wait 0.5");
        Assert.True(Shown("UI_InputName"));
        Do("key Escape", "wait 0.6");
        Assert.False(Shown("UI_InputName") || Shown("UI_Ranking_Upload"));
        Assert.True(Shown("UI_BackBtn"));
        Assert.Empty(Records());

        SetNameAndPlayAgain();
        NCMBServer.Unreachable = true;
        Do("press Upload", "wait 1");
        Assert.True(Shown("UI_Error"));
        Do("press ErrorOK", "wait 0.6");
        Assert.True(Shown("UI_BackBtn"));

        SetNameAndPlayAgain();
        Do("press Cancel", "wait 0.4");
        Assert.False(Shown("UI_Ranking_Upload"));
        Assert.True(Shown("UI_BackBtn"));
    }

    void SetNameAndPlayAgain()
    {
        Do("press Back", "wait 0.1");
        // The server comes back before SetName, because a name change while it is unreachable ends
        // in the error instead of saving.
        NCMBServer.Unreachable = false;
        PlayerPrefs.SetInt("vuienq4093", 0);
        SetName("Me");
        Crash(score: true);
        Do("wait 3.7");
    }

    [Fact]
    public void The_ranking_screen_shows_the_top_five_the_rivals_once_uploaded_and_uploads_the_best()
    {
        Seed(("Ann", 900), ("Bob", 700));
        Do("press Ranking", "wait 0.6");
        Assert.True(Shown("UI_Loading"));
        Do("wait 2");
        // Empty rows show dashes, and nothing is highlighted because Me has no record yet.
        Assert.Equal(new[] { "1 Ann 900", "2 Bob 700", "3 --- ---", "4 --- ---", "5 --- ---" }, Rows());
        Assert.DoesNotContain(Enumerable.Range(1, 5), i => Shown("HighLight" + i));
        Do("press YourRivals");
        Assert.True(Shown("UI_Still_Uploaded"));
        Do("press RankingUpload", "wait 0.5");
        Assert.True(Shown("UI_Still_NoPlayed"));
        Do("press NoPlayOK", "wait 0.5");

        // The 800 stored here is the score the later upload sends, which appears as Me 800.
        PlayerPrefs.SetInt("vuienq4093", 800);
        // With no name stored, the upload asks for one instead of sending.
        Do("press RankingUpload", "wait 0.5");
        Assert.True(Shown("UI_InputName"));
        Do("press NameOK", "wait 0.5");
        PlayerPrefs.SetString("huco981jcu", "Me");
        Do("press RankingUpload", "wait 1");
        Assert.Equal("2nd", Text("UI_Success_Rank"));
        Do("press SuccessOK", "wait 2.5");
        // Me's 800 falls between Ann's 900 and Bob's 700, and its row is highlighted.
        Assert.Equal(new[] { "1 Ann 900", "2 Me 800", "3 Bob 700", "4 --- ---", "5 --- ---" }, Rows());
        Assert.True(Shown("HighLight2"));
        Do("press YourRivals", "wait 3");
        Assert.False(Shown("UI_Still_Uploaded"));
        Assert.Equal("2 Me 800", Rows()[1]);

        Do("key Escape", "wait 0.6");
        Assert.False(Shown("UI_Ranking_Screen"));
        Do("key Escape", "wait 0.6");
        Assert.True(Shown("UI_Quit"));
    }

    [Fact]
    public void The_rivals_are_the_five_rows_around_the_players_rank()
    {
        Seed(Enumerable.Range(1, 12).Select(i => ("P" + i, i * 100)).ToArray());
        PlayerPrefs.SetString("huco981jcu", "P10");
        PlayerPrefs.SetInt("vmniq0jqfj", 1);
        Do("press Ranking", "wait 3", "press YourRivals", "wait 3");
        // With twelve players scoring 100 to 1200, P10 ranks 3rd, so the five rows around it start
        // at rank 1 and P10 sits in the middle row.
        Assert.Equal(new[] { "1 P12 1200", "2 P11 1100", "3 P10 1000", "4 P9 900", "5 P8 800" }, Rows());
        Assert.True(Shown("HighLight3"));
        PlayerPrefs.SetString("huco981jcu", "P2");
        Do("press Top5", "wait 2", "press YourRivals", "wait 3");
        // P2 ranks 11th, so the window spans ranks 9 to 13; rank 13 has no record and shows
        // dashes, yet P2 stays highlighted in the middle row.
        Assert.Equal(new[] { "9 P4 400", "10 P3 300", "11 P2 200", "12 P1 100", "13 --- ---" }, Rows());
        Assert.True(Shown("HighLight3"));
    }
}
