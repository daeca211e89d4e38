/*
 * Runs level 5 in the same way as level 4, with starting money from UserPrefs index 3 replaced by
 * index 4, higher money ranges and a base falling speed of 8. It also keeps the LevelController's
 * next-object inventory filled with the sell products still ahead in the list. Start builds the
 * list and fills that preview once. Each two-second tick in FixedUpdate spawns two entries,
 * advances counterList, and then rebuilds the preview from the new position.
 */
using UnityEngine;
using System.Collections.Generic;
using Definitions;

public class Level5 : Level {
	
	protected LevelController levelController;
	private float counterGnrl;
	/// <summary>
	/// Shared cursor: FixedUpdate spawns from it, and RefreshNextObjInventory previews from it.
	/// </summary>
	private int counterList;
	private int RNG;

	//Lista de elementos que caen
	private List<AFallingObj> FallingObjsList = new List<AFallingObj>();

	public Level5(LevelController game):base(game, 5, UserPrefs.instance.getStartMoney(4), 160, new int[3]{6200, 7100, 8000}, 4) 
	{
		
	}
	
	private int getItemCount(string otype, int o)
	{
		int rtn = 0;
		for( int a = 0; a < FallingObjsList.Count; a++ )
		{
			AFallingObj tmp = FallingObjsList[a];
			if(tmp.Type == otype)
				if(FallingObjsList[a].Object == o) rtn++;
			
		}
		
		return rtn;
	}
	
	private void addItemTo(List<AFallingObj> fol, string ot, int o)
	{
		AFallingObj tmp;
		tmp.Type = ot;
		tmp.Object = o;
		FallingObjsList.Add(tmp);
	}
	
	private void insertItemTo(List<AFallingObj> fol, int pos, string ot, int o)
	{
		AFallingObj tmp;
		tmp.Type = ot;
		tmp.Object = o;
		FallingObjsList.Insert(pos, tmp);
	}
	
	
	public override void Start()
	{
		counterGnrl = 0;
		counterList = 0;
		heroVel = 100;
		fallingVel = 8;
		
		//Grph stars
		game.goalStars.transform.FindChild("GoalStarA").gameObject.transform.FindChild("GSA_MoneyOff").gameObject.GetComponent<MeshRenderer>().enabled = true;
		game.goalStars.transform.FindChild("GoalStarA").gameObject.transform.FindChild("GSA_MoneyOn").gameObject.GetComponent<MeshRenderer>().enabled = false;
		game.goalStars.transform.FindChild("GoalStarB").gameObject.transform.FindChild("GSB_MoneyOff").gameObject.GetComponent<MeshRenderer>().enabled = true;
		game.goalStars.transform.FindChild("GoalStarB").gameObject.transform.FindChild("GSB_MoneyOn").gameObject.GetComponent<MeshRenderer>().enabled = false;
		game.goalStars.transform.FindChild("GoalStarC").gameObject.transform.FindChild("GSC_MoneyOff").gameObject.GetComponent<MeshRenderer>().enabled = true;
		game.goalStars.transform.FindChild("GoalStarC").gameObject.transform.FindChild("GSC_MoneyOn").gameObject.GetComponent<MeshRenderer>().enabled = false;
		
		//Text positions
		game.goalStars.transform.FindChild("GoalStarA").localPosition = new Vector3(((( game.level.moneyRanges[0] % 4001 ) / 4) - 16)  ,-23, 0);
		game.goalStars.transform.FindChild("GoalStarB").localPosition = new Vector3(((( game.level.moneyRanges[1] % 4001 ) / 4) - 16)  , -23, 0);
		game.goalStars.transform.FindChild("GoalStarC").localPosition = new Vector3(((( game.level.moneyRanges[2] % 4001 ) / 4) - 16)  , -23, 0);
		game.UpdateStars();
		
		//Cargamos la Lista de FallingObjs
		for ( int i = 0; i < 160; i++ ) 
		{
			if( (i+1)%10 == 0 )
			{
				addItemTo(FallingObjsList,"sp",Random.Range( 0, 3));
			} else {
				// The roll runs 0..10: 4 or 9 gives "mp", 5 or 10 gives "sp", and the other seven
				// values give "pi".
				RNG = Random.Range( 0, 11);
				switch (RNG ) 
				{
				case 4:
				case 9:
					addItemTo(FallingObjsList,"mp",Random.Range( 0, 3 ));
					break;
				case 5:
				case 10:
					addItemTo(FallingObjsList,"sp",Random.Range( 0, 3 ));
					break;
					//Poner un product Input
				default:
					addItemTo(FallingObjsList,"pi",Random.Range( 0, 4 ));
					break;
				}
			}
		}
		// Fills the preview before the first tick so it already lists the earliest "sp" entries.
		RefreshNextObjInventory();
	}
	
