using System.Collections.Generic;
using Definitions;
using UnityEngine;

/// <summary>
/// First-time players get five scripted items released step by step, followed by generated items
/// released as in Level1.
/// </summary>
public class Level2 : Level {

	protected LevelController levelController;
	private float counterGnrl;
	private int counterList;
	private int counterEvent;
	private struct AFallingObj {public string Type; public int  Object;};
	private int RNG;
	private int flagTut;

	List<AFallingObj> FallingObjsList = new List<AFallingObj>();

	//Constructor de level: funciones propias de cada nivel
	public Level2(LevelController game) : base (game,2,2500, 160,new int[]{3000,4500,6000},4){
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

	/// <summary>
	/// Counts matches among the y entries just before index x. x must be at least y and at most
	/// Count.
	/// </summary>
	private int getItemCount(string otype,int o,int x, int y){
		int count=0;

		for(int i=x-y;i<x;i++){
			AFallingObj xA = FallingObjsList[i];
			if(xA.Type==otype){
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
	/// <summary>
	/// Sets the tutorial step directly. 11 triggers the final fill-meter step, and 12 or above goes
	/// straight to normal spawning.
	/// </summary>
	public void jumpToEvent( int i){
		counterEvent=i;
	}

	//Comienzo del cronómetro
	public override void Start() {
		counterGnrl=0.0f;
		counterList=0;
		counterEvent=0;

		heroVel = 100;
		fallingVel = 6f;

		//Escondemos todas las marcas de dinero de la barra de progreso
		game.goalStars.transform.FindChild("GoalStarA").transform.FindChild("GSA_MoneyOff").GetComponent<MeshRenderer>().enabled=true;
		game.goalStars.transform.FindChild("GoalStarA").transform.FindChild("GSA_MoneyOn").GetComponent<MeshRenderer>().enabled=false;
		game.goalStars.transform.FindChild("GoalStarB").transform.FindChild("GSB_MoneyOff").GetComponent<MeshRenderer>().enabled=true;
		game.goalStars.transform.FindChild("GoalStarB").transform.FindChild("GSB_MoneyOn").GetComponent<MeshRenderer>().enabled=false;
		game.goalStars.transform.FindChild("GoalStarC").transform.FindChild("GSC_MoneyOff").GetComponent<MeshRenderer>().enabled=true;
		game.goalStars.transform.FindChild("GoalStarC").transform.FindChild("GSC_MoneyOn").GetComponent<MeshRenderer>().enabled=false;

		//Seteamos las posiciones de las marcas de dinero en la barra de progreso
		game.goalStars.transform.FindChild("GoalStarA").localPosition= new Vector3(game.level.moneyRanges[0]%4001/4-16,35,0);
		game.goalStars.transform.FindChild("GoalStarB").localPosition= new Vector3(game.level.moneyRanges[1]%4001/4-16,-23,0);
		game.goalStars.transform.FindChild("GoalStarC").localPosition= new Vector3(game.level.moneyRanges[2]%4001/4-16,-23,0);

		//Mostramos las marcas de dinerocorrespondientes y actualizamo la cuenta actual en la barra de progreso
		game.UpdateStars();

		//Si el jugador no pasó el nivel inicial se crea la parte de tutorial
		if(UserPrefs.instance.scoresMoney.Count < 3){
			addItemTo(FallingObjsList,"pi",2);
			addItemTo(FallingObjsList,"pi",0);
			addItemTo(FallingObjsList,"pi",1);
			addItemTo(FallingObjsList,"mp",2);
			addItemTo(FallingObjsList,"sp",2);
			// flagTut is the first index that releases nothing in normal play. The other path sets
			// counterEvent to 12, which skips the tutorial blocks.
			flagTut=23;
		}
		else{
			counterEvent=12;
			flagTut=19;
		}

		int cA=0;	//Cuenta la cantidad de en la lista al crear la posición siguiente en la lista
		int cB=0;	//Cuenta la cantidad de en la lista al crear la posición siguiente en la lista
		int cC=0;	//Cuenta la cantidad de en la lista al crear la posición siguiente en la lista
		int cD=0;
		int cMA=0;	//Cuenta la cantidad de Ninja en la lista MakeProduct filtrado por 10 espacios
		int cMB=0;	//Cuenta la cantidad de Hattori en la lista filtrado por 10 nespacios
		int cMC=0;
		// Windows end at FallingObjsList.Count rather than i, so they stay aligned when the five
		// tutorial items come first.
		for (int i=0; i<80; i++){

			// %11 is tested before %9; the first position divisible by both, 98, is beyond the 80
			// passes.
			if((i+1)%11==0){								//Cada 11 objetos se creará un objeto SellProduct
				cMA=getItemCount("mp",0,FallingObjsList.Count,10);
				cMB=getItemCount("mp",1,FallingObjsList.Count,10);
				cMC=getItemCount("mp",2,FallingObjsList.Count,10);

				// Sales favour products made in the last 10 items; when none were made, any of the
				// three can be sold.
				if(cMA==0 && cMB==0 && cMC>0)				//Si en la lista MakeProduct solo se creó el tercer producto,
					addItemTo(FallingObjsList,"sp",2);	//se crea un Obj sell de ese producto

				else if(cMA>0 || cMB>0){
					if(cMC==0)								//Si no hay uno del tercer producto se crea un Sell de los dos primeros
						addItemTo(FallingObjsList,"sp",Random.Range(0,2));
					else
						addItemTo(FallingObjsList,"sp",Random.Range(0,3));

				}
				else{										//Si no hay ninguno se crea un Sell aleatorio
					addItemTo(FallingObjsList,"sp",Random.Range(0,3));
				}

			}
			else if((i+1)%9==0){							//Cada 9 objetos se creará un objeto MakeProduct aleatorio
				addItemTo(FallingObjsList,"mp",Random.Range(0,3));
			}

			else{
				// The first pass here is i=9, when Count is at least 9, so the 8-entry window
				// stays in range.
				if(i>8){									//crea todo esto siempre y cuando la variable i sea mayor a 8
				cA=getItemCount("pi",3,FallingObjsList.Count,8);				//Cuenta la cantidad de Colossal en la lista ProductInput filtrado cad 8 espacios
				cB=getItemCount("pi",2,FallingObjsList.Count,8);				//Cuenta la cantidad de Sour en la lista filtrado por 8 espacios
				cC=getItemCount("pi",1,FallingObjsList.Count,8);				//Cuenta la cantidad de Sweet en la lista filtrado por 8 espacios
				cD=getItemCount("pi",0,FallingObjsList.Count,8);				//Cuenta la cantidad del ProductInput 0 en la lista filtrado por 8 espacios
				RNG=Random.Range(0,6);						//Crea un número aleatorio del 0 al 5 que servirá para elegir que objeto se creara

					switch(RNG){							//Si el número es 3 se crea un objeto SellProduct y si es 4 un MakeProduct de forma aleatoria
						case 3:													// si el número es otro se crea un objeto ProductInput
							addItemTo(FallingObjsList,"sp",Random.Range(0,3));
							break;

						case 4:
							addItemTo(FallingObjsList,"mp",Random.Range(0,3));
							break;

						default:
							// Scarce inputs are favoured in the order 0, 1, 2, 3, and each range
							// narrows toward the missing input.
							if(cD<1){							//si en la lista futura falta el ProductInput 0 se crea un ProductInput que puede serlo
								addItemTo(FallingObjsList,"pi",Random.Range(0,4));
							}
							else if(cC<1){						//igual que lo anterior se fija que si hay falatr de Sweet se crea un Objeto que puede serlo
								addItemTo(FallingObjsList,"pi",Random.Range(1,4));
							}
							else if(cB<1){
								addItemTo(FallingObjsList,"pi",Random.Range(2,4));
							}
							else if(cA<1){
								addItemTo(FallingObjsList,"pi",3);
							}
							else{								//Si ninguna de las anteriores se cumple se crea un ProductInput de forma aleatoria
								addItemTo(FallingObjsList,"pi",Random.Range(0,4));
							}
							break;
					}
				}
				else{										//Si no se cumple ninguna condición se creará un objeto ProductInput, MakeProduct o SellProduct de forma aleatoria
					// Used for i 0..7: 1 or 5 give a sale (2 in 8), 7 a make, and the rest an
					// input from 0..3.
					RNG=Random.Range(0,8);
					switch(RNG){
						case 1:
						case 5:
							addItemTo(FallingObjsList,"sp",Random.Range(0,3));
							break;

						case 7:
							addItemTo(FallingObjsList,"mp",Random.Range(0,3));
							break;

						default:
							addItemTo(FallingObjsList,"pi",Random.Range(0,4));
							break;
					}
				}
			}
		}
	}

	//Bucle de juego
	public override void FixedUpdate() {
		counterGnrl+=Time.deltaTime;

		//A los 5 segundos el tutorial aparece y espera pulsación del jugador
		if(counterGnrl>=5f && counterEvent==0){
			counterEvent++;
			game.CreateProductInputPlusHint(productInputs[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));

			counterEvent++;
			counterList++;
			counterGnrl=0.0f;
			game.setTutCounterEvent(counterEvent);
		}

		//Cada 5 segundos el tutorial va avanzando y se crean más objetos que dependen de las pulsaciones del jugador
		if(counterGnrl>=5f && counterEvent>0 && counterEvent<11){
			// If a case's check fails, the voice replays, counterList-- makes the closing
			// increment re-release the previous item, and 5 s go back on timeLeft. On success
			// counterEvent moves on by two. The voice index is always counterEvent-1.
			switch(counterEvent){
				case 2:	//Comprueba que se siguieron las instrucciones, agrega 5 segundos al juego para igualar el tiempo de espera que se hace cuando el jugador debe pulsar dependiendo de la inscución 
					{if(game.GetNailsCount()<1){
						game.MalabarioVoice2ndTutPlay(counterEvent-1);
						counterList--;
						game.timeLeft=game.timeLeft+5;
					}
					else{
						counterEvent++;
						game.MalabarioVoice2ndTutPlay(counterEvent-1);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);
					}}
					break;

				case 4:
					{if(game.GetLumbersCount()<1){
						game.MalabarioVoice2ndTutPlay(counterEvent-1);
						counterList--;
						game.timeLeft=game.timeLeft+5;
					}
					else{
						counterEvent++;
						game.MalabarioVoice2ndTutPlay(counterEvent-1);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);
					}}
					break;

				case 6:
					{if(game.GetClothCount()<1){
						game.MalabarioVoice2ndTutPlay(counterEvent-1);
						counterList--;
						game.timeLeft=game.timeLeft+5;
					}
					else{
						counterEvent++;
						game.MalabarioVoice2ndTutPlay(counterEvent-1);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);
					}}
					break;

				case 8:
					{if(game.GetFurnitureCount()<1){
						game.MalabarioVoice2ndTutPlay(counterEvent-1);
						counterList--;
						game.timeLeft=game.timeLeft+5;
					}
					else{
						counterEvent++;
						game.MalabarioVoice2ndTutPlay(counterEvent-1);

						counterEvent++;
						game.setTutCounterEvent(counterEvent);
					}}
					break;

				// This step passes once no furniture is held. It leaves counterEvent at 11 without
				// calling setTutCounterEvent.
				case 10:
					{if(game.GetFurnitureCount()>0){
						game.MalabarioVoice2ndTutPlay(counterEvent-1);
						counterList--;
						game.timeLeft=game.timeLeft+5;
					}
					else{
						counterEvent++;
						game.MalabarioVoice2ndTutPlay(counterEvent-1);
					}}
					break;
			}

			//Hasta el final de la lista de objetos que el jugador debe recolectar durante el nivel en tutorial
			if(counterList<FallingObjsList.Count && counterEvent<11){
				AFallingObj x = FallingObjsList[counterList];
				switch (x.Type)									//El tipo de objeto que se creará puede ser ProductInput, MakeProduct o SellProduct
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

		//Último paso de tutorial texto del fill meter.. se espera que el jugador suba lo sufieciente ese texto para ir al siguiente paso
		if(counterGnrl>=2f && counterEvent==11){
			counterEvent++;
			game.timeLeft=game.timeLeft+26;
		}

		//Al ser el juego en modo normal el tutorial terminó el jugadorcomienza a recibir los objetos igual que en el level inicial
		if(counterGnrl>=2f && counterEvent>11){
			// Indices flagTut, flagTut+20, +40 and +60 release nothing, which leaves an empty
			// 2-second slot.
			if(counterList!=flagTut && counterList!=flagTut+20 && counterList!=flagTut+40 && counterList!=flagTut+60 ){
				AFallingObj x = FallingObjsList[counterList];
				switch (x.Type)					//El tipo de objeto que se creará puede ser ProductInput, MakeProduct o SellProduct
				{
					case "pi":
						game.CreateProductInput(productInputs[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
						break;
					case "mp":
						game.CreateMakeProduct(products[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
						break;
					case "sp":
						game.CreateSellProduct(products[FallingObjsList[counterList].Object],Random.Range(0,game.numberOfLanes));
						break;
					default:
						game.CreateProductInput(productInputs[Random.Range(0,productInputs.Length)],Random.Range(0,game.numberOfLanes));
						break;
				}
			}
			counterList++;
			counterGnrl=0.0f;
		}
	}
}
