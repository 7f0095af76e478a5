/*
 * Magnet pickup. Collecting it starts the player's magnet check for a base time scaled by a
 * multiplier, then hides the object. Reset stops the animation and particles.
 */
using UnityEngine;

public class Magnet : PropsBase
{

    public Animation anim;

    public ParticleSystem particle;

    public override void GetItem()
    {
        PlayerController.Instance.StartMagnetCheck(GameData.MagnetUseTime * GameData.Instance.MagnetUseTimeAddPercent);
        HideObj();
    }


    public override void PlayItemAnimation()
    {
        anim.Play();
        particle.gameObject.SetActive(true);
        particle.Play();
    }

    public override void Reset()
    {

        anim.Stop();
        particle.Stop();
        particle.gameObject.SetActive(false);
        base.Reset();
    }


}
