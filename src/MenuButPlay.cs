/*
 * Main-menu buttons that each act on release. Hovering shows downName and leaving shows upName.
 * clickname records the hovered name, so only a release on the same object triggers an action. The
 * action depends on a substring of the object's name. "ButPlay" picks the first seat to move in
 * setup and loads a scene. "MorePlay", "ExitBut" and "ShareBut" call the matching method on the
 * gamead component of Main Camera. The click sound comes from the GameSound object found in Start.
 */
using System;
using UnityEngine;

public class MenuButPlay : UnityEngine.MonoBehaviour
{
	// Fields
	public string downName;
	public string upName;
	public string clickname = string.Empty;
	private RaycastHit hit;
	private playsound ps;
	
	// Methods
	private void Start ()
	{
		GameObject snd = GameObject.Find("GameSound");
		ps = (playsound)snd.GetComponent(typeof(playsound));
	}
	
	private void Update ()
	{
		Camera camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(camera != null)
		{
			Ray ray = camera.ScreenPointToRay (Input.mousePosition);
			Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
			// The ray only reaches colliders on layer 10, so hover needs this button on that
			// layer.
			if (null != hit.transform && hit.transform.gameObject == this.gameObject)
			{
				clickname = hit.transform.gameObject.name;
				exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
				
				if(downName.Length>0)
				{
					int indexname = esp.atlas.GetIndexByName(downName);
					
					if(indexname != esp.index)
					{
						esp.SetSprite(esp.atlas,indexname);
					}
				}
				
			}else{
				exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
				if(upName.Length>0)
				{
					int indexname = esp.atlas.GetIndexByName(upName);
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
						// The sprite returns to its up state before the action runs.
						int indexname = esp.atlas.GetIndexByName(upName);
						if(indexname != esp.index)
						{
							esp.SetSprite(esp.atlas,indexname);
						}
					}
					
					if(clickname != hit.transform.gameObject.name)
					{
						return;
					}
					
					// Each branch tests a name substring, so the object's name in the scene
					// decides which action it gets.
					if(hit.transform.gameObject.name.IndexOf("ButPlay")>=0)
					{
						
						ps.playmenuogg();
						
						GameObject gmobj = GameObject.Find("setup");
						setup sp = (setup)gmobj.GetComponent("setup");
						// The first seat not set to off takes the first turn. If all four are off,
						// gTurn stays 0, so nothing loads.
						sp.gTurn = 0;
						// For example, with p1set 0 and p2set 2, the second seat gets the first
						// turn and gTurn becomes 2.
						if(sp.p1set>0)
						{
							sp.gTurn = 1;
						}
						else if(sp.p2set>0)
						{
							sp.gTurn = 2;
						}
						else if(sp.p3set>0)
						{
							sp.gTurn = 3;
						}
						else if(sp.p4set>0)
						{
							sp.gTurn = 4;
						}
						
						if(sp.gTurn>0)
						{
							// The first play, when the saved flag is still at its default 0, goes
							// through the "helps" scene, which later loads "Ludo". The flag is
							// stored as 1 first, so later plays load "Ludo" directly.
							if(PlayerPrefs.GetInt("LuoHelpUse",0)==0)
							{
							PlayerPrefs.SetInt("LuoHelpUse",1);
							Application.LoadLevel("helps");
							}else{
							Application.LoadLevel("Ludo");
							}
						}
					}
					else if(hit.transform.gameObject.name.IndexOf("MorePlay")>=0)
					{
						ps.playmenuogg();
						
						// Each of the last three actions looks up the gamead component on Main
						// Camera at click time.
						gamead gmad = (gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
						gmad.CallMoreActivity();
					}
					else if(hit.transform.gameObject.name.IndexOf("ExitBut")>=0)
					{
						ps.playmenuogg();
						gamead gmad = (gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
						gmad.CallAdSplash();
					}
					else if(hit.transform.gameObject.name.IndexOf("ShareBut")>=0)
					{
						ps.playmenuogg();
						gamead gmad = (gamead)GameObject.Find("Main Camera").GetComponent(typeof(gamead));
						gmad.CallShareApp();
					}
				}
				else
				{
					exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
					if(upName.Length>0)
					{
						int indexname = esp.atlas.GetIndexByName(upName);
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
