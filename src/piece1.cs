using UnityEngine;
using System.Collections;
using System;

[System.Serializable]
public class piece1 : MonoBehaviour {

	public int road = 0; //piece total road number from the start

	public int roadLimit = 1;//when road number reached limit piece change to false for home enter
	public int roadEnd = 57; //road number at which the piece is home

	public int fieldLimit = 63;

	public bool nearHome = false;

	public int[] homeFields = new int[4]{57,58,59,60};
	public int[] skipFields = new int[4]{5,18,31,44};
	public int sField = 1; //piece entry/start field
	public int cField =0;//piece current field
	public int baseField =0;


	public int pMode = (int)PieceMode.@base; // 0-base 1-ingame 2-home

	public AnimationCurve moveCurve;
	public bool moving = false;
	public float counter = 0;
	public Vector3 startPos;
    public ArrayList moveList = new ArrayList();
	public int cmove = 0;
	

	public game gameScript;
	public CPU cpuScript;

	public int toEatP= 0;
	public int toEatF = 0;
	public ArrayList FL = new ArrayList();

	// Use this for initialization
	public virtual void  Start (){
		
		gameScript = GameObject.Find("game").GetComponent<game>();

		cpuScript = GameObject.Find("CPU").GetComponent<CPU>();
	
	}
	
	// Update is called once per frame
	public virtual void  Update (){
		// if piece can go home
		if(nearHome == true && pMode == (int)PieceMode.ingame){
		// Counts empty fields between the current field and fieldLimit; the piece is treated as
		// home only when every field ahead of it is already occupied.
		var d = fieldLimit - cField;
		var emptyFields = 0;
		if(d >0){for(var i= 1;i <=d;i++)
		{if(game.f[(cField+(i))]==0){emptyFields = emptyFields + 1;}}}

		if(emptyFields ==0){
			pMode = (int)PieceMode.pack;
			gameScript.Piece1Win();

		}}

		// nearHome only ever becomes true here and is reset by EatPiece, so once road reaches
		// roadLimit the piece moves by plain addition instead of GetTargetField.
		if(road >=roadLimit)
			nearHome = true;


		if(moving == true){

			// Runs every frame while moving, so one move animation spans many frames.
			MovePiece(toEatP,toEatF);
			
		}
		
	}

	// if you click on piece 
	public virtual void  OnMouseUp (){

		// Clicks count only in select mode with no winner, and only for the piece owner whose turn
		// it is and who is human.
		if(game.gameMode == (int)Mode.select && game.winner == 0){

			// player 1
			if (this.gameObject.tag == "P1"){
				
				if(game.turn == 1 && gameScript.players[1]==(int)Player.human) // if player 1 human
				{
					Click(game.turn);
				
				}
			}
			// player 2
			else if (this.gameObject.tag == "P2"){
				
				if(game.turn == 2 && gameScript.players[2]==(int)Player.human) // player 2 is human
				{
					Click(game.turn);
				
				}		
			}
			//player 3
			else if (this.gameObject.tag == "P3"){
				
				if(game.turn == 3 && gameScript.players[3]==(int)Player.human)// player 3 is human
				{
					Click(game.turn);
				
				}		
			}
			// player 4
			else if (this.gameObject.tag == "P4"){
				
				if(game.turn == 4 && gameScript.players[4]==(int)Player.human) //player 4 is human
				{
					Click(game.turn);
				
				}		
			}
		
			gameScript.clickchessSound();
		}

	}

