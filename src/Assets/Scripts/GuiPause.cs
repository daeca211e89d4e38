/*
 * Drives the pause panel: on each click it raycasts from the main camera and runs retry, level
 * selection, unpause, sound, music or language actions depending on which cached button was hit.
 * Sound and music buttons show ImgON or ImgOFF, set from UserPrefs at start and flipped on each
 * press before LevelController applies the change. The language button switches UserPrefs.langType
 * between 0 and 1 and re-reads every label from its MultiString. Every child name looked up in
 * Start must exist in the hierarchy.
 */
using UnityEngine;

public class GuiPause : MonoBehaviour 
{
	LevelController sceneController;

	//Labels
	public Definitions.MultiString mtxtPause;
	public Definitions.MultiString mtxtLevels;
	public Definitions.MultiString mtxtRetry;
	public Definitions.MultiString mtxtContinue;
	public Definitions.MultiString mtxtSound;
	public Definitions.MultiString mtxtMusic;
	public Definitions.MultiString mtxtLanguage;
	
	//GameObject
	GameObject btnRetry;
	GameObject btnBack;
	GameObject btnUnPause;

	GameObject btnMusicOn;
	GameObject btnSoundOn;
	GameObject btnLanguages;

	void Start () 
	{
		sceneController = GameObject.Find("SceneController").GetComponent<LevelController>();
		
		// Buttons are cached so Update can compare the hit collider's GameObject by reference.
		btnRetry = transform.Find("btnRetry").gameObject;
		btnBack = transform.Find("btnBack").gameObject;
		btnUnPause = transform.Find("btnUnPause").gameObject;
		
		btnSoundOn = transform.Find("btnSoundON").gameObject;
		btnMusicOn = transform.Find("btnMusicON").gameObject;
		btnLanguages = transform.Find("btnLanguages").gameObject;
		
		initGuiSound();
		initGuiMusic();
		initGuiLanguage();
		refreshGuiLabels();
	}
	
	void Update () 
	{	
		if(Input.GetMouseButtonDown(0))
		{
			RaycastHit hit;
			Ray ray = Camera.main.ScreenPointToRay( Input.mousePosition );
	        // Only the first collider along the ray counts, and the else-if chain runs at most one
	        // action per click.
	        if(Physics.Raycast( ray.origin , ray.direction , out hit , Mathf.Infinity ))
	        {
	        	if(hit.collider.gameObject == btnRetry)
	        	{
	        		sceneController.Retry();
	        	}
	        	else if(hit.collider.gameObject == btnBack)
	        	{
	        		GlobalController.instance.gotoLevelSelection();
	        	}
	        	else if(hit.collider.gameObject == btnUnPause)
	        	{
	        		sceneController.UnPause();
	        	}
	        	else if(hit.collider.gameObject == btnSoundOn)
	        	{
	        		TurnSound();
	        	}
	        	else if(hit.collider.gameObject == btnMusicOn)
	        	{
	        		TurnMusic();
	        	}
	        	else if(hit.collider.gameObject == btnLanguages)
	        	{
	        		TurnLanguages();
	        	}
	        }
		}

	}

	void refreshGuiLabels()
	{
		// Runs again after each language change so every label picks up the new text.
		transform.Find("TxtPausa").GetComponent<TextMesh>().text = mtxtPause.GetText();

		btnRetry.transform.FindChild("TxtReiniciar").GetComponent<TextMesh>().text = mtxtRetry.GetText();
		btnBack.transform.FindChild("TxtNiveles").GetComponent<TextMesh>().text = mtxtLevels.GetText();
		btnUnPause.transform.FindChild("TxtContinuar").GetComponent<TextMesh>().text = mtxtContinue.GetText();
		btnSoundOn.transform.FindChild("txtSound").GetComponent<TextMesh>().text = mtxtSound.GetText();
		btnMusicOn.transform.FindChild("txtMusic").GetComponent<TextMesh>().text = mtxtMusic.GetText();
		btnLanguages.transform.FindChild("txtLanguages").GetComponent<TextMesh>().text = mtxtLanguage.GetText();
	}

	void initGuiSound()
	{
		// Exactly one of the two images ends up enabled; TurnSound reads that state to decide
		// which way to flip.
		if(UserPrefs.instance.sound)
		{
			btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
			btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
		}
		else
		{
			btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
			btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;		
		}
	}

	void initGuiMusic()
	{
		if(UserPrefs.instance.music)
		{
			btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
			btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
		}
		else
		{
			btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
			btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;		
		}
	}

	void initGuiLanguage()
	{
		switch(UserPrefs.instance.langType) 
		{
			// 0 shows the ENG image; 1 and any other value show SPA.
			case 0:
				btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = true;
				btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = false;
				break;
			case 1:
			default:
				btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = false;
				btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = true;
				break;
		}
	}

	void TurnSound()
	{
		// The new state comes from the visible image, not UserPrefs, so they stay in step only
		// because initGuiSound aligned them at start.
		if(btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled)
		{
			btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;
			btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
		}
		else
		{
			btnSoundOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
			btnSoundOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
		}

		sceneController.TurnSound();
	}

	void TurnMusic()
	{
		if(btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled)
		{
			btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = false;
			btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = true;
		}
		else
		{
			btnMusicOn.transform.FindChild("ImgON").GetComponent<MeshRenderer>().enabled = true;
			btnMusicOn.transform.FindChild("ImgOFF").GetComponent<MeshRenderer>().enabled = false;
		}

		sceneController.TurnMusic();
	}

	void TurnLanguages()
	{
		switch(UserPrefs.instance.langType) 
		{
			// Switches 0 to 1 and every other value to 0, matching the images initGuiLanguage
			// shows.
			case 0:
				btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = false;
				btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = true;
				UserPrefs.instance.langType = 1;
				refreshGuiLabels();
				break;
			case 1:
			default:
				btnLanguages.transform.FindChild("ImgENG").GetComponent<MeshRenderer>().enabled = true;
				btnLanguages.transform.FindChild("ImgSPA").GetComponent<MeshRenderer>().enabled = false;
				UserPrefs.instance.langType = 0;
				refreshGuiLabels();
				break;
		}
	}

	public void Show()
	{
		btnUnPause.transform.FindChild("SelectSiguiente").GetComponent<Sprite>().PlayRealTime(0,15);
		btnRetry.transform.FindChild("SelectReiniciar").GetComponent<Sprite>().PlayRealTime(0,15);
		btnBack.transform.FindChild("SelectNiveles").GetComponent<Sprite>().PlayRealTime(0,15);
	}
	

}
