using UnityEngine;
using UnityEngine.UI;
using System.Collections;

/// <summary>
/// Base for objects that animate in and out on scene changes; each handler removes itself from the
/// LoadingManager events once its transition finishes, so it runs once per subscription.
/// </summary>
public class LoadableObject : MonoBehaviour
{
  #region [VARIABLES]
  /// <summary>
  /// When set, the object is destroyed as soon as it finishes loading out.
  /// </summary>
  [SerializeField] public bool LoadSceneAsset;

  /// <summary>
  /// Load the object into the scene.
  /// </summary>
  [SerializeField] public bool loadIn = true;

  /// <summary>
  /// Unload the object out of the scene.
  /// </summary>
  [SerializeField] public bool loadOut = true;

  /// <summary>
  /// The start x position or scale of the object.
  /// </summary>
  [SerializeField] public float startX;

  /// <summary>
  /// The start y position or scale of the object.
  /// </summary>
  [SerializeField] public float startY;

  /// <summary>
  /// The start z position of the object.
  /// </summary>
  [SerializeField] public float startZ;

  /// <summary>
  /// The amount of time loading will take.
  /// </summary>
  [SerializeField] public float LoadTime = 1.0f;

  /// <summary>
  /// The amount of time before the object will load in.
  /// </summary>
  [SerializeField] public float StartDelay;

  /// <summary>
  /// The motion type of the movement.
  /// </summary>
  [SerializeField] public EaseType MovementEase = EaseType.CIRCULAR;

  /// <summary>
  /// How the object will load into scene.
  /// </summary>
  [SerializeField] public LoadMode LoadMode;

  /// <summary>
  /// Kept in the Inspector; nothing in this class reads it.
  /// </summary>
  [SerializeField] public bool keepAfterUnload;

  /// <summary>
  /// Reference to the pulse class, if on the object.
  /// </summary>
  private Pulse pulse;

  /// <summary>
  /// Reference to the anchor class, if on the object.
  /// </summary>
  private Anchor anchor;

  /// <summary>
  /// Reference to sprite renderer, if on the object.
  /// </summary>
  [HideInInspector] public SpriteRenderer sprite;

  /// <summary>
  /// Reference to text mesh, if on the object.
  /// </summary>
  [HideInInspector] public TextMesh textMesh;

  /// <summary>
  /// Reference to UI image, if on the object.
  /// </summary>
  [HideInInspector] public Image image;

  /// <summary>
  /// The type of loadable object this is.
  /// </summary>
  [SerializeField] public LoadableObjectType loadableType;

  /// <summary>
  /// Keeping track of the original color the object is.
  /// </summary>
  protected Color originalObjectColor = Color.white;

  /// <summary>
  /// Keeping track of the original position of the object.
  /// </summary>
  protected Vector3 originalObjectPosition = Vector3.zero;

  /// <summary>
  /// Keeping track of the original scale of the object.
  /// </summary>
  protected Vector3 originalObjectScale = Vector3.zero;

  /// <summary>
  /// Load the object in reverse.
  /// </summary>
  protected bool reverseLoad = false;
  #endregion [VARIABLES]

  #region [INIT]
  #region [UNITY_FUNCS]
  protected virtual void Awake()
  {
    // Sets up the base-class fields and hides the object until the scene enters; each handler
    // removes itself once its transition is done.
    GetComponents();
    PreLoadInHide();
    LoadingManager.EnteringScene += OnEnterScene;
    LoadingManager.EnteringLoad += OnEnterLoad;
    LoadingManager.ExitingScene += OnExitScene;
    LoadingManager.ExitingLoad += OnExitLoad;
  }
  protected virtual void Start()
  {
  }
  protected virtual void Update()
  {
  }
  #endregion [UNITY_FUNCS]

