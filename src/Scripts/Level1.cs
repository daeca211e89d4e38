using System.Collections.Generic;
using Definitions;
using UnityEngine;

/// <summary>
/// Level without a tutorial: Start pre-builds 60 items and FixedUpdate releases one every 2
/// seconds.
/// </summary>
public class Level1 : Level {

	protected LevelController levelController;
	private float counterGnrl;
	private int counterList;
	private struct AFallingObj {public string Type; public int  Object;};
	private int RNG;

	List<AFallingObj> FallingObjsList = new List<AFallingObj>();

	//Constructor de level: funciones propias de cada nivel
	public Level1(LevelController game) : base (game,1,1500,120,new int[]{2200,3000,4000},3){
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
	/// Counts matches among the y entries just before index x, that is indices x-y to x-1. x must
	/// be at least y and at most Count.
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

	//Comienzo del cronómetro
	public override void Start() {
		counterGnrl=0.0f;
		counterList=0;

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
		game.goalStars.transform.FindChild("GoalStarB").localPosition= new Vector3(game.level.moneyRanges[1]%4001/4-16,35,0);
		game.goalStars.transform.FindChild("GoalStarC").localPosition= new Vector3(game.level.moneyRanges[2]%4001/4-16,35,0);

		//Mostramos las marcas de dinerocorrespondientes y actualizamo la cuenta actual en la barra de progreso
		game.UpdateStars();

		int cA=0;	//Cuenta la cantidad de Colossal
		int cB=0;	//Cuenta la cantidad de Sour
		int cC=0;	//Cuenta la cantidad de Sweet
		int cMA=0;	//Cuenta la cantidad de Ninja en la lista MakeProduct filtrado por 8 espacios
		int cMB=0;	//Cuenta la cantidad de Hattori en la lista filtrado por 8 nespacios
		// One item is appended per pass, so Count equals i at each step and i can serve as the
		// window end.
		for (int i=0; i<60; i++){
			
			// This is tested before %8, so a position divisible by both would become a sale; the
			// first such position, 72, is beyond 60.
			if((i+1)%9==0){						//Cada 9 objetos se creará un objeto SellProduct
				cMA=getItemCount("mp",0,i,8);
				cMB=getItemCount("mp",1,i,8);

				// Sales offer only products made in the last 8 items. When mp 0 is absent, product
				// 1 is sold even if mp 1 is absent too.
				if(cMA>0 && cMB>0)				//Si ya se crearon en la lista MakeProduct 1 o más en cada Sweet o Sour,
					addItemTo(FallingObjsList,"sp",Random.Range(0,2));	//se crea un Obj sell aleatoriamente

				else if(cMA>0)						//Si no hay uno de Sour se crea un SellSour
					addItemTo(FallingObjsList,"sp",0);

				else								//Si no hay uno de Sweet se crea un SellSweet
					addItemTo(FallingObjsList,"sp",1);

			}
			else if((i+1)%8==0){					//Cada 8 objetos se creará un objeto Sweet o Sour 
				addItemTo(FallingObjsList,"mp",Random.Range(0,2));
			}

			else if(i>7){							//crea todo esto siempre y cuando la variable i sea mayor a 7
				// The first pass here is i=9, because i=8 is taken by %9, so the 7-entry window
				// starts at index 2.
				cA=getItemCount("pi",3,i,7);		//Cuenta la cantidad de Colossal en la lista ProductInput filtrado cad 7 espacios
				cB=getItemCount("pi",2,i,7);		//Cuenta la cantidad de Sour en la lista filtrado por 7 espacios
				cC=getItemCount("pi",1,i,7);		//Cuenta la cantidad de Sweet en la lista filtrado por 7 espacios
				RNG=Random.Range(0,7);				//Crea un número aleatorio del 0 al 6 que servirá para elegir que objeto se creara

				switch(RNG){						//Si el número es 2 se crea un objeto SellProduct, si es 4 un MakeProduct
					case 2:									// si el número es otro se crea un objeto ProductInput
						addItemTo(FallingObjsList,"sp",Random.Range(0,2));
						break;

					case 4:
						addItemTo(FallingObjsList,"mp",Random.Range(0,2));
						break;

					case 3:
					default:
						// Scarce inputs are favoured. With no input 1 in the window the pick spans
						// 1..3, with no 2 it spans 2..3, and with no 3 it is 3.
						if(cC<1){							//si en la lista futura hay alugn falta de Sweet se crea un ProductInput sweet
							addItemTo(FallingObjsList,"pi",Random.Range(1,4));
						}
						else if(cB<1){
							addItemTo(FallingObjsList,"pi",Random.Range(2,4));
						}
						else if(cA<1){
							addItemTo(FallingObjsList,"pi",3);
						}
						else{
							addItemTo(FallingObjsList,"pi",Random.Range(1,4));
						}
						break;
				}
			}
			else{									//Si no se cumple ninguna condición se creará un objeto ProductInput, MakeProduct o SellProduct de forma aleatoria
				// Used for i 0..6: 5 gives a sale, 7 a make, and the other six values an input
				// from 1..3.
				RNG=Random.Range(0,8);
				switch(RNG){
				
					case 5:
						addItemTo(FallingObjsList,"sp",Random.Range(0,2));
						break;

					case 7:
						addItemTo(FallingObjsList,"mp",Random.Range(0,2));
						break;

					default:
						addItemTo(FallingObjsList,"pi",Random.Range(1,4));
						break;
				}
			}
		}
	}

	//Bucle de juego
	public override void FixedUpdate() {
		counterGnrl+=Time.deltaTime;

		//Cada 2 segundos de contador se creará un nuevo objeto de la lista FallingObjsList
		if(counterGnrl>=2f){
			// Indices 19, 39, 59 and 79 release nothing, which leaves an empty 2-second slot;
			// counterList still advances.
			if(counterList!=19 && counterList!=39 && counterList!=59 && counterList!=79 ){
				AFallingObj x = FallingObjsList[counterList];
				switch (x.Type)
				{											//El tipo de objeto que se creará puede ser ProductInput, MakeProduct o SellProduct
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
