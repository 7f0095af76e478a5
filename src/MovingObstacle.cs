/*
 * Obstacle that drives toward local back at 25 units per second once its animation starts. It
 * holds still while the game is paused, not yet running, or the player is dead. Cars and buses
 * sound their own horns.
 */
using UnityEngine;
using System.Collections;

public class MovingObstacle : ObstacleBase
{
    private float speed = 25;
    private Vector3 runDirect = Vector3.back;
   

    public override void PlayItemAnimation()
    {
       
            StartCoroutine(MovingItem());
            if (itemType == ItemType.MovingCar)
                AudioManger.Instance.PlaySound(AudioManger.SoundName.CarHorn);
            else if (itemType == ItemType.MovingBus)
                AudioManger.Instance.PlaySound(AudioManger.SoundName.BusHorn);
    }

    private IEnumerator MovingItem()
    {

        while (gameObject.activeInHierarchy)
        {
            while (GameData.Instance.IsPause || !GameData.Instance.isStartRun || GameData.Instance.IsDead)
            {

                yield return 0;
            }
            // Translate works in local space here. At 60 fps the obstacle moves about 0.42 units
            // each frame.
            transform.Translate(runDirect * speed * Time.deltaTime);
            yield return 0;
        }
    }
}