	//Recorre la lista desde el actual y llena en inventarios de "NContinuo"
	bool RefreshNextObjInventory()
	{
		// Clears the preview, then scans forward from counterList and adds the products of at most
		// the first three "sp" entries it finds. For example, with counterList 10 and "sp" entries
		// at 12, 19, 25 and 29, it adds 12, 19 and 25 and stops. If fewer than three remain, it
		// adds whatever is left. Every path returns true.
		int counter = 0;
		
		game.CleanNextObjInventory();
		for ( int a = counterList; a < FallingObjsList.Count; a++ ) 
		{
			AFallingObj tmp = FallingObjsList[a];
			if (tmp.Type == "sp")
				if (counter < 3) {
					game.AddNextSellProduct( products[FallingObjsList[a].Object] );
					counter++;
					if (counter == 3) {
						return true;
					}
				}
		}

		return true;
	}
	
	public override void FixedUpdate ()
	{
		counterGnrl += Time.deltaTime;
		
		int currentLane = 0;
		if (counterGnrl >= (2) ) 
		{
			// The first spawn is on a random lane; the second takes the next lane and wraps to 0
			// after the last.
			currentLane = Random.Range( 0, game.numberOfLanes );
			
			switch (FallingObjsList[counterList].Type ) 
			{
				//Poner un product Input
			case "pi":
				game.CreateProductInput( productInputs[FallingObjsList[counterList].Object] ,currentLane);
				break;
			case "mp":
				game.CreateMakeProduct( products[FallingObjsList[counterList].Object]  ,currentLane);
				break;
			case "sp":
				game.CreateSellProduct( products[FallingObjsList[counterList].Object]  ,currentLane);
				break;
			}
			counterList++;
			
			//Instanciar de nuevo un objeto
			if ( currentLane == game.numberOfLanes-1 ) {
				currentLane = 0;
			}
			else
			{
				currentLane++;
			}
			
			switch (FallingObjsList[counterList].Type ) 
			{
				//Poner un product Input
			case "pi":
				game.CreateProductInput( productInputs[FallingObjsList[counterList].Object] ,currentLane);
				break;
			case "mp":
				game.CreateMakeProduct( products[FallingObjsList[counterList].Object]  ,currentLane);
				break;
			case "sp":
				game.CreateSellProduct( products[FallingObjsList[counterList].Object]  ,currentLane);
				break;
			}
			counterList++;
			// counterList is always even after a tick, so this fires once, at 80, and raises
			// fallingVel from 8 to 9.
			if( counterList == 80 )
			{
				fallingVel++;
			}
			
			counterGnrl = 0;
			// Runs after counterList has moved past the two spawned entries, so the preview shows
			// only entries that have not yet spawned.
			RefreshNextObjInventory();
		}
	}
	/// <summary>
	/// Type picks the create method; Object indexes productInputs for "pi", or products for "mp"
	/// and "sp".
	/// </summary>
	private struct AFallingObj{
		public string Type;
		public int Object;
	}
}
