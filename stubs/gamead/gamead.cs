// Stand-in for the ad and share service component, not the service: each call is only recorded in
// the engine's event log, and CallAdSplash then quits, as the exit button expects.
using UnityEngine;

public class gamead : MonoBehaviour
{
	public void CallMoreActivity ()
	{
		Engine.Log("gamead: CallMoreActivity");
	}

	public void CallShareApp ()
	{
		Engine.Log("gamead: CallShareApp");
	}

	public void CallGameAd ()
	{
		Engine.Log("gamead: CallGameAd");
	}

	public void CallAdSplash ()
	{
		Engine.Log("gamead: CallAdSplash");
		Application.Quit();
	}
}
