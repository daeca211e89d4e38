/*
 * Moves a hint down by the level's falling speed each physics step and removes it once it passes a
 * height derived from the playable area.
 */
using UnityEngine;

public class FallingHint : MonoBehaviour {
    private LevelController sceneController;
    private float vel{ get{ return sceneController.level.fallingVel;} }
    void Start(){
        sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
    }
    void FixedUpdate () {
        transform.position += new Vector3(0f, -vel, 0);
        // The cut-off is (yMin × screen height − collider half-height) × -0.25. For example, yMin
        // 0.1, height 600 and extent 10 give -12.5.
        float yDown = (sceneController.playableRect.yMin * GlobalController.instance.height - GetComponent<BoxCollider>().bounds.extents.y) * -0.25f;
        if ( transform.position.y <= yDown ) {
            sceneController.DisposeFallingObj(this.gameObject);
            Destroy(this.gameObject);
        }
    }
}
