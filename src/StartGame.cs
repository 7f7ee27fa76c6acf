/*
 * Ensures that objects named "setup" and "GameSound" exist when the scene starts. Missing ones are
 * made from the StObj and AudioObj prefabs and renamed, so other scripts can find them with
 * GameObject.Find. The sound object is always moved to this object's rotation and position.
 */
using UnityEngine;

public class StartGame : UnityEngine.MonoBehaviour
{
	// Fields
	public Transform StObj;
	public Transform AudioObj;
	
	// Methods
	private void Start ()
	{
		// The lookup by name avoids a second copy when one already exists.
		if (GameObject.Find("setup") == null)
		{
			Transform res = (Transform)Instantiate(StObj);
			// The clone is renamed because its default name would not match the lookups that other
			// scripts use.
			res.name = "setup";
		}
		
		if(GameObject.Find("GameSound") == null)
		{
			Transform res = (Transform)Instantiate(AudioObj);
			res.rotation = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
			res.localPosition = new Vector3(transform.position.x,transform.position.y,transform.position.z);
			res.name = "GameSound";
			
		}else{
			GameObject go = GameObject.Find("GameSound");
			Transform gotrans = go.transform;
			gotrans.rotation = new Quaternion(transform.rotation.x,transform.rotation.y,transform.rotation.z,transform.rotation.w);
			gotrans.localPosition = new Vector3(transform.position.x,transform.position.y,transform.position.z);
		}
	}
	
	
	
	private void Update ()
	{
	}
}
