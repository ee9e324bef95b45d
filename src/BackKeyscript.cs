/*
 * An empty component that declares no fields or behaviour.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using DG.Tweening;

public class BackKeyscript : MonoBehaviour
{
}
