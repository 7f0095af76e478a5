using UnityEngine;

/// <summary>
/// The hero family pack box; isAoteJiaZhu is true while it shows, and the hero voices keep quiet.
/// </summary>
public class AoteJiaZhuBoxControl : MonoSingletonBase<AoteJiaZhuBoxControl>
{
    [HideInInspector]
    public bool isAoteJiaZhu;
}
