using UnityEngine;
using System;
using System.Collections.Generic;


public class Definitions
{

    [Serializable]
	public class ProductInput
    {
		public int price;
		public int frame;
	}

    [Serializable]
	public class Product
    {
		public int manufacturingCost;
		public int sellingPrice;
		public int frameb;
		public int frames;
	}

    [Serializable]
	public class MultiString
    {
		public List<string> strings;

		public string GetText()
        {
			if (strings.Count > 1)
            {
				switch (UserPrefs.instance.langType)
                {
				case 0:
					return strings[1];
				case 1:
					return strings[0];
				default:
					return strings[0];
				}
			}
			return strings[0];	
		}
	}

}
