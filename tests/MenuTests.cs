/*
 * Drives the Setup scene and the helps tutorial through Play. It checks the seat values on setup,
 * the seat buttons' sprites, scene changes and the calls made to gamead. A seat reads 0 after an
 * Off tap and 2 after a Computer tap.
 */
using UnityEngine;
using Xunit;

/// <summary>The menu and the tutorial, played from the host.</summary>
public class MenuTests
{
	[Fact]
	public void A_seat_button_stores_its_choice_selects_only_itself_and_the_choice_survives_a_trip_away ()
	{
		Play.Start();
		// A seat tap reports only the menu sound.
		Assert.Equal(new[] { "sound: menu" }, Play.Do("tap ComputerBut3"));
		Play.Do("tap OffBut1");
		Assert.Equal(new[] { 0, 2, 2, 0 }, new[] { Play.Setup.p1set, Play.Setup.p2set, Play.Setup.p3set, Play.Setup.p4set });
		Assert.Equal(new[] { "player_unsel", "computer_down", "off_unsel" }, new[] { Play.Sprite("PlayerBut3"), Play.Sprite("ComputerBut3"), Play.Sprite("OffBut3") });
		// The trip runs through the tutorial into the match, then MyMenu and Hintyes lead back to
		// Setup, where the choices and sprites are unchanged.
		Play.Do("tap ButPlay", "tap Page1", "tap Page2", "tap NextBut", "tap MyMenu", "tap Hintyes");
		Assert.Equal(new[] { 0, 2, 2, 0 }, new[] { Play.Setup.p1set, Play.Setup.p2set, Play.Setup.p3set, Play.Setup.p4set });
		Assert.Equal(new[] { "player_unsel", "computer_down", "off_unsel" }, new[] { Play.Sprite("PlayerBut3"), Play.Sprite("ComputerBut3"), Play.Sprite("OffBut3") });
		Assert.Equal("off_down", Play.Sprite("OffBut1"));
	}

	[Fact]
	public void A_press_on_a_seat_button_released_away_from_it_changes_nothing ()
	{
		Play.Start();
		Engine.Pointer = Host.PointOf("PlayerBut4", 1).Value;
		Engine.Frame();
		// The press and the release happen in separate frames. Moving the pointer to (5, 5) before
		// the release leaves seat 4 unchanged and logs no event, not even the sound.
		Engine.Frame(down: true);
		Engine.Pointer = new Vector3(5, 5, 0);
		Engine.Frame(up: true);
		Assert.Equal(0, Play.Setup.p4set);
		Assert.Equal("player_unsel", Play.Sprite("PlayerBut4"));
		Assert.Empty(Engine.TakeEvents());
	}

	[Fact]
	public void Play_gives_the_first_turn_to_the_first_seat_not_off_and_shows_the_tutorial_only_once ()
	{
		Play.Start();
		Play.Do("tap OffBut1");
		// With seat 1 off, the first turn goes to seat 2, and the first Play opens the tutorial.
		Assert.Equal(new[] { "sound: menu", "scene: helps" }, Play.Do("tap ButPlay"));
		Assert.Equal(2, Play.Setup.gTurn);
		Play.Do("tap Page1", "tap Page2", "tap NextBut", "tap MyMenu", "tap Hintyes");
		// Once the tutorial has been seen, Play loads Ludo directly.
		Assert.Contains("scene: Ludo", Play.Do("tap ButPlay"));
	}

	[Fact]
	public void Play_with_every_seat_off_stays_in_the_menu ()
	{
		Play.Start();
		// With seats 3 and 4 left as they start, turning off seats 1 and 2 leaves no seat to play.
		Play.Do("tap OffBut1", "tap OffBut2");
		Assert.Equal(new[] { "sound: menu" }, Play.Do("tap ButPlay"));
		Assert.Equal("Setup", Engine.Scene);
		// After one match and back to the menu, too.
		Play.ToMatch();
		// ToMatch starts afresh, so after returning to Setup both seats have to be turned off
		// again.
		Play.Do("tap MyMenu", "tap Hintyes", "tap OffBut1", "tap OffBut2");
		Assert.Equal(new[] { "sound: menu" }, Play.Do("tap ButPlay"));
		Assert.Equal("Setup", Engine.Scene);
	}

	[Fact]
	public void More_share_and_exit_reach_the_ad_service_and_exit_ends_the_program ()
	{
		Play.Start();
		Assert.Equal(new[] { "sound: menu", "gamead: CallMoreActivity" }, Play.Do("tap MorePlay"));
		Assert.Equal(new[] { "sound: menu", "gamead: CallShareApp" }, Play.Do("tap ShareBut"));
		Assert.False(Engine.QuitRequested);
		// CallAdSplash calls Application.Quit, which logs quit and sets QuitRequested.
		Assert.Equal(new[] { "sound: menu", "gamead: CallAdSplash", "quit" }, Play.Do("tap ExitBut"));
		Assert.True(Engine.QuitRequested);
	}

	[Fact]
	public void Each_tap_shows_the_next_page_and_on_the_last_only_NextBut_loads_the_match ()
	{
		Play.Start();
		Play.Do("tap ButPlay");
		MeshRenderer next = Play.Find<MeshRenderer>("NextBut");
		// NextBut's renderer starts disabled; a tap on it then only plays the sound and shows
		// Page2.
		Assert.False(next.enabled);
		Assert.Equal(new[] { "sound: menu" }, Play.Do("tap NextBut"));
		Assert.Null(GameObject.Find("Page1"));
		Assert.NotNull(GameObject.Find("Page2"));
		Play.Do("tap Page2");
		// After the last page NextBut is shown, the hint is gone, and a tap on Page3 does nothing.
		Assert.True(next.enabled);
		Assert.Null(GameObject.Find("Hint"));
		Assert.Empty(Play.Do("tap Page3"));
		// A release past the pages' edge, where the ray hits nothing, leaves NextBut usable.
		Assert.Empty(Play.Do("tap 900 600"));
		Assert.Equal("helps", Engine.Scene);
		Assert.Equal(new[] { "sound: menu", "scene: Ludo" }, Play.Do("tap NextBut"));
	}
}
