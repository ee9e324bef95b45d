/*
 * Builds scene 0 from code: the game system with its audio sources and components, the player
 * pair, the camera, trigger-sphere templates for the tube and two obstacles, and a canvas of
 * screens, dialogs and buttons. It then links them by setting each component's fields. Button
 * registers each button in Host.Buttons under its press name, and Dialog adds each dialog to
 * Host.Panels at scale 0. Creation order matters: Host.Covered treats a panel made later as lying
 * over earlier objects, and Host.Print lists the UI in that order.
 */
using System;
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.EventSystems;
using UnityEngine.PostProcessing;
using UnityEngine.UI;

/// <summary>
/// Scene 0, built in code the way the inspector wires it (no Unity scene file): the game system, the
/// player, the camera, the tube and obstacle templates and the UI.
/// </summary>
public static class Scene
{
    /// <summary>How far the tube wall, the player's craft and the obstacles are from the tube's axis.</summary>
    public const float Wall = 3;
    public const string CreditsAddress = "https://example.com/credits";

    public static void Build()
    {
        // Button and Dialog add to these shared tables. Without clearing, a second build would
        // leave Panels holding the earlier build's dialogs.
        Host.Buttons.Clear();
        Host.Panels.Clear();
        var eventSystem = new GameObject("EventSystem", typeof(EventSystem));
        var gameSystem = new GameObject("GameSystem");
        Child(new GameObject("Audio_SE", typeof(AudioSource)), gameSystem);
        Child(new GameObject("Audio_BGM", typeof(AudioSource)), gameSystem);

        // Player_center sits on the tube's axis and Player_Real hangs Wall below it. Turning the
        // centre about z therefore swings the craft around the wall, and Host reads the angle from
        // the centre.
        var player = new GameObject("Player_center", typeof(Rigidbody), typeof(SphereCollider), typeof(AddVelocity), typeof(PlayerController)) { tag = "Player" };
        var real = Child(new GameObject("Player_Real", typeof(GamePlaying), typeof(SphereCollider)), player);
        real.transform.localPosition = new Vector3(0, -Wall, 0);
        new GameObject("Main Camera", typeof(FollowPlayer)).GetComponent<FollowPlayer>().Player = player;

        // The tube template's trigger sphere sits 12 along its local z. The obstacle templates'
        // triggers sit at (0, -Wall, 0), the same offset as Player_Real.
        var tube = GameObject.Prefab("Tube", typeof(TubeCreateCollision));
        tube.GetComponent<TubeCreateCollision>().gameSystem = gameSystem;
        Trigger(tube, new Vector3(0, 0, 12));
        // Obstacles are tagged Enemy, which is what Host.Print looks for when listing obstacles
        // ahead. Each template also holds both player objects.
        GameObject Obstacle(string name)
        {
            var o = GameObject.Prefab(name, typeof(ObstacleDestroyer));
            o.tag = "Enemy";
            o.GetComponent<ObstacleDestroyer>().Player_Center = player;
            o.GetComponent<ObstacleDestroyer>().Player = real;
            Trigger(o, new Vector3(0, -Wall, 0));
            return o;
        }

        var sounds = gameSystem.AddComponent<SoundsManager>();
        gameSystem.AddComponent<GoogleAdsScript>();
        gameSystem.AddComponent<UnityAdsScript>();
        var title = gameSystem.AddComponent<TitleButtonEvents>();
        var options = gameSystem.AddComponent<OptionSetting>();
        var boards = gameSystem.AddComponent<LeaderBoards>();
        var gameOver = gameSystem.AddComponent<GameOverScreen>();
        var tubes = gameSystem.AddComponent<TubeCreate>();
        var obstacles = gameSystem.AddComponent<ObstacleGenerator>();
        var url = gameSystem.AddComponent<OpenURL>();
        gameSystem.AddComponent<FPSChanger>();

        // These are found by name, so the two audio children made above must already exist.
        sounds.Audio_SE = Engine.Find("Audio_SE");
        sounds.Audio_BGM = Engine.Find("Audio_BGM");
        // A new mixer has no parameters, so Host.Print shows _BGM and _SE as 0 until something
        // sets them.
        sounds.mixer = new AudioMixer { name = "Mixer" };
        sounds.piro = new AudioClip("piro");
        sounds.piroro = new AudioClip("piroro");
        sounds.poro = new AudioClip("poro");
        sounds.hit = new AudioClip("hit");
        sounds.teteden = new AudioClip("teteden");
        tubes.tube_Prefab = tube;
        tubes.Player_Center = player;
        tubes.tubeColor = new Material(null) { name = "Tube" };
        obstacles.obstacle_pyr = Obstacle("obstacle_pyr");
        obstacles.obstacle_cube = Obstacle("obstacle_cube");

        var play = real.GetComponent<GamePlaying>();
        play.GameSystem = gameSystem;
        play.Player_center = player;
        // The same EventSystem, which Host.Do checks before any press, goes to all four scripts.
        title.EventSystem_obj = options.EventSystem_obj = boards.EventSystem_obj = gameOver.EventSystem_obj = eventSystem;
        title.Player_center = options.Player_center = player;
        title.Player_Real = real;

        // Everything below hangs from this canvas. The title buttons are made first, so the quit,
        // option and ranking dialogs, made after them, lie over them once scaled in.
        var canvas = new GameObject("Canvas", typeof(RectTransform));
        title.UI_Title = Label("UI_Title", canvas, "Title");
        title.UI_StartBtn = Button("Start", canvas, title.Start_Pushed, "UI_StartBtn");
        title.UI_OptionBtn = Button("Option", canvas, title.Option_Pushed, "UI_OptionBtn");
        title.UI_RankingBtn = Button("Ranking", canvas, title.Ranking_Pushed, "UI_RankingBtn");
        title.UI_Credits = UI("UI_Credits", canvas);
        // No name is given, so the object is named Credits like its press name. It lies inside
        // UI_Credits and shows only while that does.
        Button("Credits", title.UI_Credits, () => url.link_open(CreditsAddress));
        title.UI_Quit = Dialog("UI_Quit", canvas, "Quit the game?");
        Button("QuitOK", title.UI_Quit, title.Quit_OK_Pushed);
        Button("QuitCancel", title.UI_Quit, title.Quit_Cancel_Pushed);

        // One screen is referenced by both the title script and the options script.
        var screen = title.UI_OptionScreen = options.Option_screen = Dialog("UI_OptionScreen", canvas, "Options");
        options.Sensi_Slider = UI("Sensitivity", screen, typeof(Slider));
        options.BGM_Slider = UI("BGM", screen, typeof(Slider));
        options.SE_Slider = UI("SE", screen, typeof(Slider));
        options.Bright_Slider = UI("Brightness", screen, typeof(Slider));
        // Each quality and fps button gets a Label child, and the script's field holds that label
        // rather than the button.
        options.Qua_Low = Label("Qua_Low", Button("QualityLow", screen, () => options.QualityOptions(0)), "Low");
        options.Qua_Middle = Label("Qua_Middle", Button("QualityMiddle", screen, () => options.QualityOptions(3)), "Middle");
        options.Qua_High = Label("Qua_High", Button("QualityHigh", screen, () => options.QualityOptions(5)), "High");
        options.fps_30 = Label("fps_30", Button("Fps30", screen, () => options.FpsOptions(30)), "30 fps");
        options.fps_60 = Label("fps_60", Button("Fps60", screen, () => options.FpsOptions(60)), "60 fps");
        options.User_Name = UI("Name", screen, typeof(InputField));
        options.User_Score = UI("Score", screen, typeof(Toggle));
        options.Explain = Label("Explain", screen, "");
        Button("OptionBack", screen, options.Option_Back_Pushed);
        // UI_Message is no Dialog, so it never covers a button. Its background and text start at
        // alpha 0, which Host.Shown treats as hidden until their colour changes.
        options.UI_Message = UI("UI_Message", canvas);
        options.UI_Message_Background = UI("UI_Message_Background", options.UI_Message, typeof(Image));
        options.UI_Message_Background.GetComponent<Image>().color = new Color(0, 0, 0, 0);
        options.UI_Message_Text = Label("UI_Message_Text", options.UI_Message, "");
        options.UI_Message_Text.GetComponent<Text>().color = new Color(1, 1, 1, 0);
        options.post = new PostProcessingProfile { name = "PostProcessing" };
        options.change = "Settings saved.";
        options.explain_sentence = new[]
        {
            "Sensitivity: how fast tilting the phone turns the craft.",
            "BGM: the music's volume.",
            "SE: the sound effects' and the wind's volume.",
            "Quality: lower it if the game runs slowly.",
            "Brightness: how strongly the tube glows.",
            "FPS: frames a second; 30 saves battery.",
            "Name: the name your scores are ranked under.",
            "Score: offer to upload each new best score.",
        };

        play.UI_ScoreBoard = UI("UI_ScoreBoard", canvas, typeof(Image));
        play.UI_Score_Count = Label("UI_Score_Count", play.UI_ScoreBoard, "0");
        // UI_Pika starts as fully transparent white, so it isn't printed until its alpha rises.
        play.UI_Pika = UI("UI_Pika", canvas, typeof(Image));
        play.UI_Pika.GetComponent<Image>().color = new Color(1, 1, 1, 0);
        gameOver.UI_GameOver_Screen = Dialog("UI_GameOver_Screen", canvas, "Game over");
        gameOver.UI_ThisScore = Label("UI_ThisScore", gameOver.UI_GameOver_Screen, "");
        gameOver.UI_BestScore = Label("UI_BestScore", gameOver.UI_GameOver_Screen, "");
        // This button is pressed as Back but listed under the object name UI_BackBtn.
        gameOver.UI_BackBtn = Button("Back", gameOver.UI_GameOver_Screen, gameOver.Bact_to_Title, "UI_BackBtn");

        var ranking = boards.UI_Ranking_Screen = Dialog("UI_Ranking_Screen", canvas, "Ranking");
        // The tab buttons are the backs, and their Text labels are children, so the labels print
        // indented under them.
        boards.UI_Top5_back = Button("Top5", ranking, boards.Ranking_Top5_Pushed, "UI_Top5_back");
        boards.UI_Top5_Text = Label("UI_Top5_Text", boards.UI_Top5_back, "Top 5");
        boards.UI_YourRivals_back = Button("YourRivals", ranking, boards.Ranking_YourRivals_Pushed, "UI_YourRivals_back");
        boards.UI_YourRivals_Text = Label("UI_YourRivals_Text", boards.UI_YourRivals_back, "Your Rivals");
        boards.UI_Still_Uploaded = Label("UI_Still_Uploaded", ranking, "Upload a score to see your rivals.");
        // This makes five ranking rows, Row1 to Row5. Row i and its highlight, rank, name and
        // score labels fill index i of the board script's arrays, so those need room for five.
        for (int i = 0; i < 5; i++)
        {
            var row = boards.UI_Ranks_Parent[i] = UI("Row" + (i + 1), ranking);
            boards.UI_HighLight[i] = UI("HighLight" + (i + 1), row, typeof(Image));
            boards.UI_Ranks[i] = Label("Rank" + (i + 1), row, "");
            boards.UI_Names[i] = Label("Name" + (i + 1), row, "");
            boards.UI_Scores[i] = Label("Score" + (i + 1), row, "");
        }
        Button("RankingUpload", ranking, boards.RankingScreen_Upload_Pudhed);
        Button("RankingBack", ranking, boards.RankingScreen_BackBtn_Pushed);
        // The upload, success, name, error and no-play dialogs are made after the ranking screen.
        // When shown, each therefore covers every button made before it that it doesn't hold.
        boards.UI_Ranking_Upload = Dialog("UI_Ranking_Upload", canvas, "New best score! Upload it to the ranking?");
        boards.UI_Ranking_Upload_Score = Label("UI_Ranking_Upload_Score", boards.UI_Ranking_Upload, "");
        Button("Upload", boards.UI_Ranking_Upload, boards.PoPUp_Score_Ranking_Upload_Upload_Pushed);
        Button("Cancel", boards.UI_Ranking_Upload, boards.PoPUp_Score_Ranking_Upload_Cancel_Pushed);
        boards.UI_Success_Score = Dialog("UI_Success_Score", canvas, "Uploaded! Your rank:");
        boards.UI_Success_Rank = Label("UI_Success_Rank", boards.UI_Success_Score, "");
        Button("SuccessOK", boards.UI_Success_Score, boards.PopUp_Success_Score_OK_Pushed);
        boards.UI_InputName = Dialog("UI_InputName", canvas, "Set a user name in the options first.");
        Button("NameOK", boards.UI_InputName, boards.InputName_OK_Pushed);
        boards.UI_Error = Dialog("UI_Error", canvas, "The ranking server could not be reached.");
        Button("ErrorOK", boards.UI_Error, boards.ErrorOccurred_OK_Pushed);
        // This dialog is also deactivated, so scaling it in alone does not show it; it must be set
        // active too.
        boards.UI_Still_NoPlayed = Dialog("UI_Still_NoPlayed", canvas, "Play a game first: there is no score to upload yet.");
        boards.UI_Still_NoPlayed.SetActive(false);
        Button("NoPlayOK", boards.UI_Still_NoPlayed, boards.StillNoPlayed_OK_Pushed);
        // UI_Loading is no Dialog, so it shows whenever it is active and never blocks presses.
        // Circle1 is the image its Kurukuru is given.
        boards.UI_Loading = UI("UI_Loading", canvas, typeof(Kurukuru));
        boards.UI_Loading.GetComponent<Kurukuru>().Circle1 = UI("Circle1", boards.UI_Loading, typeof(Image));
        boards.name_empty = "Enter a user name.";
        boards.name_already = "That name is already taken.";
    }

