/*
 * Rolls the die for human clicks and CPU requests, spins it for about a second, then publishes the
 * result as game.diceNo. The value drop is picked at once; the spin only delays and animates it.
 * After the spin, SetDice uses up one throw, and ChangeMode either enters select mode, grants
 * another throw or passes the turn.
 */
using UnityEngine;

[System.Serializable]
public class dice : MonoBehaviour
{
		public static int drop;
		public float counter;
		public bool count;
		public game gameScript;
		public CPU cpuScript;
		
		public virtual void  Start ()
		{
				gameScript = GameObject.Find("game").GetComponent("game") as game;
				cpuScript = GameObject.Find("CPU").GetComponent("CPU") as CPU;
		}
		
		public virtual void  Update ()
		{
				if (count){
						// The counter grows by 10 per second, so the spin ends after roughly one
						// second.
						counter += 10 * Time.deltaTime;
						transform.Rotate(1000 * Time.deltaTime, 1000 * Time.deltaTime, 1000 * Time.deltaTime);
						if (counter >= 10){
								counter = 0;
								count = false;
								SetDice();
						}
				}
		}
		
		public virtual void  OnMouseUp (){
				if(game.gameMode == (int)Mode.dice)
				{
						if(game.winner == 0)
						{
								if(gameScript.players[game.turn] == (int)Player.human)//you
								{
										if(count == false){
												// Random.Range with int bounds excludes the upper
												// bound, so drop is 1 to 6.
												drop = Random.Range(1,7);
												count = true;
												gameScript.DiceSound();
										}
								}
						}
				}
		}
		
		public virtual void  CPUDice (){
				if(count == false){
						drop = Random.Range(1,7);
						count = true;
						gameScript.DiceSound();
				}
		}
		
		/// <summary>
		/// Sets a fixed orientation for each rolled value; a value outside 1..6 leaves the
		/// orientation unchanged.
		/// </summary>
		public virtual void  SetDice (){
				switch(drop){
						case 1: 
								transform.eulerAngles = new Vector3(0,135,180);
								break;
						case 2:
								transform.eulerAngles = new Vector3(90, 45, 0);
								break;
						case 3:
								transform.eulerAngles = new Vector3(0, 45, -90);
								break;
						case 4:
								transform.eulerAngles = new Vector3(0, 45, 90);
								break;
						case 5:
								transform.eulerAngles = new Vector3(-90, 45, 0);
								break;
						case 6:
								transform.eulerAngles = new Vector3(0, 135, 0);
								break;
				}
				game.diceNo = drop;
				game.throwNo --;
				ChangeMode();
		}
		
		public virtual void  ChangeMode (){
				bool canmove;
				canmove = CheckForMove();
				if(canmove == true)
				{
						game.gameMode = (int)Mode.select;
						cpuScript.isSelect = false;
				}
				else
				{
						// With no movable piece, a 6 still grants exactly one more throw. For
						// example, with no pieces in play CheckThrowNo gives 3 throws; a roll of 2
						// leaves throwNo at 2, so the CPU flags reset and the same player throws
						// again.
						if(game.diceNo == 6)
						{
								game.throwNo = 1;
						}
						
						if(game.throwNo > 0)
						{
								cpuScript.isThrow = false;
								cpuScript.isSelect = false;
						}
						else
						{
								gameScript.ChangePlayer();
						}
				}
		}

		/// <summary>
		/// Asks each piece tagged for the current turn whether it can move drop fields. game.turn
		/// must be 1..4 for a tag to be chosen.
		/// </summary>
		public virtual bool  CheckForMove (){
				int pIndex = 0;
				
				GameObject[] pieceList = null;
				switch(game.turn){
						
						case 1:	
								pieceList = GameObject.FindGameObjectsWithTag("P1");
								pIndex = 1;
								break;
		
						case 2:
								pieceList = GameObject.FindGameObjectsWithTag("P2");
								pIndex = 2;
								break;
								
						case 3:	
								pieceList = GameObject.FindGameObjectsWithTag("P3");
								pIndex = 3;
								break;
								
						case 4:
								pieceList = GameObject.FindGameObjectsWithTag("P4");
								pIndex = 4;
								break;
				}
				
				bool canmove;
				foreach(GameObject piece in pieceList)
				{
						canmove = piece.GetComponent<piece1>().CanIMove(drop,pIndex);
						if(canmove == true)
						{
								return true;
						}
				}
				return false;
		}
}
