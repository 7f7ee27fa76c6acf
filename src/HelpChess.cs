/*
 * Steps through help pages held in BgObj. On the last page this object becomes a button that loads
 * the "Ludo" scene. Start shows page 0, hides this object's mesh, and moves the GameSound object
 * to the Main Camera's rotation and position. Before the last page, any left release advances one
 * page. Reaching the last page shows the mesh and hides ParObj. There, hovering shows the downName
 * sprite and leaving shows upName. clickname remembers the hovered name, so a release only counts
 * on the object last hovered.
 */
using System;
using UnityEngine;

public class HelpChess : UnityEngine.MonoBehaviour
{
	// Fields
	public GameObject[] BgObj;
	public string downName;
	public string upName;
	public string clickname = string.Empty;
	private int curdisplay;
	private MeshRenderer mr;
	private RaycastHit hit;
	public GameObject ParObj;
	private playsound ps;
	
	// Methods

	private void Start ()
	{
		// Page 0 is the only one active when the scene starts.
		curdisplay = 0;
		displaybg(curdisplay);
		mr = (MeshRenderer)this.GetComponent(typeof(MeshRenderer));
		mr.enabled = false;
		
		GameObject snd = GameObject.Find("GameSound");
		ps = (playsound)snd.GetComponent(typeof(playsound));
		
		GameObject go = GameObject.Find("GameSound");
		GameObject cam = GameObject.Find("Main Camera");
		Transform gotrans = go.transform;
		// The quaternion is rebuilt from the camera's four components, so the sound object takes
		// the camera's exact rotation.
		gotrans.rotation =new Quaternion(cam.transform.rotation.x,cam.transform.rotation.y,cam.transform.rotation.z,cam.transform.rotation.w);
		gotrans.localPosition = new Vector3(cam.transform.position.x,cam.transform.position.y+0,cam.transform.position.z);
	}
	
	/// <summary>
	/// Activates only BgObj[index] and deactivates every other page; an index outside the array
	/// deactivates all of them.
	/// </summary>
	private void displaybg (int index)
	{
		for (int i = 0; i < BgObj.Length; i++)
		{
			if (i != index)
			{
				BgObj[i].SetActive(false);
			}
			else
			{
				BgObj[i].SetActive(true);
			}
		}
	}
	
	private void Update ()
	{
		Camera camera = (Camera)GameObject.Find("Main Camera").GetComponent(typeof(Camera));
		if(camera != null)
		{
			Ray ray = camera.ScreenPointToRay (Input.mousePosition);
			Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
			// The highlight applies only on the last page, where this object is visible.
			if (null != hit.transform && hit.transform.gameObject == this.gameObject && curdisplay == (BgObj.Length-1))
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
				// The else-if runs for any release before the last page, hit or not. With three
				// pages, two releases take curdisplay from 0 to 1 to 2, and the second one enables
				// the mesh.
				if(null != hit.transform && curdisplay==(BgObj.Length-1))
				{
					if (hit.transform.gameObject == this.gameObject)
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
						
						if(clickname != hit.transform.gameObject.name)
						{
							return;
						}
						
						// Only an object whose name contains "NextBut" loads the game scene.
						if(hit.transform.gameObject.name.IndexOf("NextBut")>=0)
						{
							ps.playmenuogg();
							Application.LoadLevel("Ludo");
							return;
						}
					}
				}else if(curdisplay<(BgObj.Length-1)){
					// curdisplay stops at the last index, so the button there stays usable.
					curdisplay ++;
					if(curdisplay<BgObj.Length)
					{
						ps.playmenuogg();
						displaybg(curdisplay);
						if(curdisplay == (BgObj.Length-1))
						{
							mr.enabled = true;
							ParObj.SetActive(false);
						}
					}
					return;
				}
			}
		}
	}
}
