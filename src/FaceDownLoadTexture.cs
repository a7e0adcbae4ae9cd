/*
 * Shows a face image from a URL on a UITexture and fetches images one at a time through a static
 * queue shared by all instances, using textures already cached in PhotoPool when it can. Start
 * copies the material and calls addStack. addStack either applies a cached texture at once or
 * appends the instance to the queue, then calls nextDown. nextDown pops the head only while
 * isStackDownload is false. _doDownLoad sets that flag, caches and applies the result, clears the
 * flag and calls nextDown again to move the queue on. OnDisable aborts a running download and
 * hands the turn to the next entry, and OnEnable queues the instance again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[RequireComponent(typeof(UITexture))]
public class FaceDownLoadTexture : MonoBehaviour {
	/// <summary>
	/// First-in queue shared by every instance; index 0 is the next to download.
	/// </summary>
	public static List<FaceDownLoadTexture> downloadStack = null;
	public string url = string.Empty;
	public Material sMat;
	public Material mMat;
	[HideInInspector]
	public float size;
	Texture2D mTex;
	UITexture _ut;
	UITexture ut
	{
		get
		{
			if(_ut == null)
			{
				_ut = gameObject.GetComponent<UITexture>();
			}
			return _ut;
		}
	}
	/// <summary>
	/// True while any instance's download coroutine is in flight; nextDown starts nothing while it
	/// is set.
	/// </summary>
	public static bool isStackDownload;
	bool mDownloading;
	bool mResumeDownload;
	/// <summary>
	/// Empties the shared queue and clears the busy flag, dropping every pending entry.
	/// </summary>
	public static void init()
	{
		if(downloadStack == null)
			downloadStack = new List<FaceDownLoadTexture>();
		
		downloadStack.Clear();
		
		isStackDownload = false;
	}

	void Start()
	{
		if(downloadStack == null)
			downloadStack = new List<FaceDownLoadTexture>();

		// A per-instance copy, so setting mainTexture does not change other users of sMat.
		mMat = new Material(sMat);

		if(url!=null && url != string.Empty)
		{
			addStack();
		}
	}

	public void ready()
	{
		// Destroys this instance's own downloaded texture only if the material still shows it,
		// then re-applies the pooled one.
		if(mTex != null && ut.material != null && ut.material.mainTexture == mTex)
			DestroyImmediate(ut.material.mainTexture);
		
		ut.enabled = false;
		
		if(PhotoPool.instance.getTexture(url) != null)
		{
			if(mMat == null)
				mMat = new Material(sMat);

			mMat.mainTexture = (Texture)PhotoPool.instance.getTexture(url);
			ut.material = mMat;
			// A size of 0 means the default 78x78 scale.
			if(size == 0)
				transform.localScale = new Vector3(78, 78, 1);
			else
				transform.localScale = new Vector3(size, size, 1);
						
			ut.enabled = true;
		}
	}
	public void addStack()
	{
		if(downloadStack == null)
			downloadStack = new List<FaceDownLoadTexture>();
		
		if(url==null || url==string.Empty)
		{
			nextDown();
		}
		
		if(PhotoPool.instance.getTexture(url) != null)
		{
			if(mMat == null)
				mMat = new Material(sMat);
			
			mMat.mainTexture = (Texture)PhotoPool.instance.getTexture(url);
			ut.material = mMat;
			if(size == 0)
				transform.localScale = new Vector3(78, 78, 1);
			else
				transform.localScale = new Vector3(size, size, 1);
						
			ut.enabled = true;
			
			nextDown();
			return;
		}
		
		if(url != string.Empty)
			downloadStack.Add(this);

		nextDown();
	}
	
	public void nextDown()
	{
		if(downloadStack.Count <= 0) 
			return;
		
		if(!isStackDownload)
		{
			FaceDownLoadTexture cell = downloadStack[0];
			downloadStack.Remove(cell);
			
			// Destroyed Unity objects compare equal to null, so dead or URL-less entries are
			// skipped by recursing to the next one.
			if( cell == null || cell.url == string.Empty) {
				nextDown();
				return;
			}
			
			cell.stackDownload();
		}
	}
	public void stackDownload()
	{
		if(PhotoPool.instance.getTexture(url) != null)
		{
			if(mMat == null)
				mMat = new Material(sMat);

			mMat.mainTexture = (Texture)PhotoPool.instance.getTexture(url);
			ut.material = mMat;
			
			if(size == 0)
				transform.localScale = new Vector3(78, 78, 1);
			else
				transform.localScale = new Vector3(size, size, 1);
						
			ut.enabled = true;
			
			nextDown();
			return;

		}
		else
		{
			StartCoroutine(_doDownLoad());
		}
	}
	
	
	
	public IEnumerator _doDownLoad()
	{
		isStackDownload = true;
		mDownloading = true;
		
		WWW www = new WWW(url);
				
		yield return www;
		mDownloading = false;
		
		// If the request's URL no longer matches the url field, the result is ignored and the
		// instance is queued again for its current url.
		if(www.url != url)
		{
			isStackDownload = false;
			
			addStack();
		}
		else
		{
			Texture2D tex = www.texture;
			// Images 30 pixels wide or less are thrown away. Images 31 to 100 pixels wide are
			// cached and enabled but not put on the material.
			if(tex != null && tex.width > 30)
			{
				mTex = tex;
				
				PhotoPool.instance.setTexture(url, www.texture);
				
				if(mTex!=null && mTex.width > 100) 
				{
					mMat.mainTexture = (Texture) mTex;
					
					if(www.isDone) {
						ut.material = mMat;
						
						if(size == 0)
							transform.localScale = new Vector3(78, 78, 1);
						else
							transform.localScale = new Vector3(size, size, 1);
					}
				}
				ut.enabled = true;
				www.Dispose();
			
				isStackDownload = false;
			
				nextDown();
			}
			else
			{
				if(tex != null) DestroyImmediate(tex);
				www.Dispose();

				isStackDownload = false;

				nextDown();
			}
		}
	}	
	
	
	void OnDestroy()
	{
		if(mMat != null) DestroyImmediate(mMat);
		if(mTex != null) DestroyImmediate(mTex);
	}

	/// <summary>
	/// Releases the shared flag so the queue doesn't stall on a disabled object, and marks the
	/// entry to be queued again by OnEnable.
	/// </summary>
	void OnDisable()
	{
		if(mDownloading)
		{
			StopAllCoroutines();
			mDownloading = false;
			isStackDownload = false;
			mResumeDownload = true;
			nextDown();
		}
	}

	void OnEnable()
	{
		if(mResumeDownload)
		{
			mResumeDownload = false;
			addStack();
		}
	}
}
