/*
 * Calls the match's rule methods directly on a real Ludo scene reached through Play.ToMatch,
 * setting game's static fields by hand between calls. Match replaces game.f with a fresh array of
 * 57 zeros. Place writes the seat number into that array at the chosen field.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules the match rests on, tried on the pieces and scripts of a real "Ludo" scene.</summary>
public class RulesTests
{
	// Seat 1 human, seat 2 human, so no CPU acts between the calls.
	static void Match ()
	{
		Play.ToMatch("tap PlayerBut2");
		game.f = new int[57];
	}

	[Fact]
	public void Walk_skips_the_other_seats_home_columns_and_wraps_after_56 ()
	{
		Match();
		piece1 p2 = Play.Pieces(2)[0];
		// Seat 2 goes from field 24 to 30 and from field 51 to 1, while seat 1 goes on from field
		// 52 to 53.
		Assert.Equal(30, p2.GetTargetField(24, 2));
		Assert.Equal(1, p2.GetTargetField(51, 2));
		Assert.Equal(53, Play.Pieces(1)[0].GetTargetField(52, 1));
		p2.cField = 50;
		game.diceNo = 6;
		p2.CreateMoveList();
		// From field 50 with a six, seat 2's steps run 51, 52 and then 1 to 4, never entering 53.
		Assert.Equal(new object[] { 51, 52, 1, 2, 3, 4 }, p2.FL.ToArray());
	}

	[Fact]
	public void CanIMove_needs_a_six_from_base_no_own_piece_on_the_target_and_an_exact_count_home ()
	{
		Match();
		piece1[] p = Play.Pieces(1);
		Assert.False(p[0].CanIMove(5, 1));
		Assert.True(p[0].CanIMove(6, 1));
		game.diceNo = 5;
		Play.Place(p[1], 3);
		Play.Place(p[2], 8);
		// p[1] on field 3 with a 5 targets field 8, where p[2] stands. Writing 2, another seat, at
		// field 8 makes the move legal, and writing 1 at field 1 blocks the six from base.
		Assert.False(p[1].CanIMove(5, 1));
		game.f[8] = 2;
		Assert.True(p[1].CanIMove(5, 1));
		game.f[1] = 1;
		Assert.False(p[0].CanIMove(6, 1));
		Play.Place(p[3], 52, 39);
		p[3].nearHome = true;
		// From field 52 a 4 reaches 56 exactly, while a 5 overshoots. A piece at pMode 2 does not
		// move at all.
		Assert.True(p[3].CanIMove(4, 1));
		Assert.False(p[3].CanIMove(5, 1));
		p[3].pMode = 2;
		Assert.False(p[3].CanIMove(1, 1));
	}

	[Fact]
	public void CheckForWinner_wants_all_four_home_fields_of_one_seat ()
	{
		Match();
		// Three seat 3 fields and three seat 1 fields give no winner; filling field 28, the
		// fourth, completes seat 3.
		for (int i = 25; i < 28; i++) game.f[i] = 3;
		game.f[53] = game.f[54] = game.f[55] = 1;
		Play.Game.CheckForWinner();
		Assert.Equal(0, game.winner);
		game.f[28] = 3;
		Play.Game.CheckForWinner();
		Assert.Equal(3, game.winner);
		Assert.Contains("sound: win", Engine.TakeEvents());
	}

	[Fact]
	public void SelectPlayer_wraps_within_0_to_2 ()
	{
		Play.Start();
		// 2 + 1 wraps to 0, 0 − 1 wraps to 2, and 1 + 1 stays at 2.
		Assert.Equal(0, Play.Setup.SelectPlayer(2, 1));
		Assert.Equal(2, Play.Setup.SelectPlayer(0, -1));
		Assert.Equal(2, Play.Setup.SelectPlayer(1, 1));
	}

	[Fact]
	public void Throws_are_three_while_no_piece_is_out_and_one_after ()
	{
		Match();
		Play.Game.CheckThrowNo(1);
		Assert.Equal(3, game.throwNo);
		Play.Place(Play.Pieces(1)[0], 5);
		Play.Game.CheckThrowNo(1);
		Assert.Equal(1, game.throwNo);
	}

	[Fact]
	public void The_turn_passes_over_seats_that_are_off ()
	{
		Play.ToMatch("tap OffBut2", "tap PlayerBut4");
		// With seat 2 off and seat 3 as it starts, the turn goes from 1 to 4, then back to 1 with
		// three throws, as seat 1 has no piece out.
		Play.Game.ChangePlayer();
		Assert.Equal(4, game.turn);
		Play.Pieces(4)[0].ChangePlayer();
		Assert.Equal(1, game.turn);
		Assert.Equal(3, game.throwNo);
	}

	[Fact]
	public void Cpu_scores_each_piece_and_clicks_the_best ()
	{
		Play.ToMatch("tap ComputerBut1", "tap OffBut2", "tap PlayerBut3");
		game.f = new int[57];
		CPU cpu = Play.Find<CPU>("CPU");
		piece1[] p = Play.Pieces(1);
		game.diceNo = 6;
		Assert.Equal(50, cpu.GetPieceScore(p[0].gameObject));
		game.diceNo = 5;
		Assert.Equal(0, cpu.GetPieceScore(p[0].gameObject));
		Play.Place(p[1], 3, 2);
		Play.Place(Play.Pieces(3)[0], 8);
		// The last term is twice the road that Place gave: 2 here, and 35 for p[2].
		Assert.Equal(100 + 80 + 2 * 2, cpu.GetPieceScore(p[1].gameObject));
		Play.Place(p[2], 48, 35);
		p[2].nearHome = true;
		Assert.Equal(100 + 60 + 35 * 2, cpu.GetPieceScore(p[2].gameObject));
		Play.Place(p[3], 43, 30);
		p[3].nearHome = true;
		// p[3] on field 43 with road 30 scores 0 for a 5.
		Assert.Equal(0, cpu.GetPieceScore(p[3].gameObject));
		// SelectPiece picks p[2], which scores 230 against p[1]'s 184, and starts it toward field
		// 48 + 5 = 53.
		cpu.SelectPiece();
		Assert.Equal(53, p[2].cField);
		Assert.Equal((int)Mode.move, game.gameMode);
	}
}
