/*
 * Shows the player's selected model in a panel, with an upgrade section and the money bar. Init
 * spawns the model from the "ModelPool" pool and caches its animator, a skinned material and the
 * UI camera, so it must run before Show or Hide. Show records the back-key state, tweens the
 * upgrade section in, opens the money bar with Hide as its back handler, and starts a loop that
 * alternates the model's show animation with idle at random gaps. Hide restores the back-key and
 * camera state and sets the material's brightness and rim again from the model kind.
 */
using PathologicalGames;
using UnityEngine;
using Holoville.HOTween.Core;
using Holoville.HOTween;
public class GameModelBox : MonoBehaviour 
{
	public static GameModelBox Instance;
	public Transform modelListContainer;
	public GameUpgradePart upgradePart;
	public BackgroundEffect UIBG;
	/// <summary>
	/// Animator on the spawned model, driven by the PlayModelAnim/PlayAnim loop.
	/// </summary>
	AnimatorManager modelAnim;
	int selectModelId;
	tk2dCamera UICamera;
	/// <summary>
	/// Shared material of a skinned child. Because it is the sharedMaterial, the rim and brightness
	/// values set in Show and Hide reach every renderer that uses that material.
	/// </summary>
	Material aotemanMaterial;
	float playTime = 0.3f;
	/// <summary>
	/// Random gap before the next show animation, rerolled in PlayAnim.
	/// </summary>
	float randomDeltaTime = 6;
	public void Init()
	{
		Instance = this;
		selectModelId = PlayerData.Instance.GetSelectedModel ();
		//创建模型
		SpawnPool modelPool = PoolManager.Pools["ModelPool"];
		Transform modelTransform = modelPool.Spawn(ModelData.Instance.GetPrefabName(selectModelId));
		modelTransform.parent= modelListContainer;
		modelTransform.localPosition = new Vector3(0,-0.3f,0);
		modelTransform.localScale = Vector3.one;
		modelTransform.localRotation = Quaternion.Euler(0,0,0);
		modelTransform.gameObject.SetActive(true);
		modelAnim = modelTransform.GetComponent<AnimatorManager>();
		modelAnim.Init(false);
		// Only direct children are moved to the container's layer. If several children have a
		// SkinnedMeshRenderer, the last one's material is kept.
		for(int i=0;i<modelTransform.childCount;i++)
		{
			modelTransform.GetChild(i).gameObject.layer=modelListContainer.gameObject.layer;
			if(modelTransform.GetChild(i).GetComponent<SkinnedMeshRenderer>()!=null)
			{
				aotemanMaterial = modelTransform.GetChild(i).GetComponent<SkinnedMeshRenderer>().sharedMaterial;
			}
		}
		upgradePart.Init (selectModelId);
		if (UICamera == null) {
			UICamera = GameObject.Find("UICamera").GetComponent<tk2dCamera>();
		}
	}
	/// <summary>
	/// Plays the show animation, then schedules idle after the model's own opening time. Both
	/// pending invokes are cancelled first, so at most one step of the loop is queued.
	/// </summary>
	void PlayModelAnim()
	{
		modelAnim.Show();
		CancelInvoke("PlayModelAnim");
		CancelInvoke("PlayAnim");
		Invoke("PlayAnim", ModelData.Instance.GetKaiChangTime(selectModelId));
	}
	/// <summary>
	/// Returns to idle and schedules the next show animation 5 to 10 seconds later. This keeps the
	/// loop alternating for as long as the invokes run.
	/// </summary>
	void PlayAnim()
	{
		randomDeltaTime = Random.Range(5.0f,10.0f);
		modelAnim.Idle();
		CancelInvoke("PlayAnim");
		CancelInvoke("PlayModelAnim");
		Invoke("PlayModelAnim", randomDeltaTime);
	}

