/*
 * Keeps one of three MenuBut buttons selected, for human, computer or off. SetType plays the menu
 * sound and calls UnSelect on the two buttons other than the chosen Player type. MenuBut.SetSet
 * reaches it through its parent object, and ps is only set in Start, so SetType needs Start to
 * have run.
 */
using UnityEngine;

public class CatMan : UnityEngine.MonoBehaviour
{
	// Fields
	public GameObject PlayBut;
	public GameObject ComputerBut;
	public GameObject OffBut;
	private playsound ps;
	
	// Methods
	
	private void Start ()
	{
		GameObject snd = GameObject.Find("GameSound");
		ps = (playsound)snd.GetComponent(typeof(playsound));
	}
	
	
	private void Update ()
	{
	}
	
	/// <summary>
	/// A buttype that matches none of the three Player values still plays the sound but unselects
	/// nothing.
	/// </summary>
	public void SetType (int buttype)
	{
		ps.playmenuogg();
		if(buttype == (int)Player.human)
		{
			MenuBut bt = (MenuBut)ComputerBut.GetComponent(typeof(MenuBut));
			bt.UnSelect();
			bt = (MenuBut)OffBut.GetComponent(typeof(MenuBut));
			bt.UnSelect();
		}
		else if(buttype == (int)Player.cpu)
		{
			MenuBut bt = (MenuBut)PlayBut.GetComponent(typeof(MenuBut));
			bt.UnSelect();
			bt = (MenuBut)OffBut.GetComponent(typeof(MenuBut));
			bt.UnSelect();
		}
		else if(buttype == (int)Player.off)
		{
			MenuBut bt = (MenuBut)PlayBut.GetComponent(typeof(MenuBut));
			bt.UnSelect();
			bt = (MenuBut)ComputerBut.GetComponent(typeof(MenuBut));
			bt.UnSelect();
		}
	}
	
}
