/*
 * Runs one HTTP request that starts as soon as the object is constructed, and exposes its result
 * through properties that callers poll. Two callbacks update the shared fields: the progress
 * callback records byte counts, and the completion callback stores the body or an error text and
 * then sets isDone. Callers wait for isDone, then read Bytes or Error. BestZip passes byte buffers
 * straight to ZlibStream for compression and decompression.
 */
using BestHTTP.Decompression.Zlib;
using System;

namespace BestHTTP
{
	public class BestWWW
	{
		#region Fields

		bool m_isDone = false;

		int m_bytesDownloaded;
		int m_downloadLength;
		string m_error;
		byte[] m_bytes;
		string m_url;
		HTTPRequest request;


		#endregion
		public bool isDone
		{ 
			get { return this.m_isDone; }
		}

		public int BytesDownloaded
		{ 
			get { return this.m_bytesDownloaded; }
		}

		public int DownLoadLength
		{
			get { return this.m_downloadLength; }
		}

		public string Error
		{ 
			get { return this.m_error; }
		}


		public byte[] Bytes
		{ 
			get { return this.m_bytes; }
		}



		public BestWWW(string url)
		{
			
			// Defaults are keep-alive on, cache disabled and a timeout of 0, which leaves the
			// request's own timeout unchanged.
			Constructor(url, true, true, 0);
		}
		public BestWWW(string url,bool isKeepAlive,bool disableCache,double timeOutSec)
		{
			
			Constructor(url, isKeepAlive, disableCache, timeOutSec);
		}

		void Constructor(string url, bool isKeepAlive, bool disableCache, double timeOutSec)
		{
			m_url = url;
			request = new HTTPRequest(new Uri(url), isKeepAlive, disableCache, OnfragmentDownloaded);
			request.OnProgress = OnDownloadProgress; 
            // Only a positive value overrides the timeout.
            if (timeOutSec > 0)
                request.Timeout = TimeSpan.FromSeconds(timeOutSec);

			// With streaming off, the whole body arrives in resp.Data in one callback. A streamed
			// response is turned into an error further down.
			request.UseStreaming = false;
			request.StreamFragmentSize = 1 * 1024;
			HTTPManager.SendRequest(request);
		}
			

		void OnfragmentDownloaded(HTTPRequest req, HTTPResponse resp) {

			// A null response means the request ended without an answer. The error text holds the
			// request state and, if there is one, the exception's stack trace.
			if (resp == null)
			{
				m_error = "Download error, HTTPRequestState:" + req.State + ", StackTrace:";
				if (req.Exception != null)
					m_error += req.Exception.StackTrace;

				m_isDone = true;
				return;
			}


			if (!resp.IsStreamed) {
				if (resp.IsSuccess) {
					// This copies the last reported total length. If no progress callback ran,
					// both counts stay 0.
					m_bytesDownloaded = m_downloadLength;
					m_bytes = resp.Data;
				} else {
					m_error = "StatusCode:" + resp.StatusCode;
				}
				m_isDone = true;
				return;
			}

			m_error = "error  please use request.UseStreaming = false!!!";
			m_isDone = true;

		}

		void OnDownloadProgress(HTTPRequest request, int downloaded, int length) {
			m_bytesDownloaded = downloaded;
			m_downloadLength = length;
		}


		/// <summary>
		/// Resets the progress and result fields, but leaves m_error, m_url and the request
		/// untouched.
		/// </summary>
		public void Dispose() {
			m_isDone = false;
			m_bytesDownloaded = 0;
			m_downloadLength = 0;
			m_bytes = null;
		}
	}

	public static class BestZip
	{

		public static byte[] CompressBuffer(byte[] b)
		{
			return ZlibStream.CompressBuffer(b);
		}
		public static byte[] UncompressBuffer(byte[] compressed)
		{
			return ZlibStream.UncompressBuffer(compressed);
		}
	}
}
