/*
 * Each frame, keys A to H drive the Animation component on this object directly: they stop it,
 * toggle it, play it with a chosen wrap mode, rewind it, or replay it.
 */
using UnityEngine;

public class AnimationTest : MonoBehaviour {
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(Input.GetKeyDown(KeyCode.A))
		{
			GetComponent<Animation>().Stop();
		}
		if(Input.GetKeyDown(KeyCode.B))
		{
			// Disabling the component freezes playback where it is. Pressing B again re-enables
			// it, and playback resumes from that point.
			GetComponent<Animation>().enabled = !GetComponent<Animation>().enabled;
		}
		if(Input.GetKeyDown(KeyCode.C))
		{
			GetComponent<Animation>().wrapMode = WrapMode.Once;
			GetComponent<Animation>().Play();
		}
		if(Input.GetKeyDown(KeyCode.D))
		{
			GetComponent<Animation>().wrapMode = WrapMode.Default;
			GetComponent<Animation>().Play();
		}
		if(Input.GetKeyDown(KeyCode.E))
		{
			GetComponent<Animation>().wrapMode = WrapMode.ClampForever;
			GetComponent<Animation>().Play();
		}
		if(Input.GetKeyDown(KeyCode.F))
		{
			GetComponent<Animation>().wrapMode = WrapMode.Clamp;
			GetComponent<Animation>().Play();
		}
		if(Input.GetKeyDown(KeyCode.G))
		{
			// G rewinds the default clip's state to time 0. Sample applies that pose at once, and
			// Stop then halts playback, so the object rests on the first frame.
			string key = GetComponent<Animation>().clip.name;
			GetComponent<Animation>()[key].time = 0;
			GetComponent<Animation>().Sample();
			GetComponent<Animation>().Stop();
		}
		if(Input.GetKeyDown(KeyCode.H))
		{
			GetComponent<Animation>().Play();
		}
	}
}
