// Stand-in for Unity's WWW and WWWForm: file:// reads the file, http:// sends the request at once with HttpClient, to the server WWW_SERVER names where it is set.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;

namespace UnityEngine
{
	public class WWWForm
	{
		internal readonly Dictionary<string, string> fields = new Dictionary<string, string>();

		public void AddField(string fieldName, string value)
		{
			fields[fieldName] = value;
		}

		public void AddField(string fieldName, int i)
		{
			fields[fieldName] = i.ToString();
		}
	}

	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient();
		readonly byte[] bytes = new byte[0];
		public readonly string error;
		public readonly bool isDone = true;

		public WWW(string url) : this(url, null)
		{
		}

		public WWW(string url, WWWForm form)
		{
			try{
				Uri uri = new Uri(url);
				string server = Environment.GetEnvironmentVariable("WWW_SERVER");
				if(uri.IsFile){
					bytes = File.ReadAllBytes(uri.LocalPath);
					return;
				}
				if(!string.IsNullOrEmpty(server))
					uri = new Uri(server.TrimEnd('/') + uri.PathAndQuery);
				HttpRequestMessage request = new HttpRequestMessage(form == null ? HttpMethod.Get : HttpMethod.Post, uri);
				if(form != null)
					request.Content = new FormUrlEncodedContent(form.fields);
				HttpResponseMessage response = client.Send(request);
				bytes = response.Content.ReadAsByteArrayAsync().Result;
				if((int)response.StatusCode >= 400)
					error = (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch(Exception e){
				error = e.Message;
			}
		}

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public void LoadImageIntoTexture(Texture2D tex)
		{
			// Only keeps the bytes, unlike Unity, which decodes PNG or JPG data into the texture's
			// pixels.
			tex.bytes = bytes;
		}

		/// <summary>
		/// Does nothing, unlike Unity, which aborts an unfinished download and frees it.
		/// </summary>
		public void Dispose()
		{
		}
	}
}
