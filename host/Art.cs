using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Blank placeholders for the art and sound the scenes name: a sprite is a named blank of a size
/// in world units, a clip a named silence.
/// </summary>
public static class Art
{
    static readonly Dictionary<string, Sprite> s_sprites = new Dictionary<string, Sprite>();
    static readonly Dictionary<string, AudioClip> s_clips = new Dictionary<string, AudioClip>();

    public static Sprite Sprite(string name, float width = 1, float height = 1)
    {
        Sprite sprite;
        if (!s_sprites.TryGetValue(name, out sprite))
        {
            Texture2D texture = new Texture2D((int)(width * 100), (int)(height * 100)) { name = name };
            sprite = UnityEngine.Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), new Vector2(0.5f, 0.5f), 100);
            s_sprites[name] = sprite;
        }
        return sprite;
    }

    public static AudioClip Clip(string name, float seconds = 1)
    {
        AudioClip clip;
        if (!s_clips.TryGetValue(name, out clip))
        {
            clip = AudioClip.Create(name, (int)(seconds * 44100), 1, 44100, false);
            s_clips[name] = clip;
        }
        return clip;
    }

    /// <summary>A sound source on its own child object, silent until played.</summary>
    public static AudioSource Sound(Transform parent, string clip, float seconds = 1)
    {
        AudioSource source = Wiring.Add<AudioSource>(parent, clip);
        source.playOnAwake = false;
        source.clip = Clip(clip, seconds);
        return source;
    }
}
