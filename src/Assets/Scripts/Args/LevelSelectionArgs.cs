/*
 * Scene arguments for level selection; adds no data to its base.
 */
using UnityEngine;

public class LevelSelectionArgs : SceneArgs
{
	public LevelSelectionArgs() : base()
	{
	}
}
