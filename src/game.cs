/*
 * Holds the match state that the dice, CPU and camera scripts share as statics: whose turn it is,
 * the game mode, the last roll, throws left, the winner and the board array f. It reads seat types
 * and the first turn from the setup object, spawns four pieces for each active seat, and moves
 * play between dice and select modes as the turn passes. Each frame it checks for a winner, and
 * OnGUI draws the menu, replay and help buttons with a confirmation step.
 */
using UnityEngine;
using UnityScript.Lang;

[System.Serializable]
public class game : MonoBehaviour
{
		
		/// <summary>
		/// Seat types indexed by player number 1..4; index 0 is not read here.
		/// </summary>
		public int[] players;
		
		public GameObject p1o;
		public GameObject p2o;
		public GameObject p3o;
		public GameObject p4o;
		public static int turn;
		/// <summary>
		/// Board cells that are compared against player numbers. Awake and ResetData each allocate
		/// 57 zeroed cells.
		/// </summary>
		public static int[] f;
		public static int gameMode;
		
		public string[] p1base;
		public string[] p2base;
		public string[] p3base;
		public string[] p4base;
		
		public static int diceNo;
		/// <summary>
		/// Throws left in the current turn; CheckThrowNo sets it and dice.SetDice decrements it.
		/// </summary>
		public static int throwNo;
		public static UnityScript.Lang.Array moveList;
		public static GameObject selection;
		public static Vector3 startPos;
		public static int cmove;
		
		/// <summary>
		/// Markers indexed 1..4 by base field; CreatePlayers sets each one to 1.
		/// </summary>
		public static int[] p1start = new int[5];
		public static int[] p2start = new int[5];
		public static int[] p3start = new int[5];
		public static int[] p4start = new int[5];
		
		[HideInInspector]
		public float counter;
		
		public GameObject[] p1pieces;
		public GameObject[] p2pieces;
		public GameObject[] p3pieces;
		public GameObject[] p4pieces;
		
		public dice diceScript;
		public CPU cpuScript;
		public GUISkin ludoSkin;
		public static int winner;
		public int MenuSelect;
		public AudioClip pieceSound;
		public AudioClip diceSound;
		public AudioClip winSound;
		public AudioClip walkstart;
		public AudioClip winother;
		public AudioClip winfall;
		public AudioClip clickchess;
		public AudioClip menuog;
		
		/// <summary>
		/// Runs before Start, so players and turn are filled in before CreatePlayers and
		/// CheckThrowNo read them.
		/// </summary>
		public virtual void  Awake ()
		{
				setup setupScript = GameObject.Find("setup").GetComponent("setup") as setup;
				players[1] = setupScript.p1set;
				players[2] = setupScript.p2set;
				players[3] = setupScript.p3set;
				players[4] = setupScript.p4set;
				turn = setupScript.gTurn;
				winner = 0;
				f = new int[57];
		}
		
		/// <summary>
		/// Repeats the reset done in Awake before the scene is reloaded for a replay.
		/// </summary>
		public virtual void  ResetData ()
		{
				setup setupScript = GameObject.Find("setup").GetComponent("setup") as setup;
				players[1] = setupScript.p1set;
				players[2] = setupScript.p2set;
				players[3] = setupScript.p3set;
				players[4] = setupScript.p4set;
				turn = setupScript.gTurn;
				winner = 0;
				f = new int[57];
		}
		
		public virtual void  Start ()
		{
				diceScript = GameObject.Find("dice").GetComponent("dice") as dice;
				cpuScript = GameObject.Find("CPU").GetComponent("CPU") as CPU;
				// The pieces must exist before CheckThrowNo counts them by tag to pick one or
				// three throws.
				CreatePlayers();
				CheckThrowNo(game.turn);
				game.gameMode = (int)Mode.dice;
				cpuScript.isThrow = false;
				cpuScript.isSelect = false;
				MenuSelect = 0;
		}
		
		public virtual void  Update ()
		{
				if( game.winner == 0)
				{
						CheckForWinner();
				}
		}
		
