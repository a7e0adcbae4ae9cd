/*
 * Downloads a notice image through a PhotoDownLoader. Once the loader reports a size, the image's
 * object is scaled to that pixel size and offset by half of it. StartDownLoad first resets the
 * object to unit scale at the origin. After that, Update applies the size every frame while both
 * dimensions are positive.
 */
using UnityEngine;

public class NoticeDownloader:MonoBehaviour{


    public PhotoDownLoader photoDownloader;
    private bool _isInit = false;
    private Transform _transform;
    private Vector3 _scale = new Vector3(1f, 1f, 1f);
    private Vector3 _pos = new Vector3(0f, 0f, 0f);

    public UIPanel scrollPanel;
    private float cameraScaleMulti = 1f; // 画像サイズの調整用倍率初期値

    private void Awake()
    {
        // Caches the loader's transform, which StartDownLoad and Update move and scale.
        _transform = photoDownloader.gameObject.transform;
        //初期値の設定
        _scale.x = 1f;
        _scale.y = 1f;
        _scale.z = 1f;
    }

    public void StartDownLoad(string url_p)
    {
        photoDownloader.init(url_p);
        // Until this flag is set, Update does nothing, so no size is applied before a download
        // starts.
        _isInit = true;
        this.cameraScaleMulti = 640f * CameraManager.GetInstance().cameraScale - 640f;
        photoDownloader.down(url_p);

        _pos.y = 0f;

		_scale.x = 1;
		_scale.y = 1;
		_scale.z = 1;

		_transform.localPosition = _pos;
		_transform.localScale = _scale;
        
    }

    void Update()
	{
		// A width or height of 0 means no image size is known yet, and the object keeps its reset
		// state.
		if (_isInit && photoDownloader.GetWidth() > 0 && photoDownloader.GetHeight() > 0)
		{
			_scale.x = photoDownloader.GetWidth();
			_scale.y = photoDownloader.GetHeight();
			
			// The object moves half its size right and down; a 640×320 image sits at (320, −160).
			// With a centred pivot, this puts its top-left corner at the parent origin.
			_pos.x	 = _scale.x * 0.5f;
            _pos.y = -_scale.y * 0.5f;

			_transform.localScale = _scale;
			_transform.localPosition = _pos;
		}
	}
}
