/*
 * Shows the game-over panel once Open_GameOver receives the final score. It displays the banner
 * ad, updates the stored best score and then either starts the leaderboard upload popup or reveals
 * the back button. UI input is blocked for 0.6 s while the panel scales in. Escape or the back
 * button returns to scene 0 after saving PlayerPrefs and destroying both ads. The SoundsManager,
 * LeaderBoards and GoogleAdsScript it uses must sit on this same GameObject.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using DG.Tweening;
using GoogleMobileAds.Api;

public class GameOverScreen : MonoBehaviour
{

    public GameObject UI_GameOver_Screen;
    public GameObject EventSystem_obj;
    public GameObject UI_ThisScore;
    public GameObject UI_BestScore;
    public GameObject UI_BackBtn;
    private EventSystem eventSystem;
    private SoundsManager sounds;
    private RectTransform gameOver_rect;
    private Text this_Score_text;
    private Text best_Score_text;
    int BestScore;
    /// <summary>
    /// PlayerPrefs keys for the stored best score and the upload flag read in ScoresFunction.
    /// </summary>
    private string KEY_BESTSCORE = "vuienq4093";
    private string KEY_SCOREBOOL = "kixjswk555";
    private LeaderBoards leaderBoards;
    private GoogleAdsScript g_ads;

    // Use this for initialization
    void Start()
    {
        eventSystem = EventSystem_obj.GetComponent<EventSystem>();
        gameOver_rect = UI_GameOver_Screen.GetComponent<RectTransform>();
        sounds = GetComponent<SoundsManager>();
        this_Score_text = UI_ThisScore.GetComponent<Text>();
        best_Score_text = UI_BestScore.GetComponent<Text>();
        leaderBoards = GetComponent<LeaderBoards>();
        g_ads = GetComponent<GoogleAdsScript>();
        UI_BackBtn.SetActive(false);
        UI_GameOver_Screen.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
       // Escape acts only while the panel is shown and no leaderboard popup is open, so it cannot
       // leave the scene from under a dialog.
       if(UI_GameOver_Screen.activeSelf && Input.GetKeyDown(KeyCode.Escape))
        {
            if (!leaderBoards.UI_Error.activeSelf && !leaderBoards.UI_InputName.activeSelf && !leaderBoards.UI_Ranking_Upload.activeSelf && !leaderBoards.UI_Still_Uploaded.activeSelf && !leaderBoards.UI_Success_Score.activeSelf)
            {
                Bact_to_Title();
            }
        }
    }

    public void Open_GameOver(int score)
    {
        UI_GameOver_Screen.SetActive(true);
        g_ads.Display_Ads_Banner();
        ScoresFunction(score);
        StartCoroutine(EventSystemEnable(0.6f));
        gameOver_rect.DOScale(new Vector3(1, 1, 1), 0.5f);
    }

    void ScoresFunction(int score)
    {
        BestScore = PlayerPrefs.GetInt(KEY_BESTSCORE, 0);

        this_Score_text.text = score.ToString();

        // Example: stored best 120 and score 150 make the best 150 and start the blink. A tied
        // score counts as no new best.
        if (score > BestScore)
        {
            BestScore = score;
            StartCoroutine(BlinkingBestScore());
            // The flag defaults to 1 when the key is absent, so a new best starts the upload popup
            // until the flag is stored as another value.
            int scoreBool = PlayerPrefs.GetInt(KEY_SCOREBOOL, 1);

            if (scoreBool == 1)
            {
                StartCoroutine(leaderBoards.PopUp_Score_Ranking_Upload('g', BestScore));
            }
            else
            {
                UI_BackBtn.SetActive(true);
            }
        }
        else
        {
            UI_BackBtn.SetActive(true);
        }

        best_Score_text.text = BestScore.ToString();

        // This is written even when unchanged; Bact_to_Title is where PlayerPrefs.Save flushes it.
        PlayerPrefs.SetInt(KEY_BESTSCORE, BestScore);
    }

    /// <summary>
    /// The loop has no exit; it fades the text out and in every 2 s until the scene is unloaded.
    /// </summary>
    IEnumerator BlinkingBestScore()
    {
        while (true)
        {
            best_Score_text.DOColor(new Color(1, 1, 1, 0), 1);
            yield return new WaitForSeconds(1);
            best_Score_text.DOColor(new Color(1, 1, 1, 1), 1);
            yield return new WaitForSeconds(1);
        }
    }

    public void Bact_to_Title()
    {
        sounds.SoundEffectPlay("poro");
        PlayerPrefs.Save();
        g_ads.Destroy_Ads_Banner();
        g_ads.Destroy_Ads_Interstitial();
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Lets other components reveal the back button in the branch where ScoresFunction left it
    /// hidden.
    /// </summary>
    public void Active_BackButton()
    {
        UI_BackBtn.SetActive(true);
    }

    /// <summary>
    /// Disabling the EventSystem stops UI clicks during the scale tween, so an early tap cannot hit
    /// a button.
    /// </summary>
    IEnumerator EventSystemEnable(float t)
    {
        eventSystem.enabled = false;
        yield return new WaitForSeconds(t);
        eventSystem.enabled = true;
    }
}