  #region [GETTERS]
  /// <summary>
  /// On object construction get components that are needed.
  /// </summary>
  protected void GetComponents()
  {
    // Checks run in order sprite, text mesh, image, so when several are present the last one found
    // decides the type.
    sprite = GetComponent<SpriteRenderer>();
    if (sprite != null)
    {
      loadableType = LoadableObjectType.SPRITE_RENDERER;
    }
    textMesh = GetComponent<TextMesh>();
    if (textMesh != null)
    {
      loadableType = LoadableObjectType.TEXT_MESH;
    }
    image = GetComponent<Image>();
    if (image != null)
    {
      loadableType = LoadableObjectType.IMAGE;
    }

    // Only reaches NONE if nothing matched and the serialized value was NONE; the colour helpers
    // then do nothing.
    if (loadableType == LoadableObjectType.NONE)
    {
      Debug.LogWarning("[LoadableObject] Warning, Object <" + gameObject.name + "> has EMPTY type!");
    }

    pulse = GetComponent<Pulse>();
    anchor = GetComponent<Anchor>();
  }
  #endregion [GETTERS]
  #endregion [INIT]

  #region [PUBLIC_FUNCS]
  // Loading In
  protected void OnEnterScene()
  {
    Debug.LogWarning("[LoadableObject] Object <" + gameObject.name + "> got <OnEnterScene> Called!");
    // Skipping the animation still unsubscribes through AfterLoadIn so the handler does not fire
    // again.
    if (!loadIn)
    {
      AfterLoadIn();
      return;
    }
    // Undoes the hidden state set by PreLoadInHide before the animation reads the current
    // position, scale or colour as its target.
    PreLoadInShow();
    reverseLoad = false;
    LoadAsset();
  }

  // Loading Out
  protected virtual void OnExitScene()
  {
    // Skipping still runs AfterLoadOut so a LoadSceneAsset object is destroyed and handlers are
    // removed.
    if (!loadOut)
    {
      AfterLoadOut();
      return;
    }
    reverseLoad = true;
    UnloadAsset();
  }

  // Loading In
  protected void OnEnterLoad()
  {
    if (!loadIn)
    {
      AfterLoadIn();
      return;
    }
    PreLoadInShow();
    reverseLoad = false;
    LoadAsset();
  }

  // Loading Out
  protected void OnExitLoad()
  {
    if (!loadOut)
    {
      AfterLoadOut();
      return;
    }
    reverseLoad = true;
    UnloadAsset();
  }

  /// <summary>
  /// Decide how the object will load into scene.
  /// </summary>
  protected void LoadAsset()
  {
    // Coroutines cannot start on an inactive object, so an inactive one is marked loaded at once.
    if (gameObject.activeInHierarchy)
    {
      StartCoroutine(WaitForload());
    }
    else
    {
      AfterLoadIn();
    }
  }

  /// <summary>
  /// Decide how the object will unload out of the scene.
  /// </summary>
  protected void UnloadAsset()
  {
    // Same reason as in LoadAsset: no coroutine can run while inactive.
    if (!gameObject.activeInHierarchy)
    {
      AfterLoadOut();
      return;
    }

    // Always true here because callers return early when loadOut is false; the other branches are
    // not reached from those callers.
    if (loadOut)
    {
      switch (LoadMode)
      {
        case LoadMode.SHIFT_FROM:
          StartCoroutine(MoveOut());
          break;
        case LoadMode.SCALE_FROM:
          StartCoroutine(ScaleOut());
          break;
        case LoadMode.FADE_FROM:
          StartCoroutine(FadeOut());
          break;
        // Backgrounds are not faded out here; they are detached and kept so the next scene can
        // fade them via UnloadBackground.
        case LoadMode.BACKGROUND:
          PrepareBGForLoadout();
          break;
      }
    }
    else if (LoadMode == LoadMode.BACKGROUND)
    {
      PrepareBGForLoadout();
    }
    else
    {
      AfterLoadOut();
    }
  }

  /// <summary>
  /// Unload the object in the scene if it results in a background.
  /// </summary>
  public void UnloadBackground()
  {
    StartCoroutine(DeleteBackground());
  }

