using UnityEngine;

/// <summary>
/// Leaves the menu for another scene.
/// </summary>
public class LoadingPage : MonoSingletonBase<LoadingPage>
{
    public void LoadScene(string sceneName)
    {
        Application.LoadLevel(sceneName);
    }
}
