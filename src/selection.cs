/*
 * Each frame shows the ParObjArr entry for the player whose turn it is and hides the others, after
 * Start hides all four.
 */
using UnityEngine;

[System.Serializable]
public class selection : MonoBehaviour {

	public GameObject[] ParObjArr;

	// Use this for initialization
	public virtual void  Start (){

		for(var i =0; i <4;i++)
		{
			ParObjArr[i].active = false;
		}
	}

	public virtual void  DisplayPar (int sel) {

		for(var i = 1;i < 5; i++)
		{
			// Turns 1 to 4 map to slots 0 to 3, so turn 2 shows ParObjArr[1].
			if(i != sel)
			ParObjArr[i-1].active = false;
			else
			ParObjArr[i-1].active = true;

		}
	}

	// Update is called once per frame
	public virtual void  Update (){

		// A turn outside 1 to 4 leaves the display unchanged.
		switch(game.turn){

		case 1: DisplayPar(1);	break;
		case 2: DisplayPar(2);	break;
		case 3: DisplayPar(3);	break;
		case 4: DisplayPar(4);	break;


		}

	}
	

	public virtual void  Main () {
		
	}
}
