/*
 * Turns display text into the language chosen by Settings.language, for dialogue and for fight
 * messages. French text is the key used across the game: in French it is returned unchanged, and
 * in English it is looked up in frenchToEnglish. Foe skills have separate tables keyed by the
 * skill's method name, since FightManager shows those names rather than French text. Each lookup
 * returns the input when no entry exists, so untranslated text shows as passed in instead of
 * failing. All members are static, so the lookups need no instance of the MonoBehaviour.
 */
using System.Collections.Generic;
using UnityEngine;

public class Translate : MonoBehaviour
{
    private static Dictionary<string, string> frenchToEnglish = new Dictionary<string, string>()
    {
        //Text FR --> Text EN
        {"Mushi ! Mushi !", "Mushi! Mushi!"},
        {"Je revins à moi.", "I woke up."},
        {"L’eau dissonante de la cascade sonnait comme un acouphène en mes oreilles.\n\nJe plissais les yeux, aveuglée par la lanterne que Kabuto me mettait en plein visage.", "The dissonant water of the cascade sounded like tinnitus in my ears.\n\nI squinted, blinded by the lantern Kabuto was shining in my face."},
        {"Je la repoussai d’un revers du bras plutôt agressif.", "I pushed it away with a rather aggressive sweep of my arm."},
        {"Le verre se brisa contre le sol et la flamme s’éteignit.\n\nJe regardai les alentours.", "The glass shattered against the floor and the flame went out.\n\nI looked around."},
        {"Je suis bien chez moi, au sein de ma grotte souterraine, qui abritait le long de son cours d’eau de nombreux insectes", "I'm right at home in my underground cave, which was also home to many insects along its watercourse"},
        {"notamment des Hoplia coerulea, mes préférés.", "including Hoplia coerulea, my favorite."},
        {"Je me sens en sécurité ici mais Kabuto commençait à manifester sa lassitude pour cet endroit récemment.", "I feel safe here, but Kabuto was beginning to show signs of weariness towards this place recently."},
        {"Il sortait de plus en plus sans me prévenir.", "He was going out more and more without telling me."},
        {"Je suis désolé Mushi... Je ne voulais pas t’inquiéter.", "I'm sorry Mushi... I didn't mean to worry you."},
        {"Ha oui, il parle de sa dernière fugue.", "Oh yes, he's talking about his last runaway."},
        {"J’étais si dévastée qu’il puisse lui arriver malheur à l’extérieur sans que je ne puisse intervenir que j’ai fais une crise d’angoisse avant de m’évanouir.", "I was so devastated that something could happen to him on the outside and I couldn't do anything about it, that I had an anxiety attack before fainting."},
        {"Elles sont fréquentes depuis quelques temps.", "They've been frequent for some time now."},
        {"Moi aussi je suis désolée Kabuto.", "I'm sorry too Kabuto."},
        {"Je te fais confiance mais je me méfie des grandes personnes qui pourraient mettre la main sur toi. Je ne voulais pas entraver ta liberté.", "I trust you, but I'm wary of grown-ups who might get their hands on you. I didn't want to get in the way of your freedom."},
        {"Notre repère, où l’on dissimulait un tas d’objets dénichés à l’extérieur, était notre plus grand secret.", "Our hideaway, in which we concealed a host of objects unearthed outside, was our greatest secret."},
        {"Quand on s’exposait à la lumière du jour, il y avait toujours un risque d’être suivi par ceux à qui on a dérobé des objets.", "When we exposed ourselves to daylight, there was always a risk of being followed by those we had robbed."},
        {"Pourquoi fait-on ça\u00a0?", "Why are we doing this?"},
        {"J’aimerais répondre à cette question par «\u00a0on en a besoin pour vivre correctement\u00a0»", "I'd like to answer that question by saying \"we need it to live properly\""},
        {"mais en vérité c’est surtout pour assouvir un plaisir égoïste et répondre aux pulsions cleptomanes de Kabuto.", "but the truth is, it's all about selfish pleasure and Kabuto's kleptomaniac urges."},
        {"En effet il a cet étrange mal en lui; celui d’avoir des envies irrépressibles de voler.", "In fact, he has this strange evil inside him: an irrepressible urge to steal."},
        {"Il dit souvent qu'une certaine force le pousse à voler à tout prix.", "He often says that a certain force drives his desire to steal at all costs."},
        {"On la nomme déesse des voleurs, Eruna. Elle est chargée d’assurer la protection des biens que nous possédons, peu importe comment on les a obtenus.", "We named her the goddess of thieves, Eruna. She's responsible for protecting what we own, no matter how we got it."},
        {"Je me levai, ramassa quelques Hoplia coerulea que je mis dans un bocal.", "I got up, picked up a few Hoplia coerulea and put them in a jar."},
        {"Bon, je t’accompagne dehors. Essaie de ne pas agir imprudemment.", "Well, I'll come outside with you. Try not to do anything reckless."},
        {"Compris grande sœur\u00a0!", "Got it, big sister!"},
        {"Non mushi, on va au quartier riche là, pas au marché.", "No mushi, we're going to the rich district, not the market."},
        {"Bon, on va où ?", "So, where are we going?"},
        {"J'ai repéré une maison au quartier riche, je suis sûr qu'il doit y avoir plein de trucs cools à voler à l'intérieur.", "I've spotted a house in the rich district, I'm sure there's lots of cool stuff to steal inside."},
        {"soupir", "sigh"},
        {"Bon, ok, allons-y.", "Well, okay, let's get going."},
        {"Merci Mushi ! Tu vas voir, c'est une grande maison jaune à deux étages et il y a un escalier sur le côté.", "Thanks Mushi! You'll see, it's a big yellow house with two floors and a staircase to the side."},
        {"On devrait pouvoir s'introduire par là.", "We should be able to break in through there."},
        {"C'est ici, il faudrait qu'on passe par cette fenêtre.", "It's here, we'd have to go through this window."},
        {"Ok, il nous faut un objet pour briser la vitre. On doit pouvoir trouver ça dans les souterrains.", "Okay, we need something to break the glass. We should be able to find it in the underground."},
        {"C'est fermé.", "It's locked."},
        {"Ok, il nous faut un objet pour briser la vitre. Tu aurais de quoi faire ?", "Okay, we need something to break the glass. Do you have anything?"},
        {"Oui, j'ai récupéré cette barre en metal qui trainait dans les souterrains.", "Yes, I picked up this metal bar lying around in the underground."},
        {"Essayons ça !", "Let's try it out!"},
        {"Allons-y !", "Let's go!"},
        {"Wow, cette chambre est immense, il doit y avoir plein de choses à prendre.", "Wow, this room is huge, there must be lots to grab."},
        {"Dépéchons-nous Kabuto, je ne veux pas qu'on se fasse surprendre.", "Let's hurry Kabuto, I don't want us to get caught."},
        {"Mais non, ça ne risque rien.", "There's nothing to worry about."},
        {"A cette heure-ci, les parents travaillent, et les enfants, à l'école.", "At this time of day, the parents are at work, and the children are at school."},
        {"Qui êtes-vous ? Qu'est-ce que vous faites dans ma chambre ?", "Who are you? What are you doing in my room?"},
        {"Je vais tout dire à mes parents !", "I'm going to tell my parents!"},
        {"Non ! Attends, ne raconte rien à tes parents, on va laisser tes affaires tranquilles.", "No! Wait, don't tell your parents, we'll leave your things in place."},
        {"Vous me prenez pour un idiot parce que je suis un enfant ?", "You think I'm stupid because I'm a kid?"},
        {"Je sais très bien, que vous voulez voler ma console et ca ne va pas se passer comme ça !", "I know very well that you want to steal my console and it's not gonna turn out that way!"},
        {"utilise", "uses"},
        {"Sélectionner une action pour", "Select an action for"},
        {"", ""},
    };

