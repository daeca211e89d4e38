/*
 * Drives the end-of-level panel. Start caches the text meshes, the three buttons and the three
 * star slots by child name. Show then fills them for a win or a loss, and Update turns clicks on
 * the buttons into calls on the LevelController or the GlobalController. Show uses these cached
 * references, so Start must have run before it is called.
 */
using UnityEngine;

public class GuiEnd : MonoBehaviour{
    private LevelController sceneController;
    public Definitions.MultiString mtxtLevels;
    public Definitions.MultiString mtxtRetry;
    public Definitions.MultiString mtxtNext;
    public Definitions.MultiString mtxtLevelCompleted;
    public Definitions.MultiString mtxtLevelFailed;
    public Definitions.MultiString mtxtNewHighScore;
    private TextMesh txtEoG;
    private TextMesh txtNumericScore;
    private GameObject btnRetry;
    private GameObject btnBack;
    private GameObject btnNext;
    private GameObject starsContainer;
    private GameObject[] stars;
	
    // Use this for initialization
	void Start(){
        sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
        txtEoG = transform.Find("TxtEndOfGame").GetComponent<TextMesh>();
        txtNumericScore = transform.Find("TxtNumericScore").GetComponent<TextMesh>();
        btnRetry = transform.Find("btnRetry").gameObject;
        btnBack = transform.Find("btnBack").gameObject;
        btnNext = transform.Find("btnNext").gameObject;
        starsContainer = transform.Find("Stars").gameObject;
        // The index order matches the left, middle and right stars, which ShowStars lights
        // starting from the left.
        stars = new GameObject[3];
        stars[0] = starsContainer.transform.FindChild("Star0").gameObject; //left star
        stars[1] = starsContainer.transform.FindChild("Star1").gameObject; //mid star
        stars[2] = starsContainer.transform.FindChild("Star2").gameObject; //right star
    }
    public void Show(int playerStars, bool isNewHighScore, int money){
        btnBack.transform.FindChild("SelectNiveles").GetComponent<Sprite>().PlayRealTime(0, 15);
        // Any positive star count counts as a pass: Retry is hidden, Next is shown and animated,
        // and the money earned becomes the numeric score. Zero or fewer stars shows the failure
        // text, the Retry button and an empty score.
        if (playerStars > 0){
            btnRetry.SetActive(false);
            btnNext.SetActive(true);
            btnNext.transform.FindChild("SelectSiguiente").GetComponent<Sprite>().PlayRealTime(0, 15);
            txtEoG.text = mtxtLevelCompleted.GetText();
            txtNumericScore.text = "S/. " + money.ToString();
            if (isNewHighScore){
                // The high-score line is added on its own line below the completed text, and only
                // on a pass.
                txtEoG.text += "\n" + mtxtNewHighScore.GetText();
            }
        }else{
            btnRetry.SetActive(true);
            btnNext.SetActive(false);
            btnRetry.transform.FindChild("SelectReiniciar").GetComponent<Sprite>().PlayRealTime(0, 15);
            txtEoG.text = mtxtLevelFailed.GetText();
            txtNumericScore.text = string.Empty;
        }
        ShowStars(playerStars);
    }
    void ShowStars(int playerStars){
        // Star slot i is lit when i < playerStars. With 2 stars, Star0 and Star1 show StarOn and
        // Star2 shows StarOff; 3 or more lights all of them, and 0 or less lights none.
        starsContainer.SetActive(true);
        for (int i=0; i<stars.Length; i++){
            GameObject starOn = stars[i].transform.FindChild("StarOn").gameObject;
            GameObject starOff = stars[i].transform.FindChild("StarOff").gameObject;
            if (i < playerStars){
                starOn.SetActive(true);
                starOff.SetActive(false);
            }else{
                starOn.SetActive(false);
                starOff.SetActive(true);
            }
        }
    }
	void Update () {
		if (Input.GetMouseButtonDown(0)){
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			// A left click is raycast from the main camera and the hit object is matched against
			// each button. Buttons hidden by SetActive(false) take no part in the raycast.
			if (Physics.Raycast(ray.origin, ray.direction, out hit, Mathf.Infinity)) {
                if (hit.collider.gameObject == btnRetry){
                    sceneController.Retry();
                }
                else if (hit.collider.gameObject == btnBack){
                    GlobalController.instance.gotoLevelSelection();
                }
                else if (hit.collider.gameObject == btnNext){
                    sceneController.GotoNextLevel();
                }
			}
		}
	}
}
