/*
 * Drives the instructions screen in the same way as the credits screen. Start finds the
 * HomeController, animates the back button and fills the labels. A left-click raycast that hits
 * the back button calls BackFromInstructions. refreshGuiLabels sets both the instructions text and
 * the button text from MultiString values, then swaps background meshes by language index.
 */
using UnityEngine;
using Definitions;

public class GuiInstructions : MonoBehaviour {

	private HomeController sceneController;

	public MultiString mtxtBack;
	public MultiString mtxtInstructions;
	public GameObject btnBack;

	// Use this for initialization
	void Start () 
	{
		sceneController = GameObject.Find("SceneController").GetComponent<HomeController>();
		Show();
		refreshGuiLabels();
	}
	//	 Update is called once per frame
	void Update () 
	{
		if ( Input.GetMouseButtonDown(0) )
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay(Input.mousePosition);
			if (Physics.Raycast(ray.origin, ray.direction, out hit, float.PositiveInfinity)) {
				if ((hit.collider.gameObject == btnBack) )
				{
					sceneController.BackFromInstructions();
				}
			}
		}
	}
	
	public void refreshGuiLabels()
	{
		// TxtInstructions must be a child of this object; its text follows the current language
		// through MultiString.
		gameObject.transform.Find("TxtInstructions").gameObject.GetComponent<TextMesh>().text = mtxtInstructions.GetText();
		btnBack.transform.FindChild("TxtContinuar").gameObject.GetComponent<TextMesh>().text = mtxtBack.GetText();

		// Index 0 shows BG_ENG; every other index shows BG_SPA.
		if (UserPrefs.instance.langType == 0) {
			gameObject.transform.Find("BG_SPA").gameObject.GetComponent<MeshRenderer>().enabled = false;
			gameObject.transform.Find("BG_ENG").gameObject.GetComponent<MeshRenderer>().enabled = true;
		} else {
			gameObject.transform.Find("BG_SPA").gameObject.GetComponent<MeshRenderer>().enabled = true;
			gameObject.transform.Find("BG_ENG").gameObject.GetComponent<MeshRenderer>().enabled = false;
		}
	}
	public void Show()
	{
		btnBack.transform.FindChild("SelectSiguiente").gameObject.GetComponent<Sprite>().PlayRealTime(0, 20);
	}
}
