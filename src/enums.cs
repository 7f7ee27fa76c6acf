using UnityEngine;

[System.Serializable]
public enum Player {
   /// <summary>
   /// The numeric values are compared against game.players entries, so they must stay 0, 1 and 2.
   /// </summary>
   off = 0, //if player is off
   human = 1 , // if player is human
   cpu = 2 // if player is cpu
}

[System.Serializable]
public enum PlayerTurn {

	P1 = 1,
	P2 = 2 ,
	P3 = 3 ,
	P4 = 4 ,
}

[System.Serializable]
public enum PieceMode
{
/// <summary>
/// These values match pMode in piece1: 0 base, 1 in game, 2 home.
/// </summary>
@base=0,// piece is in base
ingame=1, // piece is in game
pack=2,// piece is gethered
}

[System.Serializable]
public enum Mode {

start =0,// strt mode
setup = 1 ,
move = 2 , //move
select = 3 ,// select piece
dice = 4 ,// throw dice
win = 5 ,     // win

}
