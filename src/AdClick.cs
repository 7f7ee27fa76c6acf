/*
 * Rotates ad images on this sprite, using the ad list of the ManageAd component on the object
 * tagged "adweb". Start shows one ad and starts DownloadPic for the next one. Update swaps that
 * picture in once the display interval has passed and the download has reported, then queues
 * another ad. bComplete links the coroutine and Update, so a new download starts only after the
 * last one reported. Mouse input is raycast against layer 10: a press on this object enlarges it,
 * and a release on it opens the shown ad's link.
 */
using UnityEngine;
using System.Collections;

public class AdClick : MonoBehaviour {
	
	private ManageAd mad=null;
	/// <summary>
	/// Start sets this to Time.fixedTime - LongTime + 5, so the first swap comes about 5 seconds
	/// in. For example, fixedTime 100 gives 85, and Update swaps once 85 + 20 &lt; fixedTime, that
	/// is after 105.
	/// </summary>
	private float StartTime = 0;
	private int AdIndex = -1;
	private int NextIndex = -1;
	bool bComplete = false;
	
	private RaycastHit hit=new RaycastHit();
	
	/// <summary>
	/// Seconds each ad stays on screen before Update tries the next one.
	/// </summary>
	private float LongTime = 20f;
	// Use this for initialization
	void Start () {
		GameObject gmobjad = GameObject.FindGameObjectWithTag("adweb");
		mad = (ManageAd)gmobjad.GetComponent(typeof(ManageAd));
		// When the global display flag is off or the list is empty, the object is deactivated, so
		// Update never runs for it.
		if(mad.globladis)
		{
			if(mad.AdList.Count>0)
			{
			StartTime = Time.fixedTime - LongTime + 5.0f;
			AdIndex = mad.GetExistDisplay();
			// The first ad shown uses its bundled local texture, so nothing has to download before
			// something appears.
			renderer.material.mainTexture = mad.AdList[AdIndex].localtex;
			NextIndex = mad.GetNextAd();
			bComplete = false;
			StartCoroutine(DownloadPic(NextIndex));
			}else
			{
				this.gameObject.SetActive(false);
			}
		}else{
			this.gameObject.SetActive(false);
		}
	}
	
	/// <summary>
	/// True only for an absolute URI whose scheme is http or https; null, relative or other-scheme
	/// strings give false.
	/// </summary>
	private static bool IsWebUrl(string url)
	{
		System.Uri uri;
		return url != null
			&& System.Uri.TryCreate(url, System.UriKind.Absolute, out uri)
			&& (uri.Scheme == System.Uri.UriSchemeHttp || uri.Scheme == System.Uri.UriSchemeHttps);
	}
	
	/// <summary>
	/// Fills adtex for the given entry and sets bComplete on every finished path. An empty picurl
	/// copies the local texture, an existing adtex is reused without a download, and a failed
	/// download leaves adtex null.
	/// </summary>
	IEnumerator DownloadPic(int index)
	{
		if(mad.AdList[index].picurl.Length>0) {
			if(mad.AdList[index].adtex == null)
			{
				Debug.Log("Begin Download"+mad.AdList[index].name);
				WWW www = new WWW(mad.AdList[index].picurl);
				yield return www;
				if(www.error!=null)
				{
					bComplete = true;
					mad.AdList[index].adtex = null;
					Debug.Log("End Download Error:"+mad.AdList[index].name);
				}else if(www.isDone){
					bComplete = true;
					mad.AdList[index].adtex = www.texture;
					Debug.Log("End Download OK:"+mad.AdList[index].name);
				}
			}else{
				bComplete = true;
			}
		}else{
		 	mad.AdList[index].adtex = mad.AdList[index].localtex;
			bComplete = true;
		}
		yield return null;
	}
	
	// Update is called once per frame
	void Update () {
		if(mad.globladis) {
		if(StartTime+LongTime < Time.fixedTime && bComplete){
			// On a failed download the shown ad and StartTime stay as they are, so the next
			// completed download is tried on the very next frame.
			if(mad.AdList[NextIndex].adtex!=null)
			{
				renderer.material.mainTexture = mad.AdList[NextIndex].adtex;
				AdIndex = NextIndex;
				StartTime = Time.fixedTime;
			}
			
			NextIndex = mad.GetNextAd();
			bComplete = false;
			StartCoroutine(DownloadPic(NextIndex));
			
		}
		}
		if (Input.GetMouseButtonDown(0))
		{
			Camera camera = (Camera)GameObject.Find("Cam").GetComponent(typeof(Camera));
			if(camera != null)
			{
				Ray ray = camera.ScreenPointToRay (Input.mousePosition);
				// The mask 1 << 10 limits the ray to colliders on layer 10.
				Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
				if(null != hit.transform && hit.transform.gameObject == this.gameObject)
				{
					exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
					if(esp.scale.x<1.1f)
					{
						esp.scale = new Vector2(1.1f,1.1f);
					}
				}else{
					exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
					if(esp.scale.x>1.0f)
					{
						esp.scale = new Vector2(1f,1.0f);
					}
				}
			}
		}else if(Input.GetMouseButtonUp(0)){
			Camera camera = (Camera)GameObject.Find("Cam").GetComponent(typeof(Camera));
			if(camera != null)
			{
				Ray ray = camera.ScreenPointToRay (Input.mousePosition);
				Physics.Raycast(ray, out hit, float.PositiveInfinity, 1 << 10);
				if(null != hit.transform && hit.transform.gameObject == this.gameObject)
				{
					// AdIndex is the ad on screen, not NextIndex, which may still be downloading.
					string adurl = mad.AdList[AdIndex].adurl;
					if(IsWebUrl(adurl))
					{
						Application.OpenURL(adurl);
					}
				}
				else
				{
					exSprite esp = (exSprite)this.GetComponent(typeof(exSprite));
					if(esp.scale.x>1.0f)
					{
						esp.scale = new Vector2(1f,1.0f);
					}
				}
			}
		}
	}
}
