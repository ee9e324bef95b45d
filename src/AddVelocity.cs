/*
 * Moves the rigidbody forward along Z at a speed that starts at 5. After PlayStart, the speed
 * rises by 0.5 every 5 seconds until GameOverZeroVelocity clears isPlaying and stops it.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class AddVelocity : MonoBehaviour
{
    private Rigidbody rb;
    private float speed = 5f;
    private bool isPlaying = true;

    // Use this for initialization
    void Start()
    {
        speed = 5f;
        rb = GetComponent<Rigidbody>();
        isPlaying = true;
    }

    /// <summary>
    /// Because this rewrites the velocity each step, zeroing rb.velocity alone would not hold;
    /// speed must also be 0.
    /// </summary>
    void FixedUpdate()
    {
        // Velocity is overwritten every physics step, so speed alone sets it.
        rb.velocity = new Vector3(0, 0, speed);
    }

    public void PlayStart()
    {
        StartCoroutine(SpeedUp());
    }

    /// <summary>
    /// Example: speed becomes 5.5 at 2 s and 6.0 at 7 s. After isPlaying turns false, the loop
    /// still finishes its current wait before zeroing.
    /// </summary>
    IEnumerator SpeedUp()
    {
        yield return new WaitForSeconds(2);
        while (isPlaying)
        {
            speed = speed + 0.5f;
            yield return new WaitForSeconds(5);
        }
        speed = 0;
        rb.velocity = new Vector3(0, 0, 0);
    }

    public void GameOverZeroVelocity()
    {
        isPlaying = false;
        speed = 0;
        rb.velocity = new Vector3(0, 0, 0);
    }

}
