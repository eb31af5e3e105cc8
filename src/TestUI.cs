/*
 * Base for immediate-mode debug overlays laid out on a 640 x 1136 reference canvas. Awake builds a
 * 40-point wrapping black label style; each OnGUI scales the GUI matrix to the real screen,
 * rebuilds the button style, calls the subclass UpdateGUI and resets the matrix.
 */
using UnityEngine;

public class TestUI : MonoBehaviour
{
    protected static readonly Vector2 SCREEN_SIZE = new Vector2(640f, 1136f);

    protected GUIStyle _labelStyle;
    protected GUIStyle _buttonStyle;

    protected virtual void Awake()
    {
        _labelStyle = new GUIStyle();
        _labelStyle.fontSize = 40;
        _labelStyle.wordWrap = true;

        var state = new GUIStyleState();
        state.textColor = Color.black;
        _labelStyle.normal = state;
    }

    protected virtual void OnGUI()
    {
        // Scales about the top-left corner: on a 1280 x 2272 screen both factors are 2, so y 1036
        // lands at 2072.
        GUIUtility.ScaleAroundPivot(new Vector2(Screen.width / SCREEN_SIZE.x, Screen.height / SCREEN_SIZE.y), Vector2.zero);

        // Built here rather than in Awake because GUI.skin is only usable inside OnGUI.
        _buttonStyle = new GUIStyle(GUI.skin.button);
        _buttonStyle.fontSize = 30;

        //これ以下で方法を呼び出す.
        UpdateGUI();

        GUI.matrix = Matrix4x4.identity;
    }

    protected virtual void UpdateGUI() { }
}
