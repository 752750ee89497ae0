/*
 * Exploration tests play scenes from typed commands, such as wait, hold or press with a key and
 * seconds, scroll and show, and check the printed screens. Run joins the command groups from C,
 * Play.Skip or shared arrays into one array for Play.Run, and splits the output with Play.Screens.
 * The assertions number the screens by the order of the show commands written in each test. The
 * side-view test instead sets the game up itself and feeds Program.Run one command at a time,
 * reading objects between commands.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class ExplorationTests
{
    private static string[] Run(string scene, string language, params IEnumerable<string>[] parts)
    {
        return Play.Screens(Play.Run(scene, language, parts.SelectMany(p => p).ToArray()));
    }

    /// <summary>
    /// Only returns its arguments, so a group of commands can be written inline among the parts
    /// passed to Run.
    /// </summary>
    private static string[] C(params string[] commands)
    {
        return commands;
    }

    private static readonly string[] ClimbToTheRung = { "hold RightArrow 2.8", "hold UpArrow 1.1", "hold RightArrow 1.3", "wait 0.5" };

    [Theory]
    [InlineData("French", "Je suis bien chez moi", "notamment des Hoplia coerulea, mes préférés.")]
    [InlineData("English", "I'm right at home in my underground cave", "including Hoplia coerulea, my favorite.")]
    public void DialogueShowsLineByLineAndHoldsThePlayerUntilItEnds(string language, string line1, string line2)
    {
        // The half-second hold during the dialogue must leave the player at x -4, while the same
        // hold after the dialogue has ended moves it to -3.
        string[] screens = Run("Cave", language,
            C("wait 0.1", "show", "press Return", "hold RightArrow 0.5", "show", "press Return", "wait 0.1", "show"),
            Play.Skip(20), C("hold RightArrow 0.5", "show"));

        Assert.Contains("Text (0, -1.2, 0), text \"" + line1, screens[0]);
        Assert.Contains("Italic colour 0.12 0.12 0.12 alpha 1", screens[0]);
        Assert.Contains("TextBox (0, -1.2, 0), image MushiTextBox", screens[0]);
        Assert.Contains("Face (-1.5, -1.2, 0), image Mushi", screens[0]);
        Assert.Contains("Text (0, -1.2, 0), text \"" + line1, screens[1]);
        Assert.Contains("Player (-4, 0.32, 0)", screens[1]);
        Assert.Contains("Text (0, -1.2, 0), text \"" + line2 + "\"", screens[2]);
        Assert.DoesNotContain("Text (", screens[3]);
        Assert.Contains("Player (-3, 0.32, 0)", screens[3]);
    }

    [Fact]
    public void DialoguesStartOnCollisionAndOnReturnInATrigger()
    {
        // Screen one expects a line once the player has moved up to y 1.38. Screen two expects
        // that Return away from a trigger opens nothing, and screen three that Return after moving
        // on opens the window line.
        string[] screens = Run("RichNeighbourhood", "French", Play.Skip(6),
            C("hold UpArrow 0.7", "wait 0.1", "show"), Play.Skip(1),
            C("hold RightArrow 1", "press Return", "wait 0.1", "show", "hold RightArrow 1", "hold UpArrow 0.5", "press Return", "wait 0.1", "show"));

        Assert.Contains("Player (-4, 1.38, 0)", screens[0]);
        Assert.Contains("text \"Non mushi, on va au quartier riche là, pas au marché.\"", screens[0]);
        Assert.DoesNotContain("Text (", screens[1]);
        Assert.Contains("text \"C'est ici, il faudrait qu'on passe par cette fenêtre.\"", screens[2]);
        Assert.Contains("Face (-1.5, -1.2, 0), image Kabuto", screens[2]);
    }

    [Fact]
    public void TopDownMovesInFourDirectionsWithoutGravity()
    {
        // Movement is 2 units a second on the held axis: 0.5 s down takes y from 0 to -1, and 0.3
        // s left then up takes (-3, -1) to (-3.6, -0.4).
        string[] screens = Run("RichNeighbourhood", "French", Play.Skip(6),
            C("hold RightArrow 0.5", "wait 1", "show", "hold DownArrow 0.5", "show", "hold LeftArrow 0.3", "hold UpArrow 0.3", "show"));

        // The newline straight after alpha 1 means no animator flags are printed once the player
        // has stood still for a second.
        Assert.Contains("Player (-3, 0, 0), sprite Mushi alpha 1\n", screens[0]);
        Assert.Contains("Player (-3, -1, 0), sprite Mushi alpha 1, animator isWalking isFront", screens[1]);
        Assert.Contains("Player (-3.6, -0.4, 0), sprite Mushi flipped alpha 1, animator isWalking isBack", screens[2]);
    }

    [Fact]
    public void SideViewWalksJumpsWhenGroundedAndClimbsOntoTheLedge()
    {
        Game.Setup("French");
        DialogueManager.deactivatedDialogues.Add("Introduction");
        Game.Start("Cave");
        Transform player = GameObject.Find("Player").transform;
        GroundCheck groundCheck = Object.FindObjectOfType<GroundCheck>();
        Transform foreground = GameObject.Find("Foreground").transform;

        Program.Run("hold LeftArrow 0.5");
        // PositionComparer allows 0.02 of error on each axis.
        Assert.Equal((-5f, 0.32f), (player.position.x, player.position.y), new PositionComparer());
        Assert.True(player.GetComponent<SpriteRenderer>().flipX);
        Assert.True(groundCheck.isGrounded);

        Program.Run("wait 0.1");
        Program.Run("press Space");
        Program.Run("wait 0.3");
        float height = player.position.y;
        // A second Space in mid-air must not jump again: 0.1 s later the player is above 0.8 yet
        // under the height noted before this press plus 0.3.
        Program.Run("press Space");
        Program.Run("wait 0.1");
        Assert.True(player.position.y > 0.8f && player.position.y < height + 0.3f);
        Assert.False(groundCheck.isGrounded);
        Assert.True(player.GetComponent<Animator>().GetBool("isJumping"));
        Program.Run("wait 0.6");
        Assert.Equal(0.32f, player.position.y, 0.01f);
        Assert.True(groundCheck.isGrounded);
        Assert.Equal(1f, foreground.position.z);

        // Holding right then up puts the player on the climb at (1.7, 1.94). Moving right then
        // lands it at (2.7, 1.82), clears isClimbing and turns the foreground's z from 1 to -1.
        Program.Run("hold RightArrow 3.3");
        Program.Run("hold UpArrow 1.1");
        Assert.Equal((1.7f, 1.94f), (player.position.x, player.position.y), new PositionComparer());
        Assert.True(player.GetComponent<Animator>().GetBool("isClimbing"));
        Program.Run("hold RightArrow 0.5");
        Program.Run("wait 0.5");
        Assert.Equal((2.7f, 1.82f), (player.position.x, player.position.y), new PositionComparer());
        Assert.False(player.GetComponent<Animator>().GetBool("isClimbing"));
        Assert.Equal(-1f, foreground.position.z);
    }

    private class PositionComparer : IEqualityComparer<(float, float)>
    {
        public bool Equals((float, float) a, (float, float) b) => System.Math.Abs(a.Item1 - b.Item1) < 0.02f && System.Math.Abs(a.Item2 - b.Item2) < 0.02f;
        /// <summary>
        /// A constant hash sends every comparison on to Equals, since positions within the
        /// tolerance could otherwise hash differently.
        /// </summary>
        public int GetHashCode((float, float) a) => 0;
    }

    [Fact]
    public void CameraFollowsAndItsZoomIsHeldInBoundsAndCarriesIntoTheNextScene()
    {
        // Scrolling -0.3 gives size 1.5, a further -1 gives the bound 2 and +2 the bound 0.8.
        // RichNeighbourhood still has 0.8 after the walk there.
        string[] screens = Run("Cave", "French", Play.Skip(21),
            C("hold RightArrow 1", "scroll -0.3", "show", "scroll -1", "show", "scroll 2", "show", "hold RightArrow 9", "wait 0.1", "show"));

        Assert.Contains("Main Camera (-2, 0.32, -10), camera size 1.5", screens[0]);
        Assert.Contains("camera size 2", screens[1]);
        Assert.Contains("camera size 0.8", screens[2]);
        Assert.StartsWith("RichNeighbourhood", screens[3]);
        Assert.Contains("Main Camera (-4, 0, -10), camera size 0.8", screens[3]);
    }

    [Fact]
    public void TheRungIsCollectedForGoodAndOpensTheWindow()
    {
        // The rung must stay gone after Return, through the trip to RichNeighbourhood and back
        // into the cave, where no dialogue replays, before the window line and WindowBreak follow.
        string[] screens = Run("Cave", "French", Play.Skip(21), ClimbToTheRung,
            C("show", "press Return", "wait 0.1", "show", "hold RightArrow 2", "wait 0.1", "show"), Play.Skip(6),
            C("hold LeftArrow 1", "wait 0.1", "show", "hold RightArrow 1", "hold RightArrow 1.8", "hold UpArrow 0.9", "press Return", "wait 0.1", "show"),
            Play.Skip(4), C("show"));

        Assert.Contains("LadderRung (4.5, 1.7, 0)", screens[0]);
        Assert.DoesNotContain("LadderRung", screens[1]);
        Assert.StartsWith("RichNeighbourhood", screens[2]);
        Assert.Contains("Player (-4, 0, 0), sprite Mushi alpha 1, animator isBack", screens[2]);
        Assert.StartsWith("Cave", screens[3]);
        Assert.DoesNotContain("LadderRung", screens[3]);
        Assert.DoesNotContain("Text (", screens[3]);
        Assert.Contains("Player (3.88, 0.32, 0), sprite Mushi flipped", screens[3]);
        Assert.Contains("text \"C'est ici, il faudrait qu'on passe par cette fenêtre.\"", screens[4]);
        Assert.StartsWith("WindowBreak", screens[5]);
    }

    [Fact]
    public void TheLockedDoorOpensOnceTheKidsRoomIsLeftByItsDoorAndTheRoomPlaysOnlyOnce()
    {
        // A separate run first checks that Return at the door at (3, 2) only gives the locked
        // line.
        string[] locked = Run("RichNeighbourhood", "French", Play.Skip(6), C("hold RightArrow 3.5", "hold UpArrow 1", "press Return", "wait 0.1", "show"));
        Assert.Contains("Player (3, 2, 0)", locked[0]);
        Assert.Contains("text \"C'est fermé.\"", locked[0]);

        // After five Returns the dialogue is gone and AngryKid stands at (0, 1.5). Leaving
        // downward leads to RichNeighbourhood at (3, 1.5), and re-entering shows neither character
        // nor text 2 s later.
        string[] screens = Run("EnragedKidHouse", "French",
            C("wait 0.1", "show", "wait 0.6"), Enumerable.Repeat("press Return", 5), C("show", "hold DownArrow 0.4", "wait 0.1", "show"),
            Play.Skip(6), C("hold UpArrow 0.5", "press Return", "wait 0.1", "show", "wait 2", "show"));

        // The leading newline lets only a line beginning with Kabuto match, not the name elsewhere
        // in a line.
        Assert.Contains("\nKabuto (-0.6, -1.5, 0)", screens[0]);
        Assert.DoesNotContain("AngryKid (", screens[0]);
        Assert.Contains("text \"Wow, cette chambre est immense, il doit y avoir plein de choses à prendre.\"", screens[0]);
        Assert.Contains("AngryKid (0, 1.5, 0)", screens[1]);
        Assert.DoesNotContain("Text (", screens[1]);
        Assert.StartsWith("RichNeighbourhood", screens[2]);
        Assert.Contains("Player (3, 1.5, 0), sprite Mushi alpha 1, animator isFront", screens[2]);
        Assert.StartsWith("EnragedKidHouse", screens[3]);
        Assert.DoesNotContain("Kabuto", screens[4]);
        Assert.DoesNotContain("AngryKid (", screens[4]);
        Assert.DoesNotContain("Text (", screens[4]);
    }

    [Fact]
    public void TheWindowBreaksInThreeSwingsThenFadesIntoTheKidsRoom()
    {
        // Shows fall at 0.5, 1.1, 1.3 and 5.4 s: Arm1, then Arm2, then Arm3 with WindowBreak1 and
        // a white flash at alpha 0.9, then WindowBreak3 and the line. Arm2 is absent from the
        // first and third screens, so each arm replaces the last.
        string[] screens = Run("WindowBreak", "French",
            C("wait 0.5", "show", "wait 0.6", "show", "wait 0.2", "show", "wait 4.1", "show"), Play.Skip(1), C("wait 1", "show", "wait 4", "show"));

        Assert.Contains("\nArm1 (", screens[0]);
        Assert.DoesNotContain("Arm2", screens[0] + screens[2]);
        Assert.Contains("\nArm2 (", screens[1]);
        Assert.Contains("\nArm3 (", screens[2]);
        Assert.Contains("WindowBreak1 (", screens[2]);
        Assert.Contains("Flash (0, 0, 0), colour 1 1 1 alpha 0.9", screens[2]);
        Assert.Contains("WindowBreak3 (", screens[3]);
        Assert.Contains("text \"Allons-y !\"", screens[3]);
        // The prefix alpha 0. accepts any alpha printed as 0 point something, so the black flash
        // need only be part-way through.
        Assert.Contains("Flash (0, 0, 0), colour 0 0 0 alpha 0.", screens[4]);
        Assert.StartsWith("EnragedKidHouse", screens[5]);
    }

    [Fact]
    public void LightningFlashesTwiceAtEachTimeOfTheMusic()
    {
        // Shows fall at 12.68, 12.74, 12.84, 12.94, 13.04 and 14.14 s, where lightning must be
        // off, on, off, on, off and on.
        string[] screens = Run("RichNeighbourhood", "French", C("wait 12.68", "show", "wait 0.06", "show", "wait 0.1", "show", "wait 0.1", "show", "wait 0.1", "show", "wait 1.1", "show"));

        bool[] lit = screens.Select(screen => screen.Contains("\nLightning (")).ToArray();
        Assert.Equal(new[] { false, true, false, true, false, true }, lit);
    }
}
