// Stand-in for the 2D Toolkit (tk2d) components: sprites keep the sprite name they are set to
// (no art is drawn), text meshes keep their text, the camera keeps its resolution override.
using UnityEngine;

public class tk2dSprite : MonoBehaviour
{
    public string spriteName = string.Empty;
    public Vector3 scale = Vector3.one;
    public Color color = new Color(1, 1, 1, 1);

    public void SetSprite(string name)
    {
        spriteName = name;
    }
}

public class tk2dClippedSprite : tk2dSprite
{
    public Rect ClipRect = new Rect(0, 0, 1, 1);
}

public class tk2dTextMesh : MonoBehaviour
{
    public string text = string.Empty;
}

public class tk2dCameraResolutionOverride
{
    public enum AutoScaleMode
    {
        FitVisible,
        StretchToFit,
    }

    public AutoScaleMode autoScaleMode;
}

public class tk2dCamera : MonoBehaviour
{
    public tk2dCameraResolutionOverride CurrentResolutionOverride = new tk2dCameraResolutionOverride();
}
