/*
 * Drives the main menu scene: its panel buttons, the difficulty buttons, the two links and quit,
 * the option sliders and the resolution menu, and the music object kept across scene loads. Each
 * test starts from the menu the Play constructor builds. ShownOf keeps only the named panels that
 * are active, so a one-element result means exactly that panel is shown.
 */
using System;
using System.IO;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class MenuTests : Play
{
    static readonly string[] Panels = { "MainButtons", "OptionsMenu", "CreditsMenu", "Controls", "PlaySelect" };

    [Fact]
    public void EachButtonShowsExactlyItsPanel()
    {
        // The test starts on MainButtons, and MainButtonsVoid at the end brings it back.
        Assert.Equal(new[] { "MainButtons" }, ShownOf(Panels));
        foreach ((string button, string panel) in new[] { ("Options", "OptionsMenu"), ("Credits", "CreditsMenu"), ("Controls1", "Controls"), ("PlaySelect1", "PlaySelect") })
        {
            Run("click MainMenu " + button);
            Assert.Equal(new[] { panel }, ShownOf(Panels));
        }
        Run("click MainMenu MainButtonsVoid");
        Assert.Equal(new[] { "MainButtons" }, ShownOf(Panels));
    }

    [Fact]
    public void EachDifficultyLoadsItsLevel()
    {
        // Each difficulty loads the scene of its own name, keeps its high score under that name,
        // and starts the player at 100.
        foreach (string level in Scenes.Levels)
        {
            Run("click MainMenu " + level);
            Assert.Equal(level, SceneManager.activeSceneName);
            Assert.Equal(level, Find<Manager>("Manager").HighScoreName);
            Assert.Equal(100, Player.Health);
            Run("click Manager MainMenu");
            Assert.Equal("MainMenu", SceneManager.activeSceneName);
        }
    }

    [Fact]
    public void LinksGoToOpenURLAndQuitEndsTheProgram()
    {
        // OpenURL prints to the console, so the output is captured here and restored in finally,
        // keeping a failing click from leaving later output redirected.
        TextWriter console = Console.Out;
        StringWriter printed = new StringWriter();
        Console.SetOut(printed);
        try
        {
            Run("click MainMenu OpenMusicLink", "click MainMenu OpenFontLink");
        }
        finally
        {
            Console.SetOut(console);
        }
        Assert.Contains("OpenURL: https://music.example/artist", printed.ToString());
        Assert.Contains("OpenURL: https://www.dafont.com/gaffer-type.font", printed.ToString());
        Assert.False(Application.quitRequested);
        Run("click MainMenu Quit");
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void OptionsDriveTheVolumesAndCarryThemIntoTheNextScene()
    {
        // The sliders set the global and music volumes at once, ResMenu toggles the resolution
        // list, and BadQuality sets 1024 x 576.
        Run("click MainMenu Options", "set GameSounds value 0.5", "set MusicSlider value 0.25");
        Assert.Equal(0.5f, AudioListener.volume);
        Assert.Equal(0.25f, Find<AudioSource>("Music").volume);
        Assert.Equal("High", Find<Text>("ResText").text);
        Run("click OptionsMenu ResMenu");
        Assert.True(Shown("ExpandableMenu"));
        Run("click OptionsMenu ResMenu");
        Assert.False(Shown("ExpandableMenu"));
        Run("click OptionsMenu BadQuality");
        Assert.Equal("1024 x 576", Screen.currentResolution.ToString());
        Assert.Equal("Bad Quality", Find<Text>("ResText").text);

        // After the load, the level's pause options show the same slider values.
        Run("- 6", "click MainMenu Easy", "Escape 1", "click Manager Options");
        Assert.Equal(0.5f, Find<Slider>("GameSounds").value);
        Assert.Equal(0.25f, Find<Slider>("MusicSlider").value);
    }

    [Fact]
    public void OneMusicObjectOutlivesEveryLoad()
    {
        // The same Music object survives the load into the level, and after the return it is the
        // only object tagged Music.
        GameObject music = GameObject.Find("Music");
        Run("click MainMenu Easy");
        Assert.Same(music, GameObject.Find("Music"));
        Run("click Manager MainMenu", "- 1");
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("Music")));
    }
}
