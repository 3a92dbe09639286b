using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds UI as the scene files hold it: an overlay canvas in screen pixels, with rects placed
/// around their parent's centre.
/// </summary>
public static class Ui
{
    public static Canvas Canvas(Transform parent, string name)
    {
        Canvas canvas = Wiring.Child(parent, name).AddComponent<Canvas>();
        RectTransform rt = (RectTransform)canvas.transform;
        rt.sizeDelta = new Vector2(Screen.width, Screen.height);
        rt.localPosition = new Vector3(Screen.width / 2f, Screen.height / 2f, 0);
        return canvas;
    }

    public static RectTransform Rect(Transform parent, string name, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        RectTransform rt = Wiring.Child(parent, name).AddComponent<RectTransform>();
        rt.anchoredPosition = new Vector2(x, y);
        rt.sizeDelta = new Vector2(width, height);
        return rt;
    }

    public static Text Text(Transform parent, string name, string text = "", float x = 0, float y = 0)
    {
        Text t = Rect(parent, name, x, y, 200, 50).gameObject.AddComponent<Text>();
        t.text = text;
        return t;
    }

    public static Image Image(Transform parent, string name, string sprite, float x = 0, float y = 0, float width = 100, float height = 100)
    {
        Image image = Rect(parent, name, x, y, width, height).gameObject.AddComponent<Image>();
        image.sprite = Art.Sprite(sprite, width / 100, height / 100);
        return image;
    }

    /// <summary>The grow-in of a panel (0.3 s, in real time), with its sounds where named; ReverseAndDeactivate shrinks it away.</summary>
    public static UIWiggler Wiggler(GameObject go, string soundIn, string soundOut)
    {
        return go.AddComponent<UIWiggler>()
            .Set("m_curve", AnimationCurve.Linear(0, 0, 0.3f, 1))
            .Set("m_sizeFrom", Vector3.zero).Set("m_sizeTo", Vector3.one)
            .Set("m_audioIn", soundIn == null ? null : new AudioSourceTemplate { Clip = Art.Clip(soundIn, 0.3f) })
            .Set("m_audioOut", soundOut == null ? null : new AudioSourceTemplate { Clip = Art.Clip(soundOut, 0.3f) });
    }

    /// <summary>A button whose click calls method on target, as a listener saved in the Inspector.</summary>
    public static Button Button(Transform parent, string name, Object target, string method, object argument = null, float x = 0, float y = 0)
    {
        Button button = Image(parent, name, name.ToLowerInvariant(), x, y, 160, 80).gameObject.AddComponent<Button>();
        if (target != null) button.onClick.AddPersistentListener(target, method, argument);
        return button;
    }
}
