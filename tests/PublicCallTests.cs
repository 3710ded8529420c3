using System;
using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The game's public calls that no screen makes, each through the running program.
/// </summary>
public class PublicCallTests
{
	static string Data(string file)
	{
		return File.ReadAllText(Path.Combine(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data"), file)).Trim();
	}

	[Fact]
	public void PublicKeyGivesItsModulusAndExponent()
	{
		byte[] modulus = null;
		byte[] exponent = null;
		RSA.SimpleParseASN1(Data("public_key.b64"), ref modulus, ref exponent);
		Assert.Equal("00" + Data("public_key_modulus.hex"), BitConverter.ToString(modulus).Replace("-", string.Empty));
		Assert.Equal(new byte[] { 1, 0, 1 }, exponent);
	}

	[Fact]
	public void EffectPoolPlaysAttachedCopiesAndGrows()
	{
		Start.Inside(() =>
		{
			Start.Here(Start.Prefs("effects"), "wait 3.5\n", "--scene", "mainGameOri");
			// Stopping all before any effect was made finds nothing to stop.
			FxParticle.StopAll();
			Assert.True(FxParticle.Create("coin_particle"));
			Assert.False(FxParticle.Create("coin_particle"));
			Assert.Equal(2, FxParticle.particleDictionary["coin_particle"].Count);
			Engine.Frame();
			Assert.False(FxParticle.particleDictionary["coin_particle"][0].active);

			GameObject bike = Player.instance.gameObject;
			FxParticle.Play("coin_particle", 0.5f, bike, "Exhaust", false);
			FxParticle.Play("coin_particle", 0.5f, bike, "Exhaust", false);
			foreach (GameObject copy in FxParticle.particleDictionary["coin_particle"])
			{
				Assert.True(copy.active);
				Assert.Equal("Exhaust", copy.transform.parent.name);
				Assert.True(copy.GetComponent<ParticleSystem>().isPlaying);
			}
			FxParticle.Play("coin_particle", 0.5f, bike, "Exhaust", false);
			Assert.Equal(3, FxParticle.particleDictionary["coin_particle"].Count);
			Engine.Frame();
			foreach (GameObject copy in FxParticle.particleDictionary["coin_particle"])
			{
				Assert.True(copy.GetComponent<ParticleSystem>().isPlaying);
			}
			for (int i = 0; i < 31; i++)
			{
				Engine.Frame();
			}
			Assert.Empty(FxParticle.activeParticles);
			GameObject first = FxParticle.particleDictionary["coin_particle"][0];
			Assert.False(first.active);
			Assert.Null(first.transform.parent);

			FxParticle.Play("coin_particle", 2f, bike, "Exhaust", false);
			Assert.True(first.active);
			FxParticle.StopAll();
			Assert.False(first.active);
			Assert.False(first.GetComponent<ParticleSystem>().isPlaying);
			Assert.Equal(new Vector3(-1000f, -1000f, -1000f), first.transform.position);
		});
	}

	[Fact]
	public void GuiCameraBuildsTheGuiOfAnIndexInPlaceOfTheLastOne()
	{
		Start.Inside(() =>
		{
			Start.Here(Start.Prefs("creategui"), "wait 0.5\n");
			GuiCamera camera = GuiCamera.instance;
			Assert.True(camera.CreateGui(1));
			Assert.NotNull(GameObject.Find("MainMenuGUI(Clone)"));
			Assert.Equal(camera.transform, GameObject.Find("MainMenuGUI(Clone)").transform.parent);
			Assert.True(camera.CreateGui(2));
			Assert.Null(GameObject.Find("MainMenuGUI(Clone)"));
			Assert.Equal(camera.transform, GameObject.Find("CustomizationGUI(Clone)").transform.parent);
			// The new gui's frames, one named as a frame of the old gui, are still found by name.
			Engine.Frame();
			GuiHideController.HideImmediately("PleaseWaitFrame", false);
			GuiHideController.HideImmediately("LevelSelectDialog", false);
			Assert.False(GameObject.Find("LevelSelectDialog").GetComponent<GuiHideController>().Hide);
			Assert.False(camera.CreateGui(-1));
			Assert.False(camera.CreateGui(4));
			Assert.NotNull(GameObject.Find("CustomizationGUI(Clone)"));
		});
	}

	[Fact]
	public void ALandscapeDeviceIsAPad()
	{
		Assert.True(HelperFunctions.IsPad());
		Assert.False(HelperFunctions.IsPhone());
	}
}
