/*
 * Holds an input resource for a spawned object; assigning one makes the child FallingObjSprite
 * play that input's frame.
 */
using UnityEngine;

public class ProductInput : MonoBehaviour {

    private Definitions.ProductInput _productInput;

    public Definitions.ProductInput productInput
    {
        get
        {
            return _productInput;
        }
        set
        {
            _productInput = value;
            Sprite sprite = transform.FindChild("FallingObjSprite").GetComponent<Sprite>();
            sprite.Play(_productInput.frame);
        }
    }
}
