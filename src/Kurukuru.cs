/*
 * Animates a ring image. Each time the object is enabled, the fill sweeps from 0 to 1 in 0.5 s,
 * then back to 0 in the opposite direction, repeating until the object is disabled, which stops
 * the coroutine.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class Kurukuru : MonoBehaviour {

    public GameObject Circle1;
    Image cir1;
	// Use this for initialization
	void OnEnable () {
        // The component is fetched here rather than in Start because the coroutine below starts on
        // every enable.
        cir1 = Circle1.GetComponent<Image>();
        StartCoroutine(kurukuru());
    }

    IEnumerator kurukuru()
    {
        // Completes this fill's tween, left running by an earlier showing, before restarting the
        // fill at 0.
        DOTween.Complete(cir1, false);
        cir1.fillAmount = 0;
        float time = 0.5f;
        while (true)
        {
            cir1.fillClockwise = true;
            cir1.preserveAspect = true;
            // SetTarget tags the tween with cir1, which lets DOTween.Complete(cir1) find it on the
            // next enable.
            DOTween.To(() => cir1.fillAmount, x => cir1.fillAmount = x, 1, time).SetTarget(cir1);
            yield return new WaitForSeconds(time);
            // The direction is flipped before the emptying half of each cycle.
            cir1.fillClockwise = false;
            cir1.preserveAspect = false;
            DOTween.To(() => cir1.fillAmount, x => cir1.fillAmount = x, 0, time).SetTarget(cir1);
            yield return new WaitForSeconds(time);
        }
    }
}
