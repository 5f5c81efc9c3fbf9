/*
 * Runs the game from text lines on standard input. Main makes Build the stub's scene loader and
 * loads scene 0, then passes each line to Command and prints State after it. Build fills each
 * scene with its objects and then sends Start to all of them. Command turns words into mouse
 * input, time steps, ring hits or calls on ui.
 */
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Program
{
    /// <summary>
    /// Set only when scene 2 is built; State reads it only for build index 2 or more.
    /// </summary>
    static player game;

    public static void Main()
    {
        SceneManager.sceneLoading = Build;
        SceneManager.LoadScene(0);
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
            Console.WriteLine(State());
        }
    }

    public static void Build(int index)
    {
        new GameObject("canvas").AddComponent<ui>();
        if (index == 1)
        {
            levelSelect select = new GameObject("levels").AddComponent<levelSelect>();
            select.allLevels = new Button[100];
            for (int i = 0; i < 100; i++)
            {
                GameObject button = new GameObject("button");
                button.transform.parent = select.transform;
                select.allLevels[i] = button.AddComponent<Button>();
                new GameObject("label").AddComponent<Text>().transform.parent = button.transform;
            }
        }
        if (index == 2)
        {
            new GameObject("tower").AddComponent<rotator>();
            GameObject ball = new GameObject("ball");
            ball.transform.position = new Vector3(0, 95, 0);
            ball.AddComponent<Rigidbody>();
            ball.AddComponent<AudioSource>();
            game = ball.AddComponent<player>();
            // Ring templates: indices 0, 2, 4, 6 and 8 are tagged key and 1, 3, 5 and 7 enemy, so
            // there are five keys and four enemies.
            game.prefab = Enumerable.Range(0, 9).Select(i => Ring(i % 2 == 0 ? "key" : "enemy")).ToArray();
            game.finish = Ring("Finish");
            game.particle = new GameObject("splash");
            game.win = new GameObject("win");
            game.retry = Panel("retry");
            game.complete = Panel("complete");
            game.l = new GameObject("level").AddComponent<Text>();
            game.clips = Enumerable.Range(1, 35).Select(i => new AudioClip { name = "note" + i }).ToArray();
            game.fail = new AudioClip { name = "fail" };
            game.finishsound = new AudioClip { name = "finish" };
            game.mainmat = new Material();
            game.playermat = new Material();
            game.basemat = new Material();
            game.finishmat = new Material();
            GameObject camera = new GameObject("camera");
            camera.transform.position = new Vector3(0, 100, 0);
            camera.AddComponent<camFollow>();
        }
        // ToList takes a snapshot because a Start may create objects while the list is walked.
        // Start goes out only after every object exists, and the hidden panels get it too.
        foreach (GameObject o in SceneManager.objects.ToList())
        {
            o.SendMessage("Start");
        }
    }

    static GameObject Ring(string tag)
    {
        GameObject ring = new GameObject(tag);
        ring.tag = tag;
        ring.AddComponent<Animator>();
        // The template is taken out of the scene list. It then gets no Update and is missed by
        // FindObjectOfType, by the tests' Rings and by Command's ring hits. Copies made with
        // Instantiate join the list again.
        SceneManager.objects.Remove(ring);
        return ring;
    }

    static GameObject Panel(string name)
    {
        GameObject panel = new GameObject(name);
        panel.AddComponent<ShowAd>();
        panel.SetActive(false);
        return panel;
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ');
        levelSelect select = Object.FindObjectOfType<levelSelect>();
        MethodInfo button = typeof(ui).GetMethod(words[0]);
        // Levels are counted from 1. A locked button, one with interactable false, is ignored with
        // no message.
        if (words[0] == "level" && select != null)
        {
            Button level = select.allLevels[int.Parse(words[1]) - 1];
            if (level.interactable)
            {
                EventSystem.current.currentSelectedGameObject = level.gameObject;
                select.buttonClick();
            }
        }
        else if (words[0] == "drag")
        {
            // Holds the mouse for exactly one 1/60 s step with horizontal movement X, then
            // releases it. mouseX keeps that value afterwards.
            Input.mouseHeld = true;
            Input.mouseX = float.Parse(words[1]);
            SceneManager.Step(1f / 60);
            Input.mouseHeld = false;
        }
        else if (words[0] == "wait")
        {
            // Steps in 1/60 s slices while the running total is below the given seconds. For
            // example, wait 0.1 gives about six steps, and any remainder is rounded up to a whole
            // slice.
            for (float t = 0; t < float.Parse(words[1]); t += 1f / 60)
            {
                SceneManager.Step(1f / 60);
            }
        }
        else if (words[0] == "key" || words[0] == "enemy" || words[0] == "Finish")
        {
            player ball = Object.FindObjectOfType<player>();
            // Picks the highest ring with that tag below the ball, which is the next one it would
            // land on. The ball test inside the filter leaves the result empty once no living
            // player exists, so the message below is printed.
            GameObject ring = SceneManager.objects.Where(o => o.tag == words[0] && ball && o.transform.position.y < ball.transform.position.y)
                .OrderByDescending(o => o.transform.position.y).FirstOrDefault();
            if (ring == null)
            {
                Console.WriteLine("no " + words[0] + " ring below the ball");
                return;
            }
            ball.transform.position = ring.transform.position;
            ball.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ring });
        }
        else if (button?.DeclaringType == typeof(ui))
        {
            button.Invoke(Object.FindObjectOfType<ui>(), null);
        }
        else
        {
            Console.WriteLine("unknown command: " + line);
        }
    }

    static string State()
    {
        int index = SceneManager.GetActiveScene().buildIndex;
        // Scenes 0 and 1 print only the index. Scene 2 adds the level label and the ball's height,
        // or gone once the ball is destroyed, along with camera height, tower rotation, panel
        // states, saved level and time scale.
        return "scene " + index + (index < 2 ? "" : ": " + game.l.text + ", ball " + (game.gameObject ? game.transform.position.y + "" : "gone")
            + ", camera " + Object.FindObjectOfType<camFollow>().transform.position.y
            + ", tower " + Object.FindObjectOfType<rotator>().transform.eulerAngles.y + ", retry " + game.retry.activeSelf
            + ", complete " + game.complete.activeSelf + ", saved " + PlayerPrefs.GetInt("level") + ", time " + Time.timeScale);
    }
}
