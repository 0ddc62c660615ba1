// Stand-in for EZ GUI's sprites (SpriteBase, PackedSprite, SuperSprite; the plug-in cannot be had): named animations that play for their length.
using System;
using UnityEngine;

// A sprite animation: its name and how long it runs (frames at a frame rate); no art.
[Serializable]
public class UVAnimation
{
    public string name = "";
    public int frameCount = 1;
    public float framerate = 15f;
}

public class SpriteBase : MonoBehaviour
{
    public UVAnimation[] animations = new UVAnimation[0];

    private UVAnimation _playing;
    private float _timeLeft;

    // An unknown name plays nothing.
    public void PlayAnim(string name)
    {
        _playing = Array.Find(animations, a => a != null && a.name == name);
        _timeLeft = _playing == null || _playing.framerate <= 0f ? 0f : _playing.frameCount / _playing.framerate;
    }

    public bool IsAnimating()
    {
        return _playing != null;
    }

    protected virtual void Update()
    {
        if (_playing == null)
        {
            return;
        }
        _timeLeft -= Time.deltaTime;
        if (_timeLeft <= 0f)
        {
            _playing = null;
        }
    }
}

public class PackedSprite : SpriteBase
{
}

public class SuperSprite : SpriteBase
{
}
