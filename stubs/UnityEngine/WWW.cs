// Stand-in for the game engine's WWW: an HTTP GET on a background thread through the machine's
// proxy setting (http_proxy). With no setting there is no network and the request fails.
using System;
using System.Net;
using System.Threading;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		readonly Thread worker;
		string failure;

		public WWW(string url)
		{
			worker = new Thread(() => Fetch(url));
			worker.IsBackground = true;
			worker.Start();
		}

		void Fetch(string url)
		{
			string proxy = Environment.GetEnvironmentVariable("http_proxy");
			if (string.IsNullOrEmpty(proxy))
			{
				failure = "Could not resolve host: no network (http_proxy is not set)";
				return;
			}
			try
			{
				HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
				request.Proxy = new WebProxy(proxy);
				request.Timeout = 10000;
				using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
				{
					int status = (int)response.StatusCode;
					if (status < 200 || status > 299)
					{
						failure = status + " " + response.StatusDescription;
					}
				}
			}
			catch (WebException e)
			{
				failure = e.Message;
			}
		}

		public bool isDone
		{
			get { return !worker.IsAlive; }
		}

		/// <summary>
		/// Null when the request succeeded.
		/// </summary>
		public string error
		{
			get { return isDone ? failure : null; }
		}

		internal void WaitUntilDone()
		{
			worker.Join(15000);
		}

		public void Dispose()
		{
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}
