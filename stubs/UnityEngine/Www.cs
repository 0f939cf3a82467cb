// Stand-in for the Unity engine's WWW and WWWForm (not the real engine): real HTTP through HttpClient
// (GET, or POST of url-encoded form data with the given headers); text, bytes, error; EscapeURL.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;

namespace UnityEngine
{
	/// <summary>
	/// WWWForm joins fields into url-encoded bytes; building a WWW starts a real HTTP request on a
	/// shared HttpClient, and bytes, text and error block until it finishes.
	/// </summary>
	public class WWWForm
	{
		readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) { fields.Add(new KeyValuePair<string, string>(fieldName, value ?? "")); }
		public void AddField(string fieldName, int i) { AddField(fieldName, i.ToString()); }
		public byte[] data
		{
			get { return Encoding.UTF8.GetBytes(string.Join("&", fields.Select(f => WWW.EscapeURL(f.Key) + "=" + WWW.EscapeURL(f.Value)))); }
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		readonly Task<(byte[] body, string error)> request;

		public string url { get; }

		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			var message = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
			if (postData != null)
			{
				message.Content = new ByteArrayContent(postData);
				message.Content.Headers.ContentType = new MediaTypeHeaderValue("application/x-www-form-urlencoded");
			}
			if (headers != null)
				foreach (var h in headers)
				{
					if (h.Key.Equals("Content-Type", StringComparison.OrdinalIgnoreCase))
					{
						if (message.Content != null) message.Content.Headers.ContentType = MediaTypeHeaderValue.Parse(h.Value);
					}
					else message.Headers.TryAddWithoutValidation(h.Key, h.Value);
				}
			request = Send(message);
		}

		static async Task<(byte[], string)> Send(HttpRequestMessage message)
		{
			try
			{
				using (HttpResponseMessage response = await client.SendAsync(message).ConfigureAwait(false))
				{
					byte[] body = await response.Content.ReadAsByteArrayAsync().ConfigureAwait(false);
					string error = response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
					return (body, error);
				}
			}
			catch (Exception e) { return (new byte[0], e.InnerException?.Message ?? e.Message); }
		}

		public byte[] bytes { get { WaitDone(); return request.Result.body; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		public string error { get { WaitDone(); return request.Result.error; } }

		// Frames are simulated, so a coroutine waiting on a request blocks until the answer is in.
		internal void WaitDone() { request.Wait(); }

		/// <summary>
		/// Dispose does nothing in this stub, unlike Unity, where it aborts a request still
		/// running.
		/// </summary>
		public void Dispose() { }

		public static string EscapeURL(string s) { return System.Web.HttpUtility.UrlEncode(s ?? "", Encoding.UTF8); }
	}
}
