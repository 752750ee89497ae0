/*
 * Supplies all dialogue text: methods that each build a fresh queue of lines and are found by name
 * through reflection, plus the storybook page texts. DialogueDisplayer passes a scene's dialogue
 * name to GetDialogue, which maps it to a private get...Dialogue method returning DialogueLine
 * items with speaker and style. GetFightDialogue maps a character and an event to a method
 * returning plain strings. Adding a dialogue only takes a private static method that follows the
 * naming pattern, since no list of names exists.
 */
using System.Collections.Generic;
using System.Reflection;
using System;

public class Dialogues
{
    /// <summary>
    /// One queued line. text is passed through Translate.translate when shown, name picks the text
    /// box and face sprite, and isItalic switches between italic dark grey and normal black.
    /// </summary>
    public struct DialogueLine
    {
        public string text;
        public string name;
        public bool isItalic;
        /// <summary>
        /// Arguments go in the order text, speaker, italic, as every dialogue method below writes
        /// them.
        /// </summary>
        public DialogueLine(string _text, string _name, bool _isItalic)
        {
            text = _text;
            name = _name;
            isItalic = _isItalic;
        }
    }

    /// <summary>
    /// The caller's queue variable is replaced by a new queue, and anything it still held is
    /// discarded.
    /// </summary>
    public static void GetDialogue(string dialogueName, ref Queue<DialogueLine> dialogueQueue)
    {
        // Spaces and hyphens are stripped. For example, "AngryKidRoomFirstTimePart1" becomes
        // getAngryKidRoomFirstTimePart1Dialogue, and "Go To Rich-District" becomes
        // getGoToRichDistrictDialogue.
        string methodName = "get" + dialogueName + "Dialogue";
        methodName = methodName.Replace(" ", "");
        methodName = methodName.Replace("-", "");

        // NonPublic | Static matches these methods because all of them are private, by explicit
        // modifier or by default. The lookup is case-sensitive, and a name with no matching method
        // leaves InvokeMethod null, so Invoke throws.
        MethodInfo InvokeMethod = typeof(Dialogues).GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static);
        // Each call builds a new queue, so a dialogue can replay any number of times without its
        // source being emptied.
        dialogueQueue = (Queue<DialogueLine>)InvokeMethod.Invoke(null, null);
    }

    /// <summary>
    /// Returns bare strings without speaker or style, unlike GetDialogue.
    /// </summary>
    public static Queue<string> GetFightDialogue(string characterName, string dialogueName)
    {
        // No prefix or suffix is added: "jeweler" plus "EndFight" gives jewelerEndFight. Since the
        // match is case-sensitive, character names must be lower case as they are in these
        // methods.
        string methodName = characterName + dialogueName;
        methodName = methodName.Replace(" ", "");
        methodName = methodName.Replace("-", "");

        // Unknown combinations leave InvokeMethod null, and Invoke throws.
        MethodInfo InvokeMethod = typeof(Dialogues).GetMethod(methodName, BindingFlags.NonPublic | BindingFlags.Static);
        return (Queue<string>)InvokeMethod.Invoke(null, null);
    }

    /// <summary>
    /// Each fight method returns a one-line queue, reached as GetFightDialogue("jeweler",
    /// "EndFight").
    /// </summary>
    static Queue<string> jewelerEndFight()
    {
        Queue<string> dialogueQueue = new Queue<string>();
        dialogueQueue.Enqueue("I will throw sharp stones in your eyes!!");
        return dialogueQueue;
    }

    /// <summary>
    /// Reached as GetFightDialogue("glassblower", "EndFight").
    /// </summary>
    static Queue<string> glassblowerEndFight()
    {
        Queue<string> dialogueQueue = new Queue<string>();
        dialogueQueue.Enqueue("You broke all the glasses...");
        return dialogueQueue;
    }
    /// <summary>
    /// The character name is written as one word, so "vegetable seller" and "vegetable-seller" also
    /// reach this method once spaces and hyphens are stripped.
    /// </summary>
    static Queue<string> vegetablesellerEndFight()
    {
        Queue<string> dialogueQueue = new Queue<string>();
        dialogueQueue.Enqueue("My vegetables...");
        return dialogueQueue;
    }
    /// <summary>
    /// Reached as GetFightDialogue("clairvoyant", "EndFight").
    /// </summary>
    static Queue<string> clairvoyantEndFight()
    {
        Queue<string> dialogueQueue = new Queue<string>();
        dialogueQueue.Enqueue("I did not see this comming");
        return dialogueQueue;
    }
    /// <summary>
    /// Reached as GetFightDialogue("butcher", "EndFight").
    /// </summary>
    static Queue<string> butcherEndFight()
    {
        Queue<string> dialogueQueue = new Queue<string>();
        dialogueQueue.Enqueue("RAAAAAAAAHHH!!!");
        return dialogueQueue;
    }

    /// <summary>
    /// Reached by the name "Locked": a single spoken Mushi line.
    /// </summary>
    static Queue<DialogueLine> getLockedDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "C'est fermé.",
                "Mushi",
                false
            )
        }
        );
    }

    /// <summary>
    /// Called directly by the storybook with page numbers 1 to 5, so it needs no reflection. Each
    /// text goes through Translate.translate before it is returned.
    /// </summary>
    public static string getIntroPageText(int pageNumber)
    {
        switch (pageNumber)
        {
            case 1: return Translate.translate("Mushi ! Mushi !");
            case 2: return Translate.translate("Je revins à moi.");
            // The blank line joins two paragraphs on one book page.
            case 3: return Translate.translate("L’eau dissonante de la cascade sonnait comme un acouphène en mes oreilles." +
                "\n\nJe plissais les yeux, aveuglée par la lanterne que Kabuto me mettait en plein visage.");
            case 4: return Translate.translate("Je la repoussai d’un revers du bras plutôt agressif.");
            case 5: return Translate.translate("Le verre se brisa contre le sol et la flamme s’éteignit." +
                "\n\nJe regardai les alentours.");
            // Any number outside 1 to 5 returns an empty string without translation.
            default: return "";
        }
    }

    static Queue<DialogueLine> getIntroductionDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "Je suis bien chez moi, au sein de ma grotte souterraine, qui abritait le long de son cours d’eau de nombreux insectes",
                "Mushi",
                true
            ),
            new DialogueLine(
                "notamment des Hoplia coerulea, mes préférés.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Je me sens en sécurité ici mais Kabuto commençait à manifester sa lassitude pour cet endroit récemment.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Il sortait de plus en plus sans me prévenir.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Je suis désolé Mushi... Je ne voulais pas t’inquiéter.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "Ha oui, il parle de sa dernière fugue.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "J’étais si dévastée qu’il puisse lui arriver malheur à l’extérieur sans que je ne puisse intervenir que j’ai fais une crise d’angoisse avant de m’évanouir.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Elles sont fréquentes depuis quelques temps.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Moi aussi je suis désolée Kabuto.",
                "Mushi",
                false
            ),
            new DialogueLine(
                "Je te fais confiance mais je me méfie des grandes personnes qui pourraient mettre la main sur toi. Je ne voulais pas entraver ta liberté.",
                "Mushi",
                false
            ),
            new DialogueLine(
                "Notre repère, où l’on dissimulait un tas d’objets dénichés à l’extérieur, était notre plus grand secret.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Quand on s’exposait à la lumière du jour, il y avait toujours un risque d’être suivi par ceux à qui on a dérobé des objets.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Pourquoi fait-on ça\u00A0?",
                "Mushi",
                true
            ),
            new DialogueLine(
                "J’aimerais répondre à cette question par «\u00A0on en a besoin pour vivre correctement\u00A0»",
                "Mushi",
                true
            ),
            new DialogueLine(
                "mais en vérité c’est surtout pour assouvir un plaisir égoïste et répondre aux pulsions cleptomanes de Kabuto.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "En effet il a cet étrange mal en lui; celui d’avoir des envies irrépressibles de voler.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Il dit souvent qu'une certaine force le pousse à voler à tout prix.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "On la nomme déesse des voleurs, Eruna. Elle est chargée d’assurer la protection des biens que nous possédons, peu importe comment on les a obtenus.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Je me levai, ramassa quelques Hoplia coerulea que je mis dans un bocal.",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Bon, je t’accompagne dehors. Essaie de ne pas agir imprudemment.",
                "Mushi",
                false
            ),
            new DialogueLine(
                "Compris grande sœur\u00A0!",
                "Kabuto",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "GoToRichDistrict": six lines, with one italic narration line in the middle.
    /// </summary>
    private static Queue<DialogueLine> getGoToRichDistrictDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "Bon, on va où ?",
                "Mushi",
                false
            ),
            new DialogueLine(
                "J'ai repéré une maison au quartier riche, je suis sûr qu'il doit y avoir plein de trucs cools à voler à l'intérieur.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "soupir",
                "Mushi",
                true
            ),
            new DialogueLine(
                "Bon, ok, allons-y.",
                "Mushi",
                false
            ),
            new DialogueLine(
                "Merci Mushi ! Tu vas voir, c'est une grande maison jaune à deux étages et il y a un escalier sur le côté.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "On devrait pouvoir s'introduire par là.",
                "Kabuto",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "BlockMarket": one Kabuto line.
    /// </summary>
    private static Queue<DialogueLine> getBlockMarketDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "Non mushi, on va au quartier riche là, pas au marché.",
                "Kabuto",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "AngryKidWindow": two spoken lines.
    /// </summary>
    private static Queue<DialogueLine> getAngryKidWindowDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "C'est ici, il faudrait qu'on passe par cette fenêtre.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "Ok, il nous faut un objet pour briser la vitre. On doit pouvoir trouver ça dans les souterrains.",
                "Mushi",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "LadderRungOpen": it opens with the same Kabuto line as AngryKidWindow, then
    /// continues with Kabuto already holding a metal bar, in four lines.
    /// </summary>
    private static Queue<DialogueLine> getLadderRungOpenDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "C'est ici, il faudrait qu'on passe par cette fenêtre.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "Ok, il nous faut un objet pour briser la vitre. Tu aurais de quoi faire ?",
                "Mushi",
                false
            ),
            new DialogueLine(
                "Oui, j'ai récupéré cette barre en metal qui trainait dans les souterrains.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "Essayons ça !",
                "Mushi",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "BreakWindow", which the window cutscene shows just before its fade to black.
    /// </summary>
    private static Queue<DialogueLine> getBreakWindowDialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "Allons-y !",
                "Kabuto",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "AngryKidRoomFirstTimePart1", shown when the room is first entered, before the
    /// kid appears.
    /// </summary>
    private static Queue<DialogueLine> getAngryKidRoomFirstTimePart1Dialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "Wow, cette chambre est immense, il doit y avoir plein de choses à prendre.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "Dépéchons-nous Kabuto, je ne veux pas qu'on se fasse surprendre.",
                "Mushi",
                false
            ),
            new DialogueLine(
                "Mais non, ça ne risque rien.",
                "Kabuto",
                false
            ),
            new DialogueLine(
                "A cette heure-ci, les parents travaillent, et les enfants, à l'école.",
                "Kabuto",
                false
            )
            })
        ;
    }

    /// <summary>
    /// Reached by "AngryKidRoomFirstTimePart2". The speaker "AngryKid" gets the neutral text box
    /// and the face loaded from Faces/AngryKid. When this dialogue closes, the fight scene loads.
    /// </summary>
    private static Queue<DialogueLine> getAngryKidRoomFirstTimePart2Dialogue()
    {
        return new Queue<DialogueLine>(
        new[] {
            new DialogueLine(
                "Qui êtes-vous ? Qu'est-ce que vous faites dans ma chambre ?",
                "AngryKid",
                false
            ),
            new DialogueLine(
                "Je vais tout dire à mes parents !",
                "AngryKid",
                false
            ),
             new DialogueLine(
                "Non ! Attends, ne raconte rien à tes parents, on va laisser tes affaires tranquilles.",
                "Mushi",
                false
            ),
             new DialogueLine(
                "Vous me prenez pour un idiot parce que je suis un enfant ?",
                "AngryKid",
                false
            ),
             new DialogueLine(
                "Je sais très bien, que vous voulez voler ma console et ca ne va pas se passer comme ça !",
                "AngryKid",
                false
            )
            })
        ;
    }
}
