/*
 * Gives a UI element a press effect: touch-down tweens its scale to 0.7 over 0.05 s, and touch-up
 * tweens it back to 1.
 */
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class ButtonInteractive : MonoBehaviour
{
    RectTransform rect;
    Image img;
    // Use this for initialization
    void Start()
    {
        // This must run in Start before any touch handler, which tweens rect.
        rect = this.GetComponent<RectTransform>();
        img = this.GetComponent<Image>();
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void OnTouchDown()
    {
        rect.DOScale(new Vector3(0.7f, 0.7f, 0.7f), 0.05f);
    }

    public void OnTouchUp()
    {
        rect.DOScale(new Vector3(1f, 1f, 1f), 0.05f);
    }
}
