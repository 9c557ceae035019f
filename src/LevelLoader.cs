/*
 * Builds the gameplay scene for the mode chosen in the menu and places the player in it. Awake
 * instantiates the environment and then, depending on the ModeSelection preference, the selected
 * mission level, the free-mode soldiers or the training assets. Pickups are added in missions and
 * free mode. In free and training modes the player is placed right away; in missions placement
 * waits until Start, where GamePlayHud's selectedLevel picks the spawn point.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class LevelLoader : MonoBehaviour
{
    public GameObject Environment;
    public Transform[] levelsArray;
    public GameObject[] p_PosiblePositions;
    public GameObject Player;
    GamePlayHud GPhud;
    public GameObject TrainingAssets;
    public GameObject Soldiers;
    public GameObject PickUps;

    void Awake()
    {
        
        Instantiate(Environment, Vector3.zero, Quaternion.identity);

        // The menu sets ModeSelection to 0 for training, 1 for free mode and 2 for missions.
        // GetInt returns 0 when the key is missing, so that case takes the training branch.
        if (PlayerPrefs.GetInt("ModeSelection") == 2)
        {
          
            // Selected_level is one-based and defaults to 1, so level 3 instantiates
            // levelsArray[2].
            Instantiate(levelsArray[PlayerPrefs.GetInt("Selected_level",1) - 1], Vector3.zero, Quaternion.identity);
            Instantiate(PickUps, Vector3.zero, Quaternion.identity);
        }
        else if (PlayerPrefs.GetInt("ModeSelection") == 1)
        {
            //free Mode
            Instantiate(Soldiers, Vector3.zero, Quaternion.identity);
            // The int overload excludes the upper bound, so the player starts at one of spawn
            // points 0 to 10.
            int Position = Random.Range(0, 11);
            Player.transform.position = p_PosiblePositions[Position].transform.position;
            Instantiate(PickUps, Vector3.zero, Quaternion.identity);

        }
        else if (PlayerPrefs.GetInt("ModeSelection") == 0)
        {
            //training mode

            Player.transform.position = p_PosiblePositions[12].transform.position;
            Player.transform.rotation = p_PosiblePositions[12].transform.rotation;
            Instantiate(TrainingAssets, Vector3.zero, Quaternion.identity);
        }

    }
    void Start()
    {
        // Looked up in Start, which runs after every Awake in the scene, including the one that
        // instantiated the level above.
        GPhud = FindObjectOfType<GamePlayHud>();
        if (PlayerPrefs.GetInt("ModeSelection") == 2)
        {
            // Mission level N puts the player at spawn point N-1 with that point's rotation, for N
            // from 1 to 12; for example, level 5 uses p_PosiblePositions[4]. Any other value
            // leaves the player where the scene placed it.
            if (GPhud.selectedLevel == 1)
            {
                Player.transform.position = p_PosiblePositions[0].transform.position;
                Player.transform.rotation = p_PosiblePositions[0].transform.rotation;
            }
            else if (GPhud.selectedLevel == 2)
            {
                Player.transform.position = p_PosiblePositions[1].transform.position;
                Player.transform.rotation = p_PosiblePositions[1].transform.rotation;

            }
            else if (GPhud.selectedLevel == 3)
            {
                Player.transform.position = p_PosiblePositions[2].transform.position;
                Player.transform.rotation = p_PosiblePositions[2].transform.rotation;
            }
            else if (GPhud.selectedLevel == 4)
            {
                Player.transform.position = p_PosiblePositions[3].transform.position;
                Player.transform.rotation = p_PosiblePositions[3].transform.rotation;
            }
            else if (GPhud.selectedLevel == 5)
            {
                Player.transform.position = p_PosiblePositions[4].transform.position;
                Player.transform.rotation = p_PosiblePositions[4].transform.rotation;
            }
            else if (GPhud.selectedLevel == 6)
            {
                Player.transform.position = p_PosiblePositions[5].transform.position;
                Player.transform.rotation = p_PosiblePositions[5].transform.rotation;
            }
            else if (GPhud.selectedLevel == 7)
            {
                Player.transform.position = p_PosiblePositions[6].transform.position;
                Player.transform.rotation = p_PosiblePositions[6].transform.rotation;
            }
            else if (GPhud.selectedLevel == 8)
            {
                Player.transform.position = p_PosiblePositions[7].transform.position;
                Player.transform.rotation = p_PosiblePositions[7].transform.rotation;
            }
            else if (GPhud.selectedLevel == 9)
            {
                Player.transform.position = p_PosiblePositions[8].transform.position;
                Player.transform.rotation = p_PosiblePositions[8].transform.rotation;
            }
            else if (GPhud.selectedLevel == 10)
            {
                Player.transform.position = p_PosiblePositions[9].transform.position;
                Player.transform.rotation = p_PosiblePositions[9].transform.rotation;
            }
            else if (GPhud.selectedLevel == 11)
            {
                Player.transform.position = p_PosiblePositions[10].transform.position;
                Player.transform.rotation = p_PosiblePositions[10].transform.rotation;
            }
            else if (GPhud.selectedLevel == 12)
            {
                Player.transform.position = p_PosiblePositions[11].transform.position;
                Player.transform.rotation = p_PosiblePositions[11].transform.rotation;
            }
        }
    }
}
