// One test a job, through the start's own scenes and input lines.
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class JobTests
{
    static GameObject Find(string name) => GameObject.Find(name);

    /// <summary>
    /// Reading through Graphic lets this serve both Image and Text objects; a name that Find cannot
    /// see gives a NullReferenceException, not zero.
    /// </summary>
    static float Alpha(string name) => Find(name).GetComponent<Graphic>().color.a;

    /// <summary>
    /// Gives null both when there is no AudioSource and when it has stopped, so
    /// Assert.Null(Music()) means silence.
    /// </summary>
    static string Music() => Find("Soundtrack").GetComponent<AudioSource>() is { isPlaying: true } a ? a.clip.name : null;

    /// <summary>
    /// Passing the line as the message names the refused line, and the loop stops at the first
    /// refusal.
    /// </summary>
    static void Run(params string[] lines)
    {
        foreach (string line in lines)
        {
            Assert.True(Program.Run(line), line);
        }
    }

    // Reaches the level's picture, waits out its fades, then walks to the finish point.
    static void PlayLevel() => Run("1 Vertical=1", "7", "1.5 Vertical=1");

    [Fact]
    public void MenuShowsCreditsOneByOneGoesBackAndPlays()
    {
        Program.Open("Main");
        // The asserts below pin the timing: half a second after Credits, Member1 is near 0.5 alpha
        // and Member2 still 0; one second later, Member1 is full and Member2 near 0.5. So each
        // member fades in over about a second, one after another.
        Run("click Credits", "0.5");
        // GameObject.Find sees only active objects, so null here means the panel is hidden or
        // gone.
        Assert.Null(Find("MainPanel"));
        // The Image is held by reference because its alpha is still read after CreditPanel stops
        // being findable.
        Image second = Find("Member2").GetComponent<Image>();
        Assert.InRange(Alpha("Member1"), 0.4f, 0.6f);
        Assert.Equal(0, second.color.a);
        Run("1");
        Assert.Equal(1, Alpha("Member1"));
        Assert.InRange(second.color.a, 0.4f, 0.6f);
        Run("3", "click Back");
        Assert.Null(Find("CreditPanel"));
        Assert.Equal(0, second.color.a);
        Run("click Play");
        Assert.Equal("Game", Engine.sceneName);
    }

    [Fact]
    public void PlayerMovesWithTheAxesAndTheCameraFollows()
    {
        Program.Open("Game");
        // From the start at (0,0,6), half a second on both axes gives x -2.5 and z 8.5. That is 5
        // units a second on each axis, with no shortening on the diagonal.
        Run("0.5 Vertical=1 Horizontal=-1");
        GameObject player = Find("Player");
        Assert.Equal(-2.5f, player.transform.position.x, 0.05f);
        Assert.Equal(8.5f, player.transform.position.z, 0.05f);
        Assert.Equal(-1, player.GetComponent<Animator>().floats["Horizontal"]);
        Assert.Equal(1, player.GetComponent<Animator>().floats["Vertical"]);
        Assert.Equal(2.5f, Find("CameraRig").transform.position.z, 0.2f);
    }

    [Fact]
    public void ObjectBetweenCameraAndPlayerIsSeenThrough()
    {
        Program.Open("Game");
        Material pillar = Find("Pillar").GetComponent<MeshRenderer>().material;
        Assert.Equal(0.5f, pillar.color.a);
        Run("0.5 Vertical=1");
        Assert.Equal(1, pillar.color.a);

        // A second pillar of the same name beside the first: stepping right, the view passes from one to the other.
        Program.Open("Game");
        pillar = Find("Pillar").GetComponent<MeshRenderer>().material;
        // Layer 8, a Collider and a MeshRenderer are added by hand so the new object can be hit
        // and faded like the scene's pillar.
        var second = new GameObject("Pillar") { layer = 8 };
        second.transform.position = new Vector3(1, 3, 3);
        second.AddComponent<Collider>();
        Material other = second.AddComponent<MeshRenderer>().material;
        // At 5 units a second, 0.2 s moves the player from x 0 to x 1, in line with the second
        // pillar.
        Run("0.2 Horizontal=1");
        Assert.Equal(1, pillar.color.a);
        Assert.Equal(0.5f, other.color.a);
    }

    [Fact]
    public void LevelStartPlacesEverythingFromLevelOne()
    {
        Program.Open("Game");
        Assert.Equal(new Vector3(0, 0, 6), Find("Player").transform.position);
        Assert.Equal(new Vector3(1, 0, 3), Find("NPC(Clone)").transform.position);
        Assert.Equal(new Vector3(0, 0, 11), Find("RememberItem(Clone)").transform.position);
        Assert.Equal(new Vector3(0, 0, 16), Find("FinishPoint(Clone)").transform.position);
        // The light only has to start near z 0; later tests measure its travel from there.
        Assert.True(Find("Radiance").transform.position.z < 0.1f);
        Assert.NotNull(Find("Scene1"));
        Assert.Null(Find("Scene2"));
    }

    [Fact]
    public void PictureShowsWhilePlayerAndLightWaitAndTheWallLowers()
    {
        Program.Open("Game");
        // One second forward at 5 units a second would reach z 11, but the player stops near z 10
        // when the item is taken and the controller turns off.
        Run("1 Vertical=1");
        Assert.Null(Find("RememberItem(Clone)"));
        Assert.Equal(10, Find("Player").transform.position.z, 0.1f);
        Assert.False(Find("Player").GetComponent<PlayerController>().enabled);
        Vector3 light = Find("Radiance").transform.position;
        // Holding Vertical for five more seconds must not move the player or the light while the
        // picture is shown.
        Run("5 Vertical=1");
        Assert.Equal(1, Alpha("Picture1"));
        Assert.Equal(10, Find("Player").transform.position.z, 0.1f);
        Assert.Equal(light, Find("Radiance").transform.position);
        Assert.Equal(-1.2f, Find("Wall1").transform.position.y, 0.01f);
        // After the pause, half a second forward has to carry the player past z 12, so control has
        // returned.
        Run("2", "0.5 Vertical=1");
        Assert.Null(Find("Remember"));
        Assert.True(Find("Player").transform.position.z > 12);
        Assert.True(Find("Radiance").transform.position.z > light.z);
    }

    [Fact]
    public void FinishPointFadesToTheNextLevel()
    {
        Program.Open("Game");
        // After PlayLevel the asserts trace the change: 2 s later FadePanel is 0.8 to 0.99, 1 s
        // after that level two has placed the player at (20,0,6), and 3 s later the panel is
        // clear.
        PlayLevel();
        Assert.Null(Find("FinishPoint(Clone)"));
        Run("2");
        Assert.InRange(Alpha("FadePanel"), 0.8f, 0.99f);
        Run("1");
        Assert.Equal(new Vector3(20, 0, 6), Find("Player").transform.position);
        Assert.NotNull(Find("Scene2"));
        Assert.Null(Find("Scene1"));
        Run("3");
        Assert.Equal(0, Alpha("FadePanel"));
    }

    [Fact]
    public void LightPullsThePlayerThenGameOverRebuildsTheLevel()
    {
        Program.Open("Game");
        // After five idle seconds the light is near z 2.5, about half a unit a second, and the
        // player has been drawn back below z 6.
        Run("5");
        Assert.Equal(2.5f, Find("Radiance").transform.position.z, 0.05f);
        Assert.True(Find("Player").transform.position.z < 6);
        Run("4.5");
        Assert.NotNull(Find("GameOverPanel"));
        Assert.Null(Music());
        // Ten seconds after game over, the level has been rebuilt with the start positions again;
        // 3 s later the panel is gone and theme1 plays.
        Run("10");
        Assert.Equal(new Vector3(0, 0, 6), Find("Player").transform.position);
        Assert.True(Find("Radiance").transform.position.z < 1);
        Run("3");
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal("theme1", Music());
    }

    [Fact]
    public void GameOverAfterThePictureHidesItAndPutsItemAndWallBack()
    {
        Program.Open("Game");
        Run("1 Vertical=1");
        // Held by reference so its alpha can still be checked after the reset.
        Image picture = Find("Picture1").GetComponent<Image>();
        Run("7");
        Assert.Equal(1, picture.color.a);
        // 32 idle seconds cover the game over and its rebuild, which has to hide the picture, put
        // the item back at (0,0,11) and raise the wall from -1.2 to 1.
        Run("32");
        Assert.Null(Find("GameOverPanel"));
        Assert.Equal(0, picture.color.a);
        Assert.Equal(new Vector3(0, 0, 11), Find("RememberItem(Clone)").transform.position);
        Assert.Equal(1, Find("Wall1").transform.position.y);
    }

    [Fact]
    public void NpcsTouchingTheLightArePulledAndDestroyed()
    {
        Program.Open("Game");
        // The NPC starts at x 1; after 3.1 s it has moved toward x 0, and one second later it is
        // destroyed.
        Run("3.1");
        Assert.True(Find("NPC(Clone)").transform.position.x < 1);
        Run("1");
        Assert.Null(Find("NPC(Clone)"));
    }

    [Fact]
    public void TheEndPlaysTheFinalSequenceAndReturnsToTheMenu()
    {
        Program.Open("Game");
        PlayLevel();
        // Six seconds covers each change of level: 2 s, 1 s and 3 s, as in the finish test.
        Run("6");
        PlayLevel();
        Run("6");
        PlayLevel();
        Assert.False(Find("Radiance").GetComponent<RadianceController>().enabled);
        Assert.False(Find("Player").GetComponent<PlayerController>().enabled);
        Assert.Equal("ending", Find("FinalPoint(Clone)").GetComponent<AudioSource>().clip.name);
        Assert.False(Find("Scene3").GetComponent<AudioSource>().isPlaying);
        // The menu opens between 19 and 20 seconds after the final point is reached: still Game
        // after 15 + 4 s, Main after one more.
        Run("15");
        Assert.Equal(1, Alpha("FinalPicture"));
        Run("4");
        Assert.Equal("Game", Engine.sceneName);
        Run("1");
        Assert.Equal("Main", Engine.sceneName);
    }

    [Fact]
    public void JLowersTheDoor()
    {
        Program.Open("Game");
        Run("1 J");
        Assert.Equal(-2, Find("Door").transform.position.y, 0.01f);
    }

    [Fact]
    public void WheelSpinsWithTheArrowsAndItsMotionAmountIsClamped()
    {
        Program.Open("Wheel");
        Material rotor = Find("Rotor").GetComponent<MeshRenderer>().material;
        // One second of UpArrow gives 0.1, so the value changes by 0.1 a second; 10 more seconds
        // would reach 1.1 but stop at 0.25, and 30 seconds down pass far beyond -0.25.
        Run("1 UpArrow");
        Assert.Equal(0.1f, rotor.floats["_MotionAmount"], 0.01f);
        Run("10 UpArrow");
        Assert.Equal(0.25f, rotor.floats["_MotionAmount"]);
        Run("30 DownArrow");
        Assert.Equal(-0.25f, rotor.floats["_MotionAmount"]);
    }

    [Fact]
    public void SoundtrackWaitsBeforeTheNextClipAfterStartAndReset()
    {
        Program.Open("Game");
        // theme2 has to begin between 4.9 and 5.1 seconds after the scene opens.
        Run("4.9");
        Assert.Equal("theme1", Music());
        Run("0.2");
        Assert.Equal("theme2", Music());
        Run("10");
        // Short steps end the wait close to the moment of reset, so the same 4.9 to 5.1 s window
        // can be checked again from there.
        while (Find("GameOverPanel") != null)
        {
            Run("0.02");
        }
        Run("4.9");
        Assert.Equal("theme1", Music());
        Run("0.2");
        Assert.Equal("theme2", Music());
    }

    [Fact]
    public void InputLinesThatAreNotUnderstoodAreRefused()
    {
        Program.Open("Main");
        // A line with no leading time is refused.
        Assert.False(Program.Run("jump"));
        // Space is not one of the KeyCode values shown.
        Assert.False(Program.Run("1 Space"));
        // Back is clicked only after Credits in the menu test; with the menu freshly opened, the
        // same line is refused.
        Assert.False(Program.Run("click Back"));
        // A key and an axis can share one timed line.
        Assert.True(Program.Run("0.1 J Horizontal=1"));
    }
}
