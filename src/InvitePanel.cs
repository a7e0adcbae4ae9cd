/*
 * Holds one invited user's data. setData points the photo loader at the user's image URL, and
 * setLoad later starts its download.
 */
using UnityEngine;
	
public class InvitePanel : MonoBehaviour {
	public PhotoDownLoader face;
	public UIButton shoesBtn;
	public SystemFontLabel nameLabel;
	public string uid;
	int _idx;
	epi.GameUser _keepedData;
	

	public void setIndex(int idx) {
		this._idx = idx;
	}

	public void setData( object Obj ) {	
		this._keepedData = (epi.GameUser)Obj;

		face.init(_keepedData.image_url);
	}

	public void setLoad() {
		face.down( _keepedData.image_url );	
	}
}
