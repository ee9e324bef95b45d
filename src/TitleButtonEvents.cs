/*
 * Handles the title screen: buttons for options, ranking, start and quit, plus the Escape key.
 * Start hides the ad banner, starts the tube, velocity and gameplay scripts, then slides the title
 * UI off screen and destroys it. Escape opens a quit dialog on the title and closes it on a second
 * press, but only while ranking, options and play are all inactive. After each button action the
 * EventSystem is disabled for 0.6 s, so taps made during a tween are ignored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.EventSystems;
using DG.Tweening;

public class TitleButtonEvents : MonoBehaviour {

	public GameObject EventSystem_obj;
	public GameObject Player_center;
    public GameObject UI_Credits, UI_Title, UI_StartBtn, UI_OptionBtn, UI_RankingBtn, UI_OptionScreen;
    public GameObject Player_Real;
    public GameObject UI_Quit;

	EventSystem eventSystem;
	SoundsManager soundsManager;
	OptionSetting optionSetting;
	AddVelocity addVelocity;
	TubeCreate tubeCreate;
	GamePlaying gamePlaying;
    LeaderBoards leaderBoards;
    GoogleAdsScript googleAds;

    RectTransform credits, title, startBtn, optionbtn, rankingBtn, quit_rect;
    
    //効果音
	string piro = "piro";
	string piroro = "piroro";

    //選択したボタンによって動作を指定
    bool isquit, istitle = true, isPlaying;

	// Use this for initialization
	void Start () {

		eventSystem = EventSystem_obj.GetComponent<EventSystem> ();
		soundsManager = GetComponent<SoundsManager> ();
		optionSetting = GetComponent<OptionSetting> ();
		addVelocity = Player_center.GetComponent<AddVelocity> ();
		tubeCreate = GetComponent<TubeCreate> ();

        credits = UI_Credits.GetComponent<RectTransform>();
        title = UI_Title.GetComponent<RectTransform>();
        startBtn = UI_StartBtn.GetComponent<RectTransform>();
        optionbtn = UI_OptionBtn.GetComponent<RectTransform>();
        rankingBtn = UI_RankingBtn.GetComponent<RectTransform>();
        gamePlaying = Player_Real.GetComponent<GamePlaying>();
        leaderBoards = GetComponent<LeaderBoards>();
        googleAds = GetComponent<GoogleAdsScript>();
        quit_rect = UI_Quit.GetComponent<RectTransform>();

        // The banner shows on the title and is hidden once play starts.
        googleAds.Display_Ads_Banner();

    }

    void Update()
    {
        //もどるボタンで終了画面を出す
        if (Input.GetKeyDown(KeyCode.Escape) && leaderBoards.RankingActive == false && optionSetting.OptionActivate == false && isPlaying == false){
            // istitle and isquit switch Escape between opening and cancelling the quit dialog.
            if (istitle){
                istitle = false;
                isquit = true;
                soundsManager.SoundEffectPlay("poro");
                quit_rect.DOScale(Vector3.one,0.5f);
                StartCoroutine(EventSystemEnable());
            }else if(isquit && Input.GetKeyDown(KeyCode.Escape)){
                Quit_Cancel_Pushed();
            }
        }
    }

	//オプションボタンが押されたら
	public void Option_Pushed(){
		soundsManager.SoundEffectPlay (piro);
		optionSetting.OptionScreen_Open ();
		StartCoroutine (EventSystemEnable());
	}
	//ランキングボタンが押されたら
	public void Ranking_Pushed(){
        soundsManager.SoundEffectPlay(piro);
        StartCoroutine(leaderBoards.Open_RankingScreen());
		StartCoroutine (EventSystemEnable());
	}
    //EventSystemを一時的にオフにする
    IEnumerator EventSystemEnable(){
        eventSystem.enabled = false;
        yield return new WaitForSeconds(0.6f);
        eventSystem.enabled = true;
	}

	//スタートボタンが押されたら
    public void Start_Pushed(){
        // isPlaying is never cleared here, so Escape stays ignored after the game starts.
        isPlaying = true;
        googleAds.Hide_Ads_Banner();
        soundsManager.SoundEffectPlay (piroro);	//ゲーム開始
		tubeCreate.PlayStart ();	//チューブの色や端から出現する壁を生成
		addVelocity.PlayStart ();	//自機の加速度上昇スタート
		gamePlaying.Game_Start ();	//操作可能、カメラの変更、スコアカウントスタート
		StartCoroutine (UIs_Destroy ()); //メニュー画面を消す
	}

	//画面終了
	public void Quit_OK_Pushed(){
        // Has no effect when running in the Unity editor.
        Application.Quit ();
	}

    //画面終了取り消し
    public void Quit_Cancel_Pushed(){
        istitle = true;
        isquit = false;
        soundsManager.SoundEffectPlay("poro");
        quit_rect.DOScale(Vector3.zero, 0.5f);
        StartCoroutine(EventSystemEnable());
    }

    //スタートボタンでUIを破壊する
    IEnumerator UIs_Destroy(){
        StartCoroutine(EventSystemEnable());
        title.DOLocalMoveY(1000f, 0.5f, false);
        rankingBtn.DOLocalMoveX(1200f, 0.5f, false);
        optionbtn.DOLocalMoveX(1200f, 0.5f, false);
        startBtn.DOLocalMoveY(-700f, 0.5f, false);
        credits.DOLocalMoveX(-1300f, 0.5f, false);
		// Waiting 0.6 s, longer than the 0.5 s tweens, lets the UI leave the screen before it is
		// destroyed.
		yield return new WaitForSeconds(0.6f);
        Destroy(UI_Title);
		Destroy (UI_Credits);
		Destroy (UI_StartBtn);
        Destroy(UI_RankingBtn);
        // The option screen and quit dialog are destroyed too, so neither can be opened after play
        // starts.
        Destroy(UI_OptionScreen);
        Destroy(UI_OptionBtn);
        Destroy(UI_Quit);
    }

}
