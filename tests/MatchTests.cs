/*
 * Plays whole matches through Play and checks seat setup, throws, moves, captures, winning and the
 * in-game menu. Most tests tap Off on seat 2 and Player on seat 3, so only seats 1 and 3 carry
 * pieces. Play.Roll fixes the throw by overwriting dice.drop while the dice spins, and Play.Place
 * puts pieces on chosen fields and roads. Results are read back from game's static fields and from
 * object positions in the scene.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The match, played from the host.</summary>
public class MatchTests
{
	static Vector3 At (string name)
	{
		return GameObject.Find(name).transform.position;
	}

	[Fact]
	public void Match_starts_with_each_active_seats_pieces_at_their_bases_and_the_view_follows_the_turn ()
	{
		Play.ToMatch("tap OffBut2", "tap PlayerBut3");
		Assert.Empty(Play.Pieces(2));
		Assert.Empty(Play.Pieces(4));
		foreach (piece1 p in Play.Pieces(1).Concat(Play.Pieces(3)))
			Assert.Equal(At("P" + p.gameObject.tag[1] + "Base" + p.baseField), p.transform.position);
		Assert.Equal(new[] { 1, 2, 3, 4 }, Play.Pieces(3).Select(p => p.baseField));
		Assert.Equal(1, game.turn);
		Assert.Equal((int)Mode.dice, game.gameMode);
		Assert.Equal(3, game.throwNo);
		Play.Game.ChangePlayer();
		// Three seconds after the change, the marker has moved to seat 3 and the camera pivot has
		// turned about half a turn around y.
		Play.Do("wait 3");
		Assert.Null(GameObject.Find("Marker1"));
		Assert.NotNull(GameObject.Find("Marker3"));
		Assert.InRange(GameObject.Find("CameraPivot").transform.localEulerAngles.y, 175f, 185f);
	}

	[Fact]
	public void Human_roll_spins_about_a_second_and_shows_one_to_six ()
	{
		Play.ToMatch();
		Assert.Contains("sound: dice", Play.Do("tap dice"));
		// At 0.8 s the dice is still spinning and throwNo is unchanged; by 1.2 s the shown result
		// equals drop.
		Play.Do("wait 0.8");
		Assert.Equal(3, game.throwNo);
		Play.Do("wait 0.4");
		Assert.InRange(game.diceNo, 1, 6);
		Assert.Equal(dice.drop, game.diceNo);
	}

	[Fact]
	public void Without_a_move_the_seat_throws_three_times_or_once_more_after_a_six_then_the_turn_passes ()
	{
		Play.ToMatch("tap OffBut2", "tap PlayerBut3");
		// Seat 1 has no piece out, so it gets three throws: throwNo starts at 3, reads 1 after two
		// misses, and the third miss passes the turn to seat 3.
		Play.Roll(3);
		Play.Roll(2);
		Assert.Equal(1, game.turn);
		Assert.Equal(1, game.throwNo);
		Play.Roll(1);
		Assert.Equal(3, game.turn);
		Assert.Equal((int)Mode.dice, game.gameMode);
		// With every seat 3 piece at pMode 2, the seat gets a single throw. A six renews it, here
		// twice, until a 4 hands the turn back to seat 1.
		foreach (piece1 p in Play.Pieces(3)) p.pMode = 2;
		Play.Roll(6);
		Assert.Equal(3, game.turn);
		Assert.Equal(1, game.throwNo);
		Play.Roll(6);
		Assert.Equal(3, game.turn);
		Play.Roll(4);
		Assert.Equal(1, game.turn);
		Play.Roll(6);
		// A six lets seat 1 bring a piece out, so the game waits for the player to select one.
		Assert.Equal((int)Mode.select, game.gameMode);
	}

	[Fact]
	public void A_six_brings_a_piece_out_capturing_on_the_start_field_and_throws_again ()
	{
		Play.ToMatch("tap OffBut2", "tap PlayerBut3");
		piece1 enemy = Play.Pieces(3)[2];
		// Seat 3's third piece sits on field 1, where seat 1's pieces come out, so the six both
		// brings a piece out and captures. The captured piece returns to P3Base3, which is its own
		// base.
		Play.Place(enemy, 1, 30);
		Play.Roll(6);
		string[] events = Play.Do("tap P1 2");
		piece1 p = Play.Pieces(1)[1];
		Assert.Equal(new[] { 1, 1 }, new[] { p.pMode, p.cField });
		Assert.Equal(At("Field1"), p.transform.position);
		Assert.Equal(new[] { 0, 0, 0 }, new[] { enemy.pMode, enemy.cField, enemy.road });
		Assert.Equal(At("P3Base3"), enemy.transform.position);
		Assert.Equal(1, game.f[1]);
		Assert.Contains("sound: walkstart", events);
		Assert.Contains("sound: eatother", events);
		Assert.Equal(1, game.turn);
		Assert.Equal((int)Mode.dice, game.gameMode);
		Assert.Equal(1, game.throwNo);
	}

	[Fact]
	public void A_piece_out_walks_hops_over_occupied_fields_captures_and_passes_the_turn ()
	{
		Play.ToMatch("tap OffBut2", "tap PlayerBut3");
		piece1[] mine = Play.Pieces(1);
		piece1 enemy = Play.Pieces(3)[0];
		Play.Place(mine[0], 3, 2);
		Play.Place(mine[1], 5, 4);
		Play.Place(enemy, 8, 35);
		Play.Roll(5);
		// Five steps take mine[0] from field 3 to field 8 (road 2 + 5 = 7), past field 5, which
		// mine[1] holds. Half a second in, the move list holds four entries.
		Play.Do("tap P1 1", "wait 0.5");
		Assert.Equal(4, mine[0].moveList.Count);
		Assert.Equal((int)Mode.move, game.gameMode);
		Play.Do("wait 1");
		Assert.Equal(new[] { 8, 7 }, new[] { mine[0].cField, mine[0].road });
		Assert.Equal(new[] { 0, 1 }, new[] { game.f[3], game.f[8] });
		// The capture on field 8 sends the seat 3 piece back to P3Base1, and without a six the
		// turn passes.
		Assert.Equal(At("P3Base1"), enemy.transform.position);
		Assert.Equal(0, enemy.pMode);
		Assert.Equal(3, game.turn);
	}

	[Fact]
	public void Near_home_a_piece_enters_its_home_column_by_exact_count_only ()
	{
		Play.ToMatch("tap OffBut2");
		piece1 p = Play.Pieces(1)[0];
		// From field 52 with road 39, a 5 would overshoot, so nothing moves. A 4 lands exactly on
		// 56 and sets pMode 2.
		Play.Place(p, 52, 39);
		Play.Roll(5);
		Assert.Equal(52, p.cField);
		Assert.Equal(1, game.turn);
		Play.Roll(4);
		Play.Do("tap P1 1", "wait 1");
		Assert.Equal(new[] { 56, 2 }, new[] { p.cField, p.pMode });
		Assert.Equal(1, game.f[56]);
	}

	[Fact]
	public void Cpu_seats_roll_score_and_move_until_one_wins ()
	{
		Play.ToMatch("tap ComputerBut1");
		// Up to 300 ten-second waits (3000 s of game time) give the CPU seats time to finish. The
		// winner must then have all four pieces at pMode 2.
		for (int i = 0; i < 300 && game.winner == 0; i++) Play.Do("wait 10");
		Assert.NotEqual(0, game.winner);
		Assert.Equal(4, Play.Pieces(game.winner).Count(p => p.pMode == 2));
	}

	[Fact]
	public void Four_pieces_home_win_the_camera_circles_the_winner_and_Menu_goes_back ()
	{
		Play.ToMatch("tap OffBut2");
		// Placing seat 1's four pieces on fields 53 to 56, with roads 40 to 43, completes a win at
		// once.
		for (int i = 0; i < 4; i++) Play.Place(Play.Pieces(1)[i], 53 + i, 40 + i);
		Assert.Contains("sound: win", Play.Do("wait 0.1"));
		Assert.Equal(1, game.winner);
		Play.Do("wait 5");
		Transform camera = GameObject.Find("Cam").transform;
		Assert.Same(GameObject.Find("Corner1").transform, camera.parent);
		// After 5 s the camera hangs under Corner1, 8 to 10 units from it, and it is still moving
		// a second later.
		Assert.InRange(Vector3.Distance(camera.position, At("Corner1")), 8f, 10f);
		Vector3 before = camera.position;
		Play.Do("wait 1");
		Assert.NotEqual(before, camera.position);
		Assert.Equal(new[] { "sound: menu", "gamead: CallGameAd", "scene: Setup" }, Play.Do("tap MyMenu"));
	}

	[Fact]
	public void In_game_menu_asks_before_going_to_the_menu_replaying_or_helping ()
	{
		Play.ToMatch("tap OffBut2");
		Play.Do("tap MyReplay");
		// Engine.GuiButtons records the style of each GUI.Button drawn, so a missing MyMenu shows
		// that the menu buttons are not drawn while the prompt is up.
		Assert.DoesNotContain(Engine.GuiButtons, b => b.Key == "MyMenu");
		Play.Do("tap Hintno");
		Assert.Contains(Engine.GuiButtons, b => b.Key == "MyMenu");
		// Replaying after a move resets seat 1's pieces to pMode 0 and clears field 5.
		Play.Place(Play.Pieces(1)[0], 5);
		Play.Do("tap MyReplay");
		Assert.Contains("scene: Ludo", Play.Do("tap Hintyes"));
		Assert.All(Play.Pieces(1), p => Assert.Equal(0, p.pMode));
		Assert.Equal(0, game.f[5]);
		Play.Do("tap MyHelp");
		Assert.Contains("scene: helps", Play.Do("tap Hintyes"));
		// The taps run through the tutorial into the match and then tap MyMenu, so Hintyes returns
		// to Setup.
		Play.Do("tap Page1", "tap Page2", "tap NextBut", "tap MyMenu");
		Assert.Equal(new[] { "sound: menu", "gamead: CallGameAd", "scene: Setup" }, Play.Do("tap Hintyes"));
	}
}
