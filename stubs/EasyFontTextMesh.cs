// Stand-in for the EasyFont text mesh component: it keeps its text and character size.
using UnityEngine;

public class EasyFontTextMesh : MonoBehaviour
{
    public string text = string.Empty;
    public float Size = 32;
}
