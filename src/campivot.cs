/*
 * Each frame, eases the pivot's yaw toward angles[game.turn], holding pitch at 350 and roll at 0.
 */
using UnityEngine;

[System.Serializable]
public class campivot : MonoBehaviour
{
		public int[] angles;
		
		public virtual void  Update ()
		{
				float y = transform.localEulerAngles.y;
				transform.localEulerAngles = Vector3.Lerp(new Vector3(350, y, 0), new Vector3(350, angles[game.turn], 0), Time.deltaTime *2);
		}
}
