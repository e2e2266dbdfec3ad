/** Stand-in for the Unity engine: scene loading, PlayerPrefs kept in a file in the working folder, and form posts over HTTP **/
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public static class Application
	{
		/** Loads the scene at the end of the frame, or at once between frames **/
		public static void LoadLevel(string name)
		{
			Engine.level = name;
			if (!Engine.inFrame) Engine.Load();
		}
	}

	public static class PlayerPrefs
	{
		private const string file = "PlayerPrefs.txt";

		private static Dictionary<string, int> Read() =>
			File.Exists(file) ? File.ReadAllLines(file).Select(line => line.Split('=')).ToDictionary(pair => pair[0], pair => int.Parse(pair[1])) : new Dictionary<string, int>();

		/** 0 when the key was never set **/
		public static int GetInt(string key) => Read().TryGetValue(key, out int value) ? value : 0;

		public static void SetInt(string key, int value)
		{
			Dictionary<string, int> prefs = Read();
			prefs[key] = value;
			File.WriteAllLines(file, prefs.Select(pair => pair.Key + "=" + pair.Value));
		}
	}

	public class WWWForm
	{
		internal readonly List<KeyValuePair<string, string>> fields = new List<KeyValuePair<string, string>>();

		public void AddField(string fieldName, string value) => fields.Add(new KeyValuePair<string, string>(fieldName, value));

		public void AddField(string fieldName, int i) => AddField(fieldName, i.ToString());
	}

	/** Posts the form url-encoded with HttpClient, which honours http_proxy; a coroutine that yields it waits until it is done **/
	public class WWW : IDisposable
	{
		private readonly Task<string> post;

		public WWW(string url, WWWForm form) => post = Post(url, form);

		private static async Task<string> Post(string url, WWWForm form)
		{
			try
			{
				using HttpClient client = new HttpClient();
				HttpResponseMessage response = await client.PostAsync(url, new FormUrlEncodedContent(form.fields));
				return response.IsSuccessStatusCode ? null : (int)response.StatusCode + " " + response.ReasonPhrase;
			}
			catch (Exception e)
			{
				return e.Message;
			}
		}

		public bool isDone => post.IsCompleted;

		/** null on success, else what failed **/
		public string error => post.Result;

		public void Dispose() { }
	}
}
