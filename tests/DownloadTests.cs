using System;
using System.IO;
using System.Net;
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

	[Fact]
	public void CleaningTheCacheDownloadsLevels5To14InTurnAndCachesWhatItGets()
	{
		string web = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()) + "/";
		string level6 = AdditionalContentDownloader.GetLevelDownloadURL(6);
		string file = web + new Uri(level6).Host + new Uri(level6).AbsolutePath;
		Directory.CreateDirectory(Path.GetDirectoryName(file));
		File.WriteAllText(file, "UnityFS bundle");
		Load("Main Menu");
		EngineHost.WebRoot = new Uri(web).AbsoluteUri;

		GameObject.Find("OptionsButton").SendMessage("OnClick");
		EngineHost.Run(1f);
		GameObject.Find("CleanCacheButton").SendMessage("OnClick");
		RunUntil(() => Log.Split("Could not find").Length == 11);
		EngineHost.Run(0.2f);

		Assert.Contains("Download coroutine started", Log);
		Assert.Equal(1f, PlayerPrefs.GetFloat(level6));
		Assert.True(Caching.IsVersionCached(level6, 2));
		for (int i = 5; i < 15; i++)
			Assert.Equal(i == 6 ? 1f : 0f, PlayerPrefs.GetFloat(AdditionalContentDownloader.GetLevelDownloadURL(i), -1f));
		Assert.True(Log.IndexOf("DLC_ANDROID_05") < Log.IndexOf("DLC_ANDROID_14"));
		Assert.Contains("WWW Error: Could not find", Log);
		Assert.Contains("for URL: https://example-bucket.s3.amazonaws.com/TestFile.txt", Log);
		Caching.CleanCache();
		Directory.Delete(web, true);
	}

	// The S3 GET carries its date in x-amz-date and "AWS key:signature", the signature the Base64
	// HMAC-SHA1 of "GET\n\n\n\nx-amz-date:DATE\n/BUCKET/FILE" under the secret key.
	[Fact]
	public void SignsTheS3RequestWithHmacSha1AndLogsTheResponse()
	{
		HttpListener server = new HttpListener();
		int port = 40000 + Environment.ProcessId % 20000;
		server.Prefixes.Add("http://127.0.0.1:" + port + "/");
		server.Start();
		EngineHost.WebRoot = "http://127.0.0.1:" + port + "/";
		var got = server.GetContextAsync();
		Load("Main Menu");
		RunUntil(() => got.IsCompleted);
		HttpListenerRequest request = got.Result.Request;
		byte[] body = Encoding.UTF8.GetBytes("hello");
		got.Result.Response.OutputStream.Write(body, 0, body.Length);
		got.Result.Response.Close();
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
