// Stand-in for the NGUI widgets, buttons and tweeners the scripts use.
using System.Collections.Generic;
using UnityEngine;

/// <summary>Base of drawn widgets; alpha is kept in 0..1.</summary>
public class UIWidget : MonoBehaviour
{
    [SerializeField] float _alpha = 1f;

    public float alpha
    {
        get { return _alpha; }
        set { _alpha = Mathf.Clamp01(value); }
    }
}

/// <summary>Size of a sprite in its atlas.</summary>
public class UISpriteData
{
    public int width, height;
}

public class UISprite : UIWidget
{
    public string spriteName;
    /// <summary>The atlas size the player gives this sprite.</summary>
    public UISpriteData atlasSprite = new UISpriteData();

    public UISpriteData GetAtlasSprite() => atlasSprite;
}

public class UILabel : UIWidget
{
    public string text = "";
}

public class UIPanel : MonoBehaviour
{
}

public class UIButtonColor : MonoBehaviour
{
    public enum State { Normal, Hover, Pressed, Disabled }

    [SerializeField] State _state;

    public State state
    {
        get { return _state; }
        set { _state = value; OnState(); }
    }

    protected virtual void OnState() { }
}

/// <summary>A button: click handlers run only while enabled; the state picks the sprite.</summary>
public class UIButton : UIButtonColor
{
    public List<EventDelegate> onClick = new List<EventDelegate>();
    [SerializeField] string _normalSprite;
    public string hoverSprite, pressedSprite;

    public bool isEnabled
    {
        get { return enabled && state != State.Disabled; }
        set { state = value ? State.Normal : State.Disabled; }
    }

    public string normalSprite
    {
        get { return _normalSprite; }
        set { _normalSprite = value; OnState(); }
    }

    protected override void OnState()
    {
        string name = state == State.Hover ? hoverSprite : state == State.Pressed ? pressedSprite
            : state == State.Normal ? _normalSprite : null;
        var sprite = GetComponent<UISprite>();
        if (!string.IsNullOrEmpty(name) && sprite != null) sprite.spriteName = name;
    }
}

/// <summary>A handler in a button's list.</summary>
public class EventDelegate
{
    public delegate void Callback();

    readonly Callback _call;

    public EventDelegate(Callback call) { _call = call; }

    public void Execute() => _call?.Invoke();

    public static void Execute(List<EventDelegate> list)
    {
        if (list == null) return;
        foreach (var d in list.ToArray()) d.Execute();
    }
}

/// <summary>Plays from 0 to 1 over duration while enabled (unscaled time, as NGUI), then disables itself.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public AnimationCurve animationCurve = AnimationCurve.Linear(0, 0, 1, 1);
    float _factor;

    void Update()
    {
        _factor = duration > 0 ? Mathf.Clamp01(_factor + Time.unscaledDeltaTime / duration) : 1f;
        Sample(_factor);
        if (_factor >= 1f) enabled = false;
    }

    void Sample(float factor) => OnUpdate(animationCurve.Evaluate(factor));

    protected abstract void OnUpdate(float f);

    /// <summary>Plays on from the current point (call ResetToBeginning to replay).</summary>
    public void PlayForward() => enabled = true;

    public void ResetToBeginning()
    {
        _factor = 0f;
        Sample(0f);
    }
}

/// <summary>Fades the widget on its object.</summary>
public class TweenAlpha : UITweener
{
    public float from = 1f, to = 1f;

    protected override void OnUpdate(float f)
    {
        var w = GetComponent<UIWidget>();
        if (w != null) w.alpha = from + (to - from) * f;
    }
}

/// <summary>Moves its object's localPosition.</summary>
public class TweenPosition : UITweener
{
    public Vector3 from, to;

    protected override void OnUpdate(float f) => transform.localPosition = from + (to - from) * f;

    /// <summary>Moves go from where it is to pos over duration.</summary>
    public static TweenPosition Begin(GameObject go, float duration, Vector3 pos)
    {
        var tw = go.GetComponent<TweenPosition>();
        if (tw == null) tw = go.AddComponent<TweenPosition>();
        tw.from = go.transform.localPosition;
        tw.to = pos;
        tw.duration = duration;
        tw.ResetToBeginning();
        tw.enabled = true;
        return tw;
    }
}

/// <summary>Sprite-frame animation; only its playing state is kept.</summary>
public class UISpriteAnimation : MonoBehaviour
{
    public bool isPlaying { get; private set; } = true;

    public void Play() => isPlaying = true;

    public void Pause() => isPlaying = false;
}
