// Stand-in for the Unity engine (UnityEngine): WWW reading a file (path or file:// URL) or a loopback http URL, done on a later frame.
using System;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		static readonly HttpClient client = new HttpClient();
		readonly int frame = Time.frameCount;
		readonly Task<byte[]> task;
		byte[] data;
		bool finished;

		public WWW(string url)
		{
			try
			{
				Uri u;
				if (!Uri.TryCreate(url, UriKind.Absolute, out u) || u.IsFile) task = File.ReadAllBytesAsync(u != null ? u.LocalPath : url);
				else if (u.IsLoopback && (u.Scheme == "http" || u.Scheme == "https")) task = client.GetByteArrayAsync(u);
			}
			catch { }
		}

		public bool isDone => Time.frameCount > frame && Finish();
		public byte[] bytes { get { Finish(); return data ?? new byte[0]; } }
		public string text => Encoding.UTF8.GetString(bytes);
		public string error { get { Finish(); return data == null ? "could not read the URL" : null; } }

		bool Finish()
		{
			if (finished) return true;
			finished = true;
			try { if (task != null) data = task.GetAwaiter().GetResult(); }
			catch { }
			return true;
		}
	}
}
