using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using Xunit;

/// <summary>
/// Quitting to the menu, the review prompt, and the week's play time it counts.
/// </summary>
public class QuitTests
{
	const string QuitFromPause = "click Pause\nwait 0.1\nclick Quit\nwait 0.1\n";

	static string Week(int daysAgo, float seconds)
	{
		DateTime day = DateTime.Now.AddDays(-daysAgo);
		return "int commentWarningYear " + day.Year + "\nint commentWarningMonth " + day.Month + "\nint commentWarningDay " + day.Day + "\nfloat elapsedPlayingSecondsInAweek " + seconds;
	}

	/// <summary>
	/// The network for one test: the proxy setting points at a server on this machine that
	/// answers every request with 200.
	/// </summary>
	sealed class Online : IDisposable
	{
		readonly TcpListener listener = new TcpListener(IPAddress.Loopback, 0);

		public Online()
		{
			listener.Start();
			Start.Proxy = "http://127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
			new Thread(Serve) { IsBackground = true }.Start();
		}

		void Serve()
		{
			try
			{
				while (true)
				{
					using (TcpClient client = listener.AcceptTcpClient())
					{
						NetworkStream stream = client.GetStream();
						stream.Read(new byte[8192], 0, 8192);
						byte[] answer = System.Text.Encoding.ASCII.GetBytes("HTTP/1.1 200 OK\r\nContent-Length: 0\r\nConnection: close\r\n\r\n");
						stream.Write(answer, 0, answer.Length);
					}
				}
			}
			catch (SocketException)
			{
			}
		}

		public void Dispose()
		{
			Start.Proxy = null;
			listener.Stop();
		}
	}

	[Fact]
	public void QuitAsksThenOpensTheMenuThreeFramesAfterYes()
	{
		string output = Start.Run(Start.Prefs("quit", Week(0, 700)), Start.ToFirstLevel + QuitFromPause + "show\nclick No\nwait 0.1\nshow\nclick Quit\nwait 0.1\nclick Yes\nwait 0.05\nshow\nwait 0.02\nshow\n");
		Assert.Contains("QuitConfirm/Yes button NORMAL 160x60\n", Start.Show(output, 0));
		Assert.Contains("PausedButtons/Back button NORMAL 160x60 disabled", Start.Show(output, 0));
		Assert.DoesNotContain("QuitConfirm", Start.Show(output, 1));
		Assert.Contains("PausedButtons/Back button NORMAL 160x60\n", Start.Show(output, 1));
		Assert.Contains("scene mainGame\n", Start.Show(output, 2));
		Assert.Contains("scene mainMenu\n", Start.Show(output, 3));
		Assert.Contains("isConnected: False", output);
	}

	[Fact]
	public void ReviewPromptComesOnceOnlineAfterTenMinutesAWeek()
	{
		string prefs = Start.Prefs("review", Week(0, 700));
		using (new Online())
		{
			string output = Start.Run(prefs, Start.ToFirstLevel + QuitFromPause + "click Yes\nwait 0.1\nshow\nclick OK\nwait 0.1\nshow\n");
			Assert.Contains("Comment/Comment button NORMAL 160x60\n", Start.Show(output, 0));
			Assert.DoesNotContain("QuitConfirm", Start.Show(output, 0));
			Assert.Contains("scene mainMenu\n", Start.Show(output, 1));
			Assert.Contains("int hasCommented 0", File.ReadAllText(prefs));

			output = Start.Run(prefs, Start.ToFirstLevel + QuitFromPause + "click Yes\nwait 0.1\nclick Comment\nwait 0.1\nshow\napp pause\napp resume\nwait 0.1\nshow\nclick OK\nwait 0.1\nshow\n");
			Assert.Contains("url market://details?id=com.example.game", output);
			Assert.Contains("Comment/Comment", Start.Show(output, 0));
			Assert.Contains("ThankYou/OK button", Start.Show(output, 1));
			Assert.Contains("scene mainMenu\n", Start.Show(output, 2));
			Assert.Contains("int hasCommented 1", File.ReadAllText(prefs));

			output = Start.Run(prefs, Start.ToFirstLevel + QuitFromPause + "click Yes\nwait 0.1\nshow\n");
			Assert.Contains("isConnected: True", output);
			Assert.Contains("scene mainMenu\n", Start.Show(output, 0));
		}
	}

	[Fact]
	public void CrashesAndFinishesAddPlayTimeThatRestartsWeekly()
	{
		string prefs = Start.Prefs("playtime", Week(0, 100));
		Start.Run(prefs, Start.ToFirstLevel + "touch Enemy\nwait 4\nshow\n");
		float thisWeek = Seconds(prefs);
		Assert.True(thisWeek > 100f);

		prefs = Start.Prefs("playtime", Week(7, 100));
		Start.Run(prefs, Start.ToFirstLevel + "touch Finish\nwait 1.2\nshow\n");
		Assert.InRange(Seconds(prefs), 0.001f, 99f);
		Assert.Contains("int commentWarningDay " + DateTime.Now.Day, File.ReadAllText(prefs));
	}

	static float Seconds(string prefs)
	{
		foreach (string line in File.ReadAllLines(prefs))
		{
			if (line.StartsWith("float elapsedPlayingSecondsInAweek "))
			{
				return float.Parse(line.Substring(35), System.Globalization.CultureInfo.InvariantCulture);
			}
		}
		return -1f;
	}
}
