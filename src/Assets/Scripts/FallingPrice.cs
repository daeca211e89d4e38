/*
 * Moves a price marker vertically each physics step at half the level's falling speed, in the
 * direction set by direction. Once it passes the stop height fixed in Start, it is handed back to
 * the LevelController and destroyed.
 */
using UnityEngine;

public class FallingPrice : MonoBehaviour {
    private LevelController sceneController;
    public int direction; //0 is down, 1 is up
    private float tiempoVida;
    private float vel{ get{ return sceneController.level.fallingVel;} }
    void Start(){
        sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
        if (direction == 0) { //going down
            // The downward stop height is twice the starting height: a marker starting at y = -3
            // stops at y = -6.
            tiempoVida = transform.position.y * 2f;
        }
        else { //going up
            tiempoVida = 0f;
        }
    }
    void FixedUpdate () {
        if (direction == 0) { //going down
            transform.position += new Vector3(0f, -vel * 0.5f, 0);
            if (transform.position.y <= tiempoVida) {
                sceneController.DisposeFallingObj(this.gameObject);
                Destroy(this.gameObject);
            }
        }
        else { //going up
            transform.position += new Vector3(0f, vel * 0.5f, 0);
            if (transform.position.y >= tiempoVida) {
                sceneController.DisposeFallingObj(this.gameObject);
                Destroy(this.gameObject);
            }
        }
    }
}
