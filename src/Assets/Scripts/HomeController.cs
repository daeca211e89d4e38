/*
 * Controls the home screen. Start sets up the scene through GlobalController, spawns and plays the
 * menu music, animates and labels the four menu buttons, and leaves the options, credits and
 * instructions panels hidden. Update raycasts left clicks to either leave for level selection or
 * open a panel, and the panels call back through TurnSound, TurnMusic and the Back methods. Sound
 * and music state lives in UserPrefs, not in this class.
 */
using UnityEngine;

public class HomeController : MonoBehaviour {
    public GameObject btnPlay;
    public GameObject btnInstructions;
    public GameObject btnOptions;
    public GameObject btnCredits;
    public GameObject MusicHomePrefab;
    public GameObject guiOptions;
    public GameObject guiCredits;
    public GameObject guiInstructions;

    public Definitions.MultiString mtxtPlay;
    public Definitions.MultiString mtxtInstructions;
    public Definitions.MultiString mtxtOptions;
    public Definitions.MultiString mtxtCredits;
    private GameObject _musicHome;
    void Start(){
        GlobalController.instance.InitScene();
        CreateMusic();
        PlayMusic();
        btnPlay.transform.FindChild("SelectNiveles").GetComponent<Sprite>().PlayRealTime(0, 20);
        btnInstructions.transform.FindChild("SelectHint").GetComponent<Sprite>().PlayRealTime(0, 20);
        btnOptions.transform.FindChild("SelectOptions").GetComponent<Sprite>().PlayRealTime(0, 20);
        btnCredits.transform.FindChild("SelectCredits").GetComponent<Sprite>().PlayRealTime(0, 20);
        RefreshLanguages();
        // Each panel is moved to the origin at z = -100 before being deactivated, so it appears
        // there whenever it is later switched on.
        guiOptions.transform.position = new Vector3(0f, 0f, -100f);
        guiOptions.SetActive(false);
        guiCredits.transform.position = new Vector3(0f, 0f, -100f);
        guiCredits.SetActive(false);
        guiInstructions.transform.position = new Vector3(0f, 0f, -100f);
        guiInstructions.SetActive(false);
    }
    /// <summary>
    /// BackFromOptions calls this again, so a language change made in the options panel reaches the
    /// menu labels.
    /// </summary>
    public void RefreshLanguages(){
        btnPlay.transform.FindChild("TxtPlay").GetComponent<TextMesh>().text = mtxtPlay.GetText();
        btnInstructions.transform.FindChild("TxtInstructions").GetComponent<TextMesh>().text = mtxtInstructions.GetText();
        btnOptions.transform.FindChild("TxtOptions").GetComponent<TextMesh>().text = mtxtOptions.GetText();
        btnCredits.transform.FindChild("TxtCredits").GetComponent<TextMesh>().text = mtxtCredits.GetText();
    }
    private void PlayMusic(){
        if (UserPrefs.instance.music)
		{
			_musicHome.GetComponent<AudioSource>().Play();
        }
    }
    private void StopMusic(){
        // Music is stopped only while the music preference is on, so TurnMusic must call this
        // before clearing the flag.
        if (UserPrefs.instance.music)
		{
            _musicHome.GetComponent<AudioSource>().Stop();
        }
    }
    private void CreateMusic(){
        // One instance is created per Start and reused by PlayMusic and StopMusic.
        _musicHome = Instantiate(MusicHomePrefab) as GameObject;
    }
    public void TurnSound(){
        if (UserPrefs.instance.sound) { UserPrefs.instance.sound = false; }
        else{ UserPrefs.instance.sound = true; }
    }
    public void TurnMusic(){
        if (UserPrefs.instance.music) {
            StopMusic();
            UserPrefs.instance.music = false;
        }else{
            // The flag is set before PlayMusic because PlayMusic plays only when the flag is
            // already true.
            UserPrefs.instance.music = true;
            PlayMusic();
        }
    }
    public void BackFromCredits(){
        guiCredits.SetActive(false);
    }
    public void BackFromOptions(){
        RefreshLanguages();
        guiOptions.SetActive(false);
    }
    public void BackFromInstructions(){
        guiInstructions.SetActive(false);
    }
    void Update () {
		if (Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray =  Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) {
				if (hit.collider.gameObject == btnPlay){
                    // Music is stopped before the scene changes to level selection.
                    StopMusic();
					GlobalController.instance.gotoLevelSelection();
				}
                else if (hit.collider.gameObject == btnOptions){
                    guiOptions.SetActive(true);
                }
                else if (hit.collider.gameObject == btnCredits){
                    guiCredits.SetActive(true);
                    // Labels are refreshed on every opening, so language changes made in options
                    // show up here.
                    guiCredits.transform.GetComponent<GuiCredits>().refreshGuiLabels();
                }
                else if (hit.collider.gameObject == btnInstructions){
                    guiInstructions.SetActive(true);
                    guiInstructions.transform.GetComponent<GuiInstructions>().refreshGuiLabels();
                }
			}
		}
	}
}
