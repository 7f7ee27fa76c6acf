/*
 * A player-type button (human, computer or off) for one seat. pSelCount picks which of setup's
 * p1set to p4set it reads and writes, and PButtonType is the Player value the button stands for.
 * Start shows downName when the seat's setting matches PButtonType, otherwise UnselName, and
 * NowName keeps that resting sprite. Update shows a hover sprite while the pointer is over the
 * button and restores NowName otherwise. A left release on it sets the seat from the object's name
 * and tells the parent CatMan, which unselects the two other buttons.
 */
using System;
using UnityEngine;

public class MenuBut : UnityEngine.MonoBehaviour
{
	// Fields
	public string clickname = string.Empty;
	private string NowName = string.Empty;
	public string downName;
	public string upName;
	public string UnselName;
	/// <summary>
	/// Seat number 1 to 4; other values make GetSet and SetSet do nothing.
	/// </summary>
	public int pSelCount;
	public int PButtonType;
	private int pSet;
	public GameObject SetObj;
	private setup sp;
	private RaycastHit hit;
	
	// Methods
	
	private void Start ()
	{
		SetObj = GameObject.Find("setup");
		// The setup object must already exist by name; StartGame creates it.
		sp = (setup)SetObj.GetComponent("setup");
		GetSet();
		exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
		if(pSet == PButtonType)
		{
			int indexname = esp.atlas.GetIndexByName(downName);
			if(indexname != esp.index)
			{
				esp.SetSprite(esp.atlas,indexname);
			}
			NowName = downName;
		}else{
			int indexname = esp.atlas.GetIndexByName(UnselName);
			if(indexname != esp.index)
			{
				esp.SetSprite(esp.atlas,indexname);
			}
			NowName = UnselName;
		}
	}
	
	/// <summary>
	/// Copies the seat's current setting; for a pSelCount outside 1 to 4, pSet keeps its default 0.
	/// </summary>
	private void GetSet ()
	{
		if (pSelCount == 1)
		{
			pSet = sp.p1set;
		}
		else if (pSelCount == 2)
		{
			pSet = sp.p2set;
		}
		else if (pSelCount == 3)
		{
			pSet = sp.p3set;
		}
		else if (pSelCount == 4)
		{
			pSet = sp.p4set;
		}
	}
	
	/// <summary>
	/// itype goes into the seat's field, and buttype goes to CatMan.SetType to choose which sibling
	/// buttons to unselect. CatMan must sit on the direct parent.
	/// </summary>
	private void SetSet (int buttype, int itype)
	{
		if(pSelCount == 1)
		{
			sp.p1set = itype;
		}
		else if(pSelCount == 2)
		{
			sp.p2set = itype;
		}
		else if(pSelCount == 3)
		{
			sp.p3set = itype;
		}
		else if(pSelCount == 4)
		{
			sp.p4set = itype;
		}
		GameObject parObj = transform.parent.gameObject;
		CatMan parentcm = (CatMan)parObj.GetComponent(typeof(CatMan));
		parentcm.SetType(buttype);
	}
	
	/// <summary>
	/// Also resets NowName, so the hover logic returns to the unselected sprite afterwards.
	/// </summary>
	public void UnSelect ()
	{
		exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
		int indexname = esp.atlas.GetIndexByName(UnselName);
		if(indexname != esp.index)
		{
			esp.SetSprite(esp.atlas,indexname);
		}
		NowName = UnselName;
	}
	
	private void Update ()
	{
		Camera camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(camera != null)
		{
			Ray ray = camera.ScreenPointToRay (Input.mousePosition);
			Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
			if (null != hit.transform && hit.transform.gameObject == this.gameObject)
			{
				// Recording the hovered name lets the release check below reject a press that
				// began elsewhere.
				clickname = hit.transform.gameObject.name;
				exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
				
				
			if(downName.Length>0)
			{
				int indexname = esp.atlas.GetIndexByName(upName);
				
				if(indexname != esp.index)
				{
					esp.SetSprite(esp.atlas,indexname);
				}
			}
				
			}else{
				exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int indexname = esp.atlas.GetIndexByName(NowName);
					if(indexname != esp.index)
					{
						esp.SetSprite(esp.atlas,indexname);
					}
				}
			}
		}
		if (Input.GetMouseButtonUp(0))
		{
			camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
			if(camera != null)
			{
				Ray ray = camera.ScreenPointToRay (Input.mousePosition);
				Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
				if (null != hit.transform && hit.transform.gameObject == this.gameObject)
				{
					exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int indexname = esp.atlas.GetIndexByName(downName);
						if(indexname != esp.index)
						{
							esp.SetSprite(esp.atlas,indexname);
						}
					}
					
					// A release counts only on the object that was last hovered.
					if(clickname != hit.transform.gameObject.name)
					{
						return;
					}
					
					// The type comes from a substring of the object's name, checked in this order,
					// so a name containing "PlayerBut" wins over the others.
					if(hit.transform.gameObject.name.IndexOf("PlayerBut")>=0)
					{
						NowName = downName;
						SetSet(PButtonType,(int)Player.human);
					}
					else if(hit.transform.gameObject.name.IndexOf("ComputerBut")>=0)
					{
						NowName = downName;
						SetSet(PButtonType,(int)Player.cpu);
					}
					else if(hit.transform.gameObject.name.IndexOf("OffBut")>=0)
					{
						NowName = downName;
						SetSet(PButtonType,(int)Player.off);
					}
				}
				else
				{
					exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int indexname = esp.atlas.GetIndexByName(NowName);
						if(indexname != esp.index)
						{
							esp.SetSprite(esp.atlas,indexname);
						}
					}
				}
			}
		}
	}
}
