/*
 * Defines the inventory object data a level spawns. A Product holds a selling price, a
 * manufacturing cost, two texture frame indices and an array of ProductInput entries. Each
 * ProductInput holds its own price and frame index.
 */
using UnityEngine;

namespace Definitions {
//------------------------------PRODUCT------------------------------

	public class Product : InventoryObj{
		
		public int sellingPrice;
		public int manufacturingCost;
		public int frameBuild; //Product Picture Frame This is an index in the texture
		public int frameSell;
		public ProductInput[] inputs;
		
		public Product(int sellingPrice, int manufacturingCost, int frameBuild, int frameSell, ProductInput[] inputs)
		{
			this.sellingPrice = sellingPrice;
			this.manufacturingCost = manufacturingCost;
			this.frameBuild = frameBuild;
			this.frameSell = frameSell;
			this.inputs = inputs;
		}
	}
	
	public class ProductInput : InventoryObj{
		
		public int price;
		public int frame;
		
		public ProductInput(int price, int frame)
		{
			this.price = price;
			this.frame = frame;
		}
	}
}
