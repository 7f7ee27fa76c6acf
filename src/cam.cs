/*
 * Stages the camera's view of the winner. Once game.winner is set, the camera is parented to that
 * player's transform in transArray, turns toward it and closes in until within dist. It then spins
 * along with that transform. At start it also copies its position and rotation onto the GameSound
 * object.
 */
using UnityEngine;

[System.Serializable]
public class cam : MonoBehaviour
{
		public Transform target;
	 	public float damping = 6.0f;
	 	public float dist;
	 	public Transform[] transArray;
	
		public virtual void  Start ()
		{
				target = null;
				GameObject go = GameObject.Find("GameSound");
				go.transform.rotation = transform.rotation;
				go.transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z);
		}
	
		public virtual void  LateUpdate ()
		{
		
				if(game.winner!=0)
				{
						target = transArray[game.winner];
						transform.parent = transArray[game.winner];
				}
		
				if (game.winner!=0 && target != null) 
				{
						Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
						transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
						
						float camdist;
						camdist = Vector3.Distance(transform.position, transArray[game.winner].position);
						
						// While still farther than dist, the camera moves 50 units per second
						// along its own forward axis.
						if(camdist > dist ) 
								transform.Translate(0, 0, 50 * Time.deltaTime, Space.Self);
				
						transArray[game.winner].Rotate(0, 20 * Time.deltaTime, 0, Space.Self);
				}
		}
}
