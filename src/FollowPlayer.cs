using UnityEngine;
using UnityEngine.SceneManagement;

public class FollowPlayer : MonoBehaviour
{
    public GameObject Player;

    // Update is called once per frame
    void Update()
    {
        // Copies position only, so rotation stays independent of Player.
        transform.position = Player.transform.position;
    }
}
