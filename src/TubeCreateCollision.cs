/*
 * Calls TubeCreate.TubeCycle each time an object tagged Player enters this trigger collider, so
 * every pass advances the track by one segment.
 */
using UnityEngine;

public class TubeCreateCollision : MonoBehaviour {

    //PlayerCenterが通過を検知するたびに
    //一番遠いTubeを次の原点の地面に移動させて
    //またPlayerCenterが通過を検知するまで動きを止める

    //TubeCreateでTubeの生成場所を管理するので
    private TubeCreate tubeCreate;

    public GameObject gameSystem;

	// Use this for initialization
	void Start () {
		
        //スクリプト取得
        tubeCreate = gameSystem.GetComponent<TubeCreate>();
	}
	
    private void OnTriggerEnter(Collider col)
    {
        //地面を移動させる
        if (col.gameObject.tag == "Player")
        {
            tubeCreate.TubeCycle();
        }
    }
}
