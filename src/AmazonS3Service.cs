using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;
using System;

/// <summary>
/// Sends one signed GET for a file in BUCKET on start and logs the response text and URL.
/// </summary>
public class AmazonS3Service : MonoBehaviour
{
	#region attributes
		
	// bucket name -- modify as needed
	private static readonly string BUCKET = "example-bucket";
	
	// your access key and secret access key
    private static readonly string AWS_ACCESS_KEY_ID = "YOUR_AWS_ACCESS_KEY_ID";
    private static readonly string AWS_SECRET_ACCESS_KEY = "YOUR_AWS_SECRET_ACCESS_KEY";
 
	// AWS S3 locator
    private static readonly string AWS_S3_URL = "https://" + BUCKET + ".s3.amazonaws.com/";
	
	#endregion
	
		
	// Use this for initialization
	void Start()
	{
		// Runs once per enabled instance, so every copy of this component in a scene sends its own
		// request.
		SendAmazonS3Request("TestFile.txt");
	}
	
	// Send AWS S3 REST request
	private void SendAmazonS3Request(string filePath)
	{
				
 		// build request headers
        Hashtable headers = new Hashtable();
 		
 		// add date header
        string sDate = DateTime.UtcNow.ToString("ddd, dd MMM yyyy HH:mm:ss ", CultureInfo.InvariantCulture) + "GMT";
        // The timestamp goes in x-amz-date instead of Date, so the Date line in the string to sign
        // stays empty. It must be the same string used in the signature below, or the signature
        // will not match.
        headers.Add("x-amz-date", sDate);

        // build string to sign
        string sToSign = "GET\n\n\n\nx-amz-date:" + sDate + "\n" + "/" + BUCKET + "/" + filePath; 
 
 		// compute signature from string to sign and secret access key
        UTF8Encoding encoding = new UTF8Encoding();
        // HMAC-SHA1 over the UTF-8 string to sign, keyed with the secret key. The Base64 digest
        // becomes the part of the Authorization value after the colon.
        HMACSHA1 hmac = new HMACSHA1();
        hmac.Key = encoding.GetBytes(AWS_SECRET_ACCESS_KEY);
        byte[] bytes = encoding.GetBytes(sToSign);
        byte[] computedHash = hmac.ComputeHash(bytes);
        string signature = Convert.ToBase64String(computedHash);
 
 		// add auth header
        headers.Add("Authorization", "AWS " + AWS_ACCESS_KEY_ID + ":" + signature);
 
        // build URL and submit WWW request
 		
 		// build URL
        string url = AWS_S3_URL + filePath;
       
		// submit WWW request
        WWW www = new WWW(url, null, headers);
		
		// wait for response
        StartCoroutine(WaitForRequest(www));
	
	}
	
	// wait for HTTP response
	private IEnumerator WaitForRequest(WWW www)
	{
		
		// yield to WWW response
        yield return www;
 
        // check for errors
        if (www.error == null)
        {
			
			// call response parser
			ParseResponse(www.text, www.url);
        }
        else
        {
			// log WWW error message
            Debug.Log("WWW Error: " + www.error + " for URL: " + www.url);
        }
		
	}
	
	// parses web request response
	private void ParseResponse(string text, string url)
	{
		
		// tests response
		
		Debug.Log("Received Response!!");
		Debug.Log("Text: " + text);
		Debug.Log("Url: " + url);
		
	}
}
