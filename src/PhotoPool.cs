using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Pictures already downloaded, by URL, shared by every PhotoDownLoader and FaceDownLoadTexture so
/// a picture is fetched once.
/// </summary>
public class PhotoPool
{
	static PhotoPool _instance;

	public static PhotoPool instance
	{
		get
		{
			if (_instance == null)
			{
				_instance = new PhotoPool();
			}
			return _instance;
		}
	}

	Dictionary<string, Texture2D> _textures = new Dictionary<string, Texture2D>();

	/// <summary>
	/// Null when the picture is not held, or was destroyed by its user since.
	/// </summary>
	public Texture2D getTexture(string url_p)
	{
		Texture2D texture;
		if (string.IsNullOrEmpty(url_p) || !_textures.TryGetValue(url_p, out texture))
		{
			return null;
		}
		if (texture == null)
		{
			_textures.Remove(url_p);
			return null;
		}
		return texture;
	}

	public void setTexture(string url_p, Texture2D texture_p)
	{
		_textures[url_p] = texture_p;
	}

	public void Clear()
	{
		_textures.Clear();
	}
}
