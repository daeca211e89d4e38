/*
 * Builds the level-selection screen: it sets up the scene size, lays out one button per level in a
 * grid, labels the title and back button, and starts the menu music. Clicks are handled by
 * raycasting from the mouse; a playable level button or the back button stops the music and moves
 * to another scene.
 */
using UnityEngine;

public class LevelSelectionController : MonoBehaviour {

    public int numberOfLevels;

    public int maxColumns;

    public GameObject btnLevelPrefab;
    public GameObject MusicSelectionPrefab;

    public Definitions.MultiString mtxtTitle;
    public Definitions.MultiString mtxtBack;
      

    private GameObject btnBack;
    private GameObject txtTitle;

    private GameObject[] levelButtons;

    private GameObject _musicSelection;

    void Start ()
    {
        
        // Must come first, since the width and height used to lay out buttons are set by
        // InitScene.
        GlobalController.instance.InitScene();

        CreateLevelButtons();

        btnBack = GameObject.Find("btnBackToTittle");

        btnBack.transform.FindChild("txtBack").GetComponent<TextMesh>().text = mtxtBack.GetText();

        txtTitle = GameObject.Find("txtTitle");

        txtTitle.GetComponent<TextMesh>().text = mtxtTitle.GetText();

        CreateMusic();

        PlayMusic();

    }

    void CreateMusic()
    {
        _musicSelection = Instantiate(MusicSelectionPrefab) as GameObject;
    }

    void PlayMusic()
    {

        if (UserPrefs.instance.music)
        {
            _musicSelection.GetComponent<AudioSource>().Play();
        }
    }

    void StopMusic()
    {
        // Stop is only called when music is on, matching PlayMusic, which only started it then.
        if (UserPrefs.instance.music)
        {
            _musicSelection.GetComponent<AudioSource>().Stop();
        }
    }


    void CreateLevelButtons()
    {
        

        int row = 0;
        int col = 0;
        // Grid spacing: with 6 levels and 3 columns there are 2 rows, columns sit width/4 apart
        // and rows height/3 apart, with rows scaled by 0.9 below.
        float sx = GlobalController.instance.width / (maxColumns + 1);
       
        int rows = Mathf.CeilToInt((float)numberOfLevels / maxColumns);
        float sy = GlobalController.instance.height / (rows + 1);


        for (int i = 0; i < numberOfLevels; i++)
        {
            GameObject btnGo = Instantiate(btnLevelPrefab, Vector3.zero, Quaternion.identity) as GameObject;
            // Level is set right away, so each button sets its own text, stars and lock as it is
            // created.
            btnGo.GetComponent<BtnLevel>().Level = i;
            

            btnGo.transform.parent = GlobalController.instance.root.transform;

            // Columns count right from -0.7 of the width and rows count down from 0.4 of the
            // height, at depth 5.
            btnGo.transform.localPosition = new Vector3(-GlobalController.instance.width*0.7f +(col + 1) * sx, GlobalController.instance.height * 0.4f - (row + 1) * sy * 0.9f, 5);

            btnGo.transform.localScale = btnLevelPrefab.transform.localScale;
                                                           

            // col and row advance left to right, then down, so button i lands in column i %
            // maxColumns and row i / maxColumns.
            col++;
            if (col >= maxColumns)
            {
                col = 0;
                row++;
            }
        }


    }

    void Update()
    {
        if (Input.GetMouseButtonDown(0))
        {
            
            Ray myRay = Camera.main.ScreenPointToRay(Input.mousePosition);

            
            RaycastHit hit;
            if (Physics.Raycast(myRay.origin, myRay.direction, out hit, Mathf.Infinity))
            {
                
                BtnLevel btnLevel = hit.collider.gameObject.GetComponent<BtnLevel>();

                if (btnLevel != null)
                {
                    // Clicks on a locked level do nothing.
                    if (UserPrefs.instance.CanPlayLevel(btnLevel.Level))
                    {
                        StopMusic();
                        GlobalController.instance.gotoLevel(new LevelArgs(btnLevel.Level));
                    }
                    
                }
                else
                {
                    // Any hit that is not a level button is checked against the back button found
                    // in Start.
                    if (hit.collider.gameObject == btnBack)
                    {
                        StopMusic();
                        GlobalController.instance.gotoHome();
                    }
                }

            }
        }

    }





}
