/*
 * Times loading the bundle Android_data.unity3d from inside the app archive and logs its load
 * time, any error and the name of each object in it. Each public method starts a coroutine by
 * name. Each coroutine stamps currentTime, waits on a WWW request, loads all objects, unloads the
 * bundle and disposes the request. One coroutine first waits a fixed-update step, and another then
 * repeats the load with a plain WWW request.
 */
using UnityEngine;
using System.Collections;

public class TestLoadAssetBundle : MonoBehaviour
{
	/// <summary>
	/// A jar: URL into the assets folder of the archive at Application.dataPath; each coroutine
	/// appends the bundle file name to it.
	/// </summary>
	public static readonly string fullPath = "jar:file://" + Application.dataPath + "!/assets/";

	private float currentTime;

	void Start ()
	{
		
	}

	public void OnlyLoadFromCacheOrDownload ()
	{
		// String-based StartCoroutine looks the method up by name, so this string must match the
		// method name exactly.
		StartCoroutine ("IEnumerator_OnlyLoadFromCacheOrDownload");
	}

	private IEnumerator IEnumerator_OnlyLoadFromCacheOrDownload ()
	{
		currentTime = Time.time;
		Debug.LogError ("2---currentTime:" + currentTime);
		
		// The 0 is the cache version: a bundle already cached under this URL and version is taken
		// from the cache instead of being read again.
		WWW cacheOrDownloadWWW = WWW.LoadFromCacheOrDownload (fullPath + "Android_data.unity3d", 0);
		yield return cacheOrDownloadWWW;
		
		Debug.LogError ("2---TotalTime:" + (Time.time - currentTime));
		
		if (!string.IsNullOrEmpty (cacheOrDownloadWWW.error)) {
			Debug.LogError ("2---cacheOrDownloadWWW.error:" + cacheOrDownloadWWW.error);
		}
		
		Object[] cacheOrDownloadObjects = cacheOrDownloadWWW.assetBundle.LoadAll ();
		foreach (Object tempObject in cacheOrDownloadObjects) {
			Debug.LogError ("2---tempObject.name:" + tempObject.name);
		}
		
		// Unload(false) frees the bundle data but keeps the objects that LoadAll returned.
		cacheOrDownloadWWW.assetBundle.Unload (false);
		cacheOrDownloadWWW.Dispose ();
		
		yield return new WaitForFixedUpdate ();
	}

	public void NormalLoadFirst ()
	{
		StartCoroutine ("IEnumerator_NormalLoadFirst");
	}

	private IEnumerator IEnumerator_NormalLoadFirst ()
	{
		// Waits one fixed-update step before the timer starts.
		yield return new WaitForFixedUpdate ();

		currentTime = Time.time;
		Debug.LogError ("2---currentTime:" + currentTime);
		
		WWW cacheOrDownloadWWW = WWW.LoadFromCacheOrDownload (fullPath + "Android_data.unity3d", 0);
		yield return cacheOrDownloadWWW;
		
		Debug.LogError ("2---TotalTime:" + (Time.time - currentTime));
		
		if (!string.IsNullOrEmpty (cacheOrDownloadWWW.error)) {
			Debug.LogError ("2---cacheOrDownloadWWW.error:" + cacheOrDownloadWWW.error);
		}
		
		Object[] cacheOrDownloadObjects = cacheOrDownloadWWW.assetBundle.LoadAll ();
		foreach (Object tempObject in cacheOrDownloadObjects) {
			Debug.LogError ("2---tempObject.name:" + tempObject.name);
		}
		
		cacheOrDownloadWWW.assetBundle.Unload (false);
		cacheOrDownloadWWW.Dispose ();
		
		yield return new WaitForFixedUpdate ();
	}

	public void CacheOrDownloadLoadFirst ()
	{
		StartCoroutine ("IEnumerator_CacheOrDownloadLoadFirst");
	}

	private IEnumerator IEnumerator_CacheOrDownloadLoadFirst ()
	{
		currentTime = Time.time;
		Debug.LogError ("2---currentTime:" + currentTime);
		
		WWW cacheOrDownloadWWW = WWW.LoadFromCacheOrDownload (fullPath + "Android_data.unity3d", 0);
		yield return cacheOrDownloadWWW;
		
		Debug.LogError ("2---TotalTime:" + (Time.time - currentTime));
		
		if (!string.IsNullOrEmpty (cacheOrDownloadWWW.error)) {
			Debug.LogError ("2---cacheOrDownloadWWW.error:" + cacheOrDownloadWWW.error);
		}
		
		Object[] cacheOrDownloadObjects = cacheOrDownloadWWW.assetBundle.LoadAll ();
		foreach (Object tempObject in cacheOrDownloadObjects) {
			Debug.LogError ("2---tempObject.name:" + tempObject.name);
		}
		
		cacheOrDownloadWWW.assetBundle.Unload (false);
		cacheOrDownloadWWW.Dispose ();

		yield return new WaitForFixedUpdate ();

		currentTime = Time.time;
		Debug.Log ("1---currentTime:" + currentTime);
		
		// Loads the same file with a plain, uncached WWW request; its logs use the 1--- prefix and
		// Debug.Log so they can be told apart from the cached load.
		WWW www = new WWW (fullPath + "Android_data.unity3d");
		yield return www;
		
		Debug.Log ("1---TotalTime:" + (Time.time - currentTime));
		
		if (!string.IsNullOrEmpty (www.error)) {
			Debug.Log ("1---www.error:" + www.error);
		}
		
		Object[] objects = www.assetBundle.LoadAll ();
		foreach (Object tempObject in objects) {
			Debug.Log ("1---tempObject.name:" + tempObject.name);
		}
		
		www.assetBundle.Unload (false);
		www.Dispose ();
		
		yield return new WaitForFixedUpdate ();
	}
}
