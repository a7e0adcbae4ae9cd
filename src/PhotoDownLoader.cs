using UnityEngine;
using System.Collections;

/// <summary>
/// Shows a picture from the web (profile pictures, adverts, notices, event images) on this object's
/// UITexture. init(url) shows the picture at once when PhotoPool already holds it, otherwise
/// nothing; down(url) fetches it with WWW and keeps it in PhotoPool; down with a size also scales
/// the object to a square of that size. An empty url clears the picture.
/// </summary>
public class PhotoDownLoader : MonoBehaviour
{
	string _url = string.Empty;
	float _size;
	Texture2D _texture;
	UITexture _ut;

	UITexture ut
	{
		get
		{
			if (_ut == null)
			{
				_ut = gameObject.GetComponent<UITexture>();
			}
			return _ut;
		}
	}

	/// <summary>
	/// Forgets every picture fetched so far, so they are fetched again for the account that has
	/// just logged in.
	/// </summary>
	public static void downloadInit()
	{
		PhotoPool.instance.Clear();
	}

	public void init(string url_p)
	{
		_url = url_p;
		_size = 0f;
		Show(PhotoPool.instance.getTexture(url_p));
	}

	public void down(string url_p)
	{
		down(url_p, 0f);
	}

	public void down(string url_p, float size_p)
	{
		_url = url_p;
		_size = size_p;

		if (string.IsNullOrEmpty(url_p))
		{
			Show(null);
			return;
		}

		Texture2D texture = PhotoPool.instance.getTexture(url_p);
		if (texture != null)
		{
			Show(texture);
			return;
		}

		StartCoroutine(DownLoad(url_p));
	}

	IEnumerator DownLoad(string url_p)
	{
		WWW www = new WWW(url_p);

		yield return www;

		// A later down() for another picture wins; this answer is dropped.
		if (url_p != _url)
		{
			www.Dispose();
			yield break;
		}

		if (www.error != null)
		{
			Debug.Log("PhotoDownLoader " + url_p + " : " + www.error);
		}
		else
		{
			Texture2D texture = www.texture;
			if (texture != null)
			{
				PhotoPool.instance.setTexture(url_p, texture);
				Show(texture);
			}
		}
		www.Dispose();
	}

	void Show(Texture2D texture_p)
	{
		_texture = texture_p;

		if (ut != null)
		{
			ut.mainTexture = texture_p;
			ut.enabled = texture_p != null;
		}

		if (texture_p != null && _size > 0f)
		{
			transform.localScale = new Vector3(_size, _size, 1f);
		}
	}

	/// <summary>
	/// The picture's size in pixels; 0 until it has arrived.
	/// </summary>
	public float GetWidth()
	{
		return _texture != null ? _texture.width : 0f;
	}

	public float GetHeight()
	{
		return _texture != null ? _texture.height : 0f;
	}
}
