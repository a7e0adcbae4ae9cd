/*
 * Draws a trail behind the player with a LineRenderer. Point 0 follows the player, and each later
 * point sits a fixed step behind the previous one in x while easing toward it in y. Start
 * allocates the points, so it must run before Init, DrawStart or ClearFromScreen, and Init must
 * supply the player before DrawStart.
 */
using UnityEngine;

public class Sash : MonoBehaviour
{
	public bool isUseColor;
	public Color c1 = Color.yellow;
	public Color c2 = Color.red;
	
	public int lengthOfLineRenderer;
    private Vector3[] points;

	public LineRenderer lineRenderer;
	
	private float _g;
	private float _dtx;
	private float _drx;
	private float _dry;
	
	private string _type;
	private Player _player;
	private bool _enabled = false;
	
	void Start()
	{
		if(isUseColor)
		{
		}
		
		lineRenderer.SetVertexCount (lengthOfLineRenderer);
		points = new Vector3[lengthOfLineRenderer];
		
		ClearFromScreen();
	}
	
	public void Init(Player player_p)
	{
		this._player = player_p;
		
        ClearFromScreen();
	}
	
	public void UpdateMotion()
	{
		if(!_enabled) return;
		
		points[0].x = _player.x;
        points[0].y = _player.y;
		
        lineRenderer.SetWidth(60 * _player.scaleY, 60 * _player.scaleY);

        lineRenderer.SetPosition(0, points[0]);
		
        // Runs from the tail down, so each point reads its neighbour's value from the previous
        // frame. y closes 60% of the gap per call, so 0 moving toward 100 becomes 60.
        for (int i = lengthOfLineRenderer - 1; i > 0; i--)
		{
			points[i].x = points[i-1].x - (20 * _player.scaleX);
			points[i].y = points[i].y + ((points[i-1].y - points[i].y) * 0.6f);
		}
		
        lineRenderer.SetPosition(0, points[0]);
		
        for (int i = lengthOfLineRenderer - 1; i > 0; i--)
        	lineRenderer.SetPosition(i, points[i]);
	}
	
	public void DrawStart()
	{
		_enabled = true;
		
		for (int i = 0; i < points.Length; i++)
		{
			points[i].x = _player.x;
			points[i].y = _player.y;
			lineRenderer.SetPosition(i, points[i]);
		}
	}
	
	public void ClearFromScreen()
	{
		_enabled = false;
		for (int i = 0; i < points.Length; i++)
		{
			points[i].x = -1000;
			points[i].y = -1000;
			lineRenderer.SetPosition(i, points[i]);
		}
	}
}
