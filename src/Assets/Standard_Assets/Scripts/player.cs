/*
 * Builds and runs one level of a game with a bouncing player object. Start picks the level index,
 * either from the button chosen on the level select screen or from saved progress, then stacks
 * random pieces downward every 3 units under the rotator object and ends the stack with a finish
 * piece. Some pieces are marked to spin and turn each frame. Collisions drive play: keys bounce
 * the player and play the next note, enemies end the run, and the finish saves progress and shows
 * the complete panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class player : MonoBehaviour
{
    public GameObject[] prefab;
    public GameObject finish, retry, complete,particle,win;
    GameObject temp;
    /// <summary>
    /// Pieces picked in Start to rotate every frame; spinCount mirrors the list's length.
    /// </summary>
    List<GameObject> spin;
    Rigidbody rb;
    public int up;
    float i;
    int j, spinCount,note, level;
    public Text l = null;
    AudioSource sound;
    public AudioClip fail, finishsound;
    public AudioClip[] clips;

    public Material mainmat, playermat, basemat, finishmat;



    void Start()
    {
        // Reset because pausing sets the time scale to 0 and a reloaded scene would stay frozen.
        Time.timeScale = 1f;
        // Random hue, saturation from 0.5 to 1 and full brightness; the finish and main materials
        // are these colors lightened by adding grey.
        playermat.color = Random.ColorHSV(0f, 1f, 0.5f, 1f, 1f, 1f);
        basemat.color = Random.ColorHSV(0f, 1f, 0.5f, 1f, 1f, 1f);
        finishmat.color = playermat.color + Color.grey;
        mainmat.color = basemat.color + Color.grey;
        if (levelSelect.call == true)
        {
            // The button name is the 1-based level number, so button 5 gives level index 4.
            level = int.Parse( levelSelect.level)-1;
            l.text = "LEVEL " + (level+  1);
        }
        else
        {
            level = PlayerPrefs.GetInt("level");
            l.text = "LEVEL " + (level + 1);
        }
        spin = new List<GameObject>();
        sound = GetComponent<AudioSource>();
        rb = GetComponent<Rigidbody>();
        // The first piece always uses prefab 0 and sits at y 93, above the generated stack.
        temp = Instantiate(prefab[0], new Vector3(0, 93, 0), Quaternion.identity);
        temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;


        if (level <= 30)
        {
            // The loop stops above 60 - 3 * level, so it places 10 + level pieces and the finish
            // lands on that bound: level 0 fills y 90 down to 63 and puts the finish at 60.
            for (i = 90; i > -(level * 3 + 30 - 90); i -= 3)
            {
                float angle = Random.Range(0f, 360f);

                // The int overload of Random.Range excludes its upper bound, so this range uses
                // prefabs 0 to 6 and the later ranges use 0 to 8.
                temp = Instantiate(prefab[Random.Range(0, 7)]);
                temp.transform.position = new Vector3(0, i, 0);
                temp.transform.eulerAngles = new Vector3(0, angle, 0);
                temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;
                // Because y steps down by 3 from 90, this marks every fourth piece: 84, 72, 60 and
                // so on.
                if (i % 12 == 0)
                {
                    spin.Add(temp);
                    spinCount++;
                }

            }
            temp = Instantiate(finish, new Vector3(0, i, 0), Quaternion.identity);
            temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;

        }
        if (level > 30 && level <= 60)
        {

            for (i = 90; i > -(level * 3 + 30 - 90); i -= 3)
            {
                float angle = Random.Range(0f, 360f);

                temp = Instantiate(prefab[Random.Range(0, 9)]);
                temp.transform.position = new Vector3(0, i, 0);
                temp.transform.eulerAngles = new Vector3(0, angle, 0);
                temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;
                // Here y divisible by 5 marks every fifth piece: 90, 75, 60 and so on.
                if (i % 5 == 0)
                {
                    spin.Add(temp);
                    spinCount++;
                }
            }
            temp = Instantiate(finish, new Vector3(0, i, 0), Quaternion.identity);
            temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;
        }
        if (level > 60)
        {
            // This range uses >=, so it also places a piece on the bound and puts the finish 3
            // units lower.
            for (i = 90; i >= -(level * 3 + 30 - 90); i -= 3)
            {
                float angle = Random.Range(0f, 360f);
                temp = Instantiate(prefab[Random.Range(0, 9)]);
                temp.transform.position = new Vector3(0, i, 0);
                temp.transform.eulerAngles = new Vector3(0, angle, 0);
                temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;
                // Even y values mark every other piece, starting at 90.
                if (i % 2 == 0)
                {
                    spin.Add(temp);
                    spinCount++;
                }
            }
            temp = Instantiate(finish, new Vector3(0, i, 0), Quaternion.identity);
            temp.transform.parent = FindObjectOfType<rotator>().gameObject.transform;
        }
    }
    private void Update()
    {
        for (j = 0; j < spinCount; j++)
        {
            // Each marked piece turns 50 degrees per second about Y.
            spin[j].gameObject.transform.Rotate(new Vector3(0, 10f * Time.deltaTime * 5f, 0));

        }

    }



    private void OnCollisionEnter(Collision collision)
    {
        if (collision.gameObject.tag == "key")
        {
            collision.gameObject.GetComponent<Animator>().Play("keys");
            temp = Instantiate(particle);
            temp.transform.position = new Vector3(transform.position.x, collision.transform.position.y, transform.position.z);
            temp.transform.eulerAngles = new Vector3(-90, 0, 0);
            Destroy(temp, 1f);
            // Notes cycle through indices 0 to 34, so clips needs at least 35 entries.
            if (note == 35)
            {
                note = 0;
            }

            sound.clip = clips[note];
            sound.Play();
            note++;
            // Setting the velocity directly gives the same bounce on every key hit, whatever the
            // fall speed.
            rb.velocity = new Vector3(0, 6, 0);

        }


        if (collision.gameObject.tag == "enemy" && gameObject)
        {
            sound.clip = fail;
            sound.Play();
            retry.SetActive(true);
            // Once the player is destroyed, the null check in camFollow stops the camera from
            // following.
            Destroy(gameObject, 0.2f);

        }

        if (collision.gameObject.tag == "Finish")
        {
            // Stores the next level as a 1-based string. While the select flag stays set, the next
            // scene load starts that level: index 4 (LEVEL 5) stores "6", which parses back to
            // index 5.
            levelSelect.level = (level + 2).ToString();
            collision.gameObject.GetComponent<Animator>().Play("keys");
            sound.clip = finishsound;
            sound.Play();
            temp = Instantiate(win);
            temp.transform.position = new Vector3(transform.position.x, collision.transform.position.y, transform.position.z);
            temp.transform.eulerAngles = new Vector3(-90, 0, 0);

            // Max stops a replay of an earlier level from lowering the saved progress.
            PlayerPrefs.SetInt("level", System.Math.Max(PlayerPrefs.GetInt("level"), level + 1));
            print(PlayerPrefs.GetInt("level"));
            // The complete panel appears 0.5 s later through restart, which only activates it.
            Invoke("restart", 0.5f);
        }

    }



    void restart()
    {
        complete.SetActive(true);
    }


}
