/*
 * Base type that the other scene argument classes derive from.
 */
using UnityEngine;

public class SceneArgs
{
	public SceneArgs()
	{
	}
}
