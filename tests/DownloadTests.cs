using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using UnityEngine;
using Xunit;

public class DownloadTests : TestKit
{
	// Plays frames until done() or ten seconds of the wall clock (the requests run in the background).
	static void RunUntil(Func<bool> done)
	{
		for (int i = 0; i < 1000 && !done(); i++)
		{
			EngineHost.Step();
			Thread.Sleep(10);
		}
	}

	// The session's download (at the menu's start) finds level 6 alone; a level 7 that is no bundle is
	// then put on the web and the cache cleaned: the download runs again, level 6 comes in again, level 7
	// is an error and is not cached.
	[Fact]
	public void CleaningTheCacheDownloadsLevels5To14InTurnAndCachesWhatItGets()
	{
		string level6 = AdditionalContentDownloader.GetLevelDownloadURL(6), level7 = AdditionalContentDownloader.GetLevelDownloadURL(7);
		string file = folder + new Uri(level6).Host + new Uri(level6).AbsolutePath;
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "UnityFS bundle");
		Load("Main Menu");
		RunUntil(() => Log.Split("Could not find").Length == 11);
		File.WriteAllText(file.Replace("_06.", "_07."), "<html>Not Found</html>");

		GameObject.Find("OptionsButton").SendMessage("OnClick");
		EngineHost.Run(1f);
		GameObject.Find("CleanCacheButton").SendMessage("OnClick");
		RunUntil(() => Log.Split("Could not find").Length == 19);
		EngineHost.Run(0.2f);

		Assert.Contains("Download coroutine started", Log);
		Assert.Equal(1f, PlayerPrefs.GetFloat(level6));
		Assert.True(Caching.IsVersionCached(level6, 2));
		Assert.Contains(level7 + " is not an asset bundle", Log);
		Assert.False(Caching.IsVersionCached(level7, 2));
		for (int i = 5; i < 15; i++)
			Assert.Equal(i == 6 ? 1f : 0f, PlayerPrefs.GetFloat(AdditionalContentDownloader.GetLevelDownloadURL(i), -1f));
		Assert.True(Log.IndexOf("DLC_ANDROID_05") < Log.IndexOf("DLC_ANDROID_14"));
		Assert.Contains("WWW Error: Could not find", Log);
		Assert.Contains("for URL: https://example-bucket.s3.amazonaws.com/TestFile.txt", Log);
	}

	// The S3 GET carries its date in x-amz-date and "AWS key:signature", the signature the Base64
	// HMAC-SHA1 of "GET\n\n\n\nx-amz-date:DATE\n/BUCKET/FILE" under the secret key.
	[Fact]
	public void SignsTheS3RequestWithHmacSha1AndLogsTheResponse()
	{
		TcpListener free = new TcpListener(IPAddress.Loopback, 0); // a port nothing else holds
		free.Start();
		int port = ((IPEndPoint)free.LocalEndpoint).Port;
		free.Stop();
		HttpListener server = new HttpListener();
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		EngineHost.WebRoot = "http://127.0.0.1:" + port + "/";
		var got = server.GetContextAsync();
		Load("Main Menu");
		AdditionalContentDownloader.Instance.StopDownload(); // the session's first level is let go, no more asked for
		HttpListenerRequest request = null;
		while (request == null) { // the S3 file, and that level (not there) if its request got out first
			RunUntil(() => got.IsCompleted);
			HttpListenerResponse response = got.Result.Response;
			if (got.Result.Request.Url.AbsolutePath.Contains("DLC_"))
				response.StatusCode = 404;
			else {
				request = got.Result.Request;
				byte[] body = Encoding.UTF8.GetBytes("hello");
				response.OutputStream.Write(body, 0, body.Length);
			}
			response.Close();
			got = server.GetContextAsync();
		}
		RunUntil(() => Log.Contains("Url: "));
		server.Stop();

		string date = request.Headers["x-amz-date"];
		HMACSHA1 hmac = new HMACSHA1(Encoding.UTF8.GetBytes("YOUR_AWS_SECRET_ACCESS_KEY"));
		string signature = Convert.ToBase64String(hmac.ComputeHash(Encoding.UTF8.GetBytes("GET\n\n\n\nx-amz-date:" + date + "\n/example-bucket/TestFile.txt")));
		Assert.Equal("/example-bucket.s3.amazonaws.com/TestFile.txt", request.Url.AbsolutePath);
		Assert.True(DateTime.UtcNow - DateTime.Parse(date).ToUniversalTime() < TimeSpan.FromMinutes(1));
		Assert.Equal("AWS YOUR_AWS_ACCESS_KEY_ID:" + signature, request.Headers["Authorization"]);
		Assert.Contains("Received Response!!", Log);
		Assert.Contains("Text: hello", Log);
		Assert.Contains("Url: https://example-bucket.s3.amazonaws.com/TestFile.txt", Log);
	}
}
