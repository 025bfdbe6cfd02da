/*
 * Sets up a match scene when it wakes: spawns a prefab for each player whose PlayerPrefs flag is
 * 1, detaches the HUD texts those prefabs bring, and scatters random money pickups. Its static
 * fields are state shared with other scripts. The pirate spawner reads and changes enemyCount
 * against enemyCap, and the camera clamps its scrolling to mapSizeX and mapSizeY. Each frame it
 * also polls Escape to load scene 2 and Pause to toggle the keyboard-controls preference.
 */
using UnityEngine;
using System.Collections;

public class BaseDesignScript_C : MonoBehaviour
{

    //define a custom enum
    public enum PickupTypes { Empty, Blutonium, Reddium, Yeller, Verdine };
	
    //inspector variables
    public GameObject playerOnePrefab;
    public GameObject playerTwoPrefab;
    public GameObject playerThreePrefab;
    public GameObject playerFourPrefab;
    public GameObject[] moneyPrefabArray;
    private float playerRespawnDelay = 2f;
    public bool isSpawningPlayers = true;
    public Vector3 startPositionP1 = new Vector3(-1, 10, 0);
    public Vector3 startPositionP2 = new Vector3(1, 10, 0);
    public Vector3 startPositionP3 = new Vector3(-1, 8, 0);
    public Vector3 startPositionP4 = new Vector3(1, 8, 0);
    public bool isSpawningRandomMoney = true;

    //private variables
    private int moneyMax = 10; //spawn this much money
    private static float critBonus = 4f;    //crit bonus multiplier
    private static float projectileDuration = 1f;   //how fast projectiles disappear
    /// <summary>
    /// Ordinary pirate spawns compare enemyCount against this before spawning.
    /// </summary>
    public static int enemyCap = 8; //max enemies
    /// <summary>
    /// These act as half-extents: the camera clamps x to ±mapSizeX and y to ±mapSizeY, while money
    /// uses ±mapSizeX by ±2.5×mapSizeY.
    /// </summary>
    public static float mapSizeX = 125f;    //width of game boundaries
    public static float mapSizeY = 5f;      //height of game boundaries
    static GameObject[] playerList;
    static int collisionDamage;
    /// <summary>
    /// Being static, the count is not reset when a scene loads; in this code it changes only
    /// through IncreaseEnemyCount and DecreaseEnemyCount.
    /// </summary>
    public static int enemyCount;
    private int playerCount;

    void Awake()
    {
        // This runs in Awake so players and money exist before other objects' Start methods run.
        if (isSpawningPlayers)
        {
            SetupPlayers();
        }

        if (isSpawningRandomMoney)
        {
            SpawnLooseCash();
        }
    }

    void Start()
    {
    }

    void FindRichestPlayer()
    {
    }

    void SetupPlayers()
    {
        GameObject newPlayer;

        // Each flag is read with no default, so a missing key reads as 0 and that player is
        // skipped.
        if (PlayerPrefs.GetInt("isPlayerOnePlaying") == 1)
        {
            newPlayer = Instantiate(playerOnePrefab) as GameObject;
            // This is called after every spawn so the GUIText objects each new prefab brings are
            // detached as well.
            ReleaseAllGUITexts();
            newPlayer.transform.position = startPositionP1;
            playerCount++;
        }
        if (PlayerPrefs.GetInt("isPlayerTwoPlaying") == 1)
        {
            newPlayer = Instantiate(playerTwoPrefab) as GameObject;
            ReleaseAllGUITexts();
            newPlayer.transform.position = startPositionP2;
            playerCount++;
        }
        if (PlayerPrefs.GetInt("isPlayerThreePlaying") == 1)
        {
            newPlayer = Instantiate(playerThreePrefab) as GameObject;
            ReleaseAllGUITexts();
            newPlayer.transform.position = startPositionP3;
            playerCount++;
        }
        if (PlayerPrefs.GetInt("isPlayerFourPlaying") == 1)
        {
            newPlayer = Instantiate(playerFourPrefab) as GameObject;
            ReleaseAllGUITexts();
            newPlayer.transform.position = startPositionP4;
            playerCount++;
        }

        // Collects every Player-tagged object in the scene, so ReturnPlayerCount reports this
        // list's length rather than the playerCount field.
        playerList = GameObject.FindGameObjectsWithTag("Player");
    }

