using UnityEngine;

/// <summary>
/// A window of the menu that UIController shows and hides by UIBoxType.
/// </summary>
public abstract class UIBoxBase : MonoBehaviour
{
    public abstract void Init();

    public abstract void Show();

    public abstract void Hide();

    /// <summary>
    /// What the back key does while this box is the current one.
    /// </summary>
    public abstract void Back();
}
