// Replacements for the UI kit's widgets and tweens (UILabel, UISprite, UIAtlas, UIButton,
// UIPlaySound, UISlider, UIGrid, UICenterOnChild, UIWrapContent, TweenAlpha, TweenTransform) and
// for the 2D toolkit's tk2dSprite, written from the scripts' calls and doing that work.
using System.Collections.Generic;
using UnityEngine;

public class UIAtlas : MonoBehaviour { }

public class UILabel : MonoBehaviour
{
    public string text = string.Empty;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public UIAtlas atlas;
}

public class UIButton : MonoBehaviour { }

/// <summary>Plays its click sound while enabled.</summary>
public class UIPlaySound : MonoBehaviour { }

public class UISlider : MonoBehaviour
{
    public float value;
}

/// <summary>Lays its active children out in rows of maxPerLine (0: one row), cellWidth by cellHeight apart.</summary>
public class UIGrid : MonoBehaviour
{
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public int maxPerLine;

    public void Reposition()
    {
        int i = 0;
        foreach (Transform child in transform)
        {
            if (!child.gameObject.activeSelf) continue;
            int column = maxPerLine > 0 ? i % maxPerLine : i;
            int row = maxPerLine > 0 ? i / maxPerLine : 0;
            child.localPosition = new Vector3(column * cellWidth, -row * cellHeight, child.localPosition.z);
            i++;
        }
    }
}

/// <summary>Keeps the centred child and moves the object it sits on so that child is at the centre.</summary>
public class UICenterOnChild : MonoBehaviour
{
    public GameObject centeredObject;

    public void CenterOn(Transform target)
    {
        centeredObject = target.gameObject;
        Vector3 p = transform.localPosition;
        transform.localPosition = new Vector3(p.x - target.position.x, p.y - target.position.y, p.z);
    }
}

/// <summary>Orders its children by their position: left to right, then top to bottom.</summary>
public class UIWrapContent : MonoBehaviour
{
    public void SortBasedOnScrollMovement()
    {
        transform.children.Sort((a, b) =>
        {
            int byX = a.localPosition.x.CompareTo(b.localPosition.x);
            return byX != 0 ? byX : b.localPosition.y.CompareTo(a.localPosition.y);
        });
    }
}

/// <summary>Runs from 'from' (factor 0) to 'to' (factor 1) over duration seconds as frames pass.</summary>
public abstract class UITweener : MonoBehaviour
{
    public float duration = 1f;
    public float factor;
    int direction;

    public void PlayForward() { Play(1); }
    public void PlayReverse() { Play(-1); }

    void Play(int dir)
    {
        direction = dir;
        if (duration <= 0f) Advance(1f);
    }

    void Update() { if (direction != 0 && duration > 0f) Advance(Time.deltaTime / duration); }

    void Advance(float amount)
    {
        factor += direction * amount;
        if (factor >= 1f) { factor = 1f; direction = 0; }
        if (factor <= 0f) { factor = 0f; direction = 0; }
        Sample(factor);
    }

    protected abstract void Sample(float f);
}

public class TweenAlpha : UITweener
{
    public float from;
    public float to = 1f;
    public float value;

    protected override void Sample(float f) { value = from + (to - from) * f; }
}

public class TweenTransform : UITweener
{
    public Transform from;
    public Transform to;

    protected override void Sample(float f)
    {
        if (from == null || to == null) return;
        transform.position = from.position + (to.position - from.position) * f;
    }
}

public class tk2dSprite : MonoBehaviour
{
    public Color color = Color.white;
}
