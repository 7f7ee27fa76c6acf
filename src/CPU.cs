/*
 * Plays turns for CPU seats. In dice mode it waits throwDelay seconds and asks the dice to roll.
 * Once the roll switches play to select mode, it waits selectDelay seconds and clicks the piece
 * with the highest score. The isThrow and isSelect flags keep each phase from firing twice, and
 * the dice and game scripts clear them when another throw is granted or the turn passes.
 */
using UnityEngine;

[System.Serializable]
public class CPU : MonoBehaviour
{
		public game gameScript;
		public dice diceScript;
		/// <summary>
		/// Seconds waited in the current phase. The throw delay and the select delay share this
		/// counter, and each one resets it to 0 when it fires.
		/// </summary>
		public float counter;
		public float throwDelay;
		public float selectDelay;
		public bool isThrow;
		public bool isSelect;
		
		public int newPiece;
		public int canEat;
		public int inHouse;
		public int roadValue;
		
		public virtual void  Start ()
		{
				gameScript = GameObject.Find("game").GetComponent("game") as game;
				diceScript = GameObject.Find("dice").GetComponent("dice") as dice;
		}
		
		public virtual void  Update ()
		{
				if(game.gameMode == (int)Mode.dice)
				{
						if(game.winner == 0)
						{
								if(gameScript.players[game.turn] == (int)Player.cpu)//cpu player
								{
										if(isThrow==false)
										{
												if(counter<throwDelay)
												{
														counter+= 1*Time.deltaTime;						
												}
												else
												{
														counter = 0;
														diceScript.CPUDice();				
														isThrow = true;
												}
										}
								}
						}
				}
				
				// This block runs separately from the throw block. The counter was reset to 0 when
				// the throw fired and does not grow while the die spins, because isThrow is true
				// by then.
				if(game.gameMode == (int)Mode.select && gameScript.players[game.turn] == (int)Player.cpu && isSelect == false)
				{
						if( counter < selectDelay ) 
								counter += 1 * Time.deltaTime;
						else
						{	
								counter = 0;
								SelectPiece();
								isSelect = true;
						}
				}
		}
		
		/// <summary>
		/// Scores the current player's four pieces and clicks the best one. The comparison is
		/// strict and highScore starts at 0, so a tie keeps the lower index and piece 0 is clicked
		/// if every score is 0. For example, scores 0, 120, 120, 50 pick index 1.
		/// </summary>
		public virtual void  SelectPiece ()
		{
				int[] scoreList = new int[4];
				int newScore;
				int highScore = 0;
				int bestPiece = 0;
				
				switch(game.turn)
				{
						case 1:
								if(gameScript.players[1] == (int)Player.cpu)
								{
										for(int x = 0; x < 4; x++)
												scoreList[x] = GetPieceScore(gameScript.p1pieces[x]);
										for(int x = 0; x < 4; x++)
										{
												newScore = scoreList[x];
												if(newScore>highScore )
												{
														highScore = newScore;
														bestPiece = x;
												}
										}
										
										isSelect = true;
										gameScript.p1pieces[bestPiece].GetComponent<piece1>().Click(1);
								}
								break;
								
						case 2:
								if(gameScript.players[2] == (int)Player.cpu)
								{
										for(int x = 0; x < 4; x++)
												scoreList[x] = GetPieceScore(gameScript.p2pieces[x]);
										for(int x = 0; x < 4; x++)
										{
												newScore = scoreList[x];
												if(newScore>highScore)
												{
														highScore = newScore;
														bestPiece = x;
												}
										}
										
										isSelect = true;
										gameScript.p2pieces[bestPiece].GetComponent<piece1>().Click(2);
								}
								break;
								
						case 3:
								if(gameScript.players[3] == (int)Player.cpu)
								{
										for(int x = 0; x < 4; x++)
												scoreList[x] = GetPieceScore(gameScript.p3pieces[x]);
										for(int x = 0; x < 4; x++)
										{
												newScore = scoreList[x];
												if(newScore>highScore)
												{
														highScore = newScore;
														bestPiece = x;
												}
										}
										
										isSelect = true;
										gameScript.p3pieces[bestPiece].GetComponent<piece1>().Click(3);
								}
								break;
								
						case 4:
								if(gameScript.players[4] == (int)Player.cpu)
								{
										for(int x = 0; x < 4; x++)
												scoreList[x] = GetPieceScore(gameScript.p4pieces[x]);
										for(int x = 0; x < 4; x++)
										{
												newScore = scoreList[x];
												if(newScore>highScore)
												{
														highScore = newScore;
														bestPiece = x;
												}
										}
										
										isSelect = true;
										gameScript.p4pieces[bestPiece].GetComponent<piece1>().Click(4);
								}
								break;
				}
		}
		
		/// <summary>
		/// Returns 0 for a piece that cannot act this turn; otherwise it returns a weighted sum. A
		/// base piece on a 6 scores newPiece alone, since the in-game block is skipped. A movable
		/// in-game piece with road 10 and roadValue 2 that can neither eat nor enter the house
		/// scores 100 + 20 = 120.
		/// </summary>
		public virtual int GetPieceScore (GameObject piece )
		{
				int pieceScore = 0;
				int pMode;
				bool CanIMove;
				bool CanIEat;
				int road;
				bool InHouse;
				
				int nField;
				
				piece1 pScript = piece.GetComponent<piece1>();
				pMode = pScript.pMode;
				
				if(pMode == (int)PieceMode.pack)
						return 0;
				
				if( pMode == (int)PieceMode.@base && game.diceNo == 6 )
				{
						nField = pScript.sField;
						
						// A piece can leave base only if its start field sField does not hold the
						// current player's number.
						if( game.f[nField] != game.turn)
								pieceScore += newPiece;
						else 
								return 0;
				
				}
				else if( pMode == (int)PieceMode.@base && game.diceNo != 6 )
				{
						return 0;
				}
				
				if(pMode == (int)PieceMode.ingame)
				{
						CanIMove = pScript.CanCPUMove();
		
						if(CanIMove == true)
						{
					
								pieceScore += 100;
						
								CanIEat = pScript.CanCPUEat();
								if(CanIEat==true)
										pieceScore += canEat;
				
								InHouse = pScript.IsCPUHouse();
								if(InHouse==true)
										pieceScore += inHouse;
				
								road = pScript.road;
								pieceScore += road * roadValue;
						}
						else
								return 0;
				}
				return pieceScore;
		}
}