	public void Show()
	{
		// The screen that was current becomes the back-key's previous screen, and Hide later
		// restores it.
		GameBackClickManage.Instance.PreType = GameBackClickManage.Instance.CurShowType;
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.ShowType.ModelBox;
		this.gameObject.SetActive (true);
		UIBG.ShowPS ();
		// The upgrade section starts 350 units below and tweens to zero. The update type ignores
		// time scale, so it still moves while time is scaled to zero. Only high quality adds the
		// elastic ease.
		upgradePart.transform.localPosition = new Vector3 (0, -350, 0);
		if (QualitySetting.IsHighQuality) 
		{
			playTime = 0.5f;
			HOTween.To(upgradePart.transform,playTime,new TweenParms().Prop("localPosition",Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate).Ease(EaseType.EaseOutElastic));
		}else
		{
			playTime = 0.3f;
			HOTween.To(upgradePart.transform,playTime,new TweenParms().Prop("localPosition",Vector3.zero).UpdateType(UpdateType.TimeScaleIndependentUpdate));
		}
		// Hide is given as the money bar's back callback, so the money bar's back button closes
		// this panel too.
		GameMoneyBox.Instance.Show(Hide);
		GameEventLayerController.Instance.SetEventLayer (GameEventLayerController.EventLayer.ThirdDialog);
		PlayModelAnim ();
		UICamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.StretchToFit;
		// While open, the rim width is 0 and the brightness is 1. Hide puts the kind-specific
		// values back.
		aotemanMaterial.SetColor("_RimColor",new Color(0,0,0,1));
		aotemanMaterial.SetFloat("_Brightness",1);
		aotemanMaterial.SetFloat("_RimWidth",0);
	}

	public void Hide()
	{
		UICamera.CurrentResolutionOverride.autoScaleMode = tk2dCameraResolutionOverride.AutoScaleMode.FitVisible;
		GameBackClickManage.Instance.CurShowType = GameBackClickManage.Instance.PreType;
		// The previous screen was already restored as current. From RebornBox the previous screen
		// becomes Null; from any other screen it becomes Game.
		if (GameBackClickManage.Instance.PreType == GameBackClickManage.ShowType.RebornBox) 
		{
			GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Null;
		}else
		{
			GameBackClickManage.Instance.PreType = GameBackClickManage.ShowType.Game;		
		}
		this.gameObject.SetActive (false);
		GameEventLayerController.Instance.SetEventLayer (GameEventLayerController.EventLayer.Dialog);
		aotemanMaterial.SetFloat("_Brightness",1.1f);
		// Model kinds outside 1 to 5 keep the black rim with width 0 set by Show, with brightness
		// 1.1.
		switch(IDTool.GetModelKind(selectModelId))
		{
		case 1:
			aotemanMaterial.SetColor("_RimColor",new Color(0.11764706f,0.21960784f,0,1));
			aotemanMaterial.SetFloat("_RimWidth",0.3f);
			break;
		case 2:
			aotemanMaterial.SetColor("_RimColor",new Color(0.11764706f,0.21960784f,0,1));
			aotemanMaterial.SetFloat("_RimWidth",0.2f);
			break;
		case 3:
			aotemanMaterial.SetColor("_RimColor",new Color(0.21176471f,0.15294118f,0,1));
			aotemanMaterial.SetFloat("_RimWidth",0.3f);
			break;
		case 4:
			aotemanMaterial.SetColor("_RimColor",new Color(0.21176471f,0.15294118f,0,1));
			aotemanMaterial.SetFloat("_RimWidth",0.3f);
			break;
		case 5:
			aotemanMaterial.SetColor("_RimColor",new Color(0.21176471f,0.15294118f,0,1));
			aotemanMaterial.SetFloat("_RimWidth",0.2f);
			break;
		}
	}

	/// <summary>
	/// Only changes the stored id, which the animation timing and Hide's rim choice read. The
	/// spawned model and the upgrade section are not rebuilt.
	/// </summary>
	public void UpgradeModel(int modelId)
	{
		selectModelId = modelId;
	}

}
