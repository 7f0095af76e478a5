/*
 * Confirmation box for the one-key-to-full-level purchase. Init stores the object as the static
 * Instance. ShowSecondSure fills the name, icon, button and hint text for a model, then scales the
 * box in and raises the event layer and dark background. HideSecondSure slides it off, restores
 * the model box as the back-click target and lowers the layer, and HideCall deactivates it once
 * that tween finishes. Both paths kill running tweens on the transform first, so a show and a hide
 * never animate it at once.
 */
using UnityEngine;
using Holoville.HOTween;
public class GameOneKeyFullLevelBox : MonoBehaviour
{
	public static GameOneKeyFullLevelBox Instance ;
	public tk2dSprite IconSprite;
	
	public EasyFontTextMesh NameText;
	public EasyFontTextMesh HintText;
	public EasyFontTextMesh PayBtText;
	public tk2dSprite CloseBtSprite;
	
	float playTime = 0.4f;
	Vector3 hidePos = new Vector3(0,1000,0);
	public void Init()
	{
		Instance = this;
	}
	
	public void ShowSecondSure(int modelId)
	{
		NameText.text = ModelData.Instance.GetName(modelId);
		IconSprite.SetSprite(ModelData.Instance.GetPlayerIcon(modelId));
		
		// Resets the position because hiding leaves the box at (0,-1000,0).
		transform.localPosition = Vector3.zero;
		gameObject.SetActive(true);
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.OneKeyFullLevelBox;
		HOTween.Kill (this.transform);
		
		if(QualitySetting.IsHighQuality)
		{
			transform.localScale = new Vector3(0,0,0);
			HOTween.To(transform,0.5f,new TweenParms().Prop("localScale",Vector3.one).Ease(EaseType.EaseOutElastic));
		}
		else
		{
			transform.localScale = new Vector3(0,0,0);
			HOTween.To(transform,0.3f,new TweenParms().Prop("localScale",Vector3.one).Ease(EaseType.EaseOutBack));
		}
		
		GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ForthDialog);
		BlackBGControl.Instance.ShowBlackBG(60,0,0.5f,EventLayer.ThirdDialog);
		
		float scale = PayJsonData.Instance.GetCloseBtScale(PayType.AoteFamily);
		CloseBtSprite.scale = new Vector3(scale,scale,scale);
		
		string payBtText,hintText;
		if(PayJsonData.Instance.GetIsJsonCtrlBt ())
		{
			payBtText = PayJsonData.Instance.GetButtonText(PayType.OneKeyToFullLevel,PayData.Instance.GetCost(PayItemType.OneKeyToFullLevel));
		}
		else
		{
			payBtText = PayData.Instance.GetPayBtName(PayItemType.OneKeyToFullLevel);
		}
		hintText = PayJsonData.Instance.GetHintText(PayType.OneKeyToFullLevel);
		
		// When set, the button text is quoted before the hint, so "Buy" and " to level up" give
		// "Buy" to level up.
		if(PayJsonData.Instance.GetHintTextDependOnBt())
		{
			HintText.text = "\""+payBtText+"\"" + hintText;
		}
		else
		{
			HintText.text = hintText;
		}	
		
		PayBtText.text = payBtText;
	}
	
	public void HideSecondSure()
	{
		AudioManger.Instance.PlaySound(AudioManger.SoundName.CloseBtClick);
		playTime = 0.3f;
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ModelBox;
		HOTween.Kill (this.transform);
		
		// Slides to -hidePos, which is 1000 units down, and only then deactivates through
		// HideCall.
		HOTween.To(transform,playTime,new TweenParms().Prop("localPosition",-hidePos).Ease(EaseType.EaseInOutBack).OnComplete(HideCall));
		GameEventLayerController.Instance.SetEventLayer(GameEventLayerController.EventLayer.ThirdDialog);
		
		BlackBGControl.Instance.HideBlackBG(0, null);
	}
	
	
	void HideCall()
	{
		gameObject.SetActive(false);
	}
}
