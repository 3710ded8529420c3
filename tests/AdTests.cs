using Xunit;

/// <summary>
/// Full-screen ads between levels in the free variant.
/// </summary>
public class AdTests
{
	const string Finish = "touch Finish\nwait 14\n";

	/// <summary>
	/// What the run printed after the n-th (from 0) of the commands that start so, until the
	/// command after it.
	/// </summary>
	static string After(string output, string command, int n)
	{
		string[] steps = Start.Steps(output);
		for (int i = 0; i < steps.Length - 1; i++)
		{
			if (steps[i].StartsWith(command) && n-- == 0)
			{
				return steps[i + 1];
			}
		}
		return null;
	}

	[Fact]
	public void RetryAndNextShowAnAdFirstButACrashRetryDoesNot()
	{
		string output = Start.Run(Start.Prefs("ads"), Start.ToFirstLevel + Finish + "click Retry\nwait 0.7\nwait 3.3\nclick Pause\nwait 0.1\nclick Retry\nwait 0.2\nwait 3.3\n"
			+ Finish + "click Next\nwait 0.7\nshow\nwait 3.3\ntouch Enemy\nwait 4\nclick Retry\nwait 0.7\nshow\n");
		for (int i = 0; i < 2; i++)
		{
			Assert.Contains("ad flurry shows FULLSCREEN\n", After(output, "click Retry", i));
			Assert.Contains("OnAdFinished, adFinishType = RETRY\nscene mainGame\n", After(output, "click Retry", i));
		}
		string next = After(output, "click Next", 0);
		Assert.Contains("ad flurry shows FULLSCREEN\n", next);
		Assert.Contains("OnAdFinished, adFinishType = NEXT\nscene mainGame\n", next);
		Assert.Contains("Level 02", Start.Show(output, 0));
		string crash = After(output, "click Retry", 2);
		Assert.DoesNotContain("ad flurry shows", crash);
		Assert.Contains("scene mainGame\n", crash);
		Assert.Contains("Level 02", Start.Show(output, 1));
	}

	[Fact]
	public void NoAdsAfterABoughtFullGame()
	{
		string bought = Start.Run(Start.Prefs("noads", "string purchaseStatuses 1", "int isAdRemoved 1"), Start.ToFirstLevel + Finish + "click Retry\nwait 0.7\nshow\n");
		Assert.DoesNotContain("ad flurry shows", bought);
		Assert.Contains("ReadyGo/Ready sprite", Start.Show(bought, 0));
	}
}
