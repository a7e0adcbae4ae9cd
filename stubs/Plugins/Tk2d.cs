// Stands in for 2D Toolkit's sprite classes: tk2dSpriteAnimation (a clip library; a blank placeholder
// has no clips), tk2dSpriteAnimationClip, tk2dAnimatedSprite (plays clips by name, advances frames by
// fps on game time, keeps CurrentClip/Playing/previousFrame), tk2dSprite and tk2dSlicedSprite.
// A clip the library lacks is a blank clip of that name with one frame, played once.
using System.Collections.Generic;
using UnityEngine;

public class tk2dSpriteAnimationFrame
{
	public int spriteId;
}

public class tk2dSpriteAnimationClip
{
	public enum WrapMode { Loop, LoopSection, Once, PingPong, RandomFrame, RandomLoop, Single }

	public string name = "";
	public float fps = 30f;
	public tk2dSpriteAnimationFrame[] frames = new tk2dSpriteAnimationFrame[0];
	public WrapMode wrapMode = WrapMode.Loop;

	internal static tk2dSpriteAnimationClip Blank(string name)
	{
		tk2dSpriteAnimationClip clip = new tk2dSpriteAnimationClip();
		clip.name = name;
		clip.frames = new tk2dSpriteAnimationFrame[] { new tk2dSpriteAnimationFrame() };
		clip.wrapMode = WrapMode.Once;
		return clip;
	}
}

public class tk2dSpriteAnimation : MonoBehaviour
{
	public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];

	// Blank clips made for names this library lacks, shared like real clips.
	readonly Dictionary<string, tk2dSpriteAnimationClip> mBlank = new Dictionary<string, tk2dSpriteAnimationClip>();

	internal tk2dSpriteAnimationClip GetClip(string name)
	{
		foreach (tk2dSpriteAnimationClip c in clips)
			if (c != null && c.name == name) return c;
		tk2dSpriteAnimationClip blank;
		if (!mBlank.TryGetValue(name, out blank))
		{
			blank = tk2dSpriteAnimationClip.Blank(name);
			mBlank[name] = blank;
		}
		return blank;
	}
}

public class tk2dBaseSprite : MonoBehaviour
{
	[SerializeField] Color _color = Color.white;

	public Color color { get { return _color; } set { _color = value; } }

	/// <summary>
	/// Always an empty box at the origin, whereas 2D Toolkit measures the sprite's mesh.
	/// </summary>
	public Bounds GetBounds() { return new Bounds(Vector3.zero, Vector3.zero); }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSlicedSprite : tk2dBaseSprite
{
	[SerializeField] Vector2 _dimensions = new Vector2(50f, 50f);

	public Vector2 dimensions { get { return _dimensions; } set { _dimensions = value; } }
}

public class tk2dAnimatedSprite : tk2dSprite
{
	public tk2dSpriteAnimation anim;
	public int clipId;
	public bool playAutomatically;
	public bool isDownloadComplete = true;

	tk2dSpriteAnimationClip currentClip;
	// Blank clips for a sprite without a library.
	readonly Dictionary<string, tk2dSpriteAnimationClip> mOwnBlank = new Dictionary<string, tk2dSpriteAnimationClip>();
	bool playing;
	float clipTime; // in frames
	int mPreviousFrame = -1;

	public int previousFrame { get { return mPreviousFrame; } }
	public bool Playing { get { return playing; } }
	public bool IsDownloadComplete() { return isDownloadComplete; }

	// The clip last played; before any Play, the library's default clip (a blank one without a library).
	public tk2dSpriteAnimationClip CurrentClip
	{
		get
		{
			if (currentClip == null)
				currentClip = anim != null && clipId >= 0 && clipId < anim.clips.Length && anim.clips[clipId] != null ? anim.clips[clipId] : GetClip("");
			return currentClip;
		}
	}

	tk2dSpriteAnimationClip GetClip(string name)
	{
		if (anim != null) return anim.GetClip(name);
		tk2dSpriteAnimationClip blank;
		if (!mOwnBlank.TryGetValue(name, out blank))
		{
			blank = tk2dSpriteAnimationClip.Blank(name);
			mOwnBlank[name] = blank;
		}
		return blank;
	}

	void Start()
	{
		if (playAutomatically) Play(CurrentClip, 0f);
	}

	public void Play() { Play(CurrentClip, 0f); }
	public void Play(float clipStartTime) { Play(CurrentClip, clipStartTime); }
	public void Play(string name) { Play(GetClip(name), 0f); }
	public void Play(string name, float clipStartTime) { Play(GetClip(name), clipStartTime); }

	public void Play(tk2dSpriteAnimationClip clip, float clipStartTime)
	{
		currentClip = clip;
		playing = true;
		clipTime = clipStartTime * clip.fps;
		SetFrame((int)clipTime);
	}

	public void PlayFromFrame(string name, int frame)
	{
		tk2dSpriteAnimationClip clip = GetClip(name);
		Play(clip, clip.fps > 0f ? frame / clip.fps : 0f);
	}

	public void Stop() { playing = false; }

	public void StopAndResetFrame()
	{
		mPreviousFrame = 0;
		playing = false;
	}

	public void SetFPS(int fps) { CurrentClip.fps = fps; }
	public int GetFPS() { return (int)CurrentClip.fps; }

	void Update()
	{
		if (!playing || currentClip == null) return;
		clipTime += Time.deltaTime * currentClip.fps;
		SetFrame((int)clipTime);
	}

	/// <summary>
	/// Only the frame index is recorded; no sprite id is applied, whereas 2D Toolkit switches the
	/// sprite shown on each frame change.
	/// </summary>
	void SetFrame(int frame)
	{
		int count = currentClip.frames.Length;
		if (count == 0)
		{
			mPreviousFrame = 0;
			return;
		}
		switch (currentClip.wrapMode)
		{
			case tk2dSpriteAnimationClip.WrapMode.Once:
				// When a Once clip runs out, the stub just stops on the last frame and calls no
				// completion delegate, as 2D Toolkit would.
				if (frame >= count)
				{
					mPreviousFrame = count - 1;
					playing = false;
					return;
				}
				mPreviousFrame = frame;
				break;
			case tk2dSpriteAnimationClip.WrapMode.Single:
				mPreviousFrame = 0;
				playing = false;
				break;
			case tk2dSpriteAnimationClip.WrapMode.PingPong:
				int period = count > 1 ? 2 * count - 2 : 1;
				int f = frame % period;
				mPreviousFrame = f < count ? f : period - f;
				break;
			// LoopSection, RandomFrame and RandomLoop arrive here as a plain loop over every
			// frame, whereas 2D Toolkit loops from the clip's loop start or picks frames at random
			// for them.
			default:
				mPreviousFrame = frame % count;
				break;
		}
	}
}
