// Stand-in for the Unity engine: WWW makes real HTTP requests (HttpClient), WWWForm builds their url-encoded form posts.
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	// The request starts in the constructor; isDone and every answer member wait (up to 30 s) for it,
	// so a coroutine that yields a WWW resumes on the next frame with the answer and runs repeat.
	public sealed class WWW
	{
		static readonly HttpClient client = new HttpClient() { Timeout = TimeSpan.FromSeconds(30) };

		readonly string _url;
		readonly Task<HttpResponseMessage> _request;
		bool _finished;
		byte[] _bytes;
		string _error;
		Texture2D _texture;
		AssetBundle _assetBundle;

		public WWW(string url)
		{
			_url = url;
			_request = Send(new HttpRequestMessage(HttpMethod.Get, url));
		}

		public WWW(string url, WWWForm form)
		{
			_url = url;
			HttpRequestMessage request = new HttpRequestMessage(HttpMethod.Post, url);
			request.Content = form.Content();
			_request = Send(request);
		}

		// Answered from the bundle cache: no request is made (no server serves bundles).
		WWW(string url, bool cached)
		{
			_url = url;
			_finished = true;
			_bytes = new byte[0];
		}

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url, true); }

		static Task<HttpResponseMessage> Send(HttpRequestMessage request)
		{
			try
			{
				return client.SendAsync(request);
			}
			catch (Exception e)
			{
				return Task.FromException<HttpResponseMessage>(e);
			}
		}

		void Wait()
		{
			if (_finished) return;
			_finished = true;
			try
			{
				if (!_request.Wait(TimeSpan.FromSeconds(30)))
				{
					_error = "Request timeout";
					_bytes = new byte[0];
					return;
				}
				HttpResponseMessage response = _request.Result;
				_bytes = response.Content.ReadAsByteArrayAsync().Result;
				if (!response.IsSuccessStatusCode)
				{
					_error = (int)response.StatusCode + " " + response.ReasonPhrase;
				}
			}
			catch (AggregateException e)
			{
				_error = e.InnerException.Message;
				_bytes = new byte[0];
			}
		}

		public bool isDone { get { Wait(); return true; } }
		public string error { get { Wait(); return _error; } }
		public string text { get { Wait(); return System.Text.Encoding.UTF8.GetString(_bytes); } }

		// The answer decoded as an image; an answer that is no image gives Unity's 8x8 stand-in.
		public Texture2D texture
		{
			get
			{
				Wait();
				if (_texture == null)
				{
					_texture = new Texture2D(8, 8);
					_texture.LoadImage(_bytes);
				}
				return _texture;
			}
		}

		public AssetBundle assetBundle
		{
			get
			{
				Wait();
				if (_assetBundle == null) _assetBundle = new AssetBundle(_url);
				return _assetBundle;
			}
		}
	}

	// Sent url-encoded.
	public sealed class WWWForm
	{
		readonly List<KeyValuePair<string, string>> _fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { _fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }

		// Only an uncalled debug upload of the game adds files; this stand-in posts none.
		public void AddBinaryData(string fieldName, byte[] contents, string fileName, string mimeType)
		{
			throw new NotSupportedException("WWWForm stand-in: binary form data is not posted");
		}

		internal HttpContent Content() { return new FormUrlEncodedContent(_fields); }
	}
}
