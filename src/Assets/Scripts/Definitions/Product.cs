using UnityEngine;

namespace Definitions {
//------------------------------PRODUCT------------------------------

	public class Product : InventoryObj{
		
		public int sellingPrice;
		public int manufacturingCost;
		public int frameb; //Product Picture Frame This is an index in the texture
		public int frames;
		public ProductInput[] inputs;
		
		public Product(int sellingPrice, int manufacturingCost, int frameb, int frames, ProductInput[] inputs)
		{
			this.sellingPrice = sellingPrice;
			this.manufacturingCost = manufacturingCost;
			this.frameb = frameb;
			this.frames = frames;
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
