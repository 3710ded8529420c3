using System.IO;
using UnityEngine;
using Xunit;

/// <summary>
/// The rider and bike lists and the saved progress the game reads.
/// </summary>
public class DataTests
{
	static XMLNode Parse(string xml)
	{
		return new XMLParser().Parse(xml);
	}

	[Fact]
	public void ShippedListsReadThroughGameCreatorPaths()
	{
		XMLNode characters = Parse(File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resources/characters.xml")));
		Assert.True(characters.IsObjectExist("characters>0>name>3"));
		Assert.False(characters.IsObjectExist("characters>0>name>4"));
		Assert.Equal("rider_scout", characters.GetValue("characters>0>name>0>_text").Trim());

		XMLNode vehicles = Parse(File.ReadAllText(Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, "Resources/vehicles.xml")));
		Assert.True(vehicles.IsObjectExist("vehicles>0>vehicle>2"));
		Assert.Equal("bike_cross", vehicles.GetValue("vehicles>0>vehicle>1>name>0>_text").Trim());
		Assert.Equal("bike_cross_ragdoll", vehicles.GetValue("vehicles>0>vehicle>1>ragdoll_name>0>_text").Trim());
	}

	[Fact]
	public void ListsWithOtherNodesBetweenOrNoEntries()
	{
		XMLNode gap = Parse("<characters><name>a</name><!-- none --><other x=\"1\"/><name>b</name></characters>");
		Assert.Equal("b", gap.GetValue("characters>0>name>1>_text"));
		Assert.False(gap.IsObjectExist("characters>0>name>2"));
		Assert.Equal("1", gap.GetValue("characters>0>other>0>@x"));

		XMLNode empty = Parse("<characters></characters>");
		Assert.True(empty.IsObjectExist("characters>0"));
		Assert.False(empty.IsObjectExist("characters>0>name>0"));
		Assert.False(Parse("<vehicles/>").IsObjectExist("characters>0"));
	}

	[Fact]
	public void PrefsArraysAndBoolsSurviveAFreshLoad()
	{
		Start.Inside(() =>
		{
			string file = Start.Prefs("prefsx");
			PlayerPrefs.Load(file);
			Assert.Equal(new int[30], PlayerPrefsX.GetIntArray("levelStarsList", 0, 30));
			Assert.Equal(new bool[] { false }, PlayerPrefsX.GetBoolArray("purchaseStatuses", false, 1));
			Assert.True(PlayerPrefsX.GetBool("mute", true));

			PlayerPrefsX.SetIntArray("levelPointsList", new int[] { 1200, 0, -5 });
			PlayerPrefsX.SetBoolArray("purchaseStatuses", new bool[] { true, false });
			PlayerPrefsX.SetIntArray("empty", new int[0]);
			PlayerPrefsX.SetBool("mute", false);
			PlayerPrefs.Save();
			PlayerPrefs.Load(file);

			Assert.Equal(new int[] { 1200, 0, -5 }, PlayerPrefsX.GetIntArray("levelPointsList", 0, 30));
			Assert.Equal(new bool[] { true, false }, PlayerPrefsX.GetBoolArray("purchaseStatuses", false, 1));
			Assert.Empty(PlayerPrefsX.GetIntArray("empty", 7, 3));
			Assert.False(PlayerPrefsX.GetBool("mute", true));
		});
	}
}
