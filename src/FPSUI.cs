/*
 * Debug overlay that draws an averaged frame rate in blue on the TestUI canvas, recomputed from
 * samples taken on each UpdateGUI call.
 */
using UnityEngine;
using System.Collections.Generic;

public class FPSUI : TestUI
{
    private const float FPS_COUNT = 20f;

    private List<float> _fpsList = new List<float>();
    private float _fps = 60f;

    protected override void Awake()
    {
        // base.Awake must run first because it creates _labelStyle; the blue state then replaces
        // its black one.
        base.Awake();

        var state = new GUIStyleState();
        state.textColor = Color.blue;
        _labelStyle.normal = state;
    }

    /// <summary>
    /// Adds 1/unscaledDeltaTime per call, so time scale has no effect; after 20 samples their mean
    /// replaces _fps and the list clears, e.g. ten at 60 and ten at 30 give 45.
    /// </summary>
    private void CalcFPS()
    {
        _fpsList.Add(1f / Time.unscaledDeltaTime);

        if (_fpsList.Count < FPS_COUNT)
            return;

        _fps = 0f;
        foreach (var fps in _fpsList)
        {
            _fps += fps;
        }
        _fps /= _fpsList.Count;
        _fpsList.Clear();
    }

    protected override void UpdateGUI()
    {
        CalcFPS();

        GUI.Label(new Rect(0f, SCREEN_SIZE.y - 100f, 300f, 50f), "FPS : " + _fps.ToString("F2"), _labelStyle);
    }
}
