/*
 * Clicks through the level 9 menu, checking the music and sound toggles stored as "True" or
 * "False" strings in PlayerPrefs, the share and store links, the help, credits and more-games
 * panels, and the quit prompt. Buttons are found by screen point, and results are read from
 * Host.Drawn, Host.Events and PlayerPrefs.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static Game;

public class MenuTests
{
    [Fact]
    public void MusicButtonTurnsMusicOffAndOnAgain()
    {
        Load(9);
        var musicOff = GameObject.Find("musicOff");
        Assert.Equal("True", PlayerPrefs.GetString("Music On"));
        Assert.True(musicOff.activeSelf);
        // (1200, 80) flips the pref to "False", deactivates musicOff and draws music_off; a second
        // click reverses all three.
        Click(1200, 80);
        Assert.Equal("False", PlayerPrefs.GetString("Music On"));
        Assert.False(musicOff.activeSelf);
        Assert.True(Shows("music_off"));
        Click(1200, 80);
        Assert.Equal("True", PlayerPrefs.GetString("Music On"));
        Assert.True(musicOff.activeSelf);
        Assert.True(Shows("music_on"));
    }

    [Fact]
    public void SoundOffSilencesEveryButtonAndStaysOffAfterAReload()
    {
        Load(9);
        Assert.Equal("True", PlayerPrefs.GetString("Sound Status"));
        // Sound off at (1200, 170) silences the click of every later button and Escape; Host.Load
        // keeps the pref, and turning sound on plays one click.
        Click(1200, 170);
        Click(1200, 80);
        Key(KeyCode.Escape);
        Assert.DoesNotContain("Sound btn_click", Host.Events);
        Host.Load(9);
        Host.Frame();
        Assert.Equal("False", PlayerPrefs.GetString("Sound Status"));
        Assert.True(Shows("sound_off"));
        Click(1200, 170);
        Assert.Equal("True", PlayerPrefs.GetString("Sound Status"));
        Assert.Single(Host.Events, "Sound btn_click");
    }

    [Fact]
    public void PlayLoadsLevelEightAndShareOpensTheShareAddress()
    {
        Load(9);
        // Share at (100, 200) must be the first event; play at (100, 80) asks for level 8 while
        // loadedLevel stays 9.
        Click(100, 200);
        Assert.StartsWith("OpenURL http://www.facebook.com/sharer.php?u=https://play.google.com/store/apps/details?id=", Host.Events[0]);
        Click(100, 80);
        Assert.Contains("LoadLevel 8", Host.Events);
        Assert.Equal(9, Application.loadedLevel);
    }

    [Fact]
    public void HelpAndCreditsShowUntilAnyKeyOrClick()
    {
        Load(9);
        Click(100, 330);
        Assert.True(Shows("helpText"));
        Assert.False(Shows("play"));
        // Any key closes help, but only after one more frame; credits close on a click anywhere.
        Key(KeyCode.Space);
        Host.Frame();
        Assert.False(Shows("helpText"));
        Assert.True(Shows("play"));
        Click(100, 600);
        Assert.True(Shows("Credit"));
        Assert.False(Shows("play"));
        Click(640, 700);
        Assert.False(Shows("Credit"));
    }

    [Fact]
    public void MoreGamesOpensFourStoresAndItsCloseButtonReloadsTheMenu()
    {
        Load(9);
        Click(100, 460);
        Assert.True(Shows("more_bg"));
        Assert.False(Shows("play"));
        foreach (var x in new[] { 150, 400, 700, 1000 })
            Click(x, 350);
        Assert.Equal(4, Host.Events.Count(e => e.StartsWith("OpenURL https://play.google.com/store/apps/details?id=")));
        Click(1100, 70);
        Assert.Contains("LoadLevel 9", Host.Events);
        Assert.True(Shows("play"));
    }

    [Fact]
    public void EscapeAsksToQuitAndNoBringsBackTheScreenThatWasShowing()
    {
        Load(9);
        // Escape toggles the prompt; No at (900, 570) restores help, which was showing, and Yes at
        // (300, 570) quits.
        Key(KeyCode.Escape);
        Assert.True(Shows("Exit"));
        Assert.False(Shows("play"));
        Key(KeyCode.Escape);
        Assert.False(Shows("Exit"));
        Click(100, 330);
        Key(KeyCode.Escape);
        Assert.True(Shows("Exit"));
        Click(900, 570);
        Assert.True(Shows("helpText"));
        Key(KeyCode.Escape);
        Click(300, 570);
        Assert.Contains("Quit", Host.Events);
    }
}
