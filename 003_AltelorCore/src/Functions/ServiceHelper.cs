/*
 * Posts a request object as JSON to a web service and, in the overloads with a result type, reads
 * the reply back as T. Each call builds its own HttpClient through GetHttpClient, with
 * gzip/deflate decompression and a timeout of 300 seconds unless one is passed. The two-argument
 * overloads only forward that default. A non-success status throws from EnsureSuccessStatusCode,
 * and IsWebException lets callers tell network failures apart from other errors.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Text;
using System.Threading.Tasks;

using Newtonsoft.Json;

namespace Altelor.Core.Functions
{
	public static class ServiceHelper
	{
		public static Task<T> SendAsync<TR, T>(Uri url, TR request)
			where T : new()
		{
			return SendAsync<TR, T>(url, request, 300);
		}

		/// <summary>
		/// The endpoint is json/reply/ followed by the text after the last dot of
		/// request.ToString(). For a type that does not override ToString, that is its short type
		/// name, so a request of type A.B.GetStock posts to json/reply/GetStock. Standard Uri
		/// resolution replaces the base address's last path segment unless the base ends with a
		/// slash.
		/// </summary>
		public static async Task<T> SendAsync<TR, T>(Uri url, TR request, int timeoutSeconds)
			where T : new()
		{
			using (var client = GetHttpClient(url, timeoutSeconds))
			{
				var relativeServiceSegment = $"json/reply/{request.ToString().Substring(request.ToString().LastIndexOf('.') + 1)}";

				HttpContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
				var target = new Uri(client.BaseAddress, relativeServiceSegment);
				using (var response = await client.PostAsync(target, content))
				{
					response.EnsureSuccessStatusCode();

					using (var stream = await response.Content.ReadAsStreamAsync())
					using (var streamReader = new StreamReader(stream))
					using (var jsonReader = new JsonTextReader(streamReader))
					{
						// T is read straight from the response stream, so the reply body is never
						// buffered as a whole string.
						return new JsonSerializer().Deserialize<T>(jsonReader);
					}
				}
			}
		}

		public static async Task SendAsync<TR>(Uri url, TR request)
		{
			await SendAsync(url, request, 300);
		}

		public static async Task SendAsync<TR>(Uri url, TR request, int timeoutSeconds)
		{
			using (var client = GetHttpClient(url, timeoutSeconds))
			{
				var relativeServiceSegment = $"json/reply/{request.ToString().Substring(request.ToString().LastIndexOf('.') + 1)}";

				HttpContent content = new StringContent(JsonConvert.SerializeObject(request), Encoding.UTF8, "application/json");
				var target = new Uri(client.BaseAddress, relativeServiceSegment);
				using (var response = await client.PostAsync(target, content))
				{
					response.EnsureSuccessStatusCode();
				}
			}
		}

		public static HttpClient GetHttpClient(Uri url)
		{
			return GetHttpClient(url, 300);
		}

		public static HttpClient GetHttpClient(Uri url, int timeoutSeconds)
		{
			var handler = new HttpClientHandler
			{
				AutomaticDecompression = DecompressionMethods.GZip | DecompressionMethods.Deflate
			};

			return new HttpClient(handler)
			{
				BaseAddress = url,
				Timeout = TimeSpan.FromSeconds(timeoutSeconds)
			};
		}

		/// <summary>
		/// Sends the body synchronously to url + path with the given headers and timeout (ms) and
		/// returns the response text, or null with errorMsg set when the call fails.
		/// </summary>
		public static string ConnectAPIResponse(string url, string path, string method, bool isXml, Dictionary<string, string> headers, int timeout, string body, out string errorMsg)
		{
			errorMsg = null;
			try
			{
				var request = (HttpWebRequest)WebRequest.Create(url + path);
				request.Method = method;
				request.Timeout = timeout;
				request.ContentType = isXml ? "text/xml; charset=utf-8" : "application/json";
				foreach (var header in headers)
					request.Headers[header.Key] = header.Value;
				if (!string.IsNullOrEmpty(body))
				{
					var bytes = Encoding.UTF8.GetBytes(body);
					using (var stream = request.GetRequestStream())
						stream.Write(bytes, 0, bytes.Length);
				}
				using (var response = request.GetResponse())
				using (var reader = new StreamReader(response.GetResponseStream()))
					return reader.ReadToEnd();
			}
			catch (WebException ex) when (ex.Response != null)
			{
				using (var reader = new StreamReader(ex.Response.GetResponseStream()))
					errorMsg = ex.Message + " " + reader.ReadToEnd();
			}
			catch (Exception ex)
			{
				errorMsg = ex.Message;
			}
			return null;
		}

		/// <summary>
		/// Counts three cases as a web failure. The first is a TaskCanceledException whose own
		/// token was not cancelled, or whose inner exception is a TimeoutException: the two ways an
		/// HttpClient timeout shows up. The second is an HttpRequestException. The third is any
		/// exception whose full text, inner exceptions included, mentions SocketException,
		/// IOException or UnknownHostException.
		/// </summary>
		public static bool IsWebException(Exception ex)
		{
			if (ex is TaskCanceledException cancelEx)
			{
				if (!cancelEx.CancellationToken.IsCancellationRequested || cancelEx.InnerException is TimeoutException)
				{
					return true;
				}
			}

			if (ex is HttpRequestException
				|| ex.ToString().Contains("SocketException")
				|| ex.ToString().Contains("IOException")
				|| ex.ToString().Contains("UnknownHostException"))
			{
				return true;
			}

			return false;
		}
	}
}
