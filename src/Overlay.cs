/*
 * Shows one shared sprite overlay by fading it in to half alpha, and hides it by fading it back
 * out to zero. Awake keeps the first instance, destroys any later one, and caches the sprite in a
 * static field. ShowOverlay and HideOverlay each stop a running Fade, activate the GameObject and
 * start Fade. Fade eases the alpha from its current value. When it ends it turns the scene-exit
 * listener on after a fade-in and off after a fade-out, and a fade-out also deactivates the
 * object. isVisible turns true when showing starts and false only when a fade-out finishes.
 */
using System.Collections;
using UnityEngine;

public class Overlay : ActivatableObject
{
    public static bool isVisible;    
    private static float maximumAlpha = 0.5f;    
    private static bool TimescaleIndependent = true;
    private static float fadeDuration = 0.75f;
    private static EaseType FadeEase = EaseType.QUADRATIC;    
    private static SpriteRenderer sprite;    
    private bool activeCoroutine;
    private static Overlay instance;
    public static Overlay Instance { get { return instance; } }

    protected override void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        sprite = GetComponent<SpriteRenderer>();
        // Nothing activates the overlay, and deactivation is tied to the scene pre-exit state;
        // both listeners stay off until a fade-in completes.
        ActivateOnState = SceneLoadState.NONE;        
        DeactivateOnState = SceneLoadState.PRE_EXITING_SCENE;
        SwitchActivateListener(false);
        SwitchDeActivateListener(false);
        gameObject.SetActive(false);
        isVisible = false;
    }    

    protected void OnDestroy()
    {
        if (instance == this)
        {
            instance = null;
            sprite = null;
            isVisible = false;
        }
        SwitchDeActivateListener(false);
    }

    protected override void OnDeactivateObject()
    {
        gameObject.SetActive(false);
        SwitchDeActivateListener(false);
        HideOverlay();
    }

    /// <summary>
    /// Initiates the coroutine to fade to the max alpha for the overlay
    /// </summary>
    public void ShowOverlay()
    {
        if (activeCoroutine)
        {
            StopCoroutine("Fade");
            activeCoroutine = false;
        }
        isVisible = true;
        gameObject.SetActive(true);
        StartCoroutine("Fade", true);
    }

    /// <summary>
    /// Hides the overlay
    /// </summary>
    public void HideOverlay()
    {
        if (activeCoroutine)
        {
            StopCoroutine("Fade");
            activeCoroutine = false;
        }
        
        // The GameObject must be active for StartCoroutine to run, even when fading out.
        gameObject.SetActive(true);
        StartCoroutine("Fade", false);
    }

    protected IEnumerator Fade(bool isFadeIn)
    {        
        if (activeCoroutine)
        {
            yield break;
        }
        
        activeCoroutine = true;
        // Starting from the current alpha lets a fade that reverses halfway carry on from where
        // the stopped one left off.
        float fromAlpha = sprite.color.a;
        float toAlpha = sprite.color.a;
        if (isFadeIn)
        {
            toAlpha = maximumAlpha;
        }
        else
        {
            toAlpha = 0;
        }

        sprite.color = new Color(1, 1, 1, fromAlpha);
        // A zero duration skips the easing loop and jumps straight to the target alpha.
        if(fadeDuration != 0)
        {
            float timer = 0;
            while (timer < fadeDuration)
            {
                float alphaShift = (float)AuthenticMotion.Ease(timer, fromAlpha, toAlpha - fromAlpha, fadeDuration, FadeEase);
                sprite.color = new Color(1, 1, 1, alphaShift);
                // Unscaled time keeps the fade moving while the game's time scale is zero.
                timer += TimescaleIndependent ? Time.unscaledDeltaTime : Time.deltaTime;
                yield return null;
            }
        }
        sprite.color = new Color(1, 1, 1, toAlpha);
        SwitchDeActivateListener(isFadeIn);
        if (!isFadeIn)
        {
            this.gameObject.SetActive(false);
            isVisible = false;
        }
        activeCoroutine = false;
    }
}
