/*
 * Turns this object about z each frame from the device's sideways tilt.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	float acceleration;
    float sensitivity = 10f;

	// Update is called once per frame
	void Update () {

        acceleration = Input.acceleration.x;

		//一定の値以上に加速度入力されたら動き出す
        if (acceleration >= 0.05f || acceleration <= -0.05f){
            // Tilt within ±0.05 is ignored; a tilt of 0.2 at sensitivity 10 turns 2 degrees per
            // frame.
            transform.Rotate(new Vector3(0, 0, acceleration * sensitivity));
        }
	}

    public void ChangeSensitivity(float s)
    {
        sensitivity = s;
    }
		
}