	// every piece call this function after a human or cpu player make a click
	// this function called with player number that whom turn is
	public virtual void  Click (int p){
		
		// piece is in game already
		if(pMode == (int)PieceMode.ingame){

			//if piece not near end field
			if(!nearHome){

				// Same walk as CreateMoveList, used here only to test whether the landing field
				// holds an own piece.
				var f = GetTargetField(cField,game.diceNo); // get the target field number


				if(game.f[f] != p)//if target doesnt contain one of its own
				{
					CreateMoveList();
					
					MakeMoveList();
					

					// road advances by the dice value, not by the skipped corner fields, so it
					// counts steps rather than field numbers.
					road = road + game.diceNo;

				}
			}
			//piece is nead end
			else
			{

				var f1= cField + game.diceNo;

				// An overshoot past fieldLimit does not move this piece; if another piece can
				// move, the turn stays so it can be chosen.
				if(f1 > fieldLimit)// if move number more then piece going to reach steps
				{
					if(game.diceNo == 6) // if a bonus turn
					{

						var can = CheckForMove();
						if(can) // if move posible
						return ;

						// On a six with no legal move the same player throws again instead of
						// losing the turn.
						moving = false;
						
						game.gameMode = (int)Mode.dice ;//throw dice
				
						cpuScript.isThrow = false;
						cpuScript.isSelect = false;
						game.throwNo = 1;
					}
					else
					{
						// check for any posible move
						var can1 = CheckForMove();
						if(can1) // if move posible
						return ;	
					ChangePlayer();
					}
				}
				else
				{
					if(game.f[f1] != p)// if target doesnt contain one of its own
					{
					CreateMoveList();
					MakeMoveList();
					}
				}

			}

		}

		//piece at start field
		if(game.diceNo == 6 && pMode == (int)PieceMode.@base && game.f[sField] != game.turn){

			//put a start piece base
			var player=game.turn;
			// The start field tag per player is fixed: 1, 15, 29 or 43. Any other turn value
			// leaves pos at the zero vector.
			Vector3 pos = default(Vector3);

			if(player ==1)
			pos = GameObject.FindWithTag("1").transform.position;
		   else if (player == 2)
		   pos = GameObject.FindWithTag("15").transform.position;
		   else if (player == 3)
		   pos = GameObject.FindWithTag("29").transform.position;
		   else if (player == 4)
		   pos = GameObject.FindWithTag("43").transform.position;

		   transform.position = pos;


			pMode = (int)PieceMode.ingame;

			gameScript.walkstartSound();
			cField = sField;

			if(game.f[sField] != 0 && game.f[sField] != game.turn) // if already in that field piece and not the owner then kill the piece
			
			{
				toEatP = game.f[sField];
				toEatF = sField;
				EatPiece(toEatP,toEatF);
			}

			// The occupancy table stores the owning player number per field, 0 meaning empty.
			game.f[sField] = game.turn;

			// A piece entering from base always gives its owner another throw.
			ChangePlayMode();
		}

	}

	//get target field where to move
	public virtual int GetTargetField (int startField, int steps) {

		var f = 0;
		bool  had = false;
		bool  found;

		// Steps one field at a time. From the first skip field on, every later field is shifted by
		// 4 as well. For example, from field 3 with a 4, the fields are 4, 9, 10, 11.
		for(var i =1; i <= steps; i++)
		{
			f = startField+(i);
			found = CheckField(f);

			if(found) // if piece pass a skip field add 4 to move and next field check
			{

				f = f + 4;
				had = true;
			}
			else
			{
				if(had){f = f + 4;}
			}

			// The track wraps after 56, so 58 becomes 2.
			if(f >56){ f = f - 56;} //reset count to home line to 0
				

		}

		return f;
	}

	//in stage 1 change to stage 2
	public virtual void  ChangePlayMode (){

		cpuScript.isThrow = false;
		cpuScript.isSelect = false;

		game.gameMode = (int)Mode.dice ;//throw dice

		game.throwNo = 1;
	}

	//make a list of array to smoothly move 
	//called after all the calculations happened
	public virtual void  MakeMoveList (){

		moveList = new ArrayList();
		
		for(var i =0; i <FL.Count; i++ )//FL contains all move field list
		{
			
			// Only empty fields along the path become animation waypoints; occupied fields are
			// passed over.
			if(game.f[(int)FL[i]] == 0) // if the target field is empty
			{
				
				
				var fieldPos = GameObject.FindWithTag(FL[i].ToString()).transform.position;
				moveList.Add(fieldPos);
			
			}
		
		}
			
			int lastField = (int)FL[FL.Count - 1];

			// The last field in FL is the landing field. An opponent there is recorded in toEatP
			// and toEatF and captured once the animation ends.
			if(game.f[lastField] != 0 && game.f[lastField] != game.turn) // if the target field has piece and not same player
			{
				toEatP = game.f[lastField];
				toEatF = lastField;
				var lastPos = GameObject.FindWithTag(lastField.ToString()).transform.position;
				moveList.Add(lastPos);
			}



			startPos = transform.position;
			// The board table is updated before the animation starts, so other checks already see
			// the piece on its target.
			game.f[cField] = 0;
			game.f[lastField]= game.turn;
			cField = lastField;

			// Move mode blocks further clicks, since OnMouseUp reacts only in select mode.
			game.gameMode = (int)Mode.move ; // switch to move mode
			moving = true;
	}

	//create a list of fields where to move
	public virtual void  CreateMoveList (){

		bool found;
		var f =0;
		bool had = false;
		
		FL = new ArrayList();
		
		for(var i =1; i <= game.diceNo; i++)
		{
			
			f = cField+(i);
			
			found = CheckField(f);
			
			if(found) // if piece pass a skip field add 4 to move and next field check
			{

				f = f + 4;
				had = true;
			}
			else
			{
				if(had){f = f + 4;}
			}
			
			
			if(f >56){ f = f - 56;} //reset count to home line to 0

			FL.Add(f);

			
		}
	}

	//check if the field is a skip field
	//CPU
	public virtual bool  CheckField (int field) {

		for(var i= 0;i < skipFields.Length;i++){
			if(field == skipFields[i])
			{
				return true;
			}
		}

		return false;
	}

