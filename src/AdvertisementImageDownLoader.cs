/*
 * Keeps the photo loader's UITexture object scaled to the width and height passed to SetSize,
 * reapplying that scale on every frame.
 */
using UnityEngine;

//AdvertisementImageDownLoader类继承PhotoDownLoader
[RequireComponent(typeof(UITexture))]
public class AdvertisementImageDownLoader : PhotoDownLoader {
	float _sizeW;
	float _sizeH;
	public void SetSize(float w, float h)
	{
		_sizeW = w;
		_sizeH = h;
	}
	
	void Update()
	{
		transform.localScale = new Vector3(_sizeW, _sizeH, 1);
	}
}
