/*
 * Drives the game through the example host's Run and Touch, the way a user types commands. It then
 * checks pages, tweens, scenes, input and printed text by finding objects by name in the engine's
 * object list. Each test's constructor resets the static engine and calls Program.Start, which
 * plays one frame and leaves scene 0 built. Most tests then type "load 1" to build the comic
 * scene. Because the engine's state is static, parallel test runs are turned off for the whole
 * assembly.
 */
using System;
using System.IO;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

// the engine's state is static
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// each test starts the game anew through the example host, and types its commands as a user would
public abstract class HostTest
{
    protected HostTest()
    {
        // Reset clears objects, coroutines, tilt and quitting but not the frame count, so timings
        // depend only on each test's own commands.
        Engine.Reset();
        Program.Start();
    }

    // what the game writes while the commands run
    protected static string Run(params string[] commands)
    {
        StringWriter output = new StringWriter();
        // From here on, output goes to this writer, so the returned text holds only what these
        // commands printed.
        Console.SetOut(output);
        Array.ForEach(commands, Program.Run);
        return output.ToString();
    }

    /// <summary>
    /// First throws when no object has the name, so a test of a removed object checks
    /// Engine.Objects directly instead.
    /// </summary>
    protected static GameObject Find(string name) => Engine.Objects.First(o => o.name == name);
    protected static float Alpha(string name) => Find(name).GetComponent<SpriteRenderer>().color.a;
    protected static int Index(string page) => Find(page).GetComponent<NarrativePage>().elementIndex;
    /// <summary>
    /// This throws when no page is shown.
    /// </summary>
    protected static string ShownPage => Program.ShownPage().gameObject.name;
    protected static int BuildIndex => SceneManager.GetActiveScene().buildIndex;

    protected static void AssertAt(Vector3 expected, string name)
    {
        Vector3 actual = Find(name).transform.position;
        // The values are compared to three decimal places.
        Assert.Equal(expected.x, actual.x, 3);
        Assert.Equal(expected.y, actual.y, 3);
        Assert.Equal(expected.z, actual.z, 3);
    }
}

public class PageTests : HostTest
{
    [Fact]
    public void TapsRevealThePanelsButNotWhileTheInTweenPlaysAndRunNextElementRunsTheNextToo()
    {
        // The tap arrives while Panel1's 0.5 s slide-in still plays, so the index stays at the 1
        // that runElementOnStart gave. After the wait, a tap reveals Panel2, which runs Panel3 as
        // well, giving 3.
        Run("load 1", "tap");
        Assert.Equal(1, Index("Page1"));
        Run("wait 1", "tap");
        Assert.Equal(3, Index("Page1"));
    }

    [Fact]
    public void RunElementOnStartRunsTheFirstPanelOnThePagesFirstFrame()
    {
        // 0.02 s rounds to a single frame.
        Run("load 1", "wait 0.02");
        Assert.Equal(1, Index("Page1"));
    }

    [Fact]
    public void SwipesTurnToTheNextPageOnlyOnceAllIsShownAndBackAndAnEmptyPageAtOnce()
    {
        // Not all panels are shown yet, so the swipe is ignored.
        Run("load 1", "swipe left");
        Assert.Equal("Page1", ShownPage);
        Run("wait 1", "tap", "swipe left");
        Assert.Equal("Page2", ShownPage);
        Run("swipe right");
        Assert.Equal("Page1", ShownPage);
        // Page2 has no elements, so the second swipe leaves it at once.
        Run("swipe left", "swipe left");
        Assert.Equal("PuzzlePage", ShownPage);
    }

    [Fact]
    public void ASwipeOf250PixelsOrLessIsATap()
    {
        Run("load 1", "wait 1");
        // Called directly, because Run's swipes are always 400 pixels.
        Program.Touch(-250);
        Assert.Equal((3, "Page1"), (Index("Page1"), ShownPage));
    }

    [Fact]
    public void APanelSlidesInAndBecomesActiveWhenItsTweenEndsOrAtOnceWithoutOne()
    {
        // At 15 frames, Panel1 is about halfway along its 0.5 s slide from x = -3, near -1.5, and
        // is not yet active.
        Run("load 1", "wait 0.25");
        PageElement panel1 = Find("Panel1").GetComponent<PageElement>();
        Assert.False(panel1.isActive);
        Assert.InRange(panel1.transform.position.x, -2.5f, -0.5f);
        Run("wait 0.3", "tap", "wait 0.02");
        Assert.Equal((0, true, true), (panel1.transform.position.x, panel1.isActive, Find("Panel2").GetComponent<PageElement>().isActive));
    }

