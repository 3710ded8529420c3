using Xunit;

/// <summary>
/// The splash, the main menu with its credits, and the options.
/// </summary>
public class MenuTests
{
	[Fact]
	public void SplashesFadeInTurnThenOpenTheMenu()
	{
		string output = Start.Run(Start.Prefs("splash"), "wait 0.5\nshow\nwait 3.2\nshow\nwait 1.3\nshow\nwait 3.2\nshow\n");
		Assert.Contains("FirstSplash sprite anim 0 alpha 0.", Start.Show(output, 0));
		Assert.DoesNotContain("SecondSplash", Start.Show(output, 0));
		Assert.Contains("FirstSplash sprite anim 0 alpha 0.", Start.Show(output, 1));
		Assert.Contains("SecondSplash sprite anim 0\n", Start.Show(output, 2));
		Assert.DoesNotContain("FirstSplash", Start.Show(output, 2));
		Assert.Contains("scene mainMenu\n", Start.Show(output, 3));
		Assert.Contains("Menu/Purchase button NORMAL 160x60\n", Start.Show(output, 3));
	}

	[Fact]
	public void KeysSkipTheSplashesOfTheFullVariant()
	{
		string output = Start.Run(Start.Prefs("skip"), "wait 0.5\nkey Space\nwait 0.1\nshow\nkey Space\nwait 0.1\nshow\n", "--full");
		Assert.Contains("SecondSplash", Start.Show(output, 0));
		Assert.Contains("scene mainMenuFullVersion\n", Start.Show(output, 1));
		Assert.Contains("Menu/Purchase button NORMAL 160x60 disabled", Start.Show(output, 1));
		Assert.Contains("Menu/Play button NORMAL 160x60\n", Start.Show(output, 1));
	}

	[Fact]
	public void CreditsOpenAndCloseThenPlayOpensCustomization()
	{
		string output = Start.Run(Start.Prefs("menu"), "wait 8.5\nclick Credits\nwait 0.1\nshow\nclick MusicCredits\nwait 0.1\nclick OK\nwait 0.1\nshow\nclick Play\nwait 0.5\nshow\nwait 0.2\nshow\n");
		Assert.Contains("CreditsFrame/OK button", Start.Show(output, 0));
		Assert.Contains("Menu/Play button NORMAL 160x60 disabled", Start.Show(output, 0));
		Assert.Contains("url http://www.music-credits.example/", output);
		Assert.DoesNotContain("CreditsFrame", Start.Show(output, 1));
		Assert.Contains("Menu/Play button NORMAL 160x60\n", Start.Show(output, 1));
		Assert.Contains("scene mainMenu\n", Start.Show(output, 2));
		Assert.Contains("scene customization\n", Start.Show(output, 3));
	}

	[Fact]
	public void EscapeQuitsFromTheMenu()
	{
		string output = Start.Run(Start.Prefs("escape"), "wait 8.5\nkey Escape\nwait 0.1\nshow\n");
		Assert.EndsWith("> wait 0.1\nad flurry session ended\nquit\n", output.Replace("\r", string.Empty));
	}

	[Fact]
	public void OptionsAreAppliedSavedAndPreviewTheButtons()
	{
		string prefs = Start.Prefs("options");
		string output = Start.Run(prefs, "wait 8.5\nclick Options\nwait 0.1\nslide MusicVolume 0.3\nslide SfxVolume 0.5\nslide TiltSensitivity 0.1\nslide ButtonSize 0.2\nwait 0.1\nshow\nwait 1.1\nshow\nclick Mute\nclick OK\nwait 0.1\nshow\nclick Purchase\nwait 0.1\nclick BuyFull\n");
		Assert.Contains("TiltButtons/TiltBack button NORMAL 72x72 disabled", Start.Show(output, 0));
		Assert.Contains("PauseButton/Pause button NORMAL 48x48 disabled", Start.Show(output, 0));
		Assert.DoesNotContain("TiltBack", Start.Show(output, 1));
		Assert.Contains("Menu/Options button NORMAL 160x60\n", Start.Show(output, 2));
		Assert.DoesNotContain("OptionFrame", Start.Show(output, 2));
		Assert.DoesNotContain("ButtonSFX", output);

		output = Start.Run(prefs, "wait 8.5\nclick Options\nwait 0.1\nshow\nclick Mute\nclick OK\nwait 0.1\nclick Play\nwait 0.8\nclick LevelListButton 0\n");
		Assert.DoesNotContain("sound Music: menu_music", Start.Steps(output)[1]);
		Assert.Contains("MusicVolume slider 0.30\n", Start.Show(output, 0));
		Assert.Contains("SfxVolume slider 0.50\n", Start.Show(output, 0));
		Assert.Contains("TiltSensitivity slider 0.10\n", Start.Show(output, 0));
		Assert.Contains("ButtonSize slider 0.20\n", Start.Show(output, 0));
		Assert.Contains("Mute toggle Active\n", Start.Show(output, 0));
		Assert.Contains("sound Music: menu_music at 0.30", output);
		Assert.Contains("sound ButtonLvlSFX_Sound: buttonlvlsfx at 0.50", output);
	}
}
