/*
 * Shows the in-level help panel. Start finds the continue button and writes its localized labels,
 * and a left click raycast onto that button closes the help through the LevelController.
 */
using UnityEngine;

public class GuiHelp : MonoBehaviour {
    private LevelController sceneController;
    //GUI LABELS
    public Definitions.MultiString mtxtHelp;
    public Definitions.MultiString mtxtContinue;
    //GUI OBJECTS
    private GameObject btnUnPause;
	// Use this for initialization
	void Start () {
        sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
        btnUnPause = transform.Find("btnUnPause").gameObject;
        refreshGuiLabels();
	}
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) {
                if (hit.collider.gameObject == btnUnPause){
                    sceneController.CloseHelp();
                    // The flag is read after CloseHelp, so when it is set, the second tutorial
                    // starts on the same click.
                    if(sceneController.flag2ndtut)
                        sceneController.start2ndTutorial();
                }
                
            }
        }
	}
    private void refreshGuiLabels(){
        transform.Find("TxtHelp").GetComponent<TextMesh>().text = mtxtHelp.GetText();
        btnUnPause.transform.FindChild("TxtContinuar").GetComponent<TextMesh>().text = mtxtContinue.GetText();
    }
    public void Show(){
        // Starts the continue button's highlight sprite animation in real time; the labels are set
        // in Start, not here.
        btnUnPause.transform.FindChild("SelectSiguiente").GetComponent<Sprite>().PlayRealTime(0, 15);
    }

}
