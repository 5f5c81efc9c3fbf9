/*
 * Moves the camera up and down after the player, keeping its own x and z and the vertical offset
 * measured at Start.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using GooglePlayGames;
using UnityEngine.SocialPlatforms;
using GooglePlayGames.BasicApi;

public class camFollow : MonoBehaviour {


    Vector3 offset, camfollow;
    Transform player;
    private void Start()
    {
        AppLovin.ShowAd(-10000f, -50000f);
        player = FindObjectOfType<player>().transform;
        offset = transform.position - player.position;
    }


    // Update is called once per frame
    void Update()
    {
        if (player != null)
        {
            camfollow = new Vector3(transform.position.x, player.position.y, transform.position.z) + new Vector3(0, offset.y, 0);

            // Lerp by deltaTime * 10 closes about a sixth of the gap each frame at 60 fps, which
            // smooths the follow.
            transform.position = Vector3.Lerp(transform.position, camfollow, Time.deltaTime * 10f);

        }

      

        

    }

}
