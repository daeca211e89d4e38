/*
 * Turns a level-selection button into a picture of one level's state once its Level number is set.
 * The setter fills the label, switches on one background, shows the saved score and a three-star
 * rating from UserPrefs, and hides the lock when that level may be played. Renderers are only
 * switched on here, and never off except for the default case, so what shows depends on their
 * starting state in the prefab.
 */
using UnityEngine;


public class BtnLevel : MonoBehaviour {
    private int level;

    public Definitions.MultiString mtxtLevel;
    public Definitions.MultiString mtxtScore;
    public Definitions.MultiString mtxtNoScore;



    /// <summary>
    /// Setting this property does all the visual work; reading it only returns the stored number.
    /// </summary>
    public int Level
    {
        get
        {
            return level;
        }
        set
        {
            level = value;

            switch (level)
            {
                // Level 0 gets a fixed label rather than text from mtxtLevel, plus its own
                // background.
                case 0:
                    transform.FindChild("TxtLevel").GetComponent<TextMesh>().text = "Tutorial"; 
                    transform.FindChild("BtnLevel").transform.FindChild("TutBG").GetComponent<MeshRenderer>().enabled = true;
                    break;
                case 1:
                    // Levels 1 to 5 show mtxtLevel's text followed by the number, so level 3 gives
                    // that text plus " 3", and each enables its matching L1BG to L5BG background.
                    transform.FindChild("TxtLevel").GetComponent<TextMesh>().text = mtxtLevel.GetText() + " 1"; 
                    transform.FindChild("BtnLevel").transform.FindChild("L1BG").GetComponent<MeshRenderer>().enabled = true;
                    break;

                case 2:
                    transform.FindChild("TxtLevel").GetComponent<TextMesh>().text = mtxtLevel.GetText() + " 2";
                    transform.FindChild("BtnLevel").transform.FindChild("L2BG").GetComponent<MeshRenderer>().enabled = true;
                    break;


                case 3:
                    transform.FindChild("TxtLevel").GetComponent<TextMesh>().text = mtxtLevel.GetText() + " 3";
                    transform.FindChild("BtnLevel").transform.FindChild("L3BG").GetComponent<MeshRenderer>().enabled = true;
                    break;


                case 4:
                    transform.FindChild("TxtLevel").GetComponent<TextMesh>().text = mtxtLevel.GetText() + " 4";
                    transform.FindChild("BtnLevel").transform.FindChild("L4BG").GetComponent<MeshRenderer>().enabled = true;
                    break;


                case 5:
                    transform.FindChild("TxtLevel").GetComponent<TextMesh>().text = mtxtLevel.GetText() + " 5";
                    transform.FindChild("BtnLevel").transform.FindChild("L5BG").GetComponent<MeshRenderer>().enabled = true;
                    break;


                // Any other number leaves the label unchanged and turns the tutorial background
                // off.
                default:
                    transform.FindChild("BtnLevel").transform.FindChild("TutBG").GetComponent<MeshRenderer>().enabled = false;
                    break;
            }

            

            // A saved entry counts as present only when the scores list reaches this index: level
            // 2 needs at least 3 entries.
            if (UserPrefs.instance.scores.Count >= level + 1)
            {

                // The money text is read from scoresMoney at the same index that was checked
                // against scores.
                transform.FindChild("TxtScore").GetComponent<TextMesh>().text = mtxtScore.GetText() + " " + UserPrefs.instance.scoresMoney[level].ToString();

                // The stored rating picks how many stars show lit, from 0 to 3; A lights first,
                // then B, then C, and any other value enables no star renderer.
                switch (UserPrefs.instance.scores[level])
                {
                    case 0:
                        // Star A = off
                        transform.FindChild("Stars").transform.FindChild("StarA_Off").GetComponent<MeshRenderer>().enabled = true;
                        // Star B = off
                        transform.FindChild("Stars").transform.FindChild("StarB_Off").GetComponent<MeshRenderer>().enabled = true;
                        // Star C = off
                        transform.FindChild("Stars").transform.FindChild("StarC_Off").GetComponent<MeshRenderer>().enabled = true;
                        break;
                    case 1:
                        // Star A = on
                        transform.FindChild("Stars").transform.FindChild("StarA_On").GetComponent<MeshRenderer>().enabled = true;
                        // Star B = off
                        transform.FindChild("Stars").transform.FindChild("StarB_Off").GetComponent<MeshRenderer>().enabled = true;
                        // Star C = off
                        transform.FindChild("Stars").transform.FindChild("StarC_Off").GetComponent<MeshRenderer>().enabled = true;
                        break;
                    case 2:
                        // Star A = on
                        transform.FindChild("Stars").transform.FindChild("StarA_On").GetComponent<MeshRenderer>().enabled = true;
                        // Star B = on
                        transform.FindChild("Stars").transform.FindChild("StarB_On").GetComponent<MeshRenderer>().enabled = true;
                        // Star C = off
                        transform.FindChild("Stars").transform.FindChild("StarC_Off").GetComponent<MeshRenderer>().enabled = true;
                        break;
                    case 3:
                        // Star A = on
                        transform.FindChild("Stars").transform.FindChild("StarA_On").GetComponent<MeshRenderer>().enabled = true;
                        // Star B = on
                        transform.FindChild("Stars").transform.FindChild("StarB_On").GetComponent<MeshRenderer>().enabled = true;
                        // Star C = on
                        transform.FindChild("Stars").transform.FindChild("StarC_On").GetComponent<MeshRenderer>().enabled = true;
                        break;
                }

                
                
            }
            else
            {
                // With no saved entry the button shows the no-score text and three unlit stars,
                // the same stars as a stored rating of 0.
                transform.FindChild("TxtScore").GetComponent<TextMesh>().text = mtxtNoScore.GetText();

                // Star A = off
                transform.FindChild("Stars").transform.FindChild("StarA_Off").GetComponent<MeshRenderer>().enabled = true;
                // Star B = off
                transform.FindChild("Stars").transform.FindChild("StarB_Off").GetComponent<MeshRenderer>().enabled = true;
                // Star C = off
                transform.FindChild("Stars").transform.FindChild("StarC_Off").GetComponent<MeshRenderer>().enabled = true;
            }

            GameObject lockObj = transform.FindChild("Lock").gameObject;

            // The lock is only ever hidden here, so a level that cannot be played keeps the lock
            // as the prefab has it.
            if (UserPrefs.instance.CanPlayLevel(level))
            {
                lockObj.SetActive(false);
            }
        }

    }

}
