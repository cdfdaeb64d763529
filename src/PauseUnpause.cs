/*
 * Toggles pause through a GUITexture. Clicking swaps between the pause and unpause textures. Every
 * frame, Update sets timeScale to 0 while the unpause texture shows and to 1 while the pause
 * texture shows.
 */
using UnityEngine;

public class PauseUnpause : MonoBehaviour
{

    public GUITexture targetGui;

    public Texture2D pauseTex;

    public Texture2D unpauseTex;

    public void  Awake ()
    {
        // Starting on the pause texture means the game begins running at a time scale of 1.
        targetGui.texture = pauseTex;
    }

    public void  Update ()
    {
        if (targetGui.texture == unpauseTex)
            Time.timeScale = 0;
        else if (targetGui.texture == pauseTex)
            Time.timeScale = 1;
    }

    public void  OnMouseDown ()
    {
        if (targetGui.texture == pauseTex)
            targetGui.texture = unpauseTex;
        else if (targetGui.texture == unpauseTex)
            targetGui.texture = pauseTex;
    }
}