		/// <summary>
		/// For each seat that is human or CPU, instantiates four pieces at the objects named in
		/// base entries 1..4 (entry 0 is skipped). It stores them at indices 0..3 and gives each
		/// one base field number 1..4.
		/// </summary>
		public virtual void  CreatePlayers (){
				int i;
				Vector3 newPosition;
				GameObject newObject;
				if(players[1]==(int)Player.human || players[1]==(int)Player.cpu)
				{
						p1pieces = new GameObject[4];
						for(i=1;i<=4;i++)
						{
								newPosition = GameObject.Find(p1base[i]).transform.position;
								newObject = (GameObject)Instantiate(p1o, newPosition, Quaternion.identity);
								p1start[i] = 1;
								p1pieces[i-1]=newObject;
								newObject.GetComponent<piece1>().baseField=i;
						}
				}
				
				if(players[2]==(int)Player.human || players[2]==(int)Player.cpu)
				{
						p2pieces = new GameObject[4];
						for(i=1;i<=4;i++)
						{
								newPosition = GameObject.Find(p2base[i]).transform.position;
								newObject = (GameObject)Instantiate(p2o, newPosition, Quaternion.identity); 
								p2start[i] = 1;
								p2pieces[i-1]=newObject;
								newObject.GetComponent<piece1>().baseField=i;
						}
				}
				
				if(players[3]==(int)Player.human || players[3]==(int)Player.cpu)
				{
						p3pieces = new GameObject[4];
						for(i=1;i<=4;i++)
						{
								newPosition = GameObject.Find(p3base[i]).transform.position;
								newObject = (GameObject)Instantiate(p3o, newPosition, Quaternion.identity); 
								p3start[i] = 1;
								p3pieces[i-1]=newObject;
								newObject.GetComponent<piece1>().baseField=i;
						}
				}
				
				if(players[4]==(int)Player.human || players[4]==(int)Player.cpu)
				{
						p4pieces = new GameObject[4];
						for(i=1;i<=4;i++)
						{
								newPosition = GameObject.Find(p4base[i]).transform.position;
								newObject = (GameObject)Instantiate(p4o, newPosition, Quaternion.identity); 
								p4start[i] = 1;
								p4pieces[i-1]=newObject;
								newObject.GetComponent<piece1>().baseField=i;
						}
				}
		}
		
		/// <summary>
		/// On a 6 the same player throws once more; otherwise the turn passes. Both paths return to
		/// dice mode and clear the CPU flags so that a CPU seat acts again.
		/// </summary>
		public virtual void  ChangeMode (){
				if(game.diceNo == 6)
				{
						game.gameMode = (int)Mode.dice;
						cpuScript.isThrow = false;
						cpuScript.isSelect = false;
						game.throwNo = 1;
				}
				else
				{
						ChangePlayer();
						game.gameMode = (int)Mode.dice;
						cpuScript.isThrow = false;
						cpuScript.isSelect = false;
				}
		}

		/// <summary>
		/// Tries the seats after the current one in order, wrapping past 4: from turn 3 it checks
		/// 4, 1, 2, then 3. The first human or CPU seat takes the turn, and if only the current
		/// seat is active, that seat keeps the turn.
		/// </summary>
		public virtual void  ChangePlayer (){
				int newPlayer;
				for(int i = 1; i < 5; i++)
				{
						newPlayer = game.turn;
						newPlayer += i;
						if(newPlayer > 4)
								newPlayer -= 4;
						if(players[newPlayer] == (int)Player.human || players[newPlayer] == (int)Player.cpu)
						{
								game.turn = newPlayer;
								CheckThrowNo(newPlayer);
								break;
						}
				}
				game.gameMode = (int)Mode.dice;
				cpuScript.isThrow = false;
				cpuScript.isSelect = false;
		}
		
		/// <summary>
		/// A player with no piece in game mode gets three throws; otherwise the player gets one.
		/// </summary>
		public virtual void  CheckThrowNo (int player){
				int count = 0;
				string code = null;
				
				switch(player)
				{
						case 1:	
								code = "P1";	
								break;
		
						case 2:
								code = "P2";
								break;
						case 3:	
								code = "P3";
								break;
								
						case 4:
								code = "P4";
								break;
				}
				
				GameObject[] pieceList = GameObject.FindGameObjectsWithTag(code);
				
				int pMode;
				foreach(GameObject piece in pieceList)
				{
						pMode = piece.GetComponent<piece1>().pMode;
						if(pMode == (int)PieceMode.ingame) 
							count ++;
				}
				
				if( count == 0 )
						throwNo = 3;
				else
						throwNo = 1;
		}
		
