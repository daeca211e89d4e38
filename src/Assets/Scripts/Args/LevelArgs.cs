/*
 * Carries the chosen level number as scene-transition arguments.
 */
using UnityEngine;

public class LevelArgs : SceneArgs {

	public int level;

	public LevelArgs(int level) : base(){
		this.level = level;
	}
}