  /// <summary>
  /// Load a object into the scene.
  /// </summary>
  protected void LoadObject()
  {
    // Checks activeSelf, not activeInHierarchy, unlike LoadAsset.
    if (!gameObject.activeSelf)
    {
      AfterLoadIn();
      return;
    }

    switch (LoadMode)
    {
      case LoadMode.SHIFT_FROM:
        StartCoroutine(MoveIn());
        break;
      case LoadMode.SCALE_FROM:
        StartCoroutine(ScaleIn());
        break;
      case LoadMode.FADE_FROM:
        StartCoroutine(FadeIn());
        break;
      case LoadMode.BACKGROUND:
        // Registered so the loading side can later fade it out with UnloadBackground.
        LoadingManager.Background.Add(this);
        StartCoroutine(FadeIn());
        break;
    }
  }

  /// <summary>
  /// Remove the parent of the object and keep on scene load.
  /// </summary>
  protected void PrepareBGForLoadout()
  {
    // Unparenting is needed before DontDestroyOnLoad, which only keeps root objects across a scene
    // load.
    transform.parent = null;
    DontDestroyOnLoad(this);
    AfterLoadOut();
  }
  #endregion [PUBLIC_FUNCS]

  #region [MANIPULATION]
  /// <summary>
  /// Used when working with a background object, makes transitioning easier.
  /// </summary>
  /// <param name="newColor">The new color to set the object to.</param>
  /// <returns>The objects original color.</returns>
  protected Color ReplaceObjectColor(Color newColor)
  {
    // Stores the colour being replaced so RestoreObjectColor can put it back; a second call
    // overwrites the saved colour with the replacement.
    switch (loadableType)
    {
      case LoadableObjectType.SPRITE_RENDERER:
        originalObjectColor = sprite.color;
        sprite.color = newColor;
        break;
      case LoadableObjectType.TEXT_MESH:
        originalObjectColor = textMesh.color;
        textMesh.color = newColor;
        break;
      case LoadableObjectType.IMAGE:
        originalObjectColor = image.color;
        image.color = newColor;
        break;
    }
    return originalObjectColor;
  }

  /// <summary>
  /// Restores the objects color back to normal.
  /// </summary>
  public void RestoreObjectColor()
  {
    switch (loadableType)
    {
      case LoadableObjectType.SPRITE_RENDERER:
        sprite.color = originalObjectColor;
        break;
      case LoadableObjectType.TEXT_MESH:
        textMesh.color = originalObjectColor;
        break;
      case LoadableObjectType.IMAGE:
        image.color = originalObjectColor;
        break;
    }
  }

  public void SetObjectColor(Color newValue)
  {
    switch (loadableType)
    {
      case LoadableObjectType.SPRITE_RENDERER:
        sprite.color = newValue;
        break;
      case LoadableObjectType.TEXT_MESH:
        textMesh.color = newValue;
        break;
      case LoadableObjectType.IMAGE:
        image.color = newValue;
        break;
    }
  }

  public Color GetObjectColor()
  {
    // White is returned for EMPTY type.
    Color color = Color.white;

    switch (loadableType)
    {
      case LoadableObjectType.SPRITE_RENDERER:
        color = sprite.color;
        break;
      case LoadableObjectType.TEXT_MESH:
        color = textMesh.color;
        break;
      case LoadableObjectType.IMAGE:
        color = image.color;
        break;
    }

    return color;
  }
  #endregion [MANIPULATION]

  #region [SCENE_MNGMNT]
  /// <summary>
  /// After scene loads out remove delegates.
  /// </summary>
  protected void AfterLoadOut()
  {
    // Unsubscribes all four events since the object has finished its last transition.
    LoadingManager.EnteringScene -= OnEnterScene;
    LoadingManager.EnteringLoad -= OnEnterLoad;

    LoadingManager.ExitingScene -= OnExitScene;
    LoadingManager.ExitingLoad -= OnExitLoad;

    reverseLoad = false;

    // Destroy runs after unsubscribing so no event reaches a destroyed object.
    if (LoadSceneAsset)
    {
      Destroy(gameObject);
    }
  }