	//check who can move
	//if false change player
	//CPU
	public virtual bool  CanIMove (int dc, int p) {

		int f; // target field number

		bool canMove;

		if(pMode == (int)PieceMode.@base ) // base mode
		{
			
			if(dc == 6 && game.f[sField] != p) 
			{
				return true;
			}
			else
			{
				return false;
			}
			
		}
		// game mode
		if(pMode == (int)PieceMode.ingame)
		{
			f = cField + (dc); // target field number;
			
			if(!nearHome) // if piece not near end threshold
			{
				
				var targetField = GetTargetField(cField, game.diceNo);
				// An own piece on the target blocks the move; an empty field or an opponent allows
				// it.
				canMove = (game.f[targetField] == p) ? false : true;
				
				
			}
			else//if piece is near enough
			{
				
				if(f <= fieldLimit) //if move within limit
					canMove = (game.f[f] == p) ? false : true;
				
				else
					canMove = false;
			}
			
			return canMove;
		}
		
		
		if(pMode == (int)PieceMode.pack)// for home
		{
			return false;
		}
		
		return false;

	}
	
	public virtual void  MovePiece (int ep, int ef) {
		
		//animation	
		float value;
		
		Vector3 myVector;
		
		if(counter < 1.0f){
			// At a rate of 5 per second each waypoint takes about 0.2 s. moveCurve supplies the
			// height, giving a hop between fields.
			counter +=   5 * Time.deltaTime;	
			
			value = moveCurve.Evaluate(counter);
			
			myVector = Vector3.Lerp(startPos, (Vector3)moveList[cmove],  counter);
			myVector.y = value;
			transform.position = (myVector);
		}
		else
		{
			counter = 0;
			gameScript.MoveSound();
			// After the last waypoint the capture and the turn handling run only once, and cmove
			// is reset for the next move.
			if(cmove < moveList.Count-1)
			{
				cmove = cmove + 1;
				startPos = transform.position;
				
			}
			else
			{
				cmove = 0;
				
				//if eat something then eat and change mode
				if(toEatP >0 || toEatF >0)
				{
					
					EatPiece(ep, ef);
				}

					
					ChangeMode();
				
			}
				
			
		}
	}


	// kill the target piece and send it to base
	public virtual void  EatPiece (int player, int field) {
		

			string pieceTag = null;
			
			switch(player)
			{
				
			case 1: //player 1
				
				pieceTag = "P1";
				break;
			case 2 : //player 2
				pieceTag = "P2";
				break;
			case 3 : // player 3
				pieceTag = "P3";
				break;
			case 4:// player 4
				pieceTag = "P4";
				break;
				
				
			default :
				break;
				
			}
			
			// pieceTag stays null for a player outside 1–4.
			GameObject[] pieces =  GameObject.FindGameObjectsWithTag(pieceTag);
			
			
			foreach (GameObject target in pieces)
			{
				var pieceField = target.GetComponent<piece1>().cField;
				
				// Only the first piece found on that field is sent back, since the loop breaks
				// after it.
				if(pieceField == field )//if its the piece that need to be kill
				{
					//core
					target.GetComponent<piece1>().cField = 0;
					target.GetComponent<piece1>().road = 0 ;
					target.GetComponent<piece1>().nearHome = false ;
					target.GetComponent<piece1>().pMode = (int)PieceMode.@base ;
					
					//sound
					if(gameScript.players[game.turn]==(int)Player.human)
					{
						gameScript.eatotherSound();
					}
					else if(gameScript.players[player]==(int)Player.human)
					{
						gameScript.winfallSound();
					}
					else
					{
						gameScript.eatotherSound();
					}
					
					//move to base
					string baseName = null;
					
					// baseField indexes the owner's base slot list, so each piece returns to its
					// own slot.
					var baseSlot = target.GetComponent<piece1>().baseField; //put to base position
					
					switch(player)
					{
						
					case 1: //player 1
						
						baseName = gameScript.p1base[baseSlot];
						break;
					case 2 : //player 2
						baseName = gameScript.p2base[baseSlot];
						break;
					case 3 : // player 3
						baseName = gameScript.p3base[baseSlot];
						break;
					case 4:// player 4
						baseName = gameScript.p4base[baseSlot];
						break;
						
						
					default :
						break;
						
					}
					
					var basePos  = GameObject.Find(baseName).transform.position;
					
					target.transform.position = basePos;
					
					
					toEatP = 0;
					toEatF = 0;
					break;
					
				}

			}

	}
	//called after piece is moved
	//diceNo = 6 player can throw again
	public virtual void  ChangeMode (){

		moving = false;

		// A six grants another throw to the same player; any other value passes the turn.
		if(game.diceNo == 6)// if a bonus turn
		{
			
			moving = false;

			game.throwNo = 1;
						
			game.gameMode = (int)Mode.dice ;//throw dice
			
			cpuScript.isThrow = false;
			cpuScript.isSelect = false;
		}
		else
		{
		ChangePlayer();
		}

	}

