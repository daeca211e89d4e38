using UnityEngine;

public class TaxesBar : MonoBehaviour {

	// Use this for initialization
	void Start () {
        Sprite sprite = transform.FindChild("FallingObjSprite").GetComponent<Sprite>();
        // Plays one fixed frame on the child sprite once, at start.
        sprite.Play(12);

	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