		public virtual void  OnGUI (){
				GUI.skin = ludoSkin;
		
				// Scales GUI coordinates so the layout is laid out for an 800 by 550 screen; on a
				// 1600 by 1100 screen every rect doubles in size.
				GUI.matrix = Matrix4x4.Scale(new Vector3(Screen.width/800.0f, Screen.height/550.0f, 1));	
		
				if(winner == 0)
				{
						// MenuSelect 0 shows the three buttons. A value of 1, 2 or 3 records which
						// button was pressed and shows a yes/no confirmation instead.
						if(MenuSelect<=0)
						{		
								if (GUI.Button(new Rect(660.70f, 10, 139.30f, 47.60f), string.Empty, "MyMenu")) {
										menuSound();
										MenuSelect = 1;
								}
								
								if (GUI.Button(new Rect(660.70f, 62.60f, 139.30f, 47.60f), string.Empty, "MyReplay")) {
										menuSound();
										MenuSelect = 2;
								}
								
								if (GUI.Button(new Rect(10, 10, 139.30f, 47.60f), string.Empty, "MyHelp")) {
										menuSound();
										MenuSelect = 3;
								}
						}
						else
						{
								GUI.Button(new Rect(153, 182, 493, 105), string.Empty, "HintTitle");
								 if (GUI.Button(new Rect(183.50f, 307.50f, 199, 67), string.Empty, "Hintyes")) {
										playsound ps = GameObject.Find("GameSound").GetComponent("playsound") as playsound;
										
										if(MenuSelect==1)
										{
												ps.playmenuogg();
												gamead gmad = GameObject.Find("CameraPivot").GetComponent("gamead") as gamead;
												gmad.CallGameAd();
												Application.LoadLevel("Setup");
												Destroy(gameObject);
										}
										else if(MenuSelect==2)
										{
												// Replay resets the setup-derived data before
												// reloading the Ludo scene.
												menuSound();
												ResetData();
												Application.LoadLevel("Ludo");
												Destroy(gameObject);
										}
										else if(MenuSelect==3)
										{
												ps.playmenuogg();
												Application.LoadLevel("helps");
										}
								}
																
								// No returns to the three buttons without acting.
								if (GUI.Button(new Rect(417, 307.50f, 199, 67), string.Empty, "Hintno")) {
										menuSound();
										MenuSelect = 0;
								}
						}
				}
		
				else if(winner != 0)
				{
						if (GUI.Button(new Rect(330.35f, 226.20f, 139.30f, 47.60f), string.Empty, "MyMenu"))
						{
								menuSound();
								gamead gmad = GameObject.Find("CameraPivot").GetComponent("gamead") as gamead;
								gmad.CallGameAd();
								Application.LoadLevel("Setup");
								Destroy(gameObject);
						}
				}
		}
		
		/// <summary>
		/// For each player in order 1..4, counts how many of the four consecutive cells from that
		/// player's root index hold its number. The first player with all four becomes the winner
		/// and the win sound plays. Once winner is set, Update stops calling this method.
		/// </summary>
		public virtual void  CheckForWinner (){
				int count1 = 0;
				int count2 = 0;
				int count3 = 0;
				int count4 = 0;

				int rootPosition;
				int pPosition;

				rootPosition = 53;
				int i;
				for(i = 0; i < 4;i++){
						pPosition = rootPosition + i;
						if(f[pPosition] == 1){
								count1 ++;
						}
				}
				if(count1 == 4){
						winner = 1;
						audio.PlayOneShot(winSound);
				}
				else{
						rootPosition = 11;		
						for(i = 0; i < 4;i++){
								pPosition = rootPosition + i;
								if(f[pPosition] == 2){
										count2 ++;
								}
						}
						if(count2 == 4){
								winner = 2;
								audio.PlayOneShot(winSound);
						}
						
						else{
								rootPosition = 25;
								for(i = 0; i < 4;i++){
										pPosition = rootPosition + i;
										if(f[pPosition] == 3){
												count3 ++;
										}
								}
								if(count3 == 4){
										winner = 3;
										audio.PlayOneShot(winSound);
								}
								else{
										rootPosition = 39;
										for(i = 0; i < 4;i++){
												pPosition = rootPosition + i;
												if(f[pPosition] == 4){
														count4 ++;
												}
										}
										if(count4 == 4){
												winner = 4;
												audio.PlayOneShot(winSound);
										}
								}
						}	
				}
		}

		public virtual void  Piece1Win (){
				audio.PlayOneShot(winSound);
		}
		
		/// <summary>
		/// These helpers play one-shot clips through the object's AudioSource, so overlapping calls
		/// do not cut each other off.
		/// </summary>
		public virtual void  MoveSound (){
				audio.PlayOneShot(pieceSound);
		}
		
		public virtual void  DiceSound (){
				audio.PlayOneShot(diceSound);
		}
		
		public virtual void  walkstartSound (){
				audio.PlayOneShot(walkstart);
		}
		
		public virtual void  eatotherSound (){
				audio.PlayOneShot(winother);
		}
		
		public virtual void  winfallSound (){
				audio.PlayOneShot(winfall);
		}
		
		public virtual void  clickchessSound (){
				audio.PlayOneShot(clickchess);
		}
		
		public virtual void  menuSound (){
				audio.PlayOneShot(menuog);
		}
}
