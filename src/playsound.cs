using UnityEngine;

/// <summary>
/// The "GameSound" object's player; kept across scene loads, so every scene shares the one that
/// StartGame makes.
/// </summary>
public class playsound : UnityEngine.MonoBehaviour
{
	// Fields
	public AudioClip menuogg;
	
	// Methods
	
	private void Awake ()
	{
		DontDestroyOnLoad(gameObject);
	}
	
	public void playmenuogg ()
	{
		audio.PlayOneShot(menuogg);
	}
}
