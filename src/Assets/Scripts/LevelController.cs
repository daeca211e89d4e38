/*
 * Runs one level of a lane-based trading game. Start builds the hero, the lanes, the audio objects
 * and both inventories under the global root, then InitLevel resets all per-level state for the
 * chosen Level. FixedUpdate advances the Level while time remains, counts timeLeft down, and at
 * each tax subdivision schedules a taxes bar that falls into a lane like any other object. Buying,
 * making and selling are forwarded to Inventory, and the tax is worked out from inventory counts
 * plus the units sold this month. Pause, help, presentation and end screens freeze play through
 * Time.timeScale, and level 0 (and optionally level 2) drives a tutorial overlay stepped by
 * tutCounterEvent.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// Scene controller that other components reach for money, time, lanes, inventories and sounds;
/// most state is reset by InitLevel rather than by recreating this object.
/// </summary>
public class LevelController : MonoBehaviour
{

	/// <summary>
	/// CreateLanes splits playableRect.width into this many equal columns, so every iLane passed to
	/// the Create methods must be below it; ShowFallingHint only sets a horizontal offset for lanes
	/// 0 to 2.
	/// </summary>
	public int numberOfLanes = 4;
	public float pseudoFriction = 0.9F;
	public float stunTime = 2.0F;
	/// <summary>
	/// Given in screen fractions: their coordinates are multiplied by GlobalController width and
	/// height before use as root-local positions.
	/// </summary>
	public Rect playableRect, inventoryRect;
	public int inventoryMaxCols, inventoryMaxRows;
	public Rect nextObjInventoryRect;
	public int nextObjInventoryMaxCols;

	public float speed, stunnedSpeed;

	/// <summary>
	/// Current level, replaced on every InitLevel; timeMax, the tax schedule and the star
	/// thresholds all read from it.
	/// </summary>
	Level _level;
	GameObject _hero;
	/// <summary>
	/// Built once in Start with normalized x and y, so lane positions do not change between levels.
	/// </summary>
	Lane[] lanes;
	/// <summary>
	/// Falling objects registered by _CreateObj; InitLevel destroys every entry and starts a new
	/// list, while DisposeFallingObj only drops an entry.
	/// </summary>
	List<GameObject> objs;
	/// <summary>
	/// Objects handed in through objsFPAdd, destroyed and cleared on each InitLevel just like objs.
	/// </summary>
	List<GameObject> objsFP;
	GameObject _inventory, _nextObjInventory;
	/// <summary>
	/// Backing store for money; every write in this class goes through the money setter, which
	/// clamps it at zero.
	/// </summary>
	int _money;
	float _timeLeft;

	/// <summary>
	/// Number of tax subdivisions already reached in this level, compared with level.taxesSubdivs
	/// by AllTaxesSubdivsPassed.
	/// </summary>
	int currentTaxesSubdiv;
	/// <summary>
	/// The value of timeLeft at or below which the next subdivision fires in FixedUpdate.
	/// </summary>
	float nextTaxesSubdivTimeLeft;

	public Definitions.MultiString mtxtEndOfMonth;
	public Definitions.MultiString mtxtMoneyType;

	public Definitions.MultiString mtxtLumber;
	public Definitions.MultiString mtxtCloth;
	public Definitions.MultiString mtxtNails;
	public Definitions.MultiString mtxtLeather;

	public Definitions.MultiString mtxtClothes;
	public Definitions.MultiString mtxtShoes;
	public Definitions.MultiString mtxtFurniture;

	public Definitions.MultiString mtxtBuy;
	public Definitions.MultiString mtxtBuild;
	public Definitions.MultiString mtxtSell;

	public GameObject MusicLevelPrefab;
	public GameObject SoundExitoPrefab;
	public GameObject SoundFracasoPrefab;
	public GameObject SoundComprarPrefab;
	public GameObject SoundFabricarPrefab;
	public GameObject SoundVenderPrefab;
	public GameObject SoundPagarImpuestosPrefab;

	public GameObject VoiceMalabario;

	public List<AudioClip> ClipsTutorialENG;
	public List<AudioClip> ClipsTutorialSPA;
	
	public List<AudioClip> ClipsTutorial2ENG;
	public List<AudioClip> ClipsTutorial2SPA;

	public List<AudioClip> ClipsMalabarioWrongENG;
	public List<AudioClip> ClipsMalabarioWrongSPA;
	public List<AudioClip> ClipsMalabarioStartENG;
	public List<AudioClip> ClipsMalabarioStartSPA;
	public List<AudioClip> ClipsMalabarioItemSPA;
	public List<AudioClip> ClipsMalabarioItemENG;

	GameObject _musicLevel, _soundExito, _soundFracaso, _soundComprar, _soundVender, _soundFabricar, _soundPagarImpuestos, _voiceMalabario;

	public TextMesh txtMoney;
	/// <summary>
	/// Units sold since the last tax payment; each adds 100 to amountToTax, and the count is reset
	/// by SubtractTaxes and InitLevel.
	/// </summary>
	int soldThisMonth;

	public GameObject heroPrefab;
	public GameObject heroWins;
	public GameObject heroLose;
	public GameObject objPrefab, taxesBarPrefab;
	public GameObject objIconPrefab;
	public GameObject objTransaction;
	public GameObject objFallingHint;
	public GameObject moneyBarA;
	public GameObject moneyBarB;
	public GameObject moneyBarA2;
	public GameObject moneyBarB2;
	public GameObject timeBar;
	public GameObject guiEnd;
	public GameObject guiPause;
	public GameObject guiHelp;
	public GameObject guiPresentation;	
	private GameObject _taxesBar;
	GameObject _heroWinLose;

	public GameObject tutInvPrefab;
	public GameObject SecondTutInvPrefab;
	GameObject tutInv;
	/// <summary>
	/// Step index read by NextStepInvTut and NextStep2ndInvTut; it is set from outside through
	/// setTutCounterEvent and reset to 0 whenever a tutorial overlay is created.
	/// </summary>
	public int tutCounterEvent;
	/// <summary>
	/// Set by InitLevel on level 2, true while fewer than three money scores are saved;
	/// start2ndTutorial clears it.
	/// </summary>
	public bool flag2ndtut;
	public GameObject goalStars;

	public GameObject level1_bg;
	public GameObject level2_bg;
	public GameObject level3_bg;
	public GameObject level4_bg;
	public GameObject level5_bg;

	/// <summary>
	/// Root-local z depths: GUI panels at 2, inventories at 4 and falling objects and hints at 9.
	/// </summary>
	float zOrderFObj = 9.0F;
	float zOrderInv = 4.0F;
	float zOrderGUI = 2.0F;

	public GameObject btnPause;
	public GameObject btnHelp;
	/// <summary>
	/// Set by FinishGame; while true, FixedUpdate does nothing and Pause and ShowHelp are ignored.
	/// InitLevel clears it.
	/// </summary>
	bool end;
	bool pause;

	public GameObject taxesBar { get { return _taxesBar; } }
	/// <summary>
	/// Looks the component up on each access, so the hero must already exist, which Start ensures
	/// before InitLevel.
	/// </summary>
	public Hero hero { get { return _hero.GetComponent<Hero>(); } }
	public Level level { get { return _level; } }
	public bool isPaused { get { return pause; } }

	public int money
    {
		get { return _money; }
		set
        {
			// Negative results are stored as 0 (setting -300 stores 0), so a deduction larger than
			// the balance empties it rather than going below zero.
			_money = Mathf.Max(value, 0);
            // Label is rebuilt on every write, so the localized currency text follows the current
            // language each time money changes.
            txtMoney.text = mtxtMoneyType.GetText()+" "+money;
        }
	}

	/// <summary>
	/// Requires a level to be loaded; it is read by the timeLeft setter and by InitTimeBar.
	/// </summary>
	public float timeMax { get { return level.totalTime; } }

	public float timeLeft
    {
		get { return _timeLeft; }
        set
        {
			// Clamped to the range 0 to timeMax, then the bar width is scaled to 63% of the screen
			// width times the remaining fraction: with width 1000, timeMax 120 and timeLeft 60,
			// the x scale is 1000*60*0.63/120 = 315.
			_timeLeft = Mathf.Clamp(value, 0, timeMax);
            timeBar.transform.localScale = new Vector3((GlobalController.instance.width * _timeLeft * 0.63F / timeMax), timeBar.transform.localScale.y, 1);
        }
	}

	public Inventory inventory { get { return _inventory.GetComponent<Inventory>(); } }
	public NextObjInventory nextObjInventory { get { return _nextObjInventory.GetComponent<NextObjInventory>(); } }

	//TUTORIAL
	public void setTutCounterEvent(int counterEvent)
    {
		// Only stores the step; the overlay changes when one of the NextStep methods is then
		// called.
		tutCounterEvent = counterEvent;
	}

	private void clearInvTut()
    {
		// Hides every step sprite of the level 0 overlay; levels other than 0 and 2 leave the
		// overlay untouched.
		if (level.n == 0) { //L1
			tutInv.transform.FindChild("Level_TutTelaC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutCueroC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutFRopaC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutRopaC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutRopaGris").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutClavosC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutFCalzadoC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutCalzadoC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutCalzadoGris").GetComponent<MeshRenderer>().enabled = false;
		}
		// Level 2 uses the second overlay prefab, which has its own set of child sprites.
		if (level.n == 2) { //L2
			tutInv.transform.FindChild("Level_TutTelaC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutClavosC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutMaderaC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutFMuebleC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutMuebleC").GetComponent<MeshRenderer>().enabled = false;
			tutInv.transform.FindChild("Level_TutMuebleGris").GetComponent<MeshRenderer>().enabled = false;
		}

	}
	/// <summary>
	/// Invoked by name 1.5 s after step 6 of the first tutorial, so the method name must keep
	/// matching that string.
	/// </summary>
	public void MakeClothesInvTut()
    {
		// Clears first so only the grey and finished clothes sprites stay visible.
		clearInvTut();
		tutInv.transform.FindChild("Level_TutRopaGris").GetComponent<MeshRenderer>().enabled = true;
		tutInv.transform.FindChild("Level_TutRopaC").GetComponent<MeshRenderer>().enabled = true;
	}
	public void MakeShoesInvTut()
    {
		clearInvTut();
		tutInv.transform.FindChild("Level_TutCalzadoGris").GetComponent<MeshRenderer>().enabled = true;
		tutInv.transform.FindChild("Level_TutCalzadoC").GetComponent<MeshRenderer>().enabled = true;
	}

	public void MakeFurnitureInvTut()
    {
		clearInvTut();
		tutInv.transform.FindChild("Level_TutMuebleGris").GetComponent<MeshRenderer>().enabled = true;
		tutInv.transform.FindChild("Level_TutMuebleC").GetComponent<MeshRenderer>().enabled = true;
	}

	/// <summary>
	/// Even steps 2, 4 and 6 reveal one input each, step 8 reveals the factory and 1.5 s later
	/// swaps to the finished furniture view, and step 10 removes the overlay; any other step value
	/// changes nothing.
	/// </summary>
	public void NextStep2ndInvTut()
    {
		switch (tutCounterEvent)
        {
		case 2:
			tutInv.transform.FindChild("Level_TutClavosC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 4:
			tutInv.transform.FindChild("Level_TutMaderaC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 6:
			tutInv.transform.FindChild("Level_TutTelaC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 8:
			tutInv.transform.FindChild("Level_TutFMuebleC").GetComponent<MeshRenderer>().enabled = true;
			Invoke("MakeFurnitureInvTut", 1.5F);
			break;
		case 10:
			Destroy(tutInv);
			break;
		}
	}

	/// <summary>
	/// Steps 2 to 6 walk through cloth, leather and the clothes factory; step 8 clears and starts
	/// the shoes track that steps 11 to 15 fill in; step 17 hides all step sprites.
	/// </summary>
	public void NextStepInvTut()
    {
		switch (tutCounterEvent)
        {
		
		case 2:
			tutInv.transform.FindChild("Level_TutTelaC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 4:
			tutInv.transform.FindChild("Level_TutCueroC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 6:
			tutInv.transform.FindChild("Level_TutFRopaC").GetComponent<MeshRenderer>().enabled = true;
			// Invoke delays run on scaled time, so the swap waits while the game is paused.
			Invoke("MakeClothesInvTut", 1.5F);
			break;
		case 8:
			clearInvTut();
			tutInv.transform.FindChild("Level_TutCalzadoGris").GetComponent<MeshRenderer>().enabled = true;
			break;		
		case 11:
			tutInv.transform.FindChild("Level_TutClavosC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 13:
			tutInv.transform.FindChild("Level_TutCueroC").GetComponent<MeshRenderer>().enabled = true;
			break;
		case 15:
			tutInv.transform.FindChild("Level_TutFCalzadoC").GetComponent<MeshRenderer>().enabled = true;
			Invoke("MakeShoesInvTut", 1.5F);
			break;
		case 17:
			clearInvTut();
			break;		
		}
	}


	//TUTORIAL FIN

	void Start()
    {

		// Scene setup must run before sceneArgs is read; when no LevelArgs were passed the
		// controller falls back to level index 0.
		GlobalController.instance.InitScene();
		LevelArgs args = GlobalController.instance.sceneArgs as LevelArgs;
		if (args == null)
			args = new LevelArgs(0);

		// Every panel is placed at the GUI depth so it draws in front of inventories and falling
		// objects.
		guiPause.transform.position = new Vector3(0F, 0F, zOrderGUI);
		guiEnd.transform.position = new Vector3(0F, 0F, zOrderGUI);
		guiHelp.transform.position = new Vector3(0F, 0F, zOrderGUI);
		guiPresentation.transform.position = new Vector3(0F, 0F, zOrderGUI);

		// Hero, lanes and audio must exist before InitLevel, which calls Hero.Init, plays music
		// and drops objects into lanes.
		CreateHero();
		CreateLanes();
		CreateMusicandSounds();

		// Both inventories are created once here and only re-initialized by InitLevel, so their
		// Init must fully reset them.
		_inventory = new GameObject();
		_inventory.AddComponent<Inventory>();
		_inventory.transform.parent = GlobalController.instance.root.transform;
		_inventory.transform.localScale = new Vector3(1, 1, 1);
		// inventoryRect center in screen fractions times screen size; for a center of (0.5, 0.1)
		// on a 1000 by 800 screen this gives (500, 80).
		_inventory.transform.localPosition = new Vector3(inventoryRect.center.x * GlobalController.instance.width, inventoryRect.center.y * GlobalController.instance.height, zOrderInv);

		_nextObjInventory = new GameObject();
		_nextObjInventory.AddComponent<NextObjInventory>();
		_nextObjInventory.transform.parent = GlobalController.instance.root.transform;
		_nextObjInventory.transform.localScale = new Vector3(1, 1, 1);
		_nextObjInventory.transform.localPosition = new Vector3(nextObjInventoryRect.center.x * GlobalController.instance.width, nextObjInventoryRect.center.y * GlobalController.instance.height, zOrderInv);

        InitLevel(GlobalController.instance.getLevel(args.level));

    }

	public void Retry()
    {
		// Reloads the same index from GlobalController so the level starts from fresh data; if
		// none comes back, play returns to level selection.
		Level newLevel = GlobalController.instance.getLevel(level.n);
		if (newLevel != null)
			InitLevel(newLevel);
		else
			GlobalController.instance.gotoLevelSelection();
	}

	public void GotoNextLevel()
    {
		// The next index is n+1; when there is no such level the game goes to level selection
		// instead.
		Level newLevel = GlobalController.instance.getLevel(level.n+1);

		// Leaving the level 0 tutorial removes its overlay before the next level is built.
		if (level.n == 0) {
			Destroy (tutInv);
        }
		
		if (newLevel != null)
			InitLevel(newLevel);
		else
			GlobalController.instance.gotoLevelSelection();
	}

	/// <summary>
	/// Thresholds are tested from moneyRanges[2] down to [0], lighting three, two, one or no stars:
	/// with ranges 1000, 2000 and 3000 and money 2500, stars A and B turn on and C stays off.
	/// </summary>
	public void UpdateStars(){
        //Stars A
        if (money >= level.moneyRanges[2])
        {
			goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOff").GetComponent<MeshRenderer> ().enabled = false;
			goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOn").GetComponent<MeshRenderer> ().enabled = true;
			goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOff").GetComponent<MeshRenderer> ().enabled = false;
			goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOn").GetComponent<MeshRenderer> ().enabled = true;
			goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOff").GetComponent<MeshRenderer> ().enabled = false;
			goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOn").GetComponent<MeshRenderer> ().enabled = true;
		}
        else
        {
            if (money >= level.moneyRanges[1])
            {
				goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOff").GetComponent<MeshRenderer> ().enabled = false;
				goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOn").GetComponent<MeshRenderer> ().enabled = true;
				goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOff").GetComponent<MeshRenderer> ().enabled = false;
				goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOn").GetComponent<MeshRenderer> ().enabled = true;
				goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOff").GetComponent<MeshRenderer> ().enabled = true;
				goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOn").GetComponent<MeshRenderer> ().enabled = false;
			}
            else
            {
                if (money >= level.moneyRanges[0])
                {
					goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOff").GetComponent<MeshRenderer> ().enabled = false;
					goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOn").GetComponent<MeshRenderer> ().enabled = true;
					goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOff").GetComponent<MeshRenderer> ().enabled = true;
					goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOn").GetComponent<MeshRenderer> ().enabled = false;
					goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOff").GetComponent<MeshRenderer> ().enabled = true;
					goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOn").GetComponent<MeshRenderer> ().enabled = false;
				}
                else
                {
					goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOff").GetComponent<MeshRenderer> ().enabled = true;
					goalStars.transform.FindChild ("GoalStarA").transform.FindChild ("GSA_MoneyOn").GetComponent<MeshRenderer> ().enabled = false;
					goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOff").GetComponent<MeshRenderer> ().enabled = true;
					goalStars.transform.FindChild ("GoalStarB").transform.FindChild ("GSB_MoneyOn").GetComponent<MeshRenderer> ().enabled = false;
					goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOff").GetComponent<MeshRenderer> ().enabled = true;
					goalStars.transform.FindChild ("GoalStarC").transform.FindChild ("GSC_MoneyOn").GetComponent<MeshRenderer> ().enabled = false;
				}
			}
		}
	}

	public void SetMoneyBar(){
		// Voice clip 8 plays once when money falls to 500 or less; the flag re-arms only after
		// money rises above 500 again, so the warning does not repeat on every refresh.
		if (money <= 500 && flagROOM) {
			MalabarioVoiceItemPlay (8);
			flagROOM = false;
		}
		if (money > 500 && !flagROOM)
			flagROOM = true;
		// Clip 9 works the same way for a balance of exactly 0. Both clips are skipped on level 0
		// by MalabarioVoiceItemPlay.
		if (money == 0 && flagOOM) {
			MalabarioVoiceItemPlay (9);
			flagOOM = false;
		}
		if (money > 0 && !flagOOM)
			flagOOM = true;
		
		// Projected tax on the current inventory and sales; the first bar pair shows money after
		// paying it.
		int toTax = amountToTax ();

		// Each bar covers 4000 at a full x scale of 40 with integer division: money 5000 and tax
		// 1200 leave 3800, so A gets 3800*40/4000 = 38 and B gets 0.
		if (money - toTax <= 4000 && money - toTax >= 0)
        {
			moneyBarA.transform.localScale = new Vector3 ((money - toTax) * 40 / 4000, 20, 1);
			moneyBarB.transform.localScale = new Vector3 (0, 20, 1);
		}
        else if ((money - toTax) > 4000 && (money - toTax) <= 8000)
        {
			moneyBarA.transform.localScale = new Vector3 (40, 20, 1);
			moneyBarB.transform.localScale = new Vector3 ((money - toTax - 4000) * 40 / 4000, 20, 1);
		}
        else if ((money - toTax) > 8000)
        {
			moneyBarA.transform.localScale = new Vector3 (40, 20, 1);
			moneyBarB.transform.localScale = new Vector3 (40, 20, 1);
		}
        else
        {
			moneyBarA.transform.localScale = new Vector3 (0, 20, 1);
			moneyBarB.transform.localScale = new Vector3 (0, 20, 1);
		}

		// Second pair shows the raw balance on the same scale: money 5000 gives A2 40 and B2
		// (1000*40)/4000 = 10.
		if (money <= 4000)
        {
			moneyBarA2.transform.localScale = new Vector3 ((money * 40) / 4000, 20, 1);
			moneyBarB2.transform.localScale = new Vector3 (0, 20, 1);
		}
        else if (money > 4000 && money <= 8000)
        {
			moneyBarA2.transform.localScale = new Vector3 (40, 20, 1);
			moneyBarB2.transform.localScale = new Vector3 ((money - 4000) * 40 / 4000, 20, 1);
		}
        else if (money > 8000)
        {
			moneyBarA2.transform.localScale = new Vector3 (40, 20, 1);
			moneyBarB2.transform.localScale = new Vector3 (40, 20, 1);
		}
        else
        {
			moneyBarA2.transform.localScale = new Vector3 (0, 20, 1);
			moneyBarB2.transform.localScale = new Vector3 (0, 20, 1);
		}

		// Stars are recomputed on every bar refresh, so they always follow the current balance.
		UpdateStars ();
	}

	public void objsFPAdd(GameObject transaction){
		// Caller keeps ownership until the next InitLevel, which destroys everything added here.
		objsFP.Add (transaction);
	}

	public void SetBG(int bg){
		// Indices 0 and 1 share the first background; values outside 0 to 5 leave all five
		// renderers as they were.
		switch (bg) {
		case 0:
			level1_bg.GetComponent<MeshRenderer> ().enabled = true;
			level2_bg.GetComponent<MeshRenderer> ().enabled = false;
			level3_bg.GetComponent<MeshRenderer> ().enabled = false;
			level4_bg.GetComponent<MeshRenderer> ().enabled = false;
			level5_bg.GetComponent<MeshRenderer> ().enabled = false;
			break;
		case 1:
			level1_bg.GetComponent<MeshRenderer> ().enabled = true;
			level2_bg.GetComponent<MeshRenderer> ().enabled = false;
			level3_bg.GetComponent<MeshRenderer> ().enabled = false;
			level4_bg.GetComponent<MeshRenderer> ().enabled = false;
			level5_bg.GetComponent<MeshRenderer> ().enabled = false;
			break;
		case 2:
			level1_bg.GetComponent<MeshRenderer> ().enabled = false;
			level2_bg.GetComponent<MeshRenderer> ().enabled = true;
			level3_bg.GetComponent<MeshRenderer> ().enabled = false;
			level4_bg.GetComponent<MeshRenderer> ().enabled = false;
			level5_bg.GetComponent<MeshRenderer> ().enabled = false;
			break;
		case 3:
			level1_bg.GetComponent<MeshRenderer> ().enabled = false;
			level2_bg.GetComponent<MeshRenderer> ().enabled = false;
			level3_bg.GetComponent<MeshRenderer> ().enabled = true;
			level4_bg.GetComponent<MeshRenderer> ().enabled = false;
			level5_bg.GetComponent<MeshRenderer> ().enabled = false;
			break;
		case 4:
			level1_bg.GetComponent<MeshRenderer> ().enabled = false;
			level2_bg.GetComponent<MeshRenderer> ().enabled = false;
			level3_bg.GetComponent<MeshRenderer> ().enabled = false;
			level4_bg.GetComponent<MeshRenderer> ().enabled = true;
			level5_bg.GetComponent<MeshRenderer> ().enabled = false;
			break;
		case 5:
			level1_bg.GetComponent<MeshRenderer> ().enabled = false;
			level2_bg.GetComponent<MeshRenderer> ().enabled = false;
			level3_bg.GetComponent<MeshRenderer> ().enabled = false;
			level4_bg.GetComponent<MeshRenderer> ().enabled = false;
			level5_bg.GetComponent<MeshRenderer> ().enabled = true;
			break;
		}

		// Called for every index so the presentation text follows the new level.
		guiPresentation.GetComponent<GuiPresentation>().RefreshPresentationLabels();
	}

	/// <summary>
	/// Resets the scene for a level in a fixed order: unfreeze time, destroy old objects, reset the
	/// bars, inventories, hero and money, restart the tax schedule, close every panel, then run
	/// that level's intro.
	/// </summary>
	public void InitLevel(Level level)
    {
		_level = level;

		SetBG (level.n);

		// Clears any freeze left by a previous pause or end screen before objects are rebuilt.
		Time.timeScale = 1.0F;

		if (objs != null)
        {
			for (int i = 0; i < objs.Count; i++)
				Destroy (objs [i]);
		}
		objs = new List<GameObject>();

		if (objsFP != null)
        {
			for (int i = 0; i < objsFP.Count; i++)
				Destroy (objsFP [i]);
		}
		objsFP = new List<GameObject>();

		InitTimeBar();
		_inventory.GetComponent<Inventory>().Init();
		_nextObjInventory.GetComponent<NextObjInventory>().Init();
		_hero.GetComponent<Hero>().Init();
		// Money is set and soldThisMonth cleared before SetMoneyBar, since amountToTax reads both.
		money = level.money;
		soldThisMonth = 0; 
		SetMoneyBar();

		currentTaxesSubdiv = 0;
		// First threshold comes from index 0; FixedUpdate then walks the later indices.
		nextTaxesSubdivTimeLeft = level.GetTaxesSubdivTimeLeft(0);
		end = false;

		if (_heroWinLose != null)
			Destroy (_heroWinLose);

		guiEnd.SetActive(false);
		// On levels 1 to 5 ClosePresentation also calls ShowHelp, which CloseHelp then hides at
		// once; ClosePresentation also schedules the start voice unless this is level 2.
		UnPause();

		ClosePresentation();
		CloseHelp ();

		PlayMusic ();
		if (level != null)
			level.Start();
		// Tutorial level: any playing voice is stopped, tutorial clip 0 plays, and a fresh overlay
		// replaces any earlier one, parented to this controller.
		if (level.n == 0) { //Tutorial
			MalabarioVoiceStop ();
			MalabarioVoiceTutPlay (0);
			tutCounterEvent = 0;
			Destroy (tutInv);
			tutInv = Instantiate (tutInvPrefab) as GameObject;
			tutInv.transform.parent = this.transform;
			// Local position relative to this controller, not to the global root used by the
			// inventories.
			tutInv.transform.localPosition = new Vector3 (0F, 162F, 0);
			tutInv.transform.Find ("Level_TutInventoryBG").GetComponent<MeshRenderer> ().enabled = true;
			tutInv.transform.Find ("Level_TutRopaGris").GetComponent<MeshRenderer> ().enabled = true;
			guiHelp.transform.FindChild ("BG_basic").GetComponent<MeshRenderer> ().enabled = true;
			guiHelp.transform.FindChild ("BG").GetComponent<MeshRenderer> ().enabled = false;
		}
        else if (level.n == 1){ //Nivel 1
			guiHelp.transform.FindChild ("BG_basic").GetComponent<MeshRenderer> ().enabled = true;
			guiHelp.transform.FindChild ("BG").GetComponent<MeshRenderer> ().enabled = false;
			ShowPresentation ();
		} 
		else if (level.n == 2) { //Nivel 2
			guiHelp.transform.FindChild ("BG_basic").GetComponent<MeshRenderer> ().enabled = false;
			guiHelp.transform.FindChild ("BG").GetComponent<MeshRenderer> ().enabled = true;
			// Second tutorial is marked as available only while fewer than three money scores are
			// stored.
			if (UserPrefs.instance.scoresMoney.Count > 2)
				flag2ndtut = false;
			else
				flag2ndtut = true;
			// ShowPresentation runs last and freezes time, so anything scheduled with Invoke above
			// waits until the player closes a panel.
			ShowPresentation ();
		} else {
			guiHelp.transform.FindChild ("BG_basic").GetComponent<MeshRenderer> ().enabled = false;
			guiHelp.transform.FindChild ("BG").GetComponent<MeshRenderer> ().enabled = true;
			ShowPresentation ();
		}
	}

	/// <summary>
	/// Builds the second tutorial overlay the same way level 0 builds the first, using the second
	/// prefab and starting step counting from 0.
	/// </summary>
	public void start2ndTutorial(){
		MalabarioVoiceStop ();
		MalabarioVoice2ndTutPlay (0);
		tutCounterEvent = 0;
		Destroy (tutInv);
		tutInv = Instantiate (SecondTutInvPrefab) as GameObject;
		tutInv.transform.parent = this.transform;
		tutInv.transform.localPosition = new Vector3 (0F, 162F, 0);
		tutInv.transform.Find ("Level_TutInventoryBG").GetComponent<MeshRenderer> ().enabled = true;
		tutInv.transform.Find ("Level_TutMuebleGris").GetComponent<MeshRenderer> ().enabled = true;
		guiHelp.transform.FindChild ("BG_basic").GetComponent<MeshRenderer> ().enabled = false;
		guiHelp.transform.FindChild ("BG").GetComponent<MeshRenderer> ().enabled = true;
		flag2ndtut = false;
	}

	void InitTimeBar()
    {
		// Position uses the current y scale, and timeLeft is set afterwards, which rescales x to a
		// full bar.
		timeBar.transform.localPosition = new Vector3(-GlobalController.instance.width * 0.415F, GlobalController.instance.height*0.5F-timeBar.transform.localScale.y*0.5F-200, 4.0F);
		timeLeft = timeMax;
	}

	void CreateHero()
    {
		_hero = Instantiate (heroPrefab) as GameObject;
    }

	void CreateLanes()
    {
		// Each lane sits at the center of its column along the top edge: xMin 0.1, width 0.8 and 4
		// lanes give columns 0.2 wide and centers 0.2, 0.4, 0.6 and 0.8.
		float width = playableRect.width/numberOfLanes;
		lanes = new Lane[numberOfLanes];
		for (int i = 0; i < numberOfLanes; i++)
			lanes[i] = new Lane(playableRect.xMin + width * (0.5F + i), playableRect.yMax);
	}

	/// <summary>
	/// Armed flags for the low-money and out-of-money voice lines; both start false, so the first
	/// warning waits until the balance has once been above the limit.
	/// </summary>
	public bool flagROOM,flagOOM;
	void CreateMusicandSounds()
    {
		// One instance per prefab, each expected to carry the AudioSource that the play methods
		// look up.
		_musicLevel = Instantiate (MusicLevelPrefab) as GameObject;
		_soundExito = Instantiate (SoundExitoPrefab) as GameObject;
		_soundFracaso = Instantiate (SoundFracasoPrefab) as GameObject;
		_soundComprar = Instantiate (SoundComprarPrefab) as GameObject;
		_soundVender = Instantiate (SoundVenderPrefab) as GameObject;
		_soundPagarImpuestos = Instantiate (SoundPagarImpuestosPrefab) as GameObject;
		_soundFabricar = Instantiate (SoundFabricarPrefab) as GameObject;
		_voiceMalabario = Instantiate (VoiceMalabario) as GameObject;
	}

	public void PlayMusic()
    {
		// Only plays when music is enabled in UserPrefs; the volume is reset to 0.5 on each start.
		if (UserPrefs.instance.music)
        {
			_musicLevel.GetComponent<AudioSource> ().volume = 0.5F;
			_musicLevel.GetComponent<AudioSource> ().Play ();
		}
	}

	public void StopMusic()
    {
		if (UserPrefs.instance.music)
        {
			_musicLevel.GetComponent<AudioSource> ().Stop ();
		}
	}

	public void MusicVolume(float vol)
    {
		// Ignored while music is disabled, so pause and menu volume changes do nothing then.
		if (UserPrefs.instance.music)
        {
			_musicLevel.GetComponent<AudioSource> ().volume = vol;
		}
	}

	public void PlaySoundExito()
    {
		// Effect sounds share this pattern: a single AudioSource per effect, played only when
		// sound is enabled.
		if (UserPrefs.instance.sound)
        {
			_soundExito.GetComponent<AudioSource> ().Play ();
		}
	}
	public void PlaySoundFracaso()
    {
		if (UserPrefs.instance.sound)
        {
			_soundFracaso.GetComponent<AudioSource> ().Play ();
		}
	}
	public void PlaySoundComprar()
    {
		if (UserPrefs.instance.sound)
        {
			_soundComprar.GetComponent<AudioSource> ().Play ();
		}
	}
	public void PlaySoundFabricar()
    {
		if (UserPrefs.instance.sound)
        {
			_soundFabricar.GetComponent<AudioSource> ().Play ();
		}
	}
	public void PlaySoundVender()
    {
		if (UserPrefs.instance.sound)
        {
			_soundVender.GetComponent<AudioSource> ().Play ();
		}
	}
	public void PlaySoundPagarImpuestos()
    {
		if (UserPrefs.instance.sound)
        {
			_soundPagarImpuestos.GetComponent<AudioSource> ().Play ();
		}
	}

	public void MalabarioVoicePlay()
    {
		if (UserPrefs.instance.sound)
        {
			_voiceMalabario.GetComponent<AudioSource> ().Play ();
		}
	}

	public void MalabarioVoiceStartPlay()
    {
		// Picks one of clips 0 to 5 at random (the upper bound of Random.Range is exclusive for
		// ints), so each start list needs at least six clips; language 0 uses English, every other
		// value uses Spanish.
		if (UserPrefs.instance.sound && level.n > 0)
        {
			int aclip = Random.Range(0,6);	//numero de audios de inicio
			switch (UserPrefs.instance.langType)
            {
			case 0:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioStartENG[aclip];
				break;
			case 1:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioStartSPA[aclip];
				break;
			default:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioStartSPA[aclip];
				break;
			}
			_voiceMalabario.GetComponent<AudioSource> ().Play ();
		}
	}

	public void MalabarioVoiceItemPlay(int i)
    {
		// Index i selects a specific line; SetMoneyBar uses 8 and 9. Nothing plays on level 0.
		if (UserPrefs.instance.sound && level.n > 0)
        {
			switch (UserPrefs.instance.langType)
            {
			case 0:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioItemENG[i];
				break;
			case 1:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioItemSPA[i];
				break;
			default:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioItemSPA[i];
				break;
			}
			_voiceMalabario.GetComponent<AudioSource> ().Play ();
		}
	}


	public void MalabarioVoiceWrongPlay()
    {
		if (UserPrefs.instance.sound && level.n > 0)
        {
			// Indices 0 to 2, so each wrong-answer list needs at least three clips.
			int aclip = Random.Range(0,3);	//numero de audios de incorreccion
			switch (UserPrefs.instance.langType)
            {
			case 0:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioWrongENG[aclip];
				break;
			case 1:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioWrongSPA[aclip];
				break;
			default:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsMalabarioWrongSPA[aclip];
				break;
			}
			_voiceMalabario.GetComponent<AudioSource> ().Play ();
		}
	}
    
	public void MalabarioVoiceTutPlay(int aclip)
    {
		// Unlike the start, item and wrong lines, tutorial clips are not restricted to levels
		// above 0.
		if (UserPrefs.instance.sound)
        {
			switch (UserPrefs.instance.langType)
            {
			case 0:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsTutorialENG[aclip];
				break;
			case 1:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsTutorialSPA[aclip];
				break;
			default:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsTutorialSPA[aclip];
				break;
			}
			_voiceMalabario.GetComponent<AudioSource> ().Play ();
		}
	}

	public void MalabarioVoice2ndTutPlay(int aclip)
    {
		if (UserPrefs.instance.sound)
        {
			switch (UserPrefs.instance.langType)
            {
			case 0:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsTutorial2ENG[aclip];
				break;
			case 1:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsTutorial2SPA[aclip];
				break;
			default:
				_voiceMalabario.GetComponent<AudioSource> ().clip = ClipsTutorial2SPA[aclip];
				break;
			}
			_voiceMalabario.GetComponent<AudioSource> ().Play ();
		}
	}

	public void MalabarioVoicePause()
    {
		if (UserPrefs.instance.sound)
        {
			// Pause rather than Stop, so the line can be resumed where it was cut off.
			_voiceMalabario.GetComponent<AudioSource> ().Pause ();
		}
	}

	public void MalabarioVoiceStop()
    {
		if (UserPrefs.instance.sound)
        {
			_voiceMalabario.GetComponent<AudioSource> ().Stop ();
		}
	}
	
	void Update()
    {
        // Clicks are read in Update, which keeps running while timeScale is 0; the pause checks
        // stop the buttons from reopening a panel that is already up.
        if (Input.GetMouseButtonUp(0))
        {
            RaycastHit hit;
            // Needs a camera tagged as main and colliders on the pause and help buttons for the
            // raycast to hit them.
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity))
            {
                if (hit.collider.gameObject == btnPause && !pause)
                    Pause();
                if (hit.collider.gameObject == btnHelp && !pause)
                    ShowHelp ();
            }
        }   
    }

	public void UnPause(){
		// Restores normal speed and full music volume; it does not resume the paused voice.
		Time.timeScale = 1.0F;
		pause = false;
		guiPause.SetActive(false);
		MusicVolume (0.5F);
	}

	public void Pause(){		
        // No effect once the level has ended, so the end screen cannot be covered by the pause
        // menu.
        if (! end)
        {
            Time.timeScale = 0.0F;
            pause = true;
            guiPause.SetActive(true);
			MusicVolume (0.1F);
			MalabarioVoicePause ();
			guiPause.GetComponent<GuiPause>().Show();
        }
	}

	public void ShowHelp(){
		if (! end)
		{
			// Help freezes time just like pause and sets the same pause flag, so CloseHelp is what
			// resumes play.
			Time.timeScale = 0.0F;
			pause = true;
			guiHelp.SetActive(true);
			MusicVolume (0.1F);
			MalabarioVoicePause ();
			guiHelp.GetComponent<GuiHelp>().Show();
		}
	}

	public void ShowPresentation(){		
		// Freezes play even on level 0, which shows the panel without a level background.
		Time.timeScale = 0.0F;
		pause = true;
		guiPresentation.SetActive(true);
		
		switch (level.n)
        {
		case 1:
			guiPresentation.transform.FindChild("BGL1").GetComponent<MeshRenderer>().enabled = true;
			// Each level places the info text at its own height to fit its background.
			guiPresentation.transform.FindChild("TxtInfo").transform.localPosition = new Vector3(0F, 620F, -1.0F);
            break;
		case 2:
			guiPresentation.transform.FindChild("BGL2").GetComponent<MeshRenderer>().enabled = true;
			guiPresentation.transform.FindChild("TxtInfo").transform.localPosition = new Vector3(0F, 750F, -1.0F);
			break;
		case 3:
			guiPresentation.transform.FindChild("BGL3").GetComponent<MeshRenderer>().enabled = true;
			guiPresentation.transform.FindChild("TxtInfo").transform.localPosition = new Vector3(0F, 500F, -1.0F);
			break;
		case 4:
			guiPresentation.transform.FindChild("BGL4").GetComponent<MeshRenderer>().enabled = true;
			guiPresentation.transform.FindChild("TxtInfo").transform.localPosition = new Vector3(0F, 670F, -1.0F);
			break;
		case 5:
			guiPresentation.transform.FindChild("BGL5").GetComponent<MeshRenderer>().enabled = true;
			guiPresentation.transform.FindChild("TxtInfo").transform.localPosition = new Vector3(0F, 770F, -1.0F);
			break;
		}
		MusicVolume (0.4F);
	}

	public void ClosePresentation(){
		Time.timeScale = 1.0F;
		pause = false;
		guiPresentation.SetActive(false);
		// Levels 1 to 5 open help right after the presentation, and ShowHelp freezes time again
		// until help is closed.
		switch (level.n)
        {
		case 1:
			guiPresentation.transform.FindChild ("BGL1").GetComponent<MeshRenderer> ().enabled = false;
			ShowHelp ();
			break;
		case 2:
			guiPresentation.transform.FindChild("BGL2").GetComponent<MeshRenderer>().enabled = false;
			ShowHelp();
			break;
		case 3:
			guiPresentation.transform.FindChild("BGL3").GetComponent<MeshRenderer>().enabled = false;
			ShowHelp();
			break;
		case 4:
			guiPresentation.transform.FindChild("BGL4").GetComponent<MeshRenderer>().enabled = false;
			ShowHelp();
			break;
		case 5:
			guiPresentation.transform.FindChild("BGL5").GetComponent<MeshRenderer>().enabled = false;
			ShowHelp();
			break;
		}
		MusicVolume (0.5F);
		// The start line plays 1 s of game time later, except on level 2.
		if (level.n != 2)
			Invoke ("MalabarioVoiceStartPlay", 1.0F);
	}

	public void CloseHelp(){
		Time.timeScale = 1.0F;
		pause = false;
		guiHelp.SetActive (false);
		MusicVolume (0.5F);
	}

	public void TurnSound(){
		// The voice is stopped before sound is turned off, because MalabarioVoiceStop does nothing
		// while sound is disabled.
		if (UserPrefs.instance.sound)
        {
			MalabarioVoiceStop ();
			UserPrefs.instance.sound = false;
		}
        else
        {
			UserPrefs.instance.sound = true;
		}
	}

	public void TurnMusic(){
		if (UserPrefs.instance.music)
        {
			// Stops first for the same reason: StopMusic is skipped once music is off. On
			// re-enabling, music restarts at volume 0.1, the level that Pause and ShowHelp also
			// use.
			StopMusic ();
			UserPrefs.instance.music = false;
		}
        else
        {
			UserPrefs.instance.music = true;
			PlayMusic ();
			MusicVolume (0.1F);
		}
	}

	public bool AllTaxesSubdivsPassed ()
    {
		// True once the count reaches level.taxesSubdivs, which marks the next tax payment as the
		// final one.
		return currentTaxesSubdiv >= level.taxesSubdivs;
	}

	void FixedUpdate()
    {
        if (! end)
        {
            // The level logic stops once time runs out, while the tax and end checks below keep
            // running.
            if (timeLeft > 0.0F && level != null)
                level.FixedUpdate();
            // The setter clamps at 0, so timeLeft stays at zero once reached.
            timeLeft -= Time.deltaTime;

            // At most one subdivision fires per step: with thresholds 90 and 60, timeLeft crossing
            // 90 moves the count to 1 and the threshold to 60, and the taxes bar appears 1 s
            // later.
            if (timeLeft <= nextTaxesSubdivTimeLeft && ! AllTaxesSubdivsPassed())
            {
                currentTaxesSubdiv++;
                nextTaxesSubdivTimeLeft = level.GetTaxesSubdivTimeLeft(currentTaxesSubdiv);
                Invoke("CreateTaxesBar", 1.0F);
            }

            if (money < 0)
                FinishGame();
        }
	}

	public void FinishGame ()
    {
		// Freezes play and marks the level ended before building the result screen.
		Time.timeScale = 0.0F;
		end = true;
		MusicVolume (0.2F);
		guiEnd.SetActive (true);
		// Any star count above zero counts as a win and shows the win background and hero
		// animation.
		int starsCount = level.GetStars(money);
        if (starsCount > 0)
        {
			guiEnd.transform.FindChild("BGLose").GetComponent<MeshRenderer>().enabled = false;
			guiEnd.transform.FindChild("BGWin").GetComponent<MeshRenderer>().enabled = true;
			_heroWinLose = Instantiate (heroWins) as GameObject;
			_heroWinLose.transform.parent = guiEnd.transform;
			_heroWinLose.transform.localPosition = new Vector3(0F, -400F, -0.25F);
			_heroWinLose.transform.localScale = new Vector3 (1.75F, 1.75F, 1);
			// PlayRealTime is used because timeScale is now 0 and a scaled animation would not
			// advance.
			_heroWinLose.transform.GetComponent<Sprite>().PlayRealTime(0, 69);
			PlaySoundExito ();
		}
        else
        {
			guiEnd.transform.FindChild("BGWin").GetComponent<MeshRenderer>().enabled = false;
			guiEnd.transform.FindChild("BGLose").GetComponent<MeshRenderer>().enabled = true;
			_heroWinLose = Instantiate (heroLose) as GameObject;
			_heroWinLose.transform.parent = guiEnd.transform;
			_heroWinLose.transform.localPosition = new Vector3(0F, -400F, -0.25F);
			_heroWinLose.transform.localScale = new Vector3 (1.75F, 1.75F, 1);
			_heroWinLose.transform.GetComponent<Sprite>().PlayRealTime(0, 39);
			PlaySoundFracaso ();
		}

		// A score is saved only when it beats the stored one and earned at least one star.
		bool newHighScore = IsNewHighScore();
		if (newHighScore && starsCount > 0)
			UserPrefs.instance.SaveScore(level.n, starsCount, money);

		guiEnd.GetComponent<GuiEnd>().Show(starsCount, newHighScore, money);
	}

	bool IsNewHighScore()
    {
		// No stored entry for this level index counts as a new high score; otherwise the stored
		// money score must be strictly lower.
		if (UserPrefs.instance.scores.Count <= level.n)
			return true;
		if (UserPrefs.instance.scoresMoney[level.n] < money)
			return true;
		return false;
	}

	public void SubtractTaxes()
    {
		// Final subdivision: the tax is taken in full (the balance cannot go below zero) and the
		// level ends 2 s later.
		if (AllTaxesSubdivsPassed())
        {
			money -= amountToTax ();
			Invoke ("FinishGame", 2F);
		}
        else
        {
			int toTax = amountToTax ();
			// Earlier subdivisions: if the balance cannot cover the tax nothing is deducted and
			// the level ends 1 s later; otherwise the tax is paid and play continues.
			if (money < toTax)
            {	
                Invoke("FinishGame", 1.0F);
            }
            else
            {
				money -= toTax;
			}
		}
		PlaySoundPagarImpuestos ();
		SetMoneyBar();
		// Sales are counted from zero again for the next period, lowering the next tax by 100 per
		// sale already paid for.
		soldThisMonth = 0;
	}

	public GameObject CreateTaxesBar()
    {
		// Taxes bars always fall in lane 1; the last one created stays readable through the
		// taxesBar property.
		_taxesBar = _CreateObj(_CreateTaxesBar(), 1);
		return _taxesBar;
	}

	public GameObject CreateProductInput(Definitions.ProductInput productInput, int iLane)
    {
		// All Create methods share _CreateObj, so every object they return is positioned at its
		// lane and listed in objs.
		return _CreateObj(_CreateProductInput(productInput), iLane);
	}

	public GameObject CreateMakeProduct(Definitions.Product product, int iLane)
    {
		return _CreateObj(_CreateMakeProduct(product), iLane);
	}
	
	public GameObject CreateSellProduct(Definitions.Product product, int iLane)
    {
		return _CreateObj(_CreateSellProduct(product), iLane);
	}

	public GameObject CreateProductInputPlusHint(Definitions.ProductInput productInput, int iLane)
    {
		return _CreateObj(_CreateProductInputPlusHint(productInput, iLane), iLane);
	}
	
	public GameObject CreateMakeProductPlusHint(Definitions.Product product, int iLane)
    { 
		return _CreateObj(_CreateMakeProductPlusHint(product, iLane), iLane);
	}
	
	public GameObject CreateSellProductPlusHint(Definitions.Product product, int iLane)
    {
		return _CreateObj(_CreateSellProductPlusHint(product, iLane), iLane);
	}

	private GameObject _CreateObj(GameObject obj, int iLane)
    {
		// Parented to the shared root with unit scale, so lane fractions times screen size give
		// its local position.
		obj.transform.parent = GlobalController.instance.root.transform;
		obj.transform.localScale = new Vector3(1,1,1);
		// The object's center is raised by half its collider height so its bottom sits at the
		// lane's top; the prefab therefore needs a collider.
		obj.transform.localPosition = new Vector3(lanes[iLane].x*GlobalController.instance.width, lanes[iLane].y*GlobalController.instance.height + obj.collider.bounds.extents.y, zOrderFObj);
		objs.Add(obj);		
		return obj;
	}

	//Se calcula el monto a pagar
	public int amountToTax(){
		// Tax is 100 for every raw material and every product in the inventory plus 100 per unit
		// sold this month: 2 nails, 1 cloth, 3 clothes and 4 sales give 300 + 300 + 400 = 1000.
		int matprimas = (GetNailsCount() + GetClothCount() + GetLeatherCount() + GetLumbersCount()) * 100;
		int products = (GetShoesCount() + GetClothesCount() + GetFurnitureCount()) * 100;
		int sold = soldThisMonth * 100;		
		
		return matprimas + products + sold;
	}

	GameObject _CreateTaxesBar()
    {
		GameObject obj = Instantiate(taxesBarPrefab) as GameObject;
		int toTax = amountToTax ();
		// The label fixes the amount at creation, so purchases made while the bar falls are not
		// reflected in it.
		obj.GetComponentInChildren<TextMesh>().text = mtxtEndOfMonth.GetText()+": "+ toTax.ToString();		
		return obj;
	}

	GameObject _CreateProductInput(Definitions.ProductInput productInput)
    {
		// Each falling item is the same prefab; the added component and its data decide whether it
		// is bought, made or sold.
		GameObject obj = Instantiate(objPrefab) as GameObject;
		ProductInput prodInputComp = obj.AddComponent<ProductInput>();
		prodInputComp.productInput = productInput;
		return obj;
	}

	GameObject _CreateMakeProduct(Definitions.Product product)
    {
		GameObject obj = Instantiate(objPrefab) as GameObject;
		MakeProduct makeProductComp = obj.AddComponent<MakeProduct>();
		makeProductComp.product = product;
		return obj;
	}

	GameObject _CreateSellProduct(Definitions.Product product)
    {
		GameObject obj = Instantiate(objPrefab) as GameObject;
		SellProduct sellProductComp = obj.AddComponent<SellProduct>();
		sellProductComp.product = product;
		return obj;
	}

	void ShowFallingHint(GameObject go, int iLane, int otype)	//0-ProductInput 1-MakeProduct 2-SellProduct
    { 
		// pos.x stays 0 for lanes without a case below.
		Vector3 pos = new Vector3(0, 0, 0);
		go.transform.parent = GlobalController.instance.root.transform;
		go.transform.localScale = new Vector3(1,1,1);

		// All six arrow sprites are hidden first so only the one chosen below shows.
		go.transform.FindChild("PriceLeft").GetComponent<MeshRenderer>().enabled = false;
		go.transform.FindChild("PriceRight").GetComponent<MeshRenderer>().enabled = false;
		go.transform.FindChild("BuildLeft").GetComponent<MeshRenderer>().enabled = false;
		go.transform.FindChild("BuildRight").GetComponent<MeshRenderer>().enabled = false;
		go.transform.FindChild("SellLeft").GetComponent<MeshRenderer>().enabled = false;
		go.transform.FindChild("SellRight").GetComponent<MeshRenderer>().enabled = false;

		switch (iLane)
        {
		    case 0:
		    	if (otype == 0)
			    	go.transform.FindChild("PriceRight").GetComponent<MeshRenderer>().enabled = true;
			    else if (otype == 1)
				    go.transform.FindChild("BuildRight").GetComponent<MeshRenderer>().enabled = true;
			    else
				    go.transform.FindChild("SellRight").GetComponent<MeshRenderer>().enabled = true;
		    	// Lane 0 uses a right-facing arrow placed at a negative offset: a lane x of 0.2 on
		    	// a 1000-wide screen gives pos.x = -40.
		    	pos.x = - lanes[iLane].x * GlobalController.instance.width * 0.2F;
		    	break;
		    case 1:
		    	if (otype == 0)
			    	go.transform.FindChild("PriceLeft").GetComponent<MeshRenderer>().enabled = true;
			    else if (otype == 1)
				    go.transform.FindChild("BuildLeft").GetComponent<MeshRenderer>().enabled = true;
			    else
				    go.transform.FindChild("SellLeft").GetComponent<MeshRenderer>().enabled = true;
		    	// Lanes 1 and 2 use left-facing arrows, here shifted 230 units to the left of the
		    	// lane center.
		    	pos.x = lanes[iLane].x * GlobalController.instance.width - 230F;
		    	break;
		    case 2:
		    	if (otype == 0)
			    	go.transform.FindChild("PriceLeft").GetComponent<MeshRenderer>().enabled = true;		
			    else if (otype == 1)
				    go.transform.FindChild("BuildLeft").GetComponent<MeshRenderer>().enabled = true;
		    	else
				    go.transform.FindChild("SellLeft").GetComponent<MeshRenderer>().enabled = true;
		    	pos.x = lanes[iLane].x * GlobalController.instance.width * 0.5F;
		    	break;
		}
		// Same vertical rule as _CreateObj: lane top plus half the hint's collider height.
		pos.y = lanes[iLane].y * GlobalController.instance.height * 1.0F + go.collider.bounds.extents.y;
		pos.z = zOrderFObj;
		go.transform.localPosition = pos;
	}

	GameObject _CreateProductInputPlusHint(Definitions.ProductInput productInput, int iLane)
    {
		//Objeto Input
		GameObject obj = Instantiate(objPrefab) as GameObject;
		ProductInput prodInputComp = obj.AddComponent<ProductInput>();
		prodInputComp.productInput = productInput;
		//Letrero del hint
		GameObject hint = Instantiate(objFallingHint) as GameObject;
		hint.transform.FindChild("txtAccion").GetComponent<TextMesh>().text = mtxtBuy.GetText();
		// Shows the purchase price of the input.
		hint.transform.FindChild("txtPrice").GetComponent<TextMesh>().text = ""+productInput.price;
        // Frames 0 to 3 name lumber, cloth, nails and leather; any other frame leaves the product
        // text as it is in the prefab.
        switch (productInput.frame)
        {
		case 0:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtLumber.GetText();
			break;
		case 1:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtCloth.GetText();
			break;
		case 2:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtNails.GetText();
			break;
		case 3:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtLeather.GetText();
			break;
		}
		//Hints para los lados 1-Proveedores, 2-Manufactura, 3-Venta
		ShowFallingHint (hint, iLane, 0);
		// Only the falling object is returned and tracked in objs; the hint is positioned here and
		// not added to that list.
		return obj;
	}

	GameObject _CreateMakeProductPlusHint(Definitions.Product product, int iLane)
    {
		//Objeto Make
		GameObject obj = Instantiate(objPrefab) as GameObject;
		MakeProduct makeProductComp = obj.AddComponent<MakeProduct>();
		makeProductComp.product = product;
		//Hints para los lados 1-Proveedores, 2-Manufactura, 3-Venta				
		GameObject hint = Instantiate(objFallingHint) as GameObject;
		hint.transform.FindChild("txtAccion").GetComponent<TextMesh>().text = mtxtBuild.GetText();
		// Shows the manufacturing cost of the product.
		hint.transform.FindChild("txtPrice").GetComponent<TextMesh>().text = ""+product.manufacturingCost;
        // Build frames 4 to 6 name clothes, shoes and furniture.
        switch (makeProductComp.product.frameBuild)
        {
		case 4:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtClothes.GetText();
			break;
		case 5:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtShoes.GetText();
			break;
		case 6:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtFurniture.GetText();
			break;
		}
		ShowFallingHint (hint, iLane, 1);
		return obj;
	}

	GameObject _CreateSellProductPlusHint(Definitions.Product product, int iLane)
    {
		//Objeto sell
		GameObject obj = Instantiate(objPrefab) as GameObject;
		SellProduct sellProductComp = obj.AddComponent<SellProduct>();
		sellProductComp.product = product;
		//Hints para los lados 1-Proveedores, 2-Manufactura, 3-Venta
		GameObject hint = Instantiate(objFallingHint) as GameObject;
		hint.transform.FindChild("txtAccion").GetComponent<TextMesh>().text = mtxtSell.GetText();
		// Shows the selling price of the product.
		hint.transform.FindChild("txtPrice").GetComponent<TextMesh>().text = ""+product.sellingPrice;
        // Sell frames 7 to 9 map to the same three product names as build frames 4 to 6.
        switch (product.frameSell)
        {
		case 7:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtClothes.GetText();
			break;
		case 8:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtShoes.GetText();
			break;
		case 9:
			hint.transform.FindChild("txtProduct").GetComponent<TextMesh>().text = mtxtFurniture.GetText();
			break;
		}
		ShowFallingHint (hint, iLane, 2);
		return obj;
	}

	public void DisposeFallingObj(GameObject obj)
    {
		// Removes the entry only; destroying the object is left to the caller.
		objs.Remove(obj);
	}

	public bool AddNextSellProduct(Definitions.Product product)
    {
		// Just forwards the result of NextObjInventory, with no sound and no bar refresh.
		if (_nextObjInventory.GetComponent<NextObjInventory>().AddNextSellProduct(product))
        {
			return true;
		}
		return false;
	}

	public void CleanNextObjInventory()
    {
		_nextObjInventory.GetComponent<NextObjInventory>().CleanNextObjIcons();
	}

	public bool AddProductInput(Definitions.ProductInput productInput)
    {
		// A successful purchase plays the buy sound and refreshes the bars 0.5 s of game time
		// later; a refused one changes nothing here.
		if (_inventory.GetComponent<Inventory>().AddProductInput(productInput))
        {
			PlaySoundComprar ();
			Invoke ("SetMoneyBar", 0.5F);
			return true;
		}
		return false;
	}
	
	public bool MakeProduct(Definitions.Product product)
    {
		// Making follows the same pattern as buying, using the manufacturing sound.
		if (_inventory.GetComponent<Inventory>().MakeProduct(product))
        {
			PlaySoundFabricar ();
			Invoke ("SetMoneyBar", 0.5F);
			return true;
		}
		return false;
	}
	
	public bool SellProduct(Definitions.Product product)
    { 
		if (_inventory.GetComponent<Inventory>().SellProduct(product))
        {
			PlaySoundVender ();
			// Each sale also raises this month's tax by 100 through soldThisMonth.
			soldThisMonth++;
			Invoke ("SetMoneyBar", 0.5F);
			return true;
		}
		return false;
	}

	public int GetLumbersCount()
    {
		// Counts are read live from the inventory, so amountToTax always reflects current stock.
		return inventory.GetCount(GlobalController.instance.GetLumbers());
    }

	public int GetClothCount() 
    { 
		return inventory.GetCount(GlobalController.instance.GetCloth()); 
	}

	public int GetNailsCount() 
    { 
		return inventory.GetCount(GlobalController.instance.GetNails()); 
	}

	public int GetLeatherCount() 
    { 
		return inventory.GetCount(GlobalController.instance.GetLeather()); 
	}

	public int GetClothesCount() 
    { 
		return inventory.GetCount(GlobalController.instance.GetClothes()); 
	}

	public int GetShoesCount() 
    { 
		return inventory.GetCount(GlobalController.instance.GetShoes()); 
	}

	public int GetFurnitureCount() 
    { 
		return inventory.GetCount(GlobalController.instance.GetFurniture()); 
	}
}