  /// <summary>
  /// After scene loads in remove delegates.
  /// </summary>
  protected void AfterLoadIn()
  {
    // Only the entering events are removed; the object still needs the exiting events to animate
    // out later.
    LoadingManager.EnteringScene -= OnEnterScene;
    LoadingManager.EnteringLoad -= OnEnterLoad;

    reverseLoad = false;
  }
  #endregion [SCENE_MNGMNT]

  #region [PREPARE_LOADING]
  /// <summary>
  /// Check what mode the object is going to be and set it up to be loaded.
  /// </summary>
  protected void PreLoadInHide()
  {
    // Puts the object in its hidden start state; PreLoadInShow undoes it, so both must use the
    // same LoadMode.
    if (!loadIn)
    {
      return;
    }

    switch (LoadMode)
    {
      case LoadMode.FADE_FROM:
        ReplaceObjectColor(Color.clear);
        break;
      case LoadMode.SHIFT_FROM:
        // Saved before moving so PreLoadInShow can return it.
        originalObjectPosition = transform.localPosition;
        transform.localPosition = new Vector3(startX, startY, startZ);
        break;
      case LoadMode.SCALE_FROM:
        originalObjectScale = transform.localScale;
        transform.localScale = new Vector3(startX, startY, startZ);
        break;
      case LoadMode.BACKGROUND:
        ReplaceObjectColor(Color.clear);
        break;
      default:
        Debug.LogError("[LoadableObject] Error in PreLoadInHide, Default Case on Switch.");
        break;
    }
  }

  /// <summary>
  /// Restores the object to its original state before loading in.
  /// </summary>
  protected void PreLoadInShow()
  {
    if (!loadIn)
    {
      return;
    }

    switch (LoadMode)
    {
      case LoadMode.FADE_FROM:
        RestoreObjectColor();
        break;
      case LoadMode.SHIFT_FROM:
        transform.localPosition = originalObjectPosition;
        break;
      case LoadMode.SCALE_FROM:
        transform.localScale = originalObjectScale;
        break;
      case LoadMode.BACKGROUND:
        RestoreObjectColor();
        break;
      default:
        Debug.LogError("[LoadableObject] Error in PreLoadInShow, Default case caught on preload function switch.");
        break;
    }
  }
  #endregion [PREPARE_LOADING]

  #region [COROUTINES]
  /// <summary>
  /// Wait until a certein amount of time before loading.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator WaitForload()
  {
    float timer = 0.0f;
    // Starts one frame in, so a StartDelay of 0.5s at a 0.016s frame waits about 30 frames.
    timer += Time.unscaledDeltaTime;

    if (StartDelay > 0)
    {
      // Kept invisible during the delay so it does not show in its final state early.
      ReplaceObjectColor(Color.clear);
      while (timer < StartDelay)
      {
        timer += Time.unscaledDeltaTime;
        yield return null;
      }
      RestoreObjectColor();
    }

    LoadObject();
  }

