// Stand-in for 2D Toolkit (tk2d): sprites that pick a sprite of their list by name, and animated
// sprites that play named clips frame by frame at the clip's rate, calling the event delegate on
// frames that carry an event and the complete delegate at the end of a clip that does not loop.
// Nothing is drawn.
using System;
using System.Linq;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
    public string[] spriteNames = new string[0];
    public int spriteId;
    public Vector3 size;

    /// <summary>The index of the name in spriteNames, or -1.</summary>
    public int GetSpriteIdByName(string name)
    {
        return Array.IndexOf(spriteNames, name);
    }

    public Bounds GetBounds()
    {
        return new Bounds { extents = size * 0.5f };
    }
}

public class tk2dSprite : tk2dBaseSprite
{
}

public class tk2dSpriteAnimationFrame
{
    public string eventInfo = "";
}

public class tk2dSpriteAnimationClip
{
    public string name;
    public float fps = 10;
    public bool loop = true;
    public tk2dSpriteAnimationFrame[] frames;
}

public class tk2dAnimatedSprite : tk2dSprite
{
    public tk2dSpriteAnimationClip[] clips = new tk2dSpriteAnimationClip[0];
    public Action<tk2dAnimatedSprite, tk2dSpriteAnimationClip, tk2dSpriteAnimationFrame, int> animationEventDelegate;
    public Action animationCompleteDelegate;
    tk2dSpriteAnimationClip playing;
    int frame;
    float clock;
    bool paused;

    public void Play(string name)
    {
        playing = clips.First(c => c.name == name);
        frame = 0;
        clock = 0;
        paused = false;
    }

    public void Stop()
    {
        playing = null;
    }

    public void Pause()
    {
        paused = true;
    }

    public void Resume()
    {
        paused = false;
    }

    public void Update()
    {
        if (playing == null || paused)
            return;
        clock += Time.deltaTime;
        while (playing != null && !paused && clock >= 1 / playing.fps)
        {
            clock -= 1 / playing.fps;
            if (frame + 1 < playing.frames.Length)
                frame++;
            else if (playing.loop)
                frame = 0;
            else
            {
                playing = null;
                if (animationCompleteDelegate != null)
                    animationCompleteDelegate();
                return;
            }
            tk2dSpriteAnimationFrame reached = playing.frames[frame];
            if (reached.eventInfo != "" && animationEventDelegate != null)
                animationEventDelegate(this, playing, reached, frame);
        }
    }
}
