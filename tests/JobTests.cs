/*
 * xUnit tests that drive the game through Program.Build and Program.Command. They check the stub's
 * scene list, PlayerPrefs and captured console output. The constructor resets static state that
 * outlives a test. Game sets the saved level, loads a scene and runs commands, and Rings and
 * Spinning inspect the ring copies.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;
using Object = UnityEngine.Object;

public class JobTests
{
    StringWriter output = new();

    public JobTests()
    {
        // Output is captured so tests can assert on printed ad, sound and quit lines.
        // levelSelect.call and the ads preference are static and would otherwise carry over from
        // earlier tests.
        Console.SetOut(output);
        SceneManager.sceneLoading = Program.Build;
        levelSelect.call = false;
        PlayerPrefs.SetInt("ads", 0);
    }

    string Said => output.ToString();

    static player Game(int saved, int scene, params string[] commands)
    {
        PlayerPrefs.SetInt("level", saved);
        SceneManager.LoadScene(scene);
        Array.ForEach(commands, Program.Command);
        return Object.FindObjectOfType<player>();
    }

    /// <summary>
    /// Only ring copies have a tag, since the templates are out of the scene list.
    /// </summary>
    static Transform[] Rings() => SceneManager.objects.Where(o => o.tag != null).Select(o => o.transform).ToArray();

    static float[] Spinning()
    {
        float[] angles = Rings().Select(r => r.eulerAngles.y).ToArray();
        SceneManager.Step(0.1f);
        // Matching by index relies on the list keeping its order over the step. The result is the
        // heights of rings whose y rotation changed in 0.1 s.
        return Rings().Where((r, i) => r.eulerAngles.y != angles[i]).Select(r => r.position.y).ToArray();
    }

    [Fact]
    public void Menu()
    {
        Game(0, 0, "quit", "OnRateUS", "OnMoreGames", "privacy", "play", "back");
        Assert.Equal(0, SceneManager.GetActiveScene().buildIndex);
        Assert.Matches("initialised\n.*preloaded\n.*quit\n.*piano.tiles\n.*ExampleStudio\n.*privacy-policy", Said);
    }

    [Fact]
    public void LevelSelect()
    {
        Game(2, 1, "level 4");
        // The last object holds the label 100. With level 2 saved, only levels 1 to 3 are open, so
        // level 4 does nothing.
        Assert.Equal("100", SceneManager.objects.Last().GetComponent<Text>().text);
        Assert.Equal(new[] { true, true, true, false }, Object.FindObjectOfType<levelSelect>().allLevels.Take(4).Select(b => b.interactable));
        Assert.Equal("LEVEL 3", Game(2, 1, "level 3").l.text);
    }

    [Fact]
    public void GameStart()
    {
        player game = Game(0, 2);
        // Level 1 gives twelve rings three apart, from 93 down to 93 - 3*11 = 60. Only those at 84
        // and 72 turn on their own.
        Assert.Equal(Enumerable.Range(0, 12).Select(i => 93f - 3 * i), Rings().Select(r => r.position.y));
        Assert.Equal(new[] { 84f, 72f }, Spinning());
        Assert.Equal("LEVEL 1", game.l.text);
        Assert.Equal(game.playermat.color + Color.grey, game.finishmat.color);
        Assert.Equal(game.basemat.color + Color.grey, game.mainmat.color);
        Assert.Contains("banner", Said);
    }

    [Fact]
    public void HigherBands()
    {
        Game(40, 2);
        // Saved level 40 gives ten turning rings every 15 from 90 to -45. Level 70 gives 41 of
        // them every 6 from 90 to -150.
        Assert.Equal(Enumerable.Range(0, 10).Select(i => 90f - 15 * i), Spinning());
        Game(70, 2);
        Assert.Equal(Enumerable.Range(0, 41).Select(i => 90f - 6 * i), Spinning());
    }

    [Fact]
    public void Drag()
    {
        Input.mouseX = 5;
        Game(0, 2, "wait 1", "drag 3");
        Assert.Equal(50, Object.FindObjectOfType<rotator>().transform.eulerAngles.y, 3);
    }

    [Fact]
    public void Camera()
    {
        Game(0, 2).transform.position = new Vector3(0, 50, 0);
        Program.Command("wait 2");
        Assert.Equal(55, Object.FindObjectOfType<camFollow>().transform.position.y, 3);
    }

    [Fact]
    public void Key()
    {
        player game = Game(0, 2, "key");
        GameObject ring = Rings()[0].gameObject;
        Assert.Equal("keys", ring.GetComponent<Animator>().state);
        Assert.Equal(6, game.GetComponent<Rigidbody>().velocity.y);
        Assert.Contains(SceneManager.objects, o => o.name == "splash(Clone)");
        // The first key hit played note1. The 35 further hits run through note2 to note35 and wrap
        // back to note1.
        for (int i = 0; i < 35; i++)
        {
            game.gameObject.SendMessage("OnCollisionEnter", new Collision { gameObject = ring });
        }
        Assert.EndsWith("note34\nplay note35\nplay note1\n", Said);
    }

    [Fact]
    public void Enemy()
    {
        player game = Game(49, 1, "level 40", "enemy", "wait 0.1");
        // 0.1 s after the enemy hit, the retry panel is up and the ball still exists. It is gone
        // 0.15 s later, and restart replays level 40.
        Assert.True(game.retry.activeSelf && game.gameObject);
        Assert.Contains("play fail", Said);
        Program.Command("wait 0.15");
        Assert.False(game.gameObject);
        Program.Command("restart");
        Assert.Equal("LEVEL 40", Object.FindObjectOfType<player>().l.text);
    }

    [Fact]
    public void Finish()
    {
        player game = Game(0, 1, "level 1", "Finish", "wait 0.4");
        Assert.Equal(1, PlayerPrefs.GetInt("level"));
        Assert.Contains("play finish", Said);
        Assert.Contains(SceneManager.objects, o => o.name == "win(Clone)");
        Assert.False(game.complete.activeSelf);
        Program.Command("wait 0.2");
        Assert.True(game.complete.activeSelf);
        Program.Command("restart");
        Assert.Equal("LEVEL 2", Object.FindObjectOfType<player>().l.text);
        // Finishing level 2 with 5 saved moves on to level 3 but leaves the saved level at 5.
        Assert.Equal("LEVEL 3", Game(5, 1, "level 2", "Finish", "wait 0.5", "restart").l.text);
        Assert.Equal(5, PlayerPrefs.GetInt("level"));
    }

    [Fact]
    public void Pause()
    {
        Game(0, 2, "pause");
        // While paused no ring turns; pausing again restarts the two turning rings of level 1.
        Assert.Empty(Spinning());
        Program.Command("pause");
        Assert.Equal(2, Spinning().Length);
        Program.Command("home");
        Assert.Equal(1, SceneManager.GetActiveScene().buildIndex);
    }

    [Fact]
    public void EveryThirdPanelShowsAnInterstitial()
    {
        // Two enemy hits print no interstitial, and a third does after another scene load. So
        // whatever counts them survives LoadScene.
        Game(49, 2, "enemy", "restart", "enemy");
        Assert.DoesNotContain("interstitial ad", Said);
        Game(49, 2, "enemy");
        Assert.Contains("interstitial ad", Said);
    }
}
