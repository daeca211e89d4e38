/*
 * Shows a single row of icons for products queued for sale and tracks those icons per inventory
 * object. Init finds the scene's LevelController, derives the column spacing and resets both the
 * icon list and the per-object buckets, so it must run before AddNextSellProduct or GetCount. Each
 * added icon goes into the flat icons list, which caps the row at maxCols, and into the bucket for
 * its object.
 */
using UnityEngine;
using System.Collections.Generic;

public class NextObjInventory : MonoBehaviour {

    LevelController sceneController;
    float dx;

    private Dictionary<Definitions.InventoryObj, List<GameObject>> objs;
    private List<GameObject> icons;

    
    /// <summary>
    /// Throws if obj is neither a registered product nor a product input, since only those get
    /// buckets in InitObjs.
    /// </summary>
    public int GetCount(Definitions.InventoryObj obj)
    {
        return objs[obj].Count;
    }


    void Start ()
    {

    }

    public int maxCols
    {
        get { return sceneController.inventoryMaxCols; }
    }

    public void Init()
    {
        sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
       

        // Spacing per column is the inventory's share of the screen width split into maxCols + 1
        // gaps.
        dx = GlobalController.instance.width * sceneController.inventoryRect.width / (maxCols + 1);

        InitObjs();
    }

    public void CleanNextObjIcons()
    {
        if (icons != null)
        {
            for (int i = 0; i < icons.Count; i++)
            {
                Destroy(icons[i]);
            }
        }
        icons = new List<GameObject>();
    }

    void InitObjs()
    {
        CleanNextObjIcons();

        objs = new Dictionary<Definitions.InventoryObj, List<GameObject>>();

        // to load constructed objs.
        foreach (Definitions.Product product in GlobalController.instance.products)
        {
            objs[product] = new List<GameObject>();
        }

        // input resources
        foreach (Definitions.ProductInput input_res in GlobalController.instance.productInputs)
        {
            objs[input_res] = new List<GameObject>();
        }

    }

    public bool AddNextSellProduct(Definitions.Product product)
    {
        // A full row creates nothing and gives the caller false.
        if (icons.Count >= maxCols)
        {
            return false;
        }
        
        GameObject icon = Instantiate(sceneController.objIconPrefab) as GameObject;
        icon.transform.FindChild("FallingObjSprite").GetComponent<Sprite>().Play(product.frameSell);

        icon.GetComponent<FallingObjectIcon>().iobj = product;

        AddIcon(icon);

        return true;
    }

    void AddIcon(GameObject go)
    {
        icons.Add(go);
        objs[go.GetComponent<FallingObjectIcon>().iobj].Add(go);

        go.transform.parent = transform;

        // Icons step right by 0.65 of dx from a left edge: with screen width times inventory width
        // 10 and maxCols 4, dx is 2, so the first icon sits at -4.4 + 2 × 1.3 = -1.8.
        go.transform.localPosition = new Vector3(-GlobalController.instance.width * sceneController.inventoryRect.width * 0.44f + (icons.Count + 1) * (dx * 0.65f), 1, 0);

        go.transform.localScale = new Vector3(0.7f, 0.7f, 1);

    }
}