	//change player
	public virtual void  ChangePlayer (){

		int t;

		// Tries the next 1 to 3 seats in order, wrapping 4 to 1. With i = 4 the search returns to
		// the current player, so when only one active player remains, that player keeps the turn.
		for(var i =1; i <5; i++)
		{
			t= game.turn;
			t = t + (i);

			if(t> 4)
			{
				t = t - 4;
			}

			if(gameScript.players[t] == (int)Player.human || gameScript.players[t] == (int)Player.cpu)
			{
				//if human or cpu
				game.turn = t;

				CheckThrowNo(t);

				break;
			}
		}

		//enable dice
		game.gameMode = (int)Mode.dice ;//throw dice
		cpuScript.isThrow = false;
		cpuScript.isSelect = false;

	}
			// check number to throw
	public virtual void  CheckThrowNo (int player) {

	
		var pCount = 0;

		string pieceTag = null;

		switch(player)
		{
			
		case 1: //player 1
			
			pieceTag = "P1";
			break;
		case 2 : //player 2
			pieceTag = "P2";
			break;
		case 3 : // player 3
			pieceTag = "P3";
			break;
		case 4:// player 4
			pieceTag = "P4";
			break;
			
			
		default :
			break;
			
		}

		GameObject[] pieces =  GameObject.FindGameObjectsWithTag(pieceTag);

		foreach (GameObject target in pieces)
		{
			var mode = target.GetComponent<piece1>().pMode;

			if(mode == (int)PieceMode.ingame)
			{
			pCount = pCount +1;
			}

		}

		// A player with no piece on the track gets three throws to roll a six.
		if(pCount == 0)
		{
			game.throwNo = 3; //throw 3 times

		}
		else
		{
			game.throwNo = 1; 
		}

	}

	//check all pieces for posible move
	public virtual bool  CheckForMove (){

		int p = 0;

		GameObject[] pieces = null;

		switch (game.turn)
		{
		case 1 : pieces =  GameObject.FindGameObjectsWithTag("P1");
			p = 1;
			break;
		case 2:  pieces =  GameObject.FindGameObjectsWithTag("P2");
			p = 2;
			break;
		case 3 : pieces =  GameObject.FindGameObjectsWithTag("P3");
			p = 3;
			break;
		case 4 : pieces =  GameObject.FindGameObjectsWithTag("P4");
			p = 4;
			break;
		default : break;
		}

		//check all pieces
		
		bool moveCheck;
		moveCheck = false;
		
		
		foreach (GameObject target in pieces)
		{
			// Returns true at the first piece of the current player that can move with the current
			// dice value.
			moveCheck = target.GetComponent<piece1>().CanIMove(game.diceNo, p);
			
			if(moveCheck)
			{
				 
				return true;
				 
			}
		}

		return false;
	}
	//CPU
	public virtual int GetCPUHouseDist () {
		
		int r;
		// Steps left to home; negative if road ran past roadEnd.
		r = roadEnd - road;
		
		return r;
	}
	//CPU
	public virtual bool  CanCPUEat () {

		var f = 0;

		if(!nearHome)
		{
			
			f = GetTargetField(cField, game.diceNo);
			
			if(game.f[f] != 0 && game.f[f] != game.turn) //if has a another piece in the target where CPU can eat
			{
				return true;
			}
			
		}
		else//if piece is near enough
		{
			
			f = cField + (game.diceNo);
			
			if(f <= fieldLimit) //if move within limit
			{
				if(game.f[f] != 0 && game.f[f] != game.turn)
					return true;
			}
			
		}
		
		return false ;
	}
	//CPU
	public virtual bool  CanCPUMove () {

		var f = 0;
		
		if(!nearHome)
		{
			
			f = GetTargetField(cField, game.diceNo);
			
			if(game.f[f] != game.turn) //if has a another piece in the target where CPU can move
			{
				return true;
			}
			
		}
		else//if piece is near enough
		{
			
			f = cField + (game.diceNo);
			
			if(f <= fieldLimit) //if move within limit
			{
				if(game.f[f] != game.turn)
					return true;
			}
			
		}
		
		return false;
	}
	//CPU
	public virtual bool  IsCPUHouse () {

		var f = 0;
		
		// Uses the skip-and-wrap walk even when the piece is near home.
		f = GetTargetField(cField, game.diceNo);
		
		//check if the target field is a home field

		for(var i =0; i < 4;i++)
		{
			if(f == homeFields[i])
			{
				return true ;
			}
		}

		return false ;
		
	}


	public virtual void  Main () {
		
	}
}
