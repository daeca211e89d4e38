/*
 * Keeps the player's stock as a grid of icon GameObjects: icons is the ordered list that fixes
 * each icon's grid slot, and objs maps every product and input to its own icons, oldest first.
 * Buying inputs, making products and selling them check money or stock through LevelController.
 * They update both collections, spawn a floating price text near the hero and adjust the
 * controller's money. Icons of one type stay contiguous, so inserts and removals shift later icons
 * by one slot. Init must run first.
 */
using UnityEngine;
using System.Collections.Generic;

public class Inventory : MonoBehaviour 
{
	LevelController sceneController;
	
	private float dx;
	private float dy;

	public int GetCount(Definitions.InventoryObj obj)
	{
		return objs[obj].Count;
	}

	
	public int maxCols
	{
		get
		{
			return sceneController.inventoryMaxCols;
		}
	}
	
	public int maxRows
	{
		get
		{
			return sceneController.inventoryMaxRows;
		}
	}
	
	Dictionary<Definitions.InventoryObj, List<GameObject>> objs;
	List<GameObject> icons;
	
	// Use this for initialization
	void Start () 
	{

	}
	
	public void Init () 
	{
		sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
		
		InitObjs();
		
		// The rectangle is split into maxCols+1 gaps; an 800-unit width with 4 columns gives dx
		// 160, so column 0 sits at -400+160 = -240 from center and column 3 at 240.
		dx = GlobalController.instance.width * sceneController.inventoryRect.width / (maxCols + 1);
		dy = GlobalController.instance.height * sceneController.inventoryRect.height / (maxRows + 1);
	}
	
	void InitObjs()
	{
		// Re-initializing destroys existing icons, then gives every known product and input an
		// empty list so lookups by those keys never miss.
		if(icons != null)
		{
			for(int i=0; i < icons.Count; i++)
			{
				Destroy(icons[i]);
			}
		}
		
		
		icons = new List<GameObject>();
		objs = new Dictionary<Definitions.InventoryObj, List<GameObject>>(); //Mantiene organizada las listas de GameObject que tienen los mismos productos
		
		foreach(Definitions.Product product in GlobalController.instance.products)
		{
			objs[product] = new List<GameObject>();
		}
		foreach(Definitions.ProductInput productInput in GlobalController.instance.productInputs)
		{
			objs[productInput] = new List<GameObject>();
		}
			
		
	}
	
	public bool AddProductInput(Definitions.ProductInput productInput)
	{
		// Capacity counts whole rows: with maxCols 4 and maxRows 3, 12 icons give 12/4 = 3 and the
		// input is refused.
		if(icons.Count / maxCols >= maxRows)
		{
			return false;
		}
		
		if(sceneController.money < productInput.price)
		{
			return false;
		}
		
		//Amontonar icono
		
		GameObject icon = Instantiate(sceneController.objIconPrefab) as GameObject;
		icon.transform.FindChild("FallingObjSprite").GetComponent<Sprite>().Play(productInput.frame, 0);
		icon.GetComponent<FallingObjectIcon>().iobj = productInput;
		
		AddIcon(icon);
		
		GameObject go = Instantiate(sceneController.objTransaction) as GameObject;
		
		go.GetComponent<TextMesh>().text = "-" + productInput.price.ToString();
		sceneController.objsFPAdd(go);
		ShowTransaction(go);
		
		sceneController.money -= productInput.price;
		
		return true;
	}
	
	public bool MakeProduct(Definitions.Product product)
	{
		bool flag = true;
		
		if(product.manufacturingCost <= sceneController.money)
		{
			// Needs at least one icon of each listed input and an affordable cost; nothing changes
			// unless both hold.
			for(int i=0; i < product.inputs.Length; i++)
			{
				if(objs[product.inputs[i]].Count == 0)
				{
					flag = false;
				}
			}
		}
		else
		{
			flag = false;
		}
		
		if(flag)
		{
			// Consumes the oldest icon of each input, then adds one icon for the finished product.
			for(int i=0; i < product.inputs.Length; i++)
			{
				RemoveIcon(product.inputs[i]);
			}
			
			GameObject icon = Instantiate(sceneController.objIconPrefab) as GameObject;
			icon.transform.FindChild("FallingObjSprite").GetComponent<Sprite>().Play(product.frameSell + 9, 0);
			icon.GetComponent<FallingObjectIcon>().iobj = product;
			
			AddIcon(icon);
			
			GameObject go = Instantiate(sceneController.objTransaction) as GameObject;
			
			go.GetComponent<TextMesh>().text = "-" + product.manufacturingCost.ToString();
			sceneController.objsFPAdd(go);
			ShowTransaction(go);

			sceneController.money -= product.manufacturingCost;
		}
		return flag;
	}
	