    [Fact]
    public void OutAndTargetOutFadeTheirSpritesToNothingIn03Seconds()
    {
        // The wait is 9 frames, half of a 0.3 s fade from 1 to 0, so alpha is about 0.5.
        Run("load 1", "wait 1", "tap", "wait 0.15");
        Assert.Equal(0.5, Alpha("Panel1"), 2);
        Assert.Equal(0.5, Alpha("FadeTarget"), 2);
        Run("wait 0.15");
        Assert.Equal((0f, 0f, 1f), (Alpha("Panel1"), Alpha("FadeTarget"), Alpha("Panel2")));
    }

    [Fact]
    public void KillRemovesThePanelFromTheScene()
    {
        // Panel3 has not been revealed yet.
        Run("load 1", "kill");
        Assert.DoesNotContain(Engine.Objects, o => o.name == "Panel3");
    }
}

public class GameTests : HostTest
{
    [Fact]
    public void MenuButtonsLoadASceneAndExitTheGame()
    {
        Run("load 1");
        Assert.Equal(1, BuildIndex);
        Run("exit");
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void TheBackButtonReturnsToTheMainMenuAndThereQuits()
    {
        Run("load 1", "back");
        // From scene 1, back returns to the menu's build index 0 without quitting.
        Assert.Equal((0, false), (BuildIndex, Engine.quitting));
        Run("back");
        Assert.True(Engine.quitting);
    }

    [Fact]
    public void TheBookLogsCloseApplicationOnTheBackButton()
    {
        Assert.Contains("close application", Run("load 1", "back"));
    }

    [Fact]
    public void TheBackgroundMovesAFifthOfTheTiltAgainstIt()
    {
        // A tilt of 0.5 moves the background by -0.5 / 5 = -0.1 in x.
        Run("load 1", "tilt 0.5", "wait 0.1");
        AssertAt(new Vector3(-0.1f, 0, 0), "Background");
    }

    [Fact]
    public void ToggleShowsTheHiddenTargetAndHidesItAgain()
    {
        Run("load 1", "toggle");
        Assert.True(Find("ToggleTarget").activeInHierarchy);
        Run("toggle");
        Assert.False(Find("ToggleTarget").activeInHierarchy);
    }

    [Fact]
    public void TheGizmoPassDrawsTheTargetsSphere()
    {
        // The expected text follows the invariant formats of Vector3.ToString and Color.ToString.
        Assert.Contains("gizmo: sphere at (1.00, 2.00, 0.00), radius 0.5, colour RGBA(1.00, 0.00, 0.00, 1.00)", Run("load 1", "gizmos"));
    }

    [Fact]
    public void SpiralTurnsTheTransformAndTheRigidbodyAroundTheirAxesAndAlong()
    {
        Run("load 1", "spiral", "wait 2");
        AssertAt(new Vector3(-2, 0, 1), "Spiral");
        AssertAt(new Vector3(-2, 0, 0), "Body");
    }

    [Fact]
    public void DOSpiralWithAZeroOrNullAxisGoesAlongForwardAndSpeedZeroIsSpeedOne()
    {
        Run("load 1");
        // With a forward axis, the plugin's side vector is Cross(forward, up) = (-1, 0, 0). After
        // one full turn (frequency 1, over 1 s), cos is 1, so the point is start + 3 along the
        // axis + 1 × side = (-1, 0, 3). This holds only if speed 0 acts as 1.
        Find("Spiral").transform.DOSpiral(1, Vector3.zero, speed: 0, frequency: 1, depth: 3);
        Find("Body").GetComponent<Rigidbody>().DOSpiral(1, null, speed: 0, frequency: 1, depth: 3);
        Run("wait 1");
        AssertAt(new Vector3(-1, 0, 3), "Spiral");
        AssertAt(new Vector3(-1, 0, 3), "Body");
    }

    [Fact]
    public void DOSpiralWithSnappingGivesWholeValues()
    {
        Run("load 1");
        Find("Spiral").transform.DOSpiral(1, speed: 9, frequency: 1, snapping: true);
        // 0.17 s rounds to 10 frames, an elapsed time of 1/6 s. Around forward, that gives an
        // angle of 60° and a radius of 9 × 1/6 = 1.5, about (-0.75, -1.30, 0), which snapping
        // rounds to (-1, -1, 0).
        Run("wait 0.17");
        AssertAt(new Vector3(-1, -1, 0), "Spiral");
    }
}
