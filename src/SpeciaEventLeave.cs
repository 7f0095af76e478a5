using UnityEngine;

public class SpeciaEventLeave : PropsBase 
{
	public SpeciaEventLeave():base()
	{
	}


    public override void GetItem()
    {

        // Ends the special event: resumes paused music and stops the event sound before clearing
        // the long-event flag.
        AudioManger.Instance.UnPauseMusic();
        AudioManger.Instance.StopSound(AudioManger.SoundName.BattleHeigh);
        MonoSingletonBase<GameData>.Instance.isSpecialEventLong = false;
        // Award events never changed run speed, so only other event types restore the original
        // speed and turn off the speed-up effect.
        if (MonoSingletonBase<GameData>.Instance.speicalEventType != ItemType.AwardEvent)
        {
            MonoSingletonBase<GameData>.Instance.runSpeed = MonoSingletonBase<GameData>.Instance.origRunSpeed;
            PlayerController.Instance.speedUpLooping = false;
            PlayerController.Instance.speedUpParticle.gameObject.SetActive(false);
            PlayerController.Instance.speedUpParticle.Stop();
        }
        // Cleared last, after speed and effects are restored.
        MonoSingletonBase<GameData>.Instance.isInSpecialEvent = false;
    }
}
