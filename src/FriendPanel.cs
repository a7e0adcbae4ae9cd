/*
 * Shows a friend's photo at the distance that friend reached and, once the player passes it,
 * launches it spinning off screen while recording the friend's face URL and mission progress. Init
 * loads the photo and calls StartFriendPanel to reset the flight; Update does all movement while
 * isStart is true.
 */
using UnityEngine;

public class FriendPanel : FieldObject {
	public PhotoDownLoader face;
	
	public SimpleFriendData friendData;
	
	private float _startX;
	public bool isStart;
	private int _lastUserNum = 0;
	private bool _isFly;
	
	public int passingIndex;
	
	private float _startDistance;
	
	public void Init (SimpleFriendData friendData_p) {
		gameObject.SetActive(true);
		friendData = friendData_p;
		face.init(friendData.faceurl);
		face.down(friendData.faceurl);
		StartFriendPanel();
	}
	public void StartFriendPanel() {
		isStart = true;
		_isFly = false;
		_startDistance = friendData.distance;
		_startX = 1300;
		y = 300;
		rotation = 0;
		RenderRotation();
		_lastUserNum++;
		if (_lastUserNum > 6)
		{
			_lastUserNum = 0;
		}
	}
	
	void Update () {
		if (isStart)
		{
			// In play status 5 the panel is parked off screen at x -1000 and stops updating.
			if(main.playStatus == 5) {
				isStart = false;
				x = -1000;
				RenderPosition();
				return;
			}
			
			if (!_isFly)
			{
				float nowDistance_p = (float)main.distance;
				// The panel sits at x 1300 when the run distance equals the friend's distance and
				// moves left one unit per unit run.
				x = _startX - (nowDistance_p - _startDistance);
				if (x < -500)
				{
					isStart = false;
				}
				if (main.player.x > x)
				{
					// Setting _isFly makes this pass branch run only once per start.
					_isFly = true;
					dy = 1500;
					main.CreateFieldEffect("pop", x + 120, y + 180);
					SoundManager.GetInstance().passingFriend.PlaySound();
					main.passingFriendFaceUrls.Add(friendData.faceurl);
					AdvancedMissionManager.GetInstance().ProgressMissionData(AdvancedMissionData.TYPE_GET_PASSINGFRIEND, 1);
				}
			}else if (_isFly)
			{
				// Flight arcs up from dy 1500, losing 100 each frame, while drifting right and
				// spinning until y drops below -500.
				dy -= 100;
				x += 900 * Time.deltaTime;
				y += dy * Time.deltaTime;
				rotation += 2400 * Time.deltaTime;
				RenderRotation();
				if (y < -500)
				{
					isStart = false;
				}
			}
			
			RenderPosition();
		}
	}
}
