/*
 * Adds nothing to ObstacleBase, so every behaviour comes from the base class.
 */
using UnityEngine;

public class BridgeObstacle : ObstacleBase {
	
}
