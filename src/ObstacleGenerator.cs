using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Spawns obstacles at a given z along the tube axis. The pyramidCooldown and cubeCooldown
/// counters persist between calls, so the Hard and Chaos modes share one cooldown state.
/// </summary>
public class ObstacleGenerator : MonoBehaviour {

	public GameObject obstacle_pyr;
	public GameObject obstacle_cube;

	IEnumerator coroutine;

	int pyramidCooldown = -1;	//ピラミッドの出現確率を下げるカウンタ
	int cubeCooldown = -1; //キューブの出現確率を下げるカウンタ

	void Start () {

	}

	//ノーマルモードの障害物
	public void ObstacleCreateNormal(float z){

		int r = Random.Range (0, 1001);

		//65%で何も出さない
		if (r > 0 && r <= 650) {
		}
		//30%でピラミッドを出現させる
		else if(r > 650 && r <= 950) {
			// The rotation is a random multiple of 45 degrees about the tube axis, so a pyramid
			// sits at one of eight angles.
			Instantiate (obstacle_pyr, new Vector3 (0f, 0f, z), Quaternion.Euler (0f, 0f, Random.Range(0, 1000) * 45f));
		}
		//5％でキューブを出現させる
		else {
			Instantiate (obstacle_cube,new Vector3(0f,0f,z), Quaternion.Euler(0f,0f,Random.Range(0,400) * 45f));
		}
	}

	//ハードモードの障害物
	//50%で何も出さない
	//40%でピラミッド出現
	//10%でキューブ出現 連続で出なくなった
	public void ObstacleCreateHard(float z){

		if (pyramidCooldown < 0) {
			int r = Random.Range (0, 1001);

			//50%で何も出さない
			if (r > 0 && r <= 500) {
			}
			//40%でピラミッドを出現させる
			else if (r > 500 && r <= 900) {
				for (int i = 0; i < Random.Range (1, 3); i++) {
					Instantiate (obstacle_pyr, new Vector3 (0f, 0f, z), Quaternion.Euler (0f, 0f, Random.Range (0, 1000) * 45f));
					if (i >= 1) {
						// After a second pyramid, pyramidCooldown = 2 makes the next three calls place
						// nothing (pyramidCooldown counts 2, 1, 0, then -1).
						pyramidCooldown = 2;
					}
				}
			}
			//10％でキューブを出現させる
			//Cubeが連続で出ないように
			else if(cubeCooldown < 0){
				Instantiate (obstacle_cube, new Vector3 (0f, 0f, z), Quaternion.Euler (0f, 0f, Random.Range (0, 400) * 45f));
				// cubeCooldown is checked before it is decremented, so after a cube the next five
				// non-skipped calls cannot place another one.
				cubeCooldown = 5;
			}
			cubeCooldown--;
		} else {
			pyramidCooldown--;
		}	
	}

	//皆殺しモードの障害物
	//何も出現しない確率を40%に
	//40%でピラミッドを出現
	//20%でキューブ出現 でも連続で出にくくした
	public void ObstacleCreateChaos(float z){

		if (pyramidCooldown < 0) {
			int r = Random.Range (0, 1001);

			//40%で何も出さない
			if (r > 0 && r <= 400) {
			}
			//40%でピラミッドを出現させる
			else if (r > 400 && r <= 800) {
				int n = Random.Range (1, 5);
				for (int i = 0; i < n; i++) {
					Instantiate (obstacle_pyr, new Vector3 (0f, 0f, z), Quaternion.Euler (0f, 0f, Random.Range (0, 1000) * 45f));
					if (i >= 2) {
						pyramidCooldown = 3;
					}
				}
			}
			//20％でキューブを出現させる
			//Cubeが連続で出ないように
			else if(cubeCooldown < 0 ){
				Instantiate (obstacle_cube, new Vector3 (0f, 0f, z), Quaternion.Euler (0f, 0f, Random.Range (0, 400) * 45f));
				cubeCooldown = 7;
			}
			cubeCooldown--;
		} else {
			pyramidCooldown--;
		}
	}
}
