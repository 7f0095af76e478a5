/*
 * Touching this ends a special event. It resumes music, stops the battle sound and clears the
 * event flags. For non-award events it also restores the original run speed and turns off the
 * speed-up effect.
 */
using UnityEngine;

public class SpeciaEventLeave : PropsBase 
{
    public override void GetItem()
    {

        AudioManger.Instance.UnPauseMusic();
        AudioManger.Instance.StopSound(AudioManger.SoundName.BattleHeigh);
        GameData.Instance.isSpecialEventLong = false;
        if (GameData.Instance.specialEventType != ItemType.AwardEvent)
        {
            GameData.Instance.runSpeed = GameData.Instance.origRunSpeed;
            PlayerController.Instance.speedUpLooping = false;
            PlayerController.Instance.speedUpParticle.gameObject.SetActive(false);
            PlayerController.Instance.speedUpParticle.Stop();
        }
        GameData.Instance.isInSpecialEvent = false;
    }
}
