/*
 * Downloads a page from a fixed local debug endpoint, optionally with a build-projects query, and
 * returns only the text between two HTML comment markers.
 */
using System;
using System.Net;

namespace GarraLia.Remote
{
	// http://127.0.0.1:7080/debug/remote
	public class RemoteConnection
	{
		public string GetJSONAttraction()
		{
			return this.GetJSON("http://127.0.0.1:7080/debug/remote");
		}	
		
		public string GetJSONBuildingProjects()
		{
			return this.GetJSON("http://127.0.0.1:7080/debug/remote?buildprojects=yes");
		}
		
		private string GetJSON(string url)
		{
			try
			{			
				WebClient client = new WebClient();
				String strJson = client.DownloadString(url);
				
				string jsonCommentStart = "<!-- REMOTE DATA -->";
				string jsonCommentEnd = "<!-- REMOTE DATA END -->";
				
				int startMarker = strJson.IndexOf(jsonCommentStart);
				int end = strJson.IndexOf(jsonCommentEnd);
				// A missing start marker, or an end marker placed before the start marker ends,
				// gives an empty string, the same result a WebException produces.
				if (startMarker < 0 || end < startMarker + jsonCommentStart.Length)
				{
					return "";
				}
				int start = startMarker + jsonCommentStart.Length;
				
				strJson = strJson.Substring(start, end - start);
				
				return strJson;
			}
			catch (WebException e)
			{
				return "";
			}
		}
	}
}
