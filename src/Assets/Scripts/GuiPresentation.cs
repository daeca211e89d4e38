/*
 * Presentation panel that fills TxtInfo from mtxtInfo at start and asks the LevelController to
 * close the presentation when a click's raycast hits btnUnPause.
 */
using UnityEngine;

public class GuiPresentation : MonoBehaviour 
{
	LevelController sceneController;

	//Labels
	public Definitions.MultiString mtxtInfo;

	//GameObject
	GameObject btnUnPause;

	void Start () 
	{
		sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
		
		btnUnPause = transform.Find("btnUnPause").gameObject;
		
		RefreshPresentationLabels();
	}
	
	void Update () 
	{	
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
	        // Only the first collider along the ray is compared to the button.
	        if(Physics.Raycast( ray.origin , ray.direction , out hit , Mathf.Infinity ))
	        {
	        	if(hit.collider.gameObject == btnUnPause)
	        	{
	        		sceneController.ClosePresentation();
	        	}
	        }
		}

	}

	public void RefreshPresentationLabels()
	{
		transform.Find("TxtInfo").GetComponent<TextMesh>().text = mtxtInfo.GetText();
	}
}