    /// <summary>
    /// Keys are skill method names as returned by ChooseSkill; Rage has no entry here, so in French
    /// it shows as the raw name.
    /// </summary>
    private static Dictionary<string, string> foeSkillsFrenchDictionary = new Dictionary<string, string>()
    {
        {"FpsShoots", "Tirs de FPS"},
        {"Mercy", "Pitié"},
        {"", ""},
    };

    /// <summary>
    /// English names for foe skills; Mercy and Rage fall back to their method names.
    /// </summary>
    private static Dictionary<string, string> foeSkillsEnglishDictionary = new Dictionary<string, string>()
    {
        {"FpsShoots", "FPS shoots"},
        {"", ""},
    };

    /// <summary>
    /// Used for the verb and skill name in fight messages and for menu prompts; a Settings.language
    /// other than French or English also gets the text back unchanged.
    /// </summary>
    public static string translate(string textToTranslate)
    {
        // French is the source language, so no table is needed.
        if (Settings.language == "French")
        {
            return textToTranslate;
        }
        else
        if (Settings.language == "English")
        {
            // Checking ContainsKey before indexing avoids KeyNotFoundException for lines that have
            // no translation.
            if (frenchToEnglish.ContainsKey(textToTranslate))
            {
                return frenchToEnglish[textToTranslate];
            }
        }
        // Reached for an unknown English key or any other language setting.
        return textToTranslate;
    }

    /// <summary>
    /// Unlike translate, French needs a table here too, because the keys are method names such as
    /// FpsShoots, not French text. FightManager passes the result on to translate, where "FPS
    /// shoots" is not a key in English and comes back as it is.
    /// </summary>
    public static string TranslateFoeSkill(string textToTranslate)
    {
        if (Settings.language == "French")
        {
            // Mercy becomes "Pitié"; any name not in the table comes back as passed.
            if (foeSkillsFrenchDictionary.ContainsKey(textToTranslate))
            {
                return foeSkillsFrenchDictionary[textToTranslate];
            }
        }
        else
        if (Settings.language == "English")
        {
            if (foeSkillsEnglishDictionary.ContainsKey(textToTranslate))
            {
                return foeSkillsEnglishDictionary[textToTranslate];
            }
        }
        // Shared fallback for both languages and any other setting.
        return textToTranslate;
    }
}
