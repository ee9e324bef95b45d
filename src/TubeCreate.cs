/*
 * Keeps the track running. Two tube segments are reused: whenever TubeCycle is called, the segment
 * behind the player moves to the next slot, and during play each move fills the new slot with
 * obstacles from ObstacleGenerator. PlayStart starts two timed coroutines: one raises Level from 1
 * to 2 at 20 s and to 3 at 45 s, which picks harder obstacle modes; the other shifts the tube's
 * emission colour. GameOver clears isPlaying, which stops obstacle placement and the colour
 * changes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Two 24-unit tube segments leapfrog: tubeToMove picks which one moves, and nextSegment counts
/// segments placed so far.
/// </summary>
public class TubeCreate : MonoBehaviour {

    /// <summary>
    /// Only indices 0 and 1 are used.
    /// </summary>
    GameObject[] tube = new GameObject[5];
	public GameObject tube_Prefab;

	public GameObject Player_Center;

    //次に配置する地面の番号
    int nextSegment;

	//チューブの色の変更 HDRの明るさ調整オブジェクト
	public Material tubeColor;

	ObstacleGenerator obstacleGenerator;

	float Level = 1;

	bool isPlaying;

    //movement用のカウンター
    int tubeToMove;
    //for文x軸生成用
    int obstacleZ;

	// Use this for initialization
	void Start () {

		//ゲーム中かどうか
		isPlaying = false;

		//そもそもメニュー画面だと白ベースで目がいたいので、そこで色を更新しておく
		tubeColor.SetColor("_EmissionColor", new Color(0.5f,4f,4f));

        obstacleGenerator = GetComponent<ObstacleGenerator>();

        //最初の地面を二つ生成して変数管理する
        for (nextSegment = 0; nextSegment < 2; nextSegment++) {

			//tubeの生成
            tube[nextSegment] = Instantiate(tube_Prefab);
            // Segments sit 24 units apart at z 0.5 and 24.5, and the loop leaves nextSegment at 2
            // for TubeCycle.
            tube[nextSegment].transform.position = new Vector3(0f, 0f, nextSegment * 24 + 0.5f);

            //生成したときに名前を指定しておく
            tube[nextSegment].name = "Tube" + nextSegment;
        }
    }

	//ゲームの状況変化はここでする
	public void PlayStart(){

		isPlaying = true;

		StartCoroutine (LevelUP ());
		StartCoroutine (TubeColorChange ());
	}

	//時間経過でLevelを上げる
	IEnumerator LevelUP (){

		yield return new WaitForSeconds (20f);

		Level = 2;

		yield return new WaitForSeconds (25f);
		Level = 3;
	}

	//チューブの色の変化光らせ制御
	IEnumerator TubeColorChange(){

		float r = 0.5f;
		float g = 4f;
		float b = 4f;

        float w0 = 14 * 0.01f;
        float w1 = 12 * 0.01f;
        float w2 = 8 * 0.01f;
        float w3 = 02 * 0.01f;

		if (isPlaying == false) {
			yield break;
		}

		// 17.5 s plus the red ramp of about 2.5 s ends near the switch to Level 2 at 20 s.
		yield return new WaitForSeconds (17.5f);

		if (isPlaying == false) {
			yield break;
		}

		//最初赤色データの数値を上げる
		while (r < 4f) {

			
			// Red climbs 0.14 every 0.1 s from 0.5, taking about 25 steps to reach 4; green ends
			// near 1 and blue near 0.5.
			r += w0;
			g -= w1;
			b -= w0;
			tubeColor.SetColor ("_EmissionColor", new Color (r,g,b));

			// Checking after each step lets GameOver stop the colour change within 0.1 s.
			if (isPlaying == false) {
				yield break;
			}

			yield return new WaitForSeconds (0.1f);
		}

		if (isPlaying == false) {
			yield break;
		}

		// The blue ramp then starts near 42.5 s after PlayStart.
		yield return new WaitForSeconds (22.5f);

		if (isPlaying == false) {
			yield break;
		}

		//赤減らす青出す
		while (b < 4f) {


			// Blue climbs 0.12 per step from about 0.5, taking about 30 steps (3 s) and ending
			// near the Level 3 switch at 45 s; red falls to about 1.6.
			r -= w2;
			g -= w3;
			b += w1;
			tubeColor.SetColor ("_EmissionColor", new Color (r,g,b));

			if (isPlaying == false) {
				yield break;
			}

			yield return new WaitForSeconds (0.1f);
		}

	}

	/*---------------------------------------------------------------------*/

    //プレイヤが地面とあたった時に一番古くて動かないことになってるのを
    //次の地面の位置まで動かすスクリプト
    public void TubeCycle()
    {
        // First call: nextSegment = 2, tubeToMove = 0, so tube 0 moves to z 48.5 and obstacles are
        // tried at z 36 to 59, one per unit.
        tube[tubeToMove].transform.position = new Vector3(0f, 0f, nextSegment * 24 + 0.5f);

		//新しい地面の範囲（基準点 - 12 ~ 基準点 + 12）に障害物を配置する

        if (isPlaying == true)
        {
            // Outside play the segment still moves but gets no obstacles; during play one obstacle
            // roll is made per unit across the 24 units centred on the slot.
            obstacleZ = nextSegment * 24 - 12;
            while (obstacleZ < nextSegment * 24 + 12)
            {

				//Levelが1の間はノーマルモード障害物
				if (Level == 1) {
					obstacleGenerator.ObstacleCreateNormal (obstacleZ);
				} else if (Level == 2) {
					obstacleGenerator.ObstacleCreateHard (obstacleZ);
				} else {
					obstacleGenerator.ObstacleCreateChaos (obstacleZ);
				}
                obstacleZ += 1;
            }
        }

        //次に動かすTubeに送る
        tubeToMove += 1;
        //何番目のtubeか(nextSegment * 24 - 12)を配置したい原点に（nextSegment*24）と指定するために使う数
        nextSegment += 1;
        //tubeToMoveは1までしかないので、2になったら0に戻す
        if (tubeToMove > 1)
        {
            // tubeToMove alternates 0, 1, 0, and so on, so the rear segment is always the one
            // moved.
            tubeToMove = 0;
        }
    }

	//プレイヤーが死んだらこれを呼んでフラグを下ろす
	public void GameOver(){

		isPlaying = false;
	}
}
