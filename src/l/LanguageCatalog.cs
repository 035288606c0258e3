using System;
using System.Collections.Generic;
using System.Net;
using System.Xml;
using ConfigStorage;
using DreamboxPlayer;

namespace l
{
	/// <summary>
	/// The box's web interface, reached with the web login: its service lists, streams, power
	/// states, zap, recording and programme guide, and the translator that names audio tracks.
	/// </summary>
	public class LanguageCatalog
	{
		// Service reference flags: a directory (bouquet) and a marker.
		private const int DirectoryFlag = 1;
		private const int MarkerFlag = 64;

		private Configuration configuration;
		private int kind;

		public LanguageCatalog(Configuration configuration, int kind)
		{
			this.configuration = configuration;
			this.kind = kind;
		}

		/// <summary>
		/// The bouquet list of the TV kind for kind 0, otherwise of the radio kind.
		/// </summary>
		private string RootReference
		{
			get { return string.Format("1:7:{0}:0:0:0:0:0:0:0:FROM BOUQUET \"bouquets.{1}\" ORDER BY bouquet", kind == 0 ? 1 : 2, kind == 0 ? "tv" : "radio"); }
		}

		/// <summary>
		/// A bouquet (or the root list, for an empty reference) gives true and its services; a
		/// marker gives false and an empty list; a channel gives false and no list. A box that
		/// does not answer gives false and an empty list.
		/// </summary>
		public KeyValuePair<bool, List<ChannelItem>> GetServices(string reference)
		{
			int flags = DirectoryFlag;
			if (!string.IsNullOrEmpty(reference))
			{
				string[] fields = reference.Split(':');
				if (fields.Length < 2 || !int.TryParse(fields[1], out flags))
				{
					flags = 0;
				}
			}
			if ((flags & MarkerFlag) != 0)
			{
				return new KeyValuePair<bool, List<ChannelItem>>(false, new List<ChannelItem>());
			}
			if ((flags & DirectoryFlag) == 0)
			{
				return new KeyValuePair<bool, List<ChannelItem>>(false, null);
			}
			List<ChannelItem> services = new List<ChannelItem>();
			XmlDocument list = Request("/web/getservices?sRef=" + Uri.EscapeDataString(string.IsNullOrEmpty(reference) ? RootReference : reference));
			if (list == null)
			{
				return new KeyValuePair<bool, List<ChannelItem>>(false, services);
			}
			foreach (XmlElement service in list.GetElementsByTagName("e2service"))
			{
				services.Add(new ChannelItem(Text(service, "e2servicename"), Text(service, "e2servicereference")));
			}
			return new KeyValuePair<bool, List<ChannelItem>>(true, services);
		}

		/// <summary>
		/// The channel's stream URL from the box's playlist, with the stream login put into it.
		/// </summary>
		public KeyValuePair<bool, string> GetStreamUrl(string name, string reference)
		{
			try
			{
				string playlist = Client().DownloadString(BoxUrl("/web/stream.m3u?ref=" + Uri.EscapeDataString(reference) + "&name=" + Uri.EscapeDataString(name)));
				foreach (string line in playlist.Split('\r', '\n'))
				{
					string url = line.Trim();
					if (url.Length == 0 || url.StartsWith("#"))
					{
						continue;
					}
					if (!string.IsNullOrEmpty(configuration.StreamUsername))
					{
						url = url.Replace("://", "://" + Uri.EscapeDataString(configuration.StreamUsername) + ":" + Uri.EscapeDataString(configuration.StreamPassword) + "@");
					}
					return new KeyValuePair<bool, string>(true, url);
				}
			}
			catch (Exception)
			{
			}
			return new KeyValuePair<bool, string>(false, null);
		}

		public bool SetPowerState(PowerAction action)
		{
			return Request("/web/powerstate?newstate=" + (int)action) != null;
		}

		public bool Zap(string reference)
		{
			return Request("/web/zap?sRef=" + Uri.EscapeDataString(reference)) != null;
		}

		/// <summary>
		/// Zaps the box to the track's channel and records it there.
		/// </summary>
		public bool RecordNow(TrackInfo track)
		{
			return Zap(track.Reference) && Request("/web/recordnow") != null;
		}

		/// <summary>
		/// The channel's now-running programme: title, start and end time, description; null when
		/// the box does not tell.
		/// </summary>
		public string[] GetNowEvent(string reference)
		{
			XmlDocument events = Request("/web/epgservicenow?sRef=" + Uri.EscapeDataString(reference));
			XmlElement now = events == null ? null : events.GetElementsByTagName("e2event")[0] as XmlElement;
			if (now == null)
			{
				return null;
			}
			long start, duration;
			long.TryParse(Text(now, "e2eventstart"), out start);
			long.TryParse(Text(now, "e2eventduration"), out duration);
			DateTime begin = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc).AddSeconds(start).ToLocalTime();
			return new string[] { Text(now, "e2eventtitle"), begin.ToString("HH:mm") + " - " + begin.AddSeconds(duration).ToString("HH:mm"), Text(now, "e2eventdescription") };
		}

		/// <summary>
		/// Looks the text up in the translation cache and, on a miss, asks the translator and
		/// keeps its answer there. A failure gives the text back unchanged.
		/// </summary>
		public string Translate(string text, string language)
		{
			try
			{
				TranslateCacheLoader loader = new TranslateCacheLoader();
				TranslateCache cache;
				loader.LoadCache(out cache);
				foreach (TranslateCacheEntry entry in cache.Entries)
				{
					if (entry.SourceText == text && entry.DestLang == language)
					{
						return entry.TranslatedText;
					}
				}
				XmlDocument answer = new XmlDocument();
				answer.LoadXml(new WebClient().DownloadString(string.Format(configuration.TranslateUrl, Uri.EscapeDataString(text), Uri.EscapeDataString(language))));
				string translated = answer.DocumentElement.InnerText;
				cache.Entries.Add(new TranslateCacheEntry(text, language, translated));
				loader.SaveCache(cache);
				return translated;
			}
			catch (Exception)
			{
				return text;
			}
		}

		private WebClient Client()
		{
			WebClient client = new WebClient();
			client.Credentials = new NetworkCredential(configuration.Username, configuration.Password);
			client.Encoding = System.Text.Encoding.UTF8;
			return client;
		}

		private string BoxUrl(string path)
		{
			return "http://" + configuration.Address + path;
		}

		private XmlDocument Request(string path)
		{
			try
			{
				XmlDocument document = new XmlDocument();
				document.LoadXml(Client().DownloadString(BoxUrl(path)));
				return document;
			}
			catch (Exception)
			{
				return null;
			}
		}

		private static string Text(XmlElement element, string name)
		{
			XmlElement child = element[name];
			return child == null ? string.Empty : child.InnerText;
		}
	}
}
