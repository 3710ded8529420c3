using System;
using System.Collections.Generic;
using System.IO;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts the program as a player does, with a command script on its input and its prefs in a file
/// of the test's own. Each start runs in a new application domain, so the game's static state
/// begins fresh, as in a new process.
/// </summary>
public class Start : MarshalByRefObject
{
	/// <summary>
	/// The proxy setting each start gets: none, so no run reaches the network, unless a test
	/// points it at a server of its own.
	/// </summary>
	public static string Proxy;

	/// <summary>
	/// From the start to the first level's play: splash, menu, customization, the first tile,
	/// Play, the tutorial skipped with a key, Ready-Go.
	/// </summary>
	public const string ToFirstLevel = "wait 8.5\nclick Play\nwait 0.8\nclick LevelListButton 0\nwait 0.1\nclick Play\nwait 0.7\nkey Space\nwait 3.3\n";

	public static string Run(string prefs, string script, params string[] args)
	{
		return Remote().RunHere(prefs, script, args);
	}

	/// <summary>
	/// Runs test code in a new application domain; the code starts the program there with Here.
	/// </summary>
	public static void Inside(Action test)
	{
		string failure = Remote().Call(test);
		if (failure != null)
		{
			throw new Xunit.Sdk.XunitException(failure);
		}
	}

	public static string Here(string prefs, string script, params string[] args)
	{
		List<string> all = new List<string>(args);
		all.Add("--prefs");
		all.Add(prefs);
		StringWriter output = new StringWriter();
		Assert.Equal(0, Program.Run(all.ToArray(), new StringReader(script), output));
		// A script's exception is printed and the run goes on, as in the engine; none is expected.
		Assert.DoesNotContain("exception ", output.ToString());
		return output.ToString();
	}

	/// <summary>
	/// A prefs file for one test, holding the given "TYPE KEY VALUE" lines.
	/// </summary>
	public static string Prefs(string name, params string[] lines)
	{
		string file = PrefsFile(name);
		File.WriteAllLines(file, lines);
		return file;
	}

	public static string PrefsFile(string name)
	{
		return Path.Combine(Path.GetTempPath(), "game-tests-" + name + ".txt");
	}

	/// <summary>
	/// The output split at each command, each part ending in its line break: [0] is what the start
	/// printed before the first one.
	/// </summary>
	public static string[] Steps(string output)
	{
		return ("\n" + output.Replace("\r", string.Empty)).Replace("\n> ", "\n\0").Split('\0');
	}

	/// <summary>
	/// The output of the n-th "show" (from 0).
	/// </summary>
	public static string Show(string output, int n)
	{
		List<string> shows = new List<string>();
		foreach (string step in Steps(output))
		{
			if (step.StartsWith("show"))
			{
				shows.Add(step);
			}
		}
		return shows[n];
	}

	static Start Remote()
	{
		Environment.SetEnvironmentVariable("http_proxy", Proxy);
		AppDomainSetup setup = new AppDomainSetup();
		setup.ApplicationBase = AppDomain.CurrentDomain.BaseDirectory;
		AppDomain domain = AppDomain.CreateDomain("start", null, setup);
		return (Start)domain.CreateInstanceAndUnwrap(typeof(Start).Assembly.FullName, typeof(Start).FullName);
	}

	public string RunHere(string prefs, string script, string[] args)
	{
		return Here(prefs, script, args);
	}

	public string Call(Action test)
	{
		try
		{
			test();
			return null;
		}
		catch (Exception e)
		{
			return e.ToString();
		}
	}
}
