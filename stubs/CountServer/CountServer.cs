/** Stand-in for the stats server's count.php: takes the form that DateDatabase posts, refuses (403) one with another myform_hash, and appends each accepted record to a file as one line and prints it **/
using System;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using System.Web;

public static class CountServer
{
	/** CountServer PORT FILE [HASH] **/
	public static void Main(string[] args)
	{
		int port = args.Length > 0 ? int.Parse(args[0]) : 8080;
		string file = args.Length > 1 ? args[1] : "records.txt";
		Start(port, file, args.Length > 2 ? args[2] : "YOUR_FORM_HASH");
		Console.WriteLine("count.php stand-in on port " + port + ", records in " + file);
		Thread.Sleep(Timeout.Infinite);
	}

	/** Serves until the listener stops **/
	public static HttpListener Start(int port, string file, string hash)
	{
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://*:" + port + "/");
		listener.Start();
		Task.Run(() =>
		{
			while (listener.IsListening) Answer(listener.GetContext(), file, hash);
		});
		return listener;
	}

	private static void Answer(HttpListenerContext context, string file, string hash)
	{
		var form = HttpUtility.ParseQueryString(new StreamReader(context.Request.InputStream).ReadToEnd());
		if (context.Request.Url.AbsolutePath != "/park/count.php") context.Response.StatusCode = 404;
		else if (form["myform_hash"] != hash) context.Response.StatusCode = 403;
		else
		{
			string record = $"{form["myform_NameMarker"]} {form["myform_day"]}/{form["myform_month"]}/{form["myform_year"]} {form["myform_hour"]}:{form["myform_minute"]}"
				+ $" viewed {form["myform_TimeDetectHour"]} h {form["myform_TimeDetectMinute"]} min {form["myform_TimeDetectSecond"]} s";
			File.AppendAllText(file, record + Environment.NewLine);
			Console.WriteLine(record);
		}
		context.Response.Close();
	}
}
