/*
 * Supplies easing math and coroutines that fade values over time. Ease maps elapsed time to a
 * value between a start value and that start plus a change, along the chosen curve. FadeAudio,
 * FadeSprite and FadeText sample Ease once per frame to set an audio volume or an alpha channel.
 * They must be run through StartCoroutine; FadeAudio is static, while the sprite and text fades
 * need an instance. Awake keeps the first instance in Instance and destroys the game object of any
 * later one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class AuthenticMotion : MonoBehaviour
{
    public static AuthenticMotion Instance;
    void Awake()
    {
        if (Instance != null)
        {
            Destroy(gameObject);
            return;
        }
        Instance = this;
    }

    /// <summary>
    /// Returns from at time 0 and from plus variation at time equal to duration; e.g. QUADRATIC
    /// with time 1, from 0, variation 10 and duration 2 scales time to 1, skips the first-half
    /// branch, decrements it to 0 and returns 5.
    /// </summary>
    public static double Ease(float time, float from, float variation, float duration, EaseType easingMode)
    {
        // Returning early keeps the first frame exactly on the start value.
        if (time == 0)
        {
            return from;
        }

        switch (easingMode)
        {
            case EaseType.CIRCULAR:
                // Time is scaled to half-durations, so values below 1 take the easing-in half and
                // the rest, shifted back by 2, take the easing-out half.
                time /= (duration / 2);
                if (time < 1) return -variation / 2 * (Math.Sqrt(1 - time * time) - 1) + from;
                time -= 2;
                return variation / 2 * (Math.Sqrt(1 - time * time) + 1) + from;
            case EaseType.CUBIC:
                time /= (duration / 2);
                if (time < 1) return (double)(variation / 2 * time * time * time + from);
                time -= 2;
                return (double)(variation / 2 * (time * time * time + 2) + from);
            case EaseType.QUADRATIC:
                time /= (duration / 2);
                if (time < 1) return (double)(variation / 2 * time * time + from);
                time--;
                return (double)(-variation / 2 * (time * (time - 2) - 1) + from);
            case EaseType.LINEAR:
                return (double)(variation * time / duration + from);
            default:
                Debug.Log("AuthenticMotion.Ease: ERROR - UNDEFINED EASE TYPE.");
                return from;
        }
    }

    public static System.Collections.IEnumerator FadeAudio(AudioSource audioSource, Fade fadeType, EaseType easeType)
    {
        float timer = 0;
        // Fades always last two seconds of unscaled time.
        float fadeDuration = 2;
        float fadeFrom = 0;
        float fadeTo = 0;

        if (fadeType == Fade.In && audioSource != null)
        {
            audioSource.Play();
            // A fade-in starts silent and rises to the volume the source had when called.
            fadeTo = audioSource.volume;
        }
        else if (audioSource != null)
        {
            // DontDestroyOnLoad only keeps root objects, so the source is detached first to let a
            // fade-out finish across a scene load.
            audioSource.transform.parent = null;
            DontDestroyOnLoad(audioSource.gameObject);
            fadeFrom = audioSource.volume;
        }
        else
        {
            Debug.LogWarning("WARNING: AUDIO SOURCE UNSET IN LOADABLE AUDIO");
            yield break;
        }

        audioSource.volume = fadeFrom;

        while (timer < fadeDuration)
        {
            var fadeValue = (float)Ease(timer, fadeFrom, fadeTo - fadeFrom, fadeDuration, easeType);
            audioSource.volume = fadeValue;
            timer += Time.unscaledDeltaTime; // Timescale independant fade
            yield return null;
        }

        if (fadeType == Fade.Out)
        {
            audioSource.Stop();
            // The whole game object goes away once the fade-out ends.
            Destroy(audioSource.gameObject);
        }
    }

    public System.Collections.IEnumerator FadeSprite(SpriteRenderer sprite, float fromAlpha, float toAlpha, float duration, EaseType ease, bool TimescaleIndependent)
    {
        Debug.Log("Fading Sprite: <" + sprite.gameObject.name + "> <" + fromAlpha + "> <" + toAlpha + "> <" + duration + "> <" + ease + "> <" + TimescaleIndependent + ">");

        // A zero duration skips the loop, and with it the division inside Ease, and just snaps to
        // toAlpha.
        if (duration != 0)
        {
            float timer = 0;
            // Starting one frame ahead means the first alpha shown has already moved off
            // fromAlpha.
            timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime; // Timescale independant fade
            while (timer < duration)
            {
                var alphaShift = (float)Ease(timer, fromAlpha, toAlpha - fromAlpha, duration, ease);
                sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, alphaShift);
                Debug.Log("ALPHA: <" + alphaShift + ">");
                timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime; // Timescale independant fade
                yield return null;
            }
        }

        // The final set puts the alpha exactly on toAlpha, which the loop stops short of.
        sprite.color = new Color(sprite.color.r, sprite.color.g, sprite.color.b, toAlpha);
    }

    public System.Collections.IEnumerator FadeText (Text text, float fromAlpha, float toAlpha, float duration, EaseType ease, bool TimescaleIndependent)
    {
        // The colour is captured once, so RGB changes made to the text during the fade are
        // overwritten each frame.
        Color ObjectColor = text.color;

        Debug.Log("Fading Sprite: <" + text.gameObject.name + "> <" + fromAlpha + "> <" + toAlpha + "> <" + duration + "> <" + ease + "> <" + TimescaleIndependent + ">");

        if (duration != 0)
        {
            float timer = 0;
            timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime; // Timescale independant fade
            while (timer < duration)
            {
                var alphaShift = (float)Ease(timer, fromAlpha, toAlpha - fromAlpha, duration, ease);
                text.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, alphaShift);
                Debug.Log("ALPHA: <" + alphaShift + ">");
                timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime; // Timescale independant fade
                yield return null;
            }
        }

        text.color = new Color(ObjectColor.r, ObjectColor.g, ObjectColor.b, toAlpha);
    }
}
