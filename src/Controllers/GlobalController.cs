/*
 * Keeps a persistent controller that survives scene loads and carries game-wide data: the fixed
 * 3:4 view size, the product and input definitions, and the arguments passed from one scene to the
 * next. Each scene calls InitScene to recompute the size and look up its Root and SceneController
 * objects. The goto methods store arguments and load a scene by name, and getLevel builds the
 * level object for a number.
 */
using UnityEngine;

public class GlobalController : MonoBehaviour {

    private static GlobalController _instance;
    private float fixedAspectRatio;

    public float width;
    public float height;

    public SceneArgs sceneArgs;

    public GameObject root;
    public GameObject sceneController;

    public Definitions.Product[] products;
    public Definitions.ProductInput[] productInputs;

    void Awake()
    {
        // Any instance that wakes becomes the shared one and is kept across scene loads.
        _instance = this;
        DontDestroyOnLoad(this);
        fixedAspectRatio = 3.0f / 4;

        // The four inputs are created first because each product below lists some of them by array
        // slot: products[0] uses slots 1 and 3, products[1] slots 2 and 3, products[2] slots 0, 1
        // and 2.
        productInputs = new Definitions.ProductInput[4];
        productInputs[0] = new Definitions.ProductInput(400, 0);
        productInputs[1] = new Definitions.ProductInput(200, 1);
        productInputs[2] = new Definitions.ProductInput(100, 2);
        productInputs[3] = new Definitions.ProductInput(300, 3);

        products = new Definitions.Product[3];
        products[0] = new Definitions.Product(1200, 200, 4, 7, new Definitions.ProductInput[] { productInputs[1], productInputs[3]});
        products[1] = new Definitions.Product(900, 100, 5, 8, new Definitions.ProductInput[] { productInputs[2], productInputs[3] });
        products[2] = new Definitions.Product(1500, 300, 6, 9, new Definitions.ProductInput[] { productInputs[0], productInputs[1], productInputs[2] });
    }

    public static GlobalController instance
    {
        get
        {
            // With none in the scene, one is made on a new GameObject, and its Awake also
            // registers it.
            if (_instance == null)
            {
                _instance = new GameObject("GlobalController").AddComponent<GlobalController>();
            }
            return _instance;
        }
    }

    public void InitScene()
    {
        
        // The view's world height comes from the orthographic camera, and width follows the 3:4
        // ratio: orthographicSize 5 gives height 10 and width 7.5.
        height = Camera.main.orthographicSize * 2;
        width = height * fixedAspectRatio;
        

        root = GameObject.Find("Root");
        sceneController = GameObject.Find("SceneController");

        // need this to ensure right aspect ratio
        Camera.main.aspect = fixedAspectRatio;
    }

    public void gotoScene(string scene, SceneArgs args)
    {
        // Arguments are stored before loading so the next scene can read them from sceneArgs;
        // gotoHome passes null.
        sceneArgs = args;
		Application.LoadLevel(scene);
    }

    public void gotoLevel(LevelArgs args)
    {
        gotoScene("Level", args);
    }

    public void gotoLevelSelection()
    {
        gotoScene("LevelSelection", new LevelSelectionArgs());
    }

    public void gotoHome()
    {
        gotoScene("Home", null);
    }

    public Level getLevel(int n)
    {
        LevelController controller = null;
        // A missing scene controller, no LevelController on it, or a number outside 0 to 5 each
        // give null.
        if (sceneController != null)
        {
            controller = sceneController.GetComponent<LevelController>();
        }

        if (controller == null)
        {
            return null;
        }

        switch (n)
        {
            case 0:
                return new Level0(controller);
            case 1:
                return new Level1(controller);
            case 2:
                return new Level2(controller);
            case 3:
                return new Level3(controller);
            case 4:
                return new Level4(controller);
            case 5:
                return new Level5(controller);
            default:
                return null;
        }
    }

    /// <summary>
    /// The Get methods below return fixed array slots, so they depend on the order set in Awake.
    /// </summary>
    public Definitions.ProductInput GetLumbers()
    {
        return productInputs[0];
    }

    public Definitions.ProductInput GetCloth()
    {
        return productInputs[1];
    }

    public Definitions.ProductInput GetNails()
    {
        return productInputs[2];
    }
    public Definitions.ProductInput GetLeather()
    {
        return productInputs[3];
    }

    public Definitions.Product GetClothes()
    {
        return products[0];
    }
    public Definitions.Product GetShoes()
    {
        return products[1];
    }
    public Definitions.Product GetFurniture()
    {
        return products[2];
    }
}
