/*
 * Runs the options overlay of the home scene. Start reads the stored sound, music and language
 * preferences from UserPrefs to show the matching images, starts the back button animation and
 * writes the localized labels. Update raycasts each left click against the buttons. The sound and
 * music toggles flip their own images and then ask the HomeController to flip the stored
 * preference. The language toggle writes UserPrefs directly and relabels the panel, and Back
 * returns control to the HomeController.
 */
using UnityEngine;

public class GuiOptions : MonoBehaviour {
    private HomeController sceneController;
    //GUI LABELS
    public Definitions.MultiString mtxtOptions;
    public Definitions.MultiString mtxtBack;
    public Definitions.MultiString mtxtSound;
    public Definitions.MultiString mtxtMusic;
    public Definitions.MultiString mtxtLanguage;
    public Definitions.MultiString mtxtResetData;
    //GUI OBJECTS
    public GameObject btnBack;
    public GameObject btnMusicOn;
    public GameObject btnSoundOn;
    public GameObject btnLanguages;
    public GameObject btnResetData;
    // Use this for initialization
    void Start () {
        sceneController = GameObject.Find("SceneController").GetComponent<HomeController>();
        initGuiSound();
        initGuiMusic();
        initGuiLanguage();
        Show();
        refreshGuiLabels();
    }
    void Update () 
    {
        if (Input.GetMouseButtonDown(0)){
            RaycastHit hit;
            Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
            
            if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) {
                if (hit.collider.gameObject == btnBack){
                    sceneController.BackFromOptions();
                }
                else if (hit.collider.gameObject == btnSoundOn){
                    TurnSound();
                }
                else if (hit.collider.gameObject == btnMusicOn){
                    TurnMusic();
                }
                else if (hit.collider.gameObject == btnLanguages){
                    TurnLanguages();
                }
                else if (hit.collider.gameObject == btnResetData){
                    TurnResetData();
                }
            }
        }
    }
    /// <summary>
    /// Rewrites every translated label from its MultiString. It runs at start and after each
    /// language switch, so the text is re-read after langType changes.
    /// </summary>
    private void refreshGuiLabels(){
        transform.Find("TxtPausa").GetComponent<TextMesh>().text = mtxtOptions.GetText();
        btnBack.transform.FindChild("TxtContinuar").GetComponent<TextMesh>().text = mtxtBack.GetText();
        btnSoundOn.transform.FindChild("txtSound").GetComponent<TextMesh>().text = mtxtSound.GetText();
        btnMusicOn.transform.FindChild("txtMusic").GetComponent<TextMesh>().text = mtxtMusic.GetText();
        btnLanguages.transform.FindChild("txtLanguages").GetComponent<TextMesh>().text = mtxtLanguage.GetText();
    }
    private void initGuiSound(){
        // Exactly one of ImgON and ImgOFF is rendered. TurnSound later reads ImgON's renderer as
        // the current state, so this first sync with UserPrefs matters.
        if (UserPrefs.instance.sound){
            btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
            btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
        }
        else{
            btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
            btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;
        }
    }
    private void initGuiMusic(){
        if (UserPrefs.instance.music){
            btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
            btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
        }
        else{
            btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
            btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;
        }
    }
    private void initGuiLanguage(){
        // A langType of 0 shows the English flag; 1 and any other value fall through to the
        // Spanish flag.
        switch(UserPrefs.instance.langType){
            case 0://EN
                btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = true;
                btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = false;
            break;
            case 1://ES
            default:
                btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = false;
                btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = true;
            break;
        }
    }
    private void TurnSound(){
        //Activar Sonido
        if (btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled){
            btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;
            btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
        }
        else{
            btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
            btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
        }
        sceneController.TurnSound();
    }
    private void TurnMusic(){
        //Activar Música
        if (btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled){
            btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;
            btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
        }
        else{
            btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
            btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
        }
        sceneController.TurnMusic();
    }
    private void TurnResetData(){
        // Clears the stored scores through UserPrefs on a single click; no image or label on the
        // panel changes here.
        UserPrefs.instance.CleanScores();
    }
    private void TurnLanguages(){
        //Cambiar Idioma
        switch(UserPrefs.instance.langType){
            case 0://EN
                btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = false;
                btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = true;
                UserPrefs.instance.langType = 1;
                refreshGuiLabels();
            break;
            case 1://ES
            default:
                btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = true;
                btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = false;
                UserPrefs.instance.langType = 0;
                refreshGuiLabels();
            break;
        }
    }
    public void Show(){
        // This is called from Start, which Unity runs once per object. Reopening the panel with
        // SetActive therefore does not replay this animation or the preference sync.
        btnBack.transform.FindChild("SelectSiguiente").GetComponent<Sprite>().PlayRealTime(0, 20);
    }
}
