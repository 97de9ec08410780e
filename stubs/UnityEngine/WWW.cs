// Stand-in for Unity's engine: a real HTTP GET; a coroutine that yields it resumes once it is done.
using System;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient ();
		readonly Task task;

		public WWW (string url)
		{
			task = Get (url);
		}

		async Task Get (string url)
		{
			try {
				HttpResponseMessage response = await client.GetAsync (url);
				text = await response.Content.ReadAsStringAsync ();
				if (!response.IsSuccessStatusCode)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			} catch (Exception e) {
				error = e.Message;
			}
		}

		public bool isDone { get { return task.IsCompleted; } }

		/// <summary>
		/// Waits at most one frame's length for the answer.
		/// </summary>
		internal bool Done (float seconds)
		{
			return task.Wait (TimeSpan.FromSeconds (seconds));
		}

		public string error { get; private set; }

		public string text { get; private set; }

		public static string EscapeURL (string s)
		{
			return Uri.EscapeDataString (s);
		}
	}
}