  /// <summary>
  /// Wait until the color of the object is transparent to remove it from the scene.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator DeleteBackground()
  {
    // Unscaled time keeps transitions running while the game is paused with timeScale 0.
    float timer = 0;
    timer += Time.unscaledDeltaTime;

    Color objectColor = GetObjectColor();

    while (timer < LoadTime)
    {
      // Fraction goes 0 to 1 over LoadTime; at 0.5s of a 1s LoadTime the alpha is half the
      // starting alpha.
      Color newColor = Color.Lerp(objectColor, Color.clear, timer / LoadTime);
      SetObjectColor(newColor);

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    AfterLoadOut();
    // Destroyed after unsubscribing; this is the only exit path for a kept background.
    GameObject.Destroy(this.gameObject);
  }
  #endregion [COROUTINES]

  /// <summary>
  /// When the object is destroyed make sure the functions aren't listening to events.
  /// </summary>
  protected void OnDestroy()
  {
    LoadingManager.ExitingScene -= OnExitScene;
    LoadingManager.ExitingLoad -= OnExitLoad;

    LoadingManager.EnteringScene -= OnEnterScene;
    LoadingManager.EnteringLoad -= OnEnterLoad;
  }

  #region [COROUTINES]
  #region [SHIFT]
  /// <summary>
  /// Moves the object into the screen.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator MoveIn()
  {
    if (pulse)
    {
      pulse.pulseIsLocked = true;
    }
    if (anchor)
    {
      anchor.enabled = false;
    }

    float timer = 0.0f;
    timer += Time.unscaledDeltaTime;

    // Current local position is the resting target, so PreLoadInShow must have restored it first.
    originalObjectPosition = transform.localPosition;
    // Sets world position while the loop uses local position; the two only match for objects
    // without an offset parent.
    transform.position = new Vector3(startX, startY, startZ);

    while (timer < LoadTime)
    {
      float xVal = (float)AuthenticMotion.Ease(timer, startX, originalObjectPosition.x - startX, LoadTime, MovementEase);
      float yVal = (float)AuthenticMotion.Ease(timer, startY, originalObjectPosition.y - startY, LoadTime, MovementEase);
      float zVal = (float)AuthenticMotion.Ease(timer, startZ, originalObjectPosition.z - startZ, LoadTime, MovementEase);

      transform.localPosition = new Vector3(xVal, yVal, zVal);

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    // Snaps to the exact target because the loop stops before timer reaches LoadTime.
    transform.localPosition = originalObjectPosition;

    if (pulse)
    {
      pulse.pulseIsLocked = false;
    }
    if (anchor)
    {
      anchor.enabled = true;
    }

    AfterLoadIn();
  }

  /// <summary>
  /// Moves the object out of the screen.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator MoveOut()
  {
    if (pulse)
    {
      pulse.pulseIsLocked = true;
    }
    if (anchor)
    {
      anchor.enabled = false;
    }

    float timer = 0.0f;
    timer += Time.unscaledDeltaTime;

    originalObjectPosition = transform.localPosition;

    while (timer < LoadTime)
    {
      // Moves from the resting position toward the start values, the reverse of MoveIn.
      float xVal = (float)AuthenticMotion.Ease(timer, originalObjectPosition.x, startX - originalObjectPosition.x, LoadTime, MovementEase);
      float yVal = (float)AuthenticMotion.Ease(timer, originalObjectPosition.y, startY - originalObjectPosition.y, LoadTime, MovementEase);
      float zVal = (float)AuthenticMotion.Ease(timer, originalObjectPosition.z, startZ - originalObjectPosition.z, LoadTime, MovementEase);

      transform.localPosition = new Vector3(xVal, yVal, zVal);

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    if (pulse)
    {
      pulse.pulseIsLocked = false;
    }
    if (anchor)
    {
      anchor.enabled = true;
    }

    AfterLoadOut();
  }
  #endregion [SHIFT]

  #region [SCALE]
  /// <summary>
  /// Scales the object to the screen.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator ScaleIn()
  {
    if (pulse)
    {
      pulse.pulseIsLocked = true;
    }
    if (anchor)
    {
      anchor.enabled = false;
    }

    float timer = 0.0f;
    timer += Time.unscaledDeltaTime;

    // Grows linearly from the start values to the current scale; with start values of zero and
    // LoadTime 1s, at 0.25s the scale is a quarter of the original.
    Vector3 originalScale = transform.localScale;

    transform.localScale = new Vector3(startX, startY, startZ);

    while (timer < LoadTime)
    {
      float xVal = startX + (originalScale.x - startX) * (timer / LoadTime);
      float yVal = startY + (originalScale.y - startY) * (timer / LoadTime);
      float zVal = startZ + (originalScale.z - startZ) * (timer / LoadTime);

      transform.localScale = new Vector3(xVal, yVal, zVal);

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    // Snaps to the exact original because the loop stops before timer reaches LoadTime.
    transform.localScale = originalScale;

    if (pulse)
    {
      pulse.pulseIsLocked = false;
    }
    if (anchor)
    {
      anchor.enabled = true;
    }

    AfterLoadIn();
  }

  /// <summary>
  /// Scales the object off the screen.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator ScaleOut()
  {
    if (pulse)
    {
      pulse.pulseIsLocked = true;
    }
    if (anchor)
    {
      anchor.enabled = false;
    }

    float timer = 0.0f;
    timer += Time.unscaledDeltaTime;

    Vector3 baseScale = transform.localScale;

    while (timer < LoadTime)
    {
      // Shrinks linearly toward zero; the last frame stays slightly above zero.
      float xVal = baseScale.x - baseScale.x * (timer / LoadTime);
      float yVal = baseScale.y - baseScale.y * (timer / LoadTime);
      float zVal = baseScale.z - baseScale.z * (timer / LoadTime);

      transform.localScale = new Vector3(xVal, yVal, zVal);

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    if (pulse)
    {
      pulse.pulseIsLocked = false;
    }
    if (anchor)
    {
      anchor.enabled = true;
    }

    AfterLoadOut();
  }
  #endregion [Scale]

  #region [OPACITY]

  /// <summary>
  /// Fades the object in.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator FadeIn()
  {
    if (pulse)
    {
      pulse.pulseIsLocked = true;
    }
    if (anchor)
    {
      anchor.enabled = false;
    }

    float timer = 0.0f;
    timer += Time.unscaledDeltaTime;

    // Sprites, text meshes and UI images are faded.
    Color objectColor = Color.white;

    if (sprite != null)
    {
      objectColor = sprite.color;
    }
    else if (textMesh != null)
    {
      objectColor = textMesh.color;
    }
    else if (image != null)
    {
      objectColor = image.color;
    }
    while (timer < LoadTime)
    {
      // Fades toward the colour held at the start, which PreLoadInShow restored.
      Color newColor = Color.Lerp(Color.clear, objectColor, timer / LoadTime);

      if (sprite)
      {
        sprite.color = newColor;
      }
      if (textMesh)
      {
        textMesh.color = newColor;
      }
      if (image)
      {
        image.color = newColor;
      }

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    if (sprite)
    {
      sprite.color = objectColor;
    }
    if (textMesh)
    {
      textMesh.color = objectColor;
    }
    if (image)
    {
      image.color = objectColor;
    }

    if (pulse)
    {
      pulse.pulseIsLocked = false;
    }
    if (anchor)
    {
      anchor.enabled = true;
    }

    AfterLoadIn();
  }

  /// <summary>
  /// Fades the object out.
  /// </summary>
  /// <returns>yield</returns>
  protected IEnumerator FadeOut()
  {
    if (pulse)
    {
      pulse.pulseIsLocked = true;
    }
    if (anchor)
    {
      anchor.enabled = false;
    }

    float timer = 0.0f;
    timer += Time.unscaledDeltaTime;

    Color objectColor = Color.white;

    if (sprite != null)
    {
      objectColor = sprite.color;
    }
    else if (textMesh != null)
    {
      objectColor = textMesh.color;
    }
    else if (image != null)
    {
      objectColor = image.color;
    }

    while (timer < LoadTime)
    {
      Color newColor = Color.Lerp(objectColor, Color.clear, timer / LoadTime);

      if (sprite)
      {
        sprite.color = newColor;
      }
      if (textMesh)
      {
        textMesh.color = newColor;
      }
      if (image)
      {
        image.color = newColor;
      }

      timer += Time.unscaledDeltaTime;
      yield return null;
    }

    // Ends fully transparent since the loop stops short of a fraction of 1.
    if (sprite)
    {
      sprite.color = Color.clear;
    }
    if (textMesh)
    {
      textMesh.color = Color.clear;
    }
    if (image)
    {
      image.color = Color.clear;
    }

    if (pulse)
    {
      pulse.pulseIsLocked = false;
    }
    if (anchor)
    {
      anchor.enabled = true;
    }

    AfterLoadOut();
  }
  #endregion [Opacity]
  #endregion [COROUTINES]
}
