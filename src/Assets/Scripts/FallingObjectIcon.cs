using UnityEngine;

/// <summary>
/// Tags a falling icon with the inventory object it stands for; it has no behaviour of its own.
/// </summary>
public class FallingObjectIcon : MonoBehaviour {
	
    private Definitions.InventoryObj _iobj;
    public Definitions.InventoryObj iobj{
        get { return _iobj; }
        set { _iobj = value; }
    }
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
	}
}
