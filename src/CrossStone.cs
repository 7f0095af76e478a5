/*
 * Skips the base hit handling while the player state is Roll.
 */
using UnityEngine;

public class CrossStone : ObstacleBase {
	public override void GetItem() {
        if (GameData.Instance.CurPlayerState == PlayerState.Roll)
        {
            return;
        }
        base.GetItem();
    }
}
