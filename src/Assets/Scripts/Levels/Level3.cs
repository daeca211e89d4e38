/*
 * Runs level 3 as a scripted stream of falling objects. Start resets timers and speeds, places the
 * three goal-star markers from the money ranges, and fills a 160-entry list of typed entries.
 * FixedUpdate then walks that list two entries per two-second tick, passing each entry to the
 * LevelController create method on adjacent lanes. counterList is the only progress state, so
 * Start must run before FixedUpdate reads the list.
 */
using UnityEngine;
using System.Collections.Generic;
using Definitions;

public class Level3 : Level {

	protected LevelController levelController;
	/// <summary>
	/// Seconds accumulated since the last spawn tick; reset to 0 after each tick.
	/// </summary>
	private float counterGnrl;
	/// <summary>
	/// Index of the next list entry to spawn. It advances by 2 per tick, so it is always even when
	/// a tick begins.
	/// </summary>
	private int counterList;
	private int RNG;

	//Lista de elementos que caen
	private List<AFallingObj> FallingObjsList = new List<AFallingObj>();

	public Level3(LevelController game):base(game, 3, 3000, 160, new int[3]{4000,6000,8000}, 4) 
	{
	
	}

	/// <summary>
	/// Scans the whole list and counts entries whose Type and Object both match.
	/// </summary>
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

	/// <summary>
	/// Appends to FallingObjsList. Type must be one of the strings FixedUpdate switches on, or the
	/// entry spawns nothing.
	/// </summary>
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
		fallingVel = 6;

		//Grph stars
		game.goalStars.transform.FindChild("GoalStarA").gameObject.transform.FindChild("GSA_MoneyOff").gameObject.GetComponent<MeshRenderer>().enabled = true;
		game.goalStars.transform.FindChild("GoalStarA").gameObject.transform.FindChild("GSA_MoneyOn").gameObject.GetComponent<MeshRenderer>().enabled = false;
		game.goalStars.transform.FindChild("GoalStarB").gameObject.transform.FindChild("GSB_MoneyOff").gameObject.GetComponent<MeshRenderer>().enabled = true;
		game.goalStars.transform.FindChild("GoalStarB").gameObject.transform.FindChild("GSB_MoneyOn").gameObject.GetComponent<MeshRenderer>().enabled = false;
		game.goalStars.transform.FindChild("GoalStarC").gameObject.transform.FindChild("GSC_MoneyOff").gameObject.GetComponent<MeshRenderer>().enabled = true;
		game.goalStars.transform.FindChild("GoalStarC").gameObject.transform.FindChild("GSC_MoneyOn").gameObject.GetComponent<MeshRenderer>().enabled = false;
		
		//Text positions
		game.goalStars.transform.FindChild("GoalStarA").localPosition = new Vector3(((( game.level.moneyRanges[0] % 4001 ) / 4) - 16)  , 35, 0);
		game.goalStars.transform.FindChild("GoalStarB").localPosition = new Vector3(((( game.level.moneyRanges[1] % 4001 ) / 4) - 16)  , -23, 0);
		game.goalStars.transform.FindChild("GoalStarC").localPosition = new Vector3(((( game.level.moneyRanges[2] % 4001 ) / 4) - 16)  , -23, 0);
		game.UpdateStars();
		
		//Cargamos la Lista de FallingObjs
		for ( int i = 0; i < 160; i++ ) 
		{
			// Every tenth slot (indexes 9, 19, ...) is forced to "sp". This test runs first, so
			// index 89, where i+1 = 90 is a multiple of both 10 and 9, becomes "sp".
			if( (i+1)%10 == 0 )
			{
				addItemTo(FallingObjsList,"sp",Random.Range( 0, 3));
			}
			else if ( (i+1)%9 == 0 )
			{
				addItemTo(FallingObjsList,"mp",Random.Range( 0, 3 ));
			} else {
				// In the remaining slots, 5 or 8 gives "sp", 4 or 9 gives "mp", and the other six
				// values give "pi". Integer Random.Range excludes its maximum, so "pi" objects are
				// 0..3 and the others are 0..2.
				RNG = Random.Range( 0, 10);
				switch (RNG ) 
				{
				case 5:
				case 8:
					addItemTo(FallingObjsList,"sp",Random.Range( 0, 3 ));
					break;
				case 4:
				case 9:
					addItemTo(FallingObjsList,"mp",Random.Range( 0, 3 ));
					break;
					//Poner un product Input
				default:
					addItemTo(FallingObjsList,"pi",Random.Range( 0, 4 ));
					break;
				}
			}
		}
	}
	
	public override void FixedUpdate ()
	{
		// Inside FixedUpdate, Time.deltaTime is the fixed step, so a tick fires about every two
		// seconds of game time.
		counterGnrl += Time.deltaTime;
		
		int currentLane = 0;
		if (counterGnrl >= (2) ) 
		{
			// Ticks that start at 38, 78, 118 or 158 spawn nothing. This test skips the even
			// entry, and after the increment the second test skips its odd partner, which leaves a
			// one-tick pause.
			if ( counterList != 38 && counterList != 78 && counterList != 118 && counterList != 158 )
			{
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
			}
			counterList++;
			if ( counterList != 39 && counterList != 79 && counterList != 119 && counterList != 159 )
			{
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
			}
			counterList++;
			
			counterGnrl = 0;
		}
	}
	/// <summary>
	/// One planned spawn. Type selects the create method. Object indexes productInputs for "pi", or
	/// products for "mp" and "sp".
	/// </summary>
	private struct AFallingObj{
		public string Type;
		public int Object;
	}
}
