/*
 * Opens a given address through Unity's Application.OpenURL.
 */
using UnityEngine;

public class OpenURL : MonoBehaviour
{
    public void link_open(string url)
    {
        Application.OpenURL(url);
    }
}
