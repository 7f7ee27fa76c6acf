/*
 * Holds the shared ad list that AdClick shows. Awake builds one AdData per DestArray entry, each
 * with a bundled texture and a link built from LocalDestUrl. Start keeps the component across
 * scene loads and starts ParseXml. ParseXml downloads an XML feed, reads a global display flag,
 * and adds, updates or hides entries per gamead block. The three pickers choose random indices and
 * record them in DisplayIndex, which GetNextAd uses to avoid repeating the last pick.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class ManageAd : UnityEngine.MonoBehaviour
{
	// Fields
		public Texture2D[] LocalTex = new Texture2D[9];
		public List<AdData> AdList = new List<AdData>();
		private int AdIndex = -1;
		public string xmlstr=string.Empty;
		public bool globladis = true;
		
		/// <summary>
		/// Name of this game; GetNextAd and GetExistDisplay never pick an entry with this name, and
		/// ParseXml skips it when it is marked to display.
		/// </summary>
		private string srcid="3d_ludo";
		private string[] DestArray = new string[9]{
			"bomb_expert",
			"feed_me",
			"unblock_car",
			"tomb_jewels",
			"all",
			"light_up",
			"3d_bowling",
			"darts_man",
			"bmx_monkey"
		};
		
		private string LocalDestUrl ="http://www.gamepromo.example/unity/from_gamead.php?";
		private int DisplayIndex = -1;
		// Methods
		public class AdData
		{
			public string name;
			public string picurl;
			public string adurl;
			public Texture2D adtex;
			public Texture2D localtex;
			public bool bDisplay;
		}
		
		private void Awake ()
		{
			for(int i=0;i<DestArray.Length;i++)
			{
				AdData tmpad = new AdData();
				tmpad.name = DestArray[i];
				tmpad.picurl = string.Empty;
				// For "feed_me" the link is LocalDestUrl followed by srcid=3d_ludo&destid=feed_me.
				tmpad.adurl = LocalDestUrl+"srcid="+srcid+"&destid="+tmpad.name;
				tmpad.localtex = LocalTex[i];
				tmpad.adtex = null;
				tmpad.bDisplay = true;
				AdList.Add(tmpad);
			}
		}
		
		private void Start ()
		{
			// Keeping the component across scene loads lets the list and downloaded textures carry
			// over.
			DontDestroyOnLoad(this);
			globladis = true;
			StartCoroutine(ParseXml());
		}
	
		private void Update ()
		{
	
		}
	
		/// <summary>
		/// Draws random indices until one differs from the last DisplayIndex, is marked to display
		/// and is not this game. Random.Range with ints excludes the upper bound, so every list
		/// index can be drawn.
		/// </summary>
		public int GetNextAd ()
		{
			while(true)
			{
				int i = UnityEngine.Random.Range(0,AdList.Count);
				if (i != DisplayIndex && AdList[i].bDisplay && AdList[i].name != srcid)
				{
					DisplayIndex = i;
					return i;
				}
			}
		}
		
		/// <summary>
		/// Draws only among the first DestArray.Length entries, those built in Awake with local
		/// textures, and ignores bDisplay, so AdClick.Start always has a localtex to show.
		/// </summary>
		public int GetExistDisplay()
		{
			while(true)
			{
			int i=UnityEngine.Random.Range(0,DestArray.Length);
			if(AdList[i].name != srcid)
			{
				DisplayIndex = i;
				break;
			}
			}
			return DisplayIndex;
		}
		
		/// <summary>
		/// Draws any entry marked to display; unlike GetNextAd it may repeat the last pick.
		/// </summary>
		public int GetDisplay ()
		{
			while(true)
			{
				DisplayIndex = UnityEngine.Random.Range(0,AdList.Count);
				if (AdList[DisplayIndex].bDisplay)
				{
					return DisplayIndex;
				}
			}
		}
		
		/// <summary>
		/// Returns the first entry with that exact name, or null when none matches.
		/// </summary>
		private AdData FindAd (string name)
		{
			for(int i=0;i<AdList.Count;i++)
			{
				if (AdList[i].name == name)
				{
					return AdList[i];
				}
			}
			return null;
		}
		
		/// <summary>
		/// Reads the feed with plain string searches rather than an XML parser. Each value is the
		/// text between an opening and closing tag, trimmed; the added constant is the opening
		/// tag's length, for example 7 for "&lt;adurl&gt;".
		/// </summary>
		private System.Collections.IEnumerator ParseXml ()
		{
			WWW www = new WWW("http://gamead.gamepromo.example/web_ad/ad.xml");
			yield return www;
			
			if(www.error != null)
			{
				yield return null;
			}
			else if(www.isDone)
			{
				xmlstr = www.text;
				if (xmlstr.Length<=0)
				{
					yield break;
				}
				int posstart=0;
				string glurl = string.Empty;
				if (xmlstr.IndexOf("</allavel>",posstart)<0)
				{
					yield break;
				}
				posstart = 0;
				int pos1 = xmlstr.IndexOf("<adurl>",posstart);
				int pos2 = xmlstr.IndexOf("</adurl>",posstart);
				glurl = xmlstr.Substring(pos1+7,pos2-pos1-7);
				glurl = glurl.Trim();
				
				// The first display tag in the feed is the global switch. Any text containing
				// "false" turns ads off, and parsing then continues a frame later.
				pos1 = xmlstr.IndexOf("<display>",posstart);
				pos2 = xmlstr.IndexOf("</display>",posstart);
				string tempgl = xmlstr.Substring(pos1+9,pos2-pos1-9);
				tempgl = tempgl.Trim();
				if(tempgl.IndexOf("false") >= 0)
				{
					globladis = false;
					yield return null;
				}else{
					globladis = true;
				}
				while(true)
				{
					// Field tags are searched from this gamead's start, so each value is the first
					// one after it. posstart++ moves past the current tag, so the next search
					// finds the following block.
					posstart = xmlstr.IndexOf("<gamead>",posstart);
					
					if (posstart<0)
					{
						break;
					}
					
					pos1 = xmlstr.IndexOf("<display>",posstart);
					pos2 = xmlstr.IndexOf("</display>",posstart);
					string display= xmlstr.Substring(pos1+9,pos2-pos1-9);
					display = display.Trim();
					
					// Only exactly "true" shows an entry; anything else hides an existing entry
					// with that name.
					if (display == "true")
					{
						pos1 = xmlstr.IndexOf("<name>",posstart);
						pos2 = xmlstr.IndexOf("</name>",posstart);
						string namestr= xmlstr.Substring(pos1+6,pos2-pos1-6);
						namestr = namestr.Trim();
						
						
						if (namestr == srcid)
						{
							posstart++;
							continue;
						}
						
						pos1 = xmlstr.IndexOf("<picurl>",posstart);
						pos2 = xmlstr.IndexOf("</picurl>",posstart);
						string picurl= xmlstr.Substring(pos1+8,pos2-pos1-8);
						picurl = picurl.Trim();
						
						
						pos1 = xmlstr.IndexOf("<desturl>",posstart);
						pos2 = xmlstr.IndexOf("</desturl>",posstart);
						string urlstr= xmlstr.Substring(pos1+9,pos2-pos1-9);
						urlstr = urlstr.Trim();
						
						if(urlstr.Length==0)
						{
							// An empty desturl falls back to the feed-wide adurl with this game's
							// srcid and the entry name as destid.
							urlstr = glurl+"?srcid="+srcid+"&destid="+namestr;
						}
						
						AdData ad1 = FindAd(namestr);
						
						if (ad1 == null)
						{
							// Entries new to the feed have no local texture, so AdClick has to
							// download their picurl.
							ad1 = new AdData();
							ad1.name = namestr;
							ad1.picurl = picurl;
							ad1.adurl = urlstr;
							ad1.localtex = null;
							ad1.adtex = null;
							ad1.bDisplay = true;
							AdList.Add(ad1);
						}
						else
						{
							ad1.adurl = urlstr;
							// Clearing adtex makes AdClick download the feed's picture again for
							// this entry.
							ad1.adtex = null;
							ad1.picurl = picurl;
						}
					}
					else
					{
						pos1 = xmlstr.IndexOf("<name>",posstart);
						pos2 = xmlstr.IndexOf("</name>",posstart);
						string namestr= xmlstr.Substring(pos1+6,pos2-pos1-6);
						namestr = namestr.Trim();
						AdData ad1 = FindAd(namestr);
						if (ad1 != null)
						{
							ad1.bDisplay = false;
						}
					}
					posstart++;	
				}	
			}
			yield return null;
		}
		
		
}
