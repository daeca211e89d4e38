/*
 * Holds a product for a spawned object and, on each assignment, starts the child sprite playing
 * that product's build frame.
 */
using UnityEngine;

public class MakeProduct : MonoBehaviour {

    private Definitions.Product _product;

    public Definitions.Product product
    {
        get
        {
            return _product;
        }
        set
        {
            _product = value;
            Sprite sprite = transform.FindChild("FallingObjSprite").GetComponent<Sprite>();
            sprite.Play(_product.frameBuild);
        }
    }
}