    public static int ReturnPlayerCount()
    {
        return playerList.Length;
    }

    void ReleaseAllGUITexts()
    {
        GameObject timeHUD = GameObject.FindGameObjectWithTag("TimeHUD");

        if (timeHUD != null)
        {
            // The TimeHUD keeps its z while x and y are set to 0.5 and 0.9. It is then unparented
            // so it stops following the object it was attached to.
            Vector3 timeHUDPos = new Vector3(timeHUD.transform.position.x, timeHUD.transform.position.y, timeHUD.transform.position.z);
            timeHUDPos.x = 0.5f;
            timeHUDPos.y = 0.9f;

            timeHUD.transform.parent = null;
            timeHUD.transform.position = timeHUDPos;
        }
        else print("TimeHUD not found!  No timer will be displayed.");

        // Every GUIText in the scene is unparented, not only the newest player's, so repeated
        // calls just redo detachments already made.
        GUIText[] textObjects = FindObjectsOfType(typeof(GUIText)) as GUIText[];
        for (int i = 0; i < textObjects.Length; i++)
        {
            textObjects[i].gameObject.transform.parent = null;
        }

    }

    public static void IncreaseEnemyCount()
    {
        enemyCount++;
    }

    public static void DecreaseEnemyCount()
    {
        enemyCount--;
    }

    IEnumerator CheckPlayers()
    {
        int player = 0;
        while (player < playerList.Length)
        {
            if (playerList[player].activeSelf == false)
            {
                yield return new WaitForSeconds(playerRespawnDelay);
                if (playerList[player].activeSelf == false)
                {
                    playerList[player].SetActive(true);
                    playerList[player].GetComponent<HealthScript_C>().Respawn();
                    playerList[player].GetComponent<PlayerWalletScript_C>().PayFine();

                    print("Respawning player.");
                }
            }
            player++;
        }
    }

    void SpawnLooseCash()
    {
        if (moneyPrefabArray.Length > 0)
        {
            // The bound is inclusive, so with moneyMax 10 it spawns 11 pickups, each a random
            // prefab from moneyPrefabArray.
            for (int i = 0; i <= moneyMax; i++)
            {
                // Random.Range swaps reversed bounds, so with the defaults x falls in -125..125
                // and y in -12.5..12.5.
                float spawnX = Random.Range(mapSizeX, mapSizeX * -1);
                float spawnY = Random.Range(mapSizeY * 2.5f, mapSizeY * -2.5f);

                Vector3 spawnPosition = new Vector3(spawnX, spawnY, 0);

                Instantiate(moneyPrefabArray[Random.Range(0, moneyPrefabArray.Length)], spawnPosition, transform.rotation);
            }
        }
    }

    void ToggleKeyboardControls()
    {
        // GetInt returns 99 only when the key is absent. A missing or 0 value turns controls on, 1
        // turns them off, and any other stored value leaves the setting unchanged.
        if (PlayerPrefs.GetInt("KeyboardControlsOnOff", 99) == 99 ||  PlayerPrefs.GetInt("KeyboardControlsOnOff") == 0)
        {
			print("Enabling keyboard controls.");
            PlayerPrefs.SetInt("KeyboardControlsOnOff", 1);
        }
        else if (PlayerPrefs.GetInt("KeyboardControlsOnOff") == 1)
        {
			print("Disabling keyboard controls.");
            PlayerPrefs.SetInt("KeyboardControlsOnOff", 0);
        }
    }

    void Update()
    {
        // Both keys act on release, so holding one does not repeat.
        if (Input.GetKeyUp(KeyCode.Escape))
        {
            Application.LoadLevel(2);
        }

        if (Input.GetKeyUp(KeyCode.Pause))
        {
           ToggleKeyboardControls();
        }
    }
}
