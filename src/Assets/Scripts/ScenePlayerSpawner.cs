/*
 * Places the player when a scene loads and fades a full-screen texture out over the view. Position
 * and facing are chosen from the previous scene name stored in the PlayerPrefs key "PastScene".
 * Start first sets up the movement state of the prefab loaded from Resources, then pools it and
 * spawns it. A "TakenByGhost" flag forces a face-planting spawn. Otherwise the six numbered slots
 * are tried, then the additional arrays, then ElseSpawn. A portal spawn sets Moving, which makes
 * Update start a coroutine that moves the player up, then sideways in a second timed phase, and
 * then gives back control.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ScenePlayerSpawner : MonoBehaviour
{
    public Component PlayerFab;

    public Component HandyComp;

    /// <summary>
    /// Each numbered slot pairs a previous-scene name with a spawn position, a facing (Right) and
    /// whether the player enters by portal.
    /// </summary>
    public string Scene1Alternative;

    public bool SpawnPoint1Portal;

    public bool SpawnPoint1Right;

    public Vector3 SpawnPosition1;


    public string Scene2Alternative;

    public bool SpawnPoint2Portal;

    public bool SpawnPoint2Right;

    public Vector3 SpawnPosition2;


    public string Scene3Alternative;

    public bool SpawnPoint3Portal;

    public bool SpawnPoint3Right;

    public Vector3 SpawnPosition3;


    public string Scene4Alternative;

    public bool SpawnPoint4Portal;

    public bool SpawnPoint4Right;

    public Vector3 SpawnPosition4;


    public string Scene5Alternative;

    public bool SpawnPoint5Portal;

    public bool SpawnPoint5Right;

    public Vector3 SpawnPosition5;

    public string Scene6Alternative;

    public bool SpawnPoint6Portal;

    public bool SpawnPoint6Right;

    public Vector3 SpawnPosition6;


    /// <summary>
    /// These three arrays are indexed together, so the Right and Positions arrays must be at least
    /// as long as AdditionalSceneAlternatives. These entries always spawn without the portal
    /// motion.
    /// </summary>
    public string[] AdditionalSceneAlternatives;

    public bool[] AdditionalScenesRight;

    public Vector3[] AdditionalScenesPositions;

    public Vector3 PlantingSpawn;

    public Vector3 ElseSpawn;

    public Texture2D Filter;

    public Texture2D WhiteFilter;

    Texture2D GuiFilter;

    public Color GuiColor;

    public float UpTime;

    public float UpDistance;

    public float SideDistance;

    public float Sspeed;

    public float UpLerpMult;

    public float SideLerpMult;

    bool Spawned;

    bool Bleached;

    /// <summary>
    /// When the previous scene appears in this list, WhiteFilter is faded out instead of Filter.
    /// </summary>
    public List<string> WhitePrevs = new List<string>();

    public bool StartAtState;

    public Explore_Movement.Player_States MakeState;

    public bool InteractState;

    public Explore_Movement.InteractingStates  InterState;

    public enum PlayerDirs
    {
        LookAtLeft, LookAtRight
    }

    public PlayerDirs PlayerLookAt;

    bool TestingFPS = true;

    float speed = 0.8f;

    public float FadeVal;

    void Start()
    {
        // TestingFPS starts true and is not changed here, so the frame rate is always set to 60.
        if (TestingFPS == true)
        {
            if (Application.targetFrameRate != 60)
            {
                Application.targetFrameRate = 60;
            }
        }

        // The fade starts fully opaque; Update then lowers the alpha.
        GuiColor = Color.white;
        GuiColor.a = 1;

        bool WhiterPref = false;

        string Pasted = PlayerPrefs.GetString("PastScene");

        if (WhitePrevs.Count > 0)
        {
            for (int i = 0; i < WhitePrevs.Count; i++)
            {
                if (Pasted == WhitePrevs[i])
                {
                    WhiterPref = true;
                    break;
                }
            }
        }
        else
        {
            WhiterPref = false;
        }

        if (WhiterPref == true)
        {
            GuiFilter = WhiteFilter;
        }
        else
        {
            GuiFilter = Filter;
        }

        // This replaces whatever PlayerFab held from the inspector. The state, facing and flip
        // edits below are made on this loaded prefab before any Spawn call.
        PlayerFab = Resources.Load<Component>("Prefabs/Main Character(Clone)");

        Explore_Movement Explorer = PlayerFab.GetComponent<Explore_Movement>();

        if (StartAtState == false)
        {
            Explorer.Over_State = Explore_Movement.Player_States.Exploring;
        }
        else
        {
            Explorer.Over_State = MakeState;

            if (InteractState == true)
            {
                Explorer.InteractState = InterState;
            }


            switch (PlayerLookAt)
            {
                case PlayerDirs.LookAtLeft:
                    Explorer.left = true;
                    Explorer.right = false;
                break;

                case PlayerDirs.LookAtRight:
                    Explorer.left = false;
                    Explorer.right = true;
                break;


            }
        }

        PlayerTempprefSaver.PrefSetter(PlayerFab);

        // Clears any horizontal flip on the prefab's sprite before it is spawned.
        if (PlayerFab.GetComponent<tk2dSprite>().FlipX == true)
        {
            PlayerFab.GetComponent<tk2dSprite>().FlipX = false;
        }

        ObjectPool.CreatePool(PlayerFab);

        ObjectPool.CreatePool(HandyComp);

        if (PlayerPrefs.GetInt("TakenByGhost") == 1)
        {
            // The flag is cleared at once, so only this load uses the planting spawn, which faces
            // right and does not use the portal motion.
            PlayerPrefs.SetInt("TakenByGhost", 0);

            PlayerFab.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.FacePlanting;

            CharacterSpawningMethod(true, PlantingSpawn, false);
        }
        else
        {

            if (Pasted == Scene1Alternative)
            {
                CharacterSpawningMethod(SpawnPoint1Right, SpawnPosition1, SpawnPoint1Portal);
            }

            if (Pasted == Scene2Alternative)
            {
                CharacterSpawningMethod(SpawnPoint2Right, SpawnPosition2, SpawnPoint2Portal);
            }

            if (Pasted == Scene3Alternative)
            {
                CharacterSpawningMethod(SpawnPoint3Right, SpawnPosition3, SpawnPoint3Portal);
            }

            if (Pasted == Scene4Alternative)
            {
                CharacterSpawningMethod(SpawnPoint4Right, SpawnPosition4, SpawnPoint4Portal);
            }

            if (Pasted == Scene5Alternative)
            {
                CharacterSpawningMethod(SpawnPoint5Right, SpawnPosition5, SpawnPoint5Portal);
            }

            // Slot 6 also matches a return from "Main Menu".
            if (Pasted == Scene6Alternative || Pasted == "Main Menu")
            {
                CharacterSpawningMethod(SpawnPoint6Right, SpawnPosition6, SpawnPoint6Portal);
            }

            // Spawned is set only by CharacterSpawningMethod. The extra entries are checked only
            // when no numbered slot matched, and the first matching name wins.
            if (Spawned == false)
            {
                if (AdditionalSceneAlternatives.Length > 0)
                {
                    for (int i = 0; i < AdditionalSceneAlternatives.Length; i++)
                    {
                        if (Pasted == AdditionalSceneAlternatives[i])
                        {
                            CharacterSpawningMethod(AdditionalScenesRight[i], AdditionalScenesPositions[i], false);
                            break;
                        }
                    }
                }
            }
            

            // The ElseSpawn fallback does not set Nomal, so Update never disables itself after
            // this path.
            if (!Spawned)
            {
                ObjectPool.Spawn(PlayerFab, ElseSpawn);
            }
        }

        // The spawned player must be tagged "Player"; the HandyComp object is spawned 0.2 units
        // above its position.
        GameObject PlayerFind = GameObject.FindGameObjectWithTag("Player");

        ObjectPool.Spawn(HandyComp, new Vector3(PlayerFind.transform.position.x, PlayerFind.transform.position.y + 0.2f, PlayerFind.transform.position.z));
    }

    void OnGUI()
    {
        // The texture is drawn every GUI pass until this component is disabled; GuiColor's alpha
        // sets how visible it is.
        GUI.depth = 0;
        GUI.color = GuiColor;
        GUI.DrawTexture(new Rect(0, 0, Screen.width, Screen.height), GuiFilter);
    }

    void CharacterLookChooser(bool Right)
    {
        if (Right == true)
        {
            PlayerFab.GetComponent<Explore_Movement>().right = true;
            PlayerFab.GetComponent<Explore_Movement>().left = false;
        }
        else
        {
            PlayerFab.GetComponent<Explore_Movement>().left = true;
            PlayerFab.GetComponent<Explore_Movement>().right = false;
        }
    }

    void FixedUpdate()
    {
        if (Moving == true)
        {
            if (Player != null)
            {
                // Vectoria is never assigned, so this keeps the rigidbody's velocity at zero while
                // the portal motion moves the transform directly.
                Player.rigidbody.velocity = Vectoria;
            }
        }
    }

    void Update()
    {
        FadeVal = GuiColor.a;

        if (Bleached == false)
        {
            if (GuiColor.a > 0)
            {
                // The alpha drops by 0.025 per Update, so starting from 1 it reaches 0 after about
                // 40 frames, roughly two thirds of a second at the 60 fps target.
                GuiColor.a = GuiColor.a - 0.025f;
            }

            if (GuiColor.a <= 0)
            {
                Bleached = true;
            }
        }

        // Only the non-portal branch of CharacterSpawningMethod sets Nomal; after a portal spawn,
        // the coroutine ends by handing this component to ObjectPool.Recycle instead.
        if (Bleached == true && Nomal == true)
        {
            enabled = false;
        }

        PortalMovingSpawning();
    }

    Vector3 Vectoria;

    GameObject Player;

    bool Moving;

    void CharacterSpawningMethod(bool Righter, Vector3 SpawnPosition, bool IsPortal)
    {
        bool A = IsPortal;

        bool B = true;

        if (A == false)
        {
            PlayerFab.GetComponent<Rigidbody>().useGravity = true;

            CharacterLookChooser(Righter);

            ObjectPool.Spawn(PlayerFab, SpawnPosition);

            Spawned = true;

            Nomal = true;
        }
        else if (A == B)
        {
            PlayerFab.GetComponent<Rigidbody>().useGravity = true;

            // The portal rise uses 5/8 of UpDistance to reach UppingPos, and the side move adds
            // the other 3/8. For example, spawning at (0,0,0) with UpDistance 8, SideDistance 2
            // and facing right gives UppingPos (0,5,0) and FinalPos (2,8,0).
            UppingPos = new Vector3(SpawnPosition.x, SpawnPosition.y + ((UpDistance / 8) * 5), SpawnPosition.z);

            if (Righter == true)
            {
                FinalPos = new Vector3(UppingPos.x + SideDistance, UppingPos.y + ((UpDistance / 8) * 3), UppingPos.z);
            }
            else if (Righter == false)
            {
                FinalPos = new Vector3(UppingPos.x - SideDistance, UppingPos.y + ((UpDistance / 8) * 3), UppingPos.z);
            }

            // The Spawning state is set on the prefab before the spawn, so the new player starts
            // out in it.
            PlayerFab.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Spawning;

            CharacterLookChooser(Righter);

            ObjectPool.Spawn(PlayerFab, SpawnPosition);

            Spawned = true;

            // Moving makes the next Update call to PortalMovingSpawning look up the spawned player
            // and start the timed coroutine.
            Moving = true;
        }
    }

    bool Upping;

    bool Siding;

    bool Nomal;

    IEnumerator CharacterPortalSpawning()
    {
        Upping = true;

        // The rise phase lasts 5/8 of UpTime and the side phase 3/8; with UpTime 1.6 that is 1.0 s
        // and then 0.6 s.
        yield return new WaitForSeconds(UpTime / 8 * 5);

        Siding = true;

        // TimeStamp marks the start of the side phase and anchors the lerp parameter used in
        // PortalMovingSpawning.
        TimeStamp = Time.time;

        yield return new WaitForSeconds(UpTime / 8 * 3);

        Moving = false;

        Player.GetComponent<Rigidbody>().useGravity = true;

        Player.GetComponent<Explore_Movement>().Over_State = Explore_Movement.Player_States.Exploring;

        StopAllCoroutines();

        ObjectPool.Recycle<ScenePlayerSpawner>(this);
    }

    float TimeStamp;

    Vector3 UppingPos;

    Vector3 FinalPos;

    Vector3 Bending = Vector3.up;

    void PortalMovingSpawning()
    {
        if (Moving == true)
        {
            if (Player == null)
            {
                // The player is found by the clone's object name. After a successful lookup Player
                // is no longer null, so the coroutine is started only once.
                Player = GameObject.Find("Main Character(Clone)");

                StartCoroutine(CharacterPortalSpawning());
            }

            if (Player != null)
            {
                // The downward-jump clip for the current facing is kept playing through the whole
                // portal motion.
                if (Player.GetComponent<Explore_Movement>().right == true && !Player.GetComponent<tk2dSpriteAnimator>().IsPlaying("R Jump D"))
                {
                    Player.GetComponent<tk2dSpriteAnimator>().Play("R Jump D");
                }

                if (Player.GetComponent<Explore_Movement>().left == true && !Player.GetComponent<tk2dSpriteAnimator>().IsPlaying("L Jump D"))
                {
                    Player.GetComponent<tk2dSpriteAnimator>().Play("L Jump D");
                }


                if (Moving == true)
                {
                    Vector3 BendSpot = FinalPos - UppingPos;


                    // The lerp parameter runs from 0 to 1 over the 3/8 side phase and is clamped
                    // after that, so LerpSpot then stays at FinalPos.
                    Vector3 LerpSpot = Vector3.Lerp(UppingPos, FinalPos, (Time.time - TimeStamp) / (UpTime / 8 * 3));

                    // Bending is (0,1,0), so this x term is always zero and only y gets an arc.
                    // Clamp01 wraps the whole product, so Sin receives at most 1 radian; the y
                    // lift therefore rises to about 0.84 times SideLerpMult and stays there.
                    LerpSpot.x = LerpSpot.x + (UpLerpMult * (Bending.x * Mathf.Sin(Mathf.Clamp01((Time.time - TimeStamp) / (UpTime / 8) * Mathf.PI))));

                    LerpSpot.y = LerpSpot.y + (SideLerpMult * (Bending.y * Mathf.Sin(Mathf.Clamp01((Time.time - TimeStamp) / (UpTime / 8) * Mathf.PI))));

                    if (Upping == true && Siding == false)
                    {
                        // Each frame the player moves by the fraction Sspeed·deltaTime of the
                        // remaining gap, which eases it in. With Sspeed 5 at 60 fps, about 8% of
                        // the gap closes per frame.
                        Player.rigidbody.transform.Translate((UppingPos - Player.transform.position) * Sspeed * Time.deltaTime, Space.World);
                    }

                    if (Upping == true && Siding == true)
                    {
                        Player.rigidbody.transform.Translate((LerpSpot - Player.transform.position) * Sspeed * Time.deltaTime, Space.World);
                    }
                }
            }
        }
    }
}
