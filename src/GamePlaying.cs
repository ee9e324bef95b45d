/*
 * Drives the in-game HUD and the crash. Start resets timeScale, BGM pitch and score and hides the
 * HUD. Game_Start shows the score board and schedules two pitch increases. ScoreCountUp adds
 * points based on the current forward speed. The first Enemy trigger may show an ad, then stops
 * the player, tubes and audio, shakes and flashes the screen, and passes the score to
 * GameOverScreen. hited makes later Enemy contacts do nothing.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;


public class GamePlaying : MonoBehaviour
{
    public GameObject GameSystem;
    public GameObject UI_Pika;
    public GameObject Player_center;
    public GameObject UI_ScoreBoard;
    public GameObject UI_Score_Count;
    Image pika_img;
    RectTransform scoreBoard;
    Text scoreCount_text;
    SoundsManager sounds;
    GameOverScreen gameOverScreen;
    PlayerController playerController;
    Rigidbody rb;
    AddVelocity addVelocity;
    TubeCreate tubeCreate;
    int Score;
    bool hited;

    // Use this for initialization
    void Start()
    {
        Time.timeScale = 1;
        sounds = GameSystem.GetComponent<SoundsManager>();
        pika_img = UI_Pika.gameObject.GetComponent<Image>();
        scoreBoard = UI_ScoreBoard.GetComponent<RectTransform>();
        scoreCount_text = UI_Score_Count.GetComponent<Text>();
        // GetComponentInParent checks Player_center first and then its parents, giving the body
        // whose velocity AddVelocity drives.
        rb = Player_center.GetComponentInParent<Rigidbody>();
        gameOverScreen = GameSystem.GetComponent<GameOverScreen>();
        playerController = Player_center.GetComponent<PlayerController>();
        addVelocity = Player_center.GetComponent<AddVelocity>();
        tubeCreate = GameSystem.GetComponent<TubeCreate>();
        UI_Pika.SetActive(false);
        UI_ScoreBoard.SetActive(false);
        sounds.PitchChange(1f);
        hited = false;
        Score = 0;
    }

    public void Game_Start()
    {
        UI_ScoreBoard.SetActive(true);
        StartCoroutine(CountScoreTimer_UI());
        StartCoroutine(BGM_PitchUp());
    }
    IEnumerator CountScoreTimer_UI()
    {
        scoreCount_text.text = Score.ToString();
        yield return new WaitForSeconds(0.5f);
        // The board slides to local x -765 half a second after the score text is set.
        scoreBoard.DOLocalMoveX(-765, 0.5f);
    }

    public void ScoreCountUp()
    {
        // The cast applies before the multiply: a z speed of 6.5 gives 6 * 10 = 60 points.
        Score = Score + (int)rb.velocity.z * 10;
        scoreCount_text.text = Score.ToString();
    }

    /// <summary>
    /// Pitch goes 1.0 → 1.1 at 20 s → 1.2 at 43 s after Game_Start, then stays there.
    /// </summary>
    IEnumerator BGM_PitchUp()
    {
        float p = 1f;
        yield return new WaitForSeconds(20);
        p = p + 0.1f;
        sounds.PitchChange(p);
        yield return new WaitForSeconds(23);
        p = p + 0.1f;
        sounds.PitchChange(p);
    }

    void OnTriggerEnter(Collider col)
    {
        if (col.gameObject.tag == "Enemy" && !hited)
        {
            sounds.SoundEffectPlay("hit");
            // Range(0, 8) yields 0–7: 0 (1 in 8) shows a rewarded Unity ad, 1 or 2 (2 in 8) an
            // AdMob interstitial, and the rest show none.
            int r = Random.Range(0, 8);
            if (r == 0)
            {
                UnityAdsScript u_ads = GameSystem.GetComponent<UnityAdsScript>();
                u_ads.ShowRewardedAd();
            }
            else if (r == 1 || r == 2)
            {
                GoogleAdsScript g_ads = GameSystem.GetComponent<GoogleAdsScript>();
                g_ads.Display_Ads_Interstitial();
            }

            UI_ScoreBoard.SetActive(false);
            playerController.ChangeSensitivity(0f);
            addVelocity.GameOverZeroVelocity();
            tubeCreate.GameOver();
            sounds.StopAudio();
            StartCoroutine(Shake_and_Pika());
            hited = true;
        }
    }
    /// <summary>
    /// Timing: the flash fades in over 0.5 s and out over 0.5 s, and GameOver runs 1.2 s after the
    /// hit.
    /// </summary>
    IEnumerator Shake_and_Pika()
    {
        transform.DOShakePosition(1.0f, 1.0f, 30, 90, false, true);
        UI_Pika.SetActive(true);
        pika_img.DOColor(new Color(1, 1, 1, 1), 0.5f);
        yield return new WaitForSeconds(0.5f);
        pika_img.DOColor(new Color(1, 1, 1, 0), 0.5f);
        yield return new WaitForSeconds(0.7f);
        GameOver();
    }

    void GameOver()
    {
        gameOverScreen.Open_GameOver(Score);
    }
}
