/*
 * Drives the game through scripted Play commands into Russian, checks translated menu texts,
 * translates a newly made label, then toggles language again and checks that the texts leave
 * Russian.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TranslationTests
{
    [Fact]
    public void RussianTurnsTheKnownTextsIntoRussianAndOtherLanguagesLeaveThem()
    {
        Play.Start();
        Play.Run("offline", "language Russian", "frames 200", "type guest_player_nickname Boris", "send Menu Okay", "send Menu ChangeLanguage", "frames 2");

        string screen = Play.Screen();
        Assert.Contains("player_button: ВОЙТИ", screen);
        Assert.Equal("ИМЯ", GameObject.Find("Menu").GetComponent<Menu>().player_information_name.text);

        // The label exists only after the language change, so Translate is called explicitly; it
        // sets the font size as well as the text.
        Text label = new GameObject("label").AddComponent<Text>();
        label.text = "战胜";
        Translator.Translate();
        Assert.Equal(("ПОРАЖЕНИЕ", 110), (label.text, label.fontSize));

        // A second toggle leaves Russian, so the button and name show other texts.
        Play.Run("send Menu ChangeLanguage", "frames 2");
        Assert.Contains("player_button: 登录", Play.Screen());
        Assert.Equal("NAME", GameObject.Find("Menu").GetComponent<Menu>().player_information_name.text);
    }
}
