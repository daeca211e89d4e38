/*
 * An empty component whose Start does nothing.
 */
using UnityEngine;

public class SceneController : MonoBehaviour
{
	
	void Start ()
    {
	
	}	
}
