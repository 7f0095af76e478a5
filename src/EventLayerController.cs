using UnityEngine;

/// <summary>
/// Which layer of the menu's windows takes the taps.
/// </summary>
public class EventLayerController : MonoSingletonBase<EventLayerController>
{
	[HideInInspector]
	public EventLayer CurEventLayer = EventLayer.UI;

	public void SetEventLayer(EventLayer layer)
	{
		CurEventLayer = layer;
	}
}
