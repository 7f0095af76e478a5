using UnityEngine;

/// <summary>
/// Which layer of the run's windows takes the taps: the HUD, or a dialog over it.
/// </summary>
public class GameEventLayerController : MonoSingletonBase<GameEventLayerController>
{
	public enum EventLayer
	{
		UI,
		Dialog,
		ThirdDialog,
		ForthDialog,
	}

	[HideInInspector]
	public EventLayer CurEventLayer = EventLayer.UI;

	public void SetEventLayer(EventLayer layer)
	{
		CurEventLayer = layer;
	}
}
