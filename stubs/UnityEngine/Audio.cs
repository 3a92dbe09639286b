// Stand-in for the Unity engine (UnityEngine): audio. No sound is made: an AudioSource counts as playing from Play
// until its clip's length has passed in real time (for ever when looping); clips are blank, with a name and a length.
using System;

namespace UnityEngine
{
    /// <summary>A blank sound: a name and a length.</summary>
    public sealed class AudioClip : Object
    {
        AudioClip() { }

        /// <summary>Seconds.</summary>
        public float length { get; private set; }

        /// <summary>Makes a blank clip of lengthSamples / frequency seconds (the host's placeholder clips).</summary>
        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool stream)
        {
            return new AudioClip { name = name, length = frequency > 0 ? (float)lengthSamples / frequency : 0 };
        }
    }

    public sealed class AudioSource : Behaviour
    {
        [NonSerialized] bool m_playing;
        [NonSerialized] float m_end;

        public AudioClip clip { get; set; }
        public bool loop { get; set; }
        public float volume { get; set; } = 1f;
        public bool mute { get; set; }

        /// <summary>Plays the clip each time the source becomes enabled on an active object.</summary>
        public bool playOnAwake { get; set; } = true;

        /// <summary>From Play until the clip's length has passed in real time (unless looping), or until Stop.</summary>
        public bool isPlaying { get { return m_playing && (loop || Time.realtimeSinceStartup < m_end); } }

        /// <summary>Plays the clip from its start; a disabled or inactive source, or one without a clip, does not play.</summary>
        public void Play()
        {
            if (!m_enabled || m_destroyed || !m_gameObject.activeInHierarchy || clip == null) return;
            m_playing = true;
            m_end = Time.realtimeSinceStartup + clip.length;
        }

        public void Stop() { m_playing = false; }

        internal override void EngineEnable() { if (playOnAwake) Play(); }
        internal override void EngineDisable() { Stop(); }
    }

    /// <summary>The listener; its static pause is stored only.</summary>
    public sealed class AudioListener : Behaviour
    {
        public static bool pause { get; set; }
    }
}
