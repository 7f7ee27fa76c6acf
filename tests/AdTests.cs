/*
 * Checks the promo banner and the ad list of the ManageAd component on the object tagged adweb.
 * Feed serves nothing, the folder under stubs/adserver/site, or an edited copy of its ad.xml. Each
 * test wraps the start in a Feed, so the ad list is read while the HTTP proxy points at that
 * server.
 */
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The promo banner and the remote ad list, through the feed stand-in.</summary>
public class AdTests
{
	const string Bundled = "http://www.gamepromo.example/unity/from_gamead.php?srcid=3d_ludo&destid=";

	static ManageAd Ads => GameObject.FindWithTag("adweb").GetComponent<ManageAd>();

	static ManageAd.AdData Ad (string name)
	{
		// List.Find gives null for a name that is not in the list, which the check on this game's
		// own entry relies on.
		return Ads.AdList.Find(a => a.name == name);
	}

	static string Shown => Play.Find<MeshRenderer>("AdBanner").material.mainTexture.name;

	[Fact]
	public void Banner_shows_a_bundled_ad_swaps_after_5s_then_every_20s_and_a_tap_opens_the_shown_link ()
	{
		// With no folder, the proxy points at a port where nothing listens, so the banner runs on
		// the bundled list.
		using (new Feed(null)) Play.ToMatch();
		string first = Shown;
		Assert.NotNull(Ad(first).localtex);
		// Traced swap times: the first ad is still shown at 4.5 s and replaced by 5.5 s. The
		// second ad stays through 24.5 s and is gone by 26 s, which brackets the swap at 25 s.
		Play.Do("wait 4.5");
		Assert.Equal(first, Shown);
		Play.Do("wait 1");
		string second = Shown;
		Assert.NotEqual(first, second);
		Play.Do("wait 19");
		Assert.Equal(second, Shown);
		Play.Do("wait 1.5");
		Assert.NotEqual(second, Shown);
		// A press over the banner scales its sprite to 1.1, and the release opens the bundled link
		// followed by the name of the shown ad.
		Engine.Pointer = Host.PointOf("AdBanner", 1).Value;
		Engine.Frame();
		Engine.Frame(down: true);
		Assert.Equal(1.1f, Play.Find<exSprite>("AdBanner").scale.x);
		Engine.Frame(up: true);
		Assert.Equal(new[] { "open url: " + Bundled + Shown }, Engine.TakeEvents().Where(e => e.StartsWith("open")));
		// Once the shown ad has a market link, a tap opens nothing.
		Ad(Shown).adurl = "market://details?id=" + Shown;
		Assert.DoesNotContain(Play.Do("tap AdBanner"), e => e.StartsWith("open"));
	}

	[Fact]
	public void The_feed_turns_ads_off_adds_new_ones_relinks_known_ones_and_skips_this_game ()
	{
		using (new Feed(Play.Repo("stubs/adserver/site")))
		{
			Play.Start();
			Assert.True(Ads.globladis);
			Assert.Null(Ad("3d_ludo"));
			Assert.False(Ad("bomb_expert").bDisplay);
			Assert.Equal("https://www.gamepromo.example/games/feed_me", Ad("feed_me").adurl);
			Assert.Equal("http://www.gamepromo.example/unity/from_gamead.php?srcid=3d_ludo&destid=sky_hopper", Ad("sky_hopper").adurl);
			// Over 300 draws, GetNextAd never returns the index of the ad that the feed switched
			// off.
			int off = Ads.AdList.IndexOf(Ad("bomb_expert"));
			Assert.DoesNotContain(off, Enumerable.Range(0, 300).Select(i => Ads.GetNextAd()));

			Play.Do("tap ButPlay", "tap Page1", "tap Page2");
			// Only sky_hopper may show when NextBut loads the match, and the banner later shows
			// sky_hopper.png. Every ad is allowed again right after the load.
			Ads.AdList.ForEach(a => a.bDisplay = a.name == "sky_hopper");
			Play.Do("tap NextBut");
			Ads.AdList.ForEach(a => a.bDisplay = true);
			Assert.Contains("log: End Download OK:sky_hopper", Play.Do("wait 5.5"));
			Assert.Equal("sky_hopper.png", Shown);
		}
	}

	[Fact]
	public void A_false_global_switch_hides_the_banner ()
	{
		string xml = File.ReadAllText(Play.Repo("stubs/adserver/site/web_ad/ad.xml"));
		// The replace matches only a display element followed by a newline, a tab and the gamead
		// element, so the served file's layout must stay exactly as it is.
		using (new Feed(Feed.With(xml.Replace("<display>true</display>\n\t<gamead>", "<display>false</display>\n\t<gamead>"))))
			Play.ToMatch();
		Assert.False(Ads.globladis);
		Assert.Null(GameObject.Find("AdBanner"));
	}

	[Theory]
	[InlineData(true)]
	[InlineData(false)]
	public void A_truncated_feed_or_none_keeps_the_bundled_list (bool truncated)
	{
		string xml = File.ReadAllText(Play.Repo("stubs/adserver/site/web_ad/ad.xml"));
		// Dropping that closing tag leaves the XML without the element's end. With a truncated
		// feed or no feed, the nine bundled ads stay, all shown and linked as Bundled plus their
		// name.
		using (new Feed(truncated ? Feed.With(xml.Replace("</allavel>", "")) : null))
			Play.Start();
		Assert.Equal(9, Ads.AdList.Count);
		Assert.All(Ads.AdList, a => Assert.True(a.bDisplay && a.adurl == Bundled + a.name));
		Assert.True(Ads.globladis);
	}
}
