/*
 * Reads the introduction storybook through the host program. Return opens the book and turns
 * pages, a turning page ignores further Returns, and after the back cover the game moves to the
 * Cave scene.
 */
using System.Linq;
using Xunit;

public class StorybookTests
{
    private static string[] ReadBook()
    {
        // The first Return shows page 1 (screen 0). Five Returns, each given 1 s to turn, reach
        // pages 2 to 5 and then the back cover (screens 1 to 5). The last Return leads to the Cave
        // (screen 6).
        return new[] { "press Return", "wait 0.1", "show" }
            .Concat(Enumerable.Repeat(new[] { "press Return", "wait 1", "show" }, 5).SelectMany(c => c))
            .Concat(new[] { "press Return", "wait 0.1", "show" }).ToArray();
    }

    [Theory]
    [InlineData("French", "Mushi ! Mushi !", "Je revins à moi.", "Je la repoussai d’un revers du bras plutôt agressif.")]
    [InlineData("English", "Mushi! Mushi!", "I woke up.", "I pushed it away with a rather aggressive sweep of my arm.")]
    public void PagesTurnInOrderToTheBackCoverAndThenTheCave(string language, string page1, string page2, string page4)
    {
        string[] screens = Play.Screens(Play.Run("Introduction", language, ReadBook()));

        Assert.Contains("Page1/Text (0, 0, 0), text \"" + page1 + "\"", screens[0]);
        Assert.Contains("BookOpen (0, 0, -1)", screens[0]);
        Assert.Contains("Page2/Text (0, 0, 0), text \"" + page2 + "\"", screens[1]);
        Assert.DoesNotContain("Page1", screens[1]);
        Assert.Contains("Page4/Text (0, 0, 0), text \"" + page4 + "\"", screens[3]);
        Assert.Contains("Page5/Text", screens[4]);
        Assert.Contains("BookBackCover (0, 0, -1)", screens[5]);
        // The leading newline matches only objects whose names start with "Page", so the back
        // cover screen must show none.
        Assert.DoesNotContain("\nPage", screens[5]);
        Assert.StartsWith("Cave", screens[6]);
    }

    [Fact]
    public void ReturnIsIgnoredWhileThePageTurns()
    {
        // The first Return opens page 1 and the second starts the turn to page 2. The third comes
        // 0.2 s later, mid-turn, so page 3 never appears.
        string output = Play.Run("Introduction", "French", "press Return", "wait 0.1", "press Return", "wait 0.2", "press Return", "wait 1", "show");

        Assert.Contains("Page2/Text (0, 0, 0), text \"Je revins à moi.\"", output);
        Assert.DoesNotContain("Page3", output);
    }
}
