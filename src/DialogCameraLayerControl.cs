using UnityEngine;

/// <summary>
/// Which dialog layer the menu's dialog camera shows.
/// </summary>
public class DialogCameraLayerControl : MonoSingletonBase<DialogCameraLayerControl>
{
	public enum DialogEventLayer
	{
		Dialog,
		SecondDialog,
	}

	[HideInInspector]
	public DialogEventLayer CurEventLayer = DialogEventLayer.Dialog;

	public void SetEventLayer(DialogEventLayer layer)
	{
		CurEventLayer = layer;
	}
}
