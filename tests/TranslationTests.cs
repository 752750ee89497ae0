/*
 * Checks text lookup. It covers translation by the static Settings.language, dialogue lookup by
 * name, and fight lines looked up by character and event.
 */
using System.Collections.Generic;
using Xunit;

public class TranslationTests
{
    [Fact]
    public void TranslateFallsBackToTheFrenchText()
    {
        // English maps known French text and foe skill ids. Text it does not know comes back
        // unchanged.
        Settings.language = "English";
        Assert.Equal("It's locked.", Translate.translate("C'est fermé."));
        Assert.Equal("Texte inconnu", Translate.translate("Texte inconnu"));
        Assert.Equal("FPS shoots", Translate.TranslateFoeSkill("FpsShoots"));
        Assert.Equal("Mercy", Translate.TranslateFoeSkill("Mercy"));

        // In French, plain text is returned as is, and only foe skill ids get French names.
        Settings.language = "French";
        Assert.Equal("C'est fermé.", Translate.translate("C'est fermé."));
        Assert.Equal("Pitié", Translate.TranslateFoeSkill("Mercy"));
        Assert.Equal("Rage", Translate.TranslateFoeSkill("Rage"));

        // An unhandled language falls back to the French text for plain lines and to the raw id
        // for foe skills.
        Settings.language = "German";
        Assert.Equal("C'est fermé.", Translate.translate("C'est fermé."));
        Assert.Equal("Mercy", Translate.TranslateFoeSkill("Mercy"));
    }

    [Fact]
    public void DialogueNamesLoseSpacesAndHyphens()
    {
        Queue<Dialogues.DialogueLine> lines = null;
        // Spaces and hyphens are stripped from the name, so this call reads the same dialogue as
        // "GoToRichDistrict". The ref argument starts null and is filled by the call.
        Dialogues.GetDialogue("Go To Rich-District", ref lines);
        Assert.Equal(Queue("GoToRichDistrict").Peek().text, lines.Peek().text);

        Dialogues.GetDialogue("Locked", ref lines);
        Dialogues.DialogueLine line = Assert.Single(lines);
        Assert.Equal(("C'est fermé.", "Mushi", false), (line.text, line.name, line.isItalic));

        // An unknown dialogue name throws.
        Assert.ThrowsAny<System.Exception>(() => Dialogues.GetDialogue("NoSuchDialogue", ref lines));
    }

    [Fact]
    public void FightLinesAreFoundByCharacterAndEvent()
    {
        Assert.Equal(new[] { "My vegetables..." }, Dialogues.GetFightDialogue("vegetable seller", "EndFight"));
        // A space and a hyphen in the character name are treated alike, but the case of the name
        // must match, so "Butcher" throws.
        Assert.Equal(new[] { "My vegetables..." }, Dialogues.GetFightDialogue("vegetable-seller", "EndFight"));
        Assert.Equal(new[] { "RAAAAAAAAHHH!!!" }, Dialogues.GetFightDialogue("butcher", "EndFight"));
        Assert.ThrowsAny<System.Exception>(() => Dialogues.GetFightDialogue("Butcher", "EndFight"));
    }

    private static Queue<Dialogues.DialogueLine> Queue(string name)
    {
        Queue<Dialogues.DialogueLine> lines = null;
        Dialogues.GetDialogue(name, ref lines);
        return lines;
    }
}
