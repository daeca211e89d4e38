using UnityEngine;
using System;

namespace Definitions
{
	[System.Serializable]
	public class InventoryObj
	{
		public InventoryObj(){}
	}
}