    /// <summary>
    /// Returns g so calls can nest, as UI and the player setup do.
    /// </summary>
    static GameObject Child(GameObject g, GameObject parent)
    {
        g.transform.parent = parent.transform;
        return g;
    }

    /// <summary>
    /// Adds a trigger sphere of radius 1 whose centre is given in the object's local space.
    /// </summary>
    static void Trigger(GameObject g, Vector3 center)
    {
        var c = g.AddComponent<SphereCollider>();
        c.isTrigger = true;
        c.center = center;
        c.radius = 1;
    }

    /// <summary>
    /// RectTransform always comes first. Host.Print lists only objects that have one, so everything
    /// made here counts as UI.
    /// </summary>
    static GameObject UI(string name, GameObject parent, params Type[] components) =>
        Child(new GameObject(name, [typeof(RectTransform), .. components]), parent);

    static GameObject Label(string name, GameObject parent, string text)
    {
        var g = UI(name, parent, typeof(Text));
        g.GetComponent<Text>().text = text;
        return g;
    }

    /// <summary>A dialog or screen that opens by scaling in, so it starts at scale 0.</summary>
    static GameObject Dialog(string name, GameObject parent, string message)
    {
        // Scale 0 hides the dialog and everything it holds through Host.Shown. The message label
        // is named after the dialog with _Message appended.
        var g = UI(name, parent, typeof(Image));
        g.transform.localScale = Vector3.zero;
        Label(name + "_Message", g, message);
        Host.Panels.Add(g);
        return g;
    }

    static GameObject Button(string press, GameObject parent, Action onClick, string name = null)
    {
        // The object name differs from the press name only when name is given. Registering a press
        // name again replaces the earlier entry. Host.Do's press drives the ButtonInteractive
        // added here.
        var g = UI(name ?? press, parent, typeof(Image), typeof(ButtonInteractive));
        Host.Buttons[press] = (g, onClick);
        return g;
    }
}