	public bool SellProduct(Definitions.Product product)
	{
		if(objs[product].Count > 0)
		{
			RemoveIcon(product);
			
			GameObject go = Instantiate(sceneController.objTransaction) as GameObject;
			
			go.GetComponent<TextMesh>().text = "+" + product.sellingPrice.ToString();
			// Sale texts get direction 1, while purchase texts keep the prefab's value.
			go.GetComponent<FallingPrice>().direction = 1;
			sceneController.objsFPAdd(go);
			ShowTransaction(go);

			sceneController.money += product.sellingPrice;

			return true;
		}
		return false;
	}
	
	//Inserta un objeto junto a los de su mismo tipo
	private int GetIndexToInsert(GameObject goToInsert)
	{
		int index = 0;
		bool flag = false;
		
		// Returns the slot just after the last icon of the same type, or the end if there is none;
		// for [A, A, B, C], a new B gets 3 and lands before C.
		foreach(GameObject icon in icons)
		{
			if(goToInsert.GetComponent<FallingObjectIcon>().iobj != icon.GetComponent<FallingObjectIcon>().iobj)
			{
				if(flag)
				{
					return index;
				}
				else
				{
					index ++;
				}
			}
			else 
			{
				flag = true;
				index ++;
			}
		}
		return index;
	}
	
	private void MakeRoomAt(int position)
	{
		
		// Walks backward from the end and moves each icon from position onward one slot later; the
		// caller's Insert changes the list afterwards.
		for(int i = icons.Count; i > position; i--)
		{
			int row = i / maxCols;
			int col = i % maxCols;
			
			icons[i-1].transform.localPosition = new Vector3(-GlobalController.instance.width * sceneController.inventoryRect.width * 0.5f + ((col + 1) * dx), 
		                                                GlobalController.instance.height * sceneController.inventoryRect.height * 0.5f - ((row + 1)* dy), 
		                                                0);
		}
	}
	
	void ShowTransaction(GameObject go)
	{	
		go.transform.parent = GlobalController.instance.root.transform;
		go.transform.localScale = new Vector3(1f, 1f, 1f);
		
		float tX = sceneController.hero.transform.position.x;
		float tY =  sceneController.hero.transform.position.y * .4f;
		float tZ = sceneController.hero.transform.position.z - 1;
		
		// Text appears at the hero's x, 0.4 of its y and one unit lower z; left of zero the x is
		// halved.
		if(sceneController.hero.transform.position.x < 0 )
		{
			tX *= .5f;
		}

		go.transform.localPosition = new Vector3(tX, tY, tZ);
	}
	
	//Inserta un icono en el inventario
	private void AddIcon(GameObject go)
	{
		int index = GetIndexToInsert(go);
		
		int row = index / maxCols;
		int col = index % maxCols;
		
		//Si no va al final, se hace lugar
		if(index < icons.Count)
		{
			MakeRoomAt(index);
			icons.Insert(index, go);
		}
		else
		{
			icons.Add(go);
		}
		// Appending keeps objs[type][0] as the oldest icon, which RemoveIcon takes first.
		objs[go.GetComponent<FallingObjectIcon>().iobj].Add(go);
		
		go.transform.parent = transform;
		
		// Slots count from the rectangle's top-left: x = -width/2 + (col+1)·dx, y = height/2 -
		// (row+1)·dy.
		go.transform.localPosition = new Vector3(-GlobalController.instance.width * sceneController.inventoryRect.width * 0.5f + ((col + 1) * dx), 
		                                                GlobalController.instance.height * sceneController.inventoryRect.height * 0.5f - ((row + 1)* dy), 
		                                                0);
		
		go.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
	}
	
	//Remueve el icono en el inventario
	private void RemoveIcon(Definitions.InventoryObj inventoryObj) //Removeremos el producto que haya
	{
		// Callers check the count first, so this type's list is non-empty here.
		GameObject go = objs[inventoryObj][0];
		
		int index = icons.IndexOf(go);
		// Each later icon moves into its predecessor's slot before the removed icon leaves both
		// lists and is destroyed.
		for(int i = index + 1; i < icons.Count; i ++)
		{
			int row = (i-1) / maxCols;
			int col = (i-1) % maxCols;
			
			icons[i].transform.localPosition = new Vector3(-GlobalController.instance.width * sceneController.inventoryRect.width * 0.5f + ((col + 1) * dx), 
		                                                GlobalController.instance.height * sceneController.inventoryRect.height * 0.5f - ((row + 1)* dy), 
		                                                0);
		}
		icons.Remove(go);
		objs[inventoryObj].RemoveAt(0);
		Destroy(go);
	}
	
}
