using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using UnityEngine;

#pragma warning disable SYSLIB0014

/// <summary>
/// Plain blocking HTTP calls to the leaderboard server. A server error surfaces as a WebException
/// whose Message holds the status code, e.g. "(500) Internal Server Error".
/// </summary>
public class HTTP
{
    /// <summary>
    /// Applies the RANK_SERVER setting (e.g. "http://127.0.0.1:5080"): it replaces the scheme, host
    /// and port of the url, keeping the path and query exactly as given.
    /// </summary>
    static string Resolve(string url)
    {
        string server = Environment.GetEnvironmentVariable("RANK_SERVER");
        if (string.IsNullOrEmpty(server))
        {
            return url;
        }
        // A url without "://", or without a slash after the host, resolves to the server alone.
        int hostStart = url.IndexOf("://");
        int pathStart = hostStart < 0 ? -1 : url.IndexOf('/', hostStart + 3);
        string rest = pathStart < 0 ? "" : url.Substring(pathStart);
        // The rest starts with '/', so trimming avoids a double slash.
        return server.TrimEnd('/') + rest;
    }

    static string ReadBody(HttpWebRequest request)
    {
        // The using blocks close the response and stream even when reading throws.
        using (WebResponse response = request.GetResponse())
        using (StreamReader reader = new StreamReader(response.GetResponseStream(), Encoding.UTF8))
        {
            return reader.ReadToEnd();
        }
    }

    public static string Post(string url, Dictionary<string, string> form)
    {
        StringBuilder body = new StringBuilder();
        foreach (KeyValuePair<string, string> pair in form)
        {
            // Pairs are joined with '&', with key and value URL-encoded, in dictionary order.
            if (body.Length > 0)
            {
                body.Append('&');
            }
            body.Append(WebUtility.UrlEncode(pair.Key)).Append('=').Append(WebUtility.UrlEncode(pair.Value));
        }
        byte[] data = Encoding.UTF8.GetBytes(body.ToString());
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Resolve(url));
        request.Method = "POST";
        request.ContentType = "application/x-www-form-urlencoded; charset=utf-8";
        // Length in UTF-8 bytes, which can exceed the character count.
        request.ContentLength = data.Length;
        using (Stream stream = request.GetRequestStream())
        {
            stream.Write(data, 0, data.Length);
        }
        return ReadBody(request);
    }

    public static string GetHttpResponse(string url)
    {
        HttpWebRequest request = (HttpWebRequest)WebRequest.Create(Resolve(url));
        request.Method = "GET";
        return ReadBody(request);
    }
}
