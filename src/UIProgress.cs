using UnityEngine;

/// <summary>
/// The time bar of a timed prop on the props bar. PlayerUI holds one for the double coin, the
/// magnet and the shield; nothing in the scripts drives them yet.
/// </summary>
public class UIProgress : MonoBehaviour
{
}
