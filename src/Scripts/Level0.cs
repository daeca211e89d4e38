using System.Collections.Generic;
using Definitions;
using UnityEngine;

/// <summary>
/// Tutorial level with eight scripted items, each released only after the player completes the
/// current tutorial step.
/// </summary>
public class Level0 : Level {

	protected LevelController levelController;
	private float counterGnrl;
	private int counterList;
	private int counterEvent;
	/// <summary>
	/// Type is "pi", "mp" or "sp"; Object indexes productInputs for "pi" and products for the other
	/// two.
	/// </summary>
	private struct AFallingObj {public string Type; public int  Object;};
	private int RNG;

	private GameObject starA;
	private GameObject starB;
	private GameObject starC;

	List<AFallingObj> FallingObjsList = new List<AFallingObj>();

	//Constructor de level: funciones propias de cada nivel
	public Level0(LevelController game) : base (game,0,700, 65,new int[]{800,1100,1400},1){
	}

	//Retorna el número de countitem que hay en la lista FallingObjsList
	private int getItemCount(string otype,int o){
		int count=0;

		for(int i=0;i<FallingObjsList.Count;i++){
			AFallingObj x = FallingObjsList[i];
			if(x.Type==otype){
				if(FallingObjsList[i].Object==o){
						count++;
				}
			}
		}

		return count;
	}

	//Agrega un countitem a la lista con los datos ot y o
	private void addItemTo(List<AFallingObj> fol, string ot, int o){
		AFallingObj x;
		x.Type =ot ;
		x.Object = o;

		FallingObjsList.Add(x);
	}

	private void insertItemTo(List<AFallingObj> fol,int pos, string ot, int o){
		AFallingObj x;
		x.Type =ot ;
		x.Object = o;

		FallingObjsList.Insert(pos,x);
	}

	//Comienzo del cronómetro
	public override void Start() {
		counterGnrl=0.0f;
		counterList=0;
		counterEvent=0;

		heroVel = 100;
		fallingVel = 5f;

		//Escondemos todas las marcas de dinero de la barra de progreso
		game.goalStars.transform.FindChild("GoalStarA").transform.FindChild("GSA_MoneyOff").GetComponent<MeshRenderer>().enabled=true;
		game.goalStars.transform.FindChild("GoalStarA").transform.FindChild("GSA_MoneyOn").GetComponent<MeshRenderer>().enabled=false;
		game.goalStars.transform.FindChild("GoalStarB").transform.FindChild("GSB_MoneyOff").GetComponent<MeshRenderer>().enabled=true;
		game.goalStars.transform.FindChild("GoalStarB").transform.FindChild("GSB_MoneyOn").GetComponent<MeshRenderer>().enabled=false;
		game.goalStars.transform.FindChild("GoalStarC").transform.FindChild("GSC_MoneyOff").GetComponent<MeshRenderer>().enabled=true;
		game.goalStars.transform.FindChild("GoalStarC").transform.FindChild("GSC_MoneyOn").GetComponent<MeshRenderer>().enabled=false;

		//Seteamos las posiciones de las marcas de dinero en la barra de progreso
		game.goalStars.transform.FindChild("GoalStarA").localPosition= new Vector3(game.level.moneyRanges[0]%4001/4-16,35,0);
		game.goalStars.transform.FindChild("GoalStarB").localPosition= new Vector3(game.level.moneyRanges[1]%4001/4-16,35,0);
		game.goalStars.transform.FindChild("GoalStarC").localPosition= new Vector3(game.level.moneyRanges[2]%4001/4-16,35,0);

		//Mostramos las marcas de dinerocorrespondientes y actualizamo la cuenta actual en la barra de progreso
		game.UpdateStars();

		// FixedUpdate releases these by index, one per tutorial step, so their order decides what
		// each step waits for.
		addItemTo(FallingObjsList,"pi",1);
		addItemTo(FallingObjsList,"pi",3);
		addItemTo(FallingObjsList,"mp",0);
		addItemTo(FallingObjsList,"sp",0);

		addItemTo(FallingObjsList,"pi",2);
		addItemTo(FallingObjsList,"pi",3);
		addItemTo(FallingObjsList,"mp",1);
		addItemTo(FallingObjsList,"sp",1);

		game.MalabarioVoiceTutPlay(0);
	}

	//Bucle de juego
	public override void FixedUpdate() {
		// Inside FixedUpdate, Time.deltaTime yields the fixed step, so this accumulates seconds.
		counterGnrl+=Time.deltaTime;

		// A los 10 segundos el botón de tutorial aparece y espera pulsación del jugador
		if(counterGnrl>=10f && counterEvent==0){
			counterEvent++;
			game.MalabarioVoiceTutPlay(counterEvent);
			// The lane comes from Random.Range(int,int), whose upper bound is exclusive, so it
			// lies in 0..numberOfLanes-1.
			game.CreateProductInputPlusHint(productInputs[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
			
			counterEvent++;
			counterList++;
			counterGnrl=0.0f;

			game.setTutCounterEvent(2);		
		}

		//Cada 6 segundos el tutorial va avanzando y se crean más objetos  que dependen de las pulsaciones del jugador
		if(counterGnrl>=6f && counterEvent>0){
			// If a case's check fails, the step repeats: counterList-- makes the closing increment
			// re-release the previous item, and 6 s go back on timeLeft. On success counterEvent
			// moves on by two.
			switch(counterEvent){
				case 2:	//Comprueba que se siguieron las instrucciones, agrega 6 segundos al juego para igualar el tiempo de espera que se hace cuando el jugador debe pulsar dependiendo de la inscución 
					{if(game.GetClothCount()<1){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);
					}}
					break;

				case 4:
					{if(game.GetLeatherCount()<1){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);		
					}}
					break;

				case 6:
					{if(game.GetClothesCount()<1){
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);		
					}}
					break;

				// This step passes only once the clothes count is back to zero, and it jumps
				// counterEvent from 8 to 11.
				case 8:
					{if(game.GetClothesCount()>0){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);	
					}}
					break;

				case 11:
					{if(game.GetNailsCount()<1){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);		
					}}
					break;

				case 13:
					{if(game.GetLeatherCount()<1){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);		
					}}
					break;

				case 15:
					{if(game.GetShoesCount()<1){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);		
					}}
					break;

				// Success here comes after all eight items are released, so later ticks only
				// advance counterList.
				case 17:
					{if(game.GetShoesCount()>0){
						game.MalabarioVoiceTutPlay(counterEvent);
						counterList--;
						game.timeLeft= game.timeLeft+6;
					}
					else{
						counterEvent++;
						game.MalabarioVoiceTutPlay(counterEvent);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);		
					}}
					break;
			}

			//Hasta el final de la lista de objetos que el jugador debe recolectar durante el nivel en tutorial
			if(counterList<FallingObjsList.Count){
				AFallingObj x = FallingObjsList[counterList];
				switch (x.Type)	//El tipo de objeto que se creará puede ser ProductInput, MakeProduct o SellProduct
				{
					case "pi":
						game.CreateProductInputPlusHint(productInputs[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
						break;
					case "mp":
						game.CreateMakeProductPlusHint(products[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
						break;
					case "sp":
						game.CreateSellProductPlusHint(products[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
						break;
				}
			}
			counterList++;
			counterGnrl=0.0f;
		}
	}
}
