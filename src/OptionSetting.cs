/*
 * Runs the options screen. On start it reads saved settings from PlayerPrefs and applies
 * sensitivity, volume, quality, frame rate and bloom brightness to PlayerController, SoundsManager
 * and the post-processing profile. Opening the screen reloads those values into the controls, and
 * while OptionActivate is true, Update pushes the slider values to the game every frame, so
 * changes preview live. Going back saves at once if the user name is unchanged; otherwise it hands
 * the old and new names to LeaderBoards. Saving writes every setting, shows a notice and closes
 * the screen with a shrink tween.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.PostProcessing;
using UnityEngine.EventSystems;
using DG.Tweening;

public class OptionSetting : MonoBehaviour {

	//Unityからのオブジェクト読み込み
	public GameObject Option_screen;
	public GameObject EventSystem_obj;
	public GameObject Sensi_Slider;
	public GameObject BGM_Slider;
    public GameObject SE_Slider;
	public GameObject Qua_Low;
	public GameObject Qua_Middle;
	public GameObject Qua_High;
	public GameObject Bright_Slider;
	public GameObject fps_30;
	public GameObject fps_60;
	public GameObject User_Name;
	public GameObject User_Score;
	public GameObject Player_center;
	public GameObject UI_Message_Background;
    public GameObject UI_Message_Text;
    public GameObject UI_Message;

    /// <summary>
    /// Scaled between 0 and 1 to animate the panel open and closed.
    /// </summary>
    RectTransform option_transform;
	EventSystem eventSystem;
	SoundsManager soundsManager;
	PlayerController playerController;
	Slider slider_Sensi, slider_BGM, slider_SE, slider_Bright;
	InputField userName_input;

    //明るさ用
    public PostProcessingProfile post;

    //品質設定変更時、現在の設定参考用 
    Text low_Text, middle_Text, high_Text;
	//FPS・同上
	Text fps30_Text, fps60_Text;
	//メッセージUI用
    Text message_text;
    Image message_img;
    //スコア送信bool 
    Toggle score_toggle;
    //ロードした設定用変数
    float load_Sensi;
	/// <summary>
	/// The load_ fields hold what LoadingData last read; BootedSetOptions and OptionScreen_Open
	/// apply them.
	/// </summary>
	float load_BGM;
    float load_SE;
	float load_Bright;
	int load_Quality;
	string load_UserName;
	int load_fps;
   int load_ScoreBool;
	//変更した設定用変数
	int QualityValue;
	/// <summary>
	/// QualityValue and FPSValue hold the last level and rate applied by QualityOptions and
	/// FpsOptions, and Save_Options stores these because neither setting has a slider.
	/// </summary>
	int FPSValue;
    /// <summary>
    /// Toggle state as stored: 1 for on, 0 for off.
    /// </summary>
    int ScoreBoolValue;
    //OptionActivateが動いてる状態のアクシスが動かないように
    public bool OptionActivate;
    LeaderBoards leaderBoards;
    /// <summary>
    /// Notice text that Save_Options shows through Message_notify.
    /// </summary>
    public string change;
    bool messageShowing;
    public GameObject Explain;
    Text explain;

	//効果音
	string piro = "piro";
	/// <summary>
	/// Both sound names here must match a case in SoundsManager.SoundEffectPlay; an unmatched name
	/// plays nothing.
	/// </summary>
	string poro = "poro";

    //設定保存データ用文字
    string KEY_SENSITIVITY = "osic241kci";
    /// <summary>
    /// Each KEY_ string, the one above included, is the PlayerPrefs key of one saved setting;
    /// renaming a key orphans its stored value, and LoadingData then returns the default.
    /// </summary>
    string KEY_VOLUME_BGM = "akcut740sk";
    string KEY_VOLUME_SE = "qoievksxu7";
    string KEY_QUALITY = "olamzu81do";
    string KEY_BRIGHTNESS = "aiqorov30h";
    string KEY_FPS = "nhai104rg";
    string KEY_USERNAME = "huco981jcu";
    string KEY_SCOREBOOL = "kixjswk555";

    //テキストの文字の色の設定
    Color highLight = new Color(1, 1, 1, 1);
	/// <summary>
	/// Unselected quality and FPS labels are dimmed to half alpha; the selected one uses highLight
	/// at full alpha.
	/// </summary>
	Color darkAlpha = new Color(1, 1, 1, 0.5f);

    //データの説明テキストたち
    public string[] explain_sentence = new string[8];

	// Use this for initialization
	void Start () {

        option_transform = Option_screen.GetComponent<RectTransform> ();
		eventSystem = EventSystem_obj.GetComponent<EventSystem> ();
		// GetComponent without a target object expects SoundsManager and LeaderBoards on this same
		// GameObject.
		soundsManager = GetComponent<SoundsManager> ();
		slider_Sensi = Sensi_Slider.GetComponent<Slider> ();
		slider_BGM = BGM_Slider.GetComponent<Slider> ();
        slider_SE = SE_Slider.GetComponent<Slider>();
		slider_Bright = Bright_Slider.GetComponent<Slider> ();
		low_Text = Qua_Low.GetComponent<Text> ();
		middle_Text = Qua_Middle.GetComponent<Text> ();
		high_Text = Qua_High.GetComponent<Text> ();
		fps30_Text = fps_30.GetComponent<Text> ();
		fps60_Text = fps_60.GetComponent<Text> ();
		userName_input = User_Name.GetComponent<InputField>();
        score_toggle = User_Score.GetComponent<Toggle>();
		playerController = Player_center.GetComponent<PlayerController> ();
		message_img = UI_Message_Background.GetComponent<Image> ();
        message_text = UI_Message_Text.GetComponent<Text>();
        explain = Explain.GetComponent<Text>();
        leaderBoards = GetComponent<LeaderBoards>();

		//前回プレイの設定を適応する
		BootedSetOptions ();
		//垂直同期を切る
		QualitySettings.vSyncCount = 0;
        //一応画面を非表示にしておく
        Option_screen.SetActive (false);
        UI_Message.SetActive(false);
    }
	
	// Update is called once per frame
	void Update () {

        // Applying the sliders every frame while the screen is open gives a live preview; nothing
        // read here is stored until Save_Options runs.
        if (OptionActivate)
        {
            SensitivityOptions(slider_Sensi.value);
            AudioVolumeOptions(slider_BGM.value, slider_SE.value);
            BrightnessOptions(slider_Bright.value);

            //Androidの戻るボタン用
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                // The back key takes the same save or name-upload path as the on-screen back
                // button.
                Option_Back_Pushed();
            }
        }
	
	}

	//前回プレイの設定を適応する
	void BootedSetOptions(){
		
		// Unlike OptionScreen_Open, this applies the loaded values directly without writing them
		// into the sliders, so the game starts with the saved settings while the screen stays
		// hidden.
		LoadingData ();

        //ゲーム開始時セットオプションを行う
		playerController.ChangeSensitivity (load_Sensi);
		soundsManager.VolumeChange (load_BGM, load_SE);
		QualityOptions (load_Quality);
		FpsOptions (load_fps);
        BrightnessOptions (load_Bright);
	}

    //オプション画面が開く
	public void OptionScreen_Open(){

        // Set first, so Update starts applying slider values from the next frame, after they are
        // filled in below.
        OptionActivate = true;
        //オプション画面を表示するように
        Option_screen.SetActive (true);
        explain.text = string.Empty;
        //そして拡大
        option_transform.DOScale (new Vector3 (1f, 1f, 1f), 0.5f);
		// UI input is off for the 0.5 s of the scale tween.
		StartCoroutine (EventSystemEnable(0.5f));
        //ロード
		LoadingData ();
		//現在の設定をスライドに反映させる
        slider_Sensi.value = load_Sensi;
        slider_BGM.value = load_BGM;
        slider_SE.value = load_SE;
        // Quality and FPS are chosen by text buttons rather than sliders, so these calls reapply
        // the level and rate and refresh the label highlights.
        QualityOptions (load_Quality);
		FpsOptions (load_fps);
		slider_Bright.value = load_Bright;
		userName_input.text = load_UserName;
        if(load_ScoreBool == 1)
        {
            score_toggle.isOn = true;
        }
        else
        {
            score_toggle.isOn = false;
        }
	}

	//保存した設定をロードする（未保存時は初期値）
	void LoadingData(){
        // Defaults for keys never saved: sensitivity 10, both volumes 1, quality level 3, 60 fps,
        // brightness 1, empty name, score sending on (1).
        load_Sensi = PlayerPrefs.GetFloat (KEY_SENSITIVITY, 10f);
		load_BGM = PlayerPrefs.GetFloat (KEY_VOLUME_BGM, 1f);
        load_SE = PlayerPrefs.GetFloat(KEY_VOLUME_SE, 1f);
        load_Quality = PlayerPrefs.GetInt (KEY_QUALITY, 3);
		load_fps = PlayerPrefs.GetInt (KEY_FPS, 60);
		load_Bright = PlayerPrefs.GetFloat (KEY_BRIGHTNESS, 1f);
		load_UserName = PlayerPrefs.GetString (KEY_USERNAME, string.Empty);
        load_ScoreBool = PlayerPrefs.GetInt(KEY_SCOREBOOL, 1);
	}

	//もどるボタンが押されたとき
	public void Option_Back_Pushed(){
        // An unchanged name saves immediately; a changed one is passed, old then new, to
        // LeaderBoards.UserName_Changed_Upload, and no save happens here.
        if(PlayerPrefs.GetString (KEY_USERNAME, string.Empty) == userName_input.text)
        {
            Save_Options();
        }
        else
        {
            leaderBoards.UserName_Changed_Upload(PlayerPrefs.GetString(KEY_USERNAME, string.Empty), userName_input.text, 'o');
        }
	}

	//オプション保存
	public void Save_Options(){
        // The notice runs as its own coroutine, so saving continues while it fades in.
        StartCoroutine(Message_notify(change));
		PlayerPrefs.SetFloat (KEY_SENSITIVITY, slider_Sensi.value); 
		PlayerPrefs.SetFloat (KEY_VOLUME_BGM, slider_BGM.value);
        PlayerPrefs.SetFloat (KEY_VOLUME_SE, slider_SE.value);
        PlayerPrefs.SetInt (KEY_QUALITY, QualityValue);
		PlayerPrefs.SetInt (KEY_FPS, FPSValue);
		PlayerPrefs.SetFloat (KEY_BRIGHTNESS, slider_Bright.value);
		PlayerPrefs.SetString (KEY_USERNAME, userName_input.text);
        if (score_toggle.isOn)
        {
            ScoreBoolValue = 1;
        }
        else
        {
            ScoreBoolValue = 0;
        }
        PlayerPrefs.SetInt(KEY_SCOREBOOL, ScoreBoolValue);
		// Save writes the preferences to disk now rather than waiting for the application to quit.
		PlayerPrefs.Save ();
		//オプション画面が閉じるまで猶予を持たせる
		StartCoroutine (OptionActivefalse ());
	}

	//オプション画面を消すコルーチン
	public IEnumerator OptionActivefalse(){
		// Clearing OptionActivate stops Update from applying sliders and lets TitleButtonEvents
		// handle Escape again.
		StartCoroutine (EventSystemEnable(0.5f));
        OptionActivate = false;
        option_transform.DOScale (new Vector3 (0f, 0f, 1f), 0.5f);
		soundsManager.SoundEffectPlay (poro);
		// The panel is deactivated only after the same 0.5 s as the shrink tween, so the animation
		// finishes first.
		yield return new WaitForSeconds (0.5f);
		Option_screen.SetActive (false);
	}

	//eventSystemをディレイ時間後にオンに
	IEnumerator EventSystemEnable(float f){
		// With the EventSystem disabled, all UI clicks are ignored for f seconds.
		eventSystem.enabled = false;
		yield return new WaitForSeconds (f);
		eventSystem.enabled = true;
	}

    //感度変更
	public void SensitivityOptions(float s){

		playerController.ChangeSensitivity (s);
	}
    //音量変更　上から順に
	void AudioVolumeOptions(float bgm, float se){

        soundsManager.VolumeChange (bgm, se);
	}
    //SEの音量を上げた時の効果音
    public void SEVolumeUped(){
        // Plays a sample so the user hears the new effect volume.
        soundsManager.SoundEffectPlay(piro);
    }

	//明るさオプション
	void BrightnessOptions(float bright){

        // Bloom intensity is ten times the slider value, e.g. 0.5 gives 5; the changed settings
        // are assigned back to the profile.
        BloomModel.Settings settings = post.bloom.settings;
        settings.bloom.intensity = bright * 10;
        post.bloom.settings = settings;
	
	}

	//画質オプション
	public void QualityOptions(int q){

		// q is a QualitySettings level index; the default 3 is shown as the middle label.
		QualitySettings.SetQualityLevel (q);
		QualityTextHighLight (q);
		QualityValue = q;

	}

	//画質設定時にテキストを光らせる
	void QualityTextHighLight(int q){

		// Only levels 0, 3 and 5 have labels; any other level leaves the label colours as they
		// were.
		switch (q) {
		case 0:
			low_Text.color = highLight;
			middle_Text.color = darkAlpha;
			high_Text.color = darkAlpha;
			break;

		case 3:
			low_Text.color = darkAlpha;
			middle_Text.color = highLight;
			high_Text.color = darkAlpha;
			break;

		case 5:
			low_Text.color = darkAlpha;
			middle_Text.color = darkAlpha;
			high_Text.color = highLight;
			break;

		default:
			break;

		}
	}

	//FPSオプション
	public void FpsOptions(int f){

        // This rate takes effect because Start turns vSync off, and vSync would otherwise override
        // targetFrameRate.
        Application.targetFrameRate = f;
		FpsTextHighLight (f);
		FPSValue = f;
	}

	//FPS設定時にテキストを光らせる
	void FpsTextHighLight(int f){

		// Only 30 and 60 have labels; any other rate leaves the colours unchanged.
		switch (f) {
		case 30:
			fps30_Text.color = highLight;
			fps60_Text.color = darkAlpha;
			break;

		case 60:
			fps30_Text.color = darkAlpha;
			fps60_Text.color = highLight;
			break;

		default:
			break;
		}
	}

    //メッセージ演出
    public IEnumerator Message_notify(string message)
    {
        // messageShowing prevents overlapping notices: a call during one returns at once. A notice
        // lasts 2.5 s (2 s including the fade-in, plus a 0.5 s fade-out).
        if(messageShowing == false){
            UI_Message.SetActive(true);
            message_text.text = message;
            messageShowing = true;
            message_img.DOColor(new Color(0f, 0f, 0f, 0.8f), 0.5f);
            message_text.DOColor(new Color(1f, 1f, 1f, 1f), 0.5f);
            yield return new WaitForSeconds(2f);
            message_img.DOColor(new Color(0f, 0f, 0f, 0f), 0.5f);
            message_text.DOColor(new Color(1f, 1f, 1f, 0f), 0.5f);
            yield return new WaitForSeconds(0.5f);
            messageShowing = false;
            UI_Message.SetActive(false);
        }
    }

    //説明文表示
    public void ExplainText(int x){
        // x must be a valid index into explain_sentence, otherwise an IndexOutOfRangeException is
        // thrown.
        explain.text = explain_sentence[x];
    }

}
