// Stand-in for the Unity engine's UnityEngine.WWW download. `file://` URLs read the file. http(s)
// to this machine (localhost, 127.0.0.1, ::1) is a real GET, run in the background (isDone when it
// ends). Any other http(s) address is the game's server: when the environment variable
// GAME_SERVER_DIR names a folder, the URL's path (without host and query) is read from that folder
// (a missing file gives the error "404 Not Found"); without it the request fails as it would
// offline ("Could not resolve host"). Yield a WWW in a coroutine to wait for it.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		readonly string m_Url;
		volatile bool m_Done;
		byte[] m_Bytes = new byte[0];
		string m_Error;

		public WWW(string url)
		{
			m_Url = url;
			Uri uri;
			if (!Uri.TryCreate(url, UriKind.Absolute, out uri)) { Fail("<url> malformed"); return; }
			if (uri.IsFile) { ReadFile(uri.LocalPath, "Couldn't open file " + uri.LocalPath); return; }
			if (uri.Scheme != "http" && uri.Scheme != "https") { Fail("Unsupported protocol"); return; }
			if (uri.IsLoopback)
			{
				Task.Run(() => Get(uri));
				return;
			}
			string dir = Environment.GetEnvironmentVariable("GAME_SERVER_DIR");
			if (string.IsNullOrEmpty(dir)) { Fail("Could not resolve host: " + uri.Host); return; }
			ReadFile(Path.Combine(dir, Uri.UnescapeDataString(uri.AbsolutePath).TrimStart('/')), "404 Not Found");
		}

		void Fail(string error)
		{
			m_Error = error;
			m_Done = true;
		}

		void ReadFile(string path, string missing)
		{
			if (File.Exists(path)) m_Bytes = File.ReadAllBytes(path);
			else m_Error = missing;
			m_Done = true;
		}

		async Task Get(Uri uri)
		{
			try
			{
				using (HttpResponseMessage response = await s_Client.GetAsync(uri))
				{
					m_Bytes = await response.Content.ReadAsByteArrayAsync();
					if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (Exception e)
			{
				m_Error = e.Message;
			}
			m_Done = true;
		}

		public string url { get { return m_Url; } }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1f : 0f; } }

		// null on success.
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes : new byte[0]; } }
		public string text { get { return m_Done ? DecodeText(m_Bytes) : ""; } }
		public Texture2D texture { get { return Texture2D.FromImageBytes(bytes, ""); } }

		public void Dispose() { }

		internal static string DecodeText(byte[] data)
		{
			if (data.Length >= 3 && data[0] == 0xEF && data[1] == 0xBB && data[2] == 0xBF) return Encoding.UTF8.GetString(data, 3, data.Length - 3);
			return Encoding.UTF8.GetString(data);
		}
	}
}
