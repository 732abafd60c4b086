/*
 * Spawns pooled floating feedback over characters: digit sprites for numbers, word labels such as
 * Exp or Start, speech balloons, flashes, splashes and thrown items. Awake creates a pool for each
 * assigned prefab, so the spawn methods rely on it having run. For a number, label or balloon
 * call, the code starts from the target's position and adds an offset chosen by what the target
 * is: enemy, boss or player. It mirrors that offset to one side, pushes the result 5 units toward
 * negative z, and for numbers and labels adds random jitter before placing the prefabs. CurrColor
 * is public state written on each such call; nothing in this class reads it.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class NumberersSpawnerScr : MonoBehaviour 
{
    public Component WhiteFlashFab;
    public Component ExclamationFab;
    public Component InterrogationFab;
    public GameObject Parenter;
    public Component BgFab;
    /// <summary>
    /// Indexed by digit value: entry 0 is spawned for the character '0' and entry 9 for '9', so it
    /// needs a set entry for every digit that can appear.
    /// </summary>
    public Component[] NumberFabs;
    public Component SavedFab;
    public Component ExpFab;
    public Component GoldFab;
    public Component StartFab;
    public Component FinishFab;
    public Component GroovyFab;

    /// <summary>
    /// Balloon sets picked by SpawnTheBallonM and SpawnTheBribeBallonM; each set that gets picked
    /// needs at least one entry, because BalloonerM indexes it without a length check.
    /// </summary>
    public Component[] NormalLeftBallons;
    public Component[] NormalRightBallons;
    public Component[] MasochistLeftBallons;
    public Component[] MasochistRightBallons;
    public Component[] BribeLeftBallons;
    public Component[] BribeRightBallons;


    /// <summary>
    /// Tuning values read by index. Entry 0 is the spacing between digits, and entries 1 and 2 are
    /// the half-ranges of the random x and y jitter. Entries 3 and 5 shift the Exp label right and
    /// up. The list must be long enough for every index used.
    /// </summary>
    public List<FloatsBuilder> Values = new List<FloatsBuilder>();
    
    /// <summary>
    /// Per-type offset tables; the first entry whose Type matches is used, and no match leaves a
    /// zero offset.
    /// </summary>
    public List<NumberersEnemyOffsetsBuilder> EnemOffsets = new List<NumberersEnemyOffsetsBuilder>();
    public List<NumberesBossesOffsetsBuilder> BossOffsets = new List<NumberesBossesOffsetsBuilder>();
    public List<StringsBuilder> CoinAnims = new List<StringsBuilder>();
    
    /// <summary>
    /// Base offset for non-enemy targets; its x is negated when the player faces or fights to the
    /// right, or at random for objects without a movement script.
    /// </summary>
    public Vector3 PlayerOffset;

    public enum AdditActs
    {
        None,
        Exp,
        Gold,
        Start,
        Finish,
        Saved,
        Groovy,

    };

    PlayerTrackingFunctions Trackingtong = new PlayerTrackingFunctions();

    public Color CurrColor;

    public Color HealColor;
    public Color DamageColor;
    public Color BeatDamageColor;
    public Color ShieldColor;
    public Color ExperienceColor;
    public Color GoldColor;
    public Color NullColor;

    public Component WaterSplasherFab;
    public Component SalsaSplasherFab;
    /// <summary>
    /// Only x is mirrored, when the player faces left; y and z are added as they are.
    /// </summary>
    public Vector3 ItemThrowOffset;

    /// <summary>
    /// Null prefabs are skipped, so a slot left empty in the inspector gets no pool.
    /// </summary>
    void Awake()
    {
        CreatePoolsFabM(ref WhiteFlashFab);
        CreatePoolsFabM(ref ExclamationFab);
        CreatePoolsFabM(ref InterrogationFab);

        CreatePoolsFabM(ref BgFab);
        CreatePoolsFabM(ref SavedFab);
        CreatePoolsFabM(ref StartFab);
        CreatePoolsFabM(ref FinishFab);
        CreatePoolsFabM(ref ExpFab);
        CreatePoolsFabM(ref GoldFab);
        CreatePoolsFabM(ref GroovyFab);
        CreatePoolsFabM(ref NumberFabs);
        CreatePoolsFabM(ref NormalLeftBallons);
        CreatePoolsFabM(ref NormalRightBallons);
        CreatePoolsFabM(ref MasochistLeftBallons);
        CreatePoolsFabM(ref MasochistRightBallons);
        CreatePoolsFabM(ref BribeLeftBallons);
        CreatePoolsFabM(ref BribeRightBallons);
        CreatePoolsFabM(ref WaterSplasherFab);
        CreatePoolsFabM(ref SalsaSplasherFab);
    }

    /// <summary>
    /// Pools each element through the single-prefab overload below.
    /// </summary>
    private void CreatePoolsFabM(ref Component[] FabberS)
    {
        if (FabberS.Length > 0)
        {
            for (int i = 0; i < FabberS.Length; i++)
                 CreatePoolsFabM(ref FabberS[i]);  
        }
    }
    private void CreatePoolsFabM(ref Component Fabber)
    {
        if(Fabber != null)
        {
            ObjectPool.CreatePool<Component>(Fabber);
        }
    }

    public void SpawnSalsaSplashM(Vector3 Pooser)
    {
        if (SalsaSplasherFab != null)
        {
            ObjectPool.Spawn<Component>(SalsaSplasherFab, Pooser);
        }
    }
    public void SpawnWaterSplashM(Vector3 Pooser)
    {
        if (WaterSplasherFab != null)
        {
            ObjectPool.Spawn<Component>(WaterSplasherFab, Pooser);
        }
    }


    /// <summary>
    /// Spawns ItemFab beside the player found by the tracking helper; ItemFab is not pooled in
    /// Awake. With ItemThrowOffset (1, 0.5, 0) and the player facing left, the item appears at the
    /// player's position plus (-1, 0.5, 0).
    /// </summary>
    public void SpawnThrowItem(Component ItemFab)
    {

        Explore_Movement PlayerPos = Trackingtong.PlayerFindingMethod3().GetComponent<Explore_Movement>();
        ObjectPool.Spawn<Component>(ItemFab, PlayerPos.gameObject.transform.position + new Vector3(ItemThrowOffset.x * (PlayerPos.left ? -1 : 1), ItemThrowOffset.y, ItemThrowOffset.z));
    }

    /// <summary>
    /// Stores BaseObjt in Parenter before spawning and places the mark at BaseObjt's position plus
    /// Offset.
    /// </summary>
    public void SpawnInterrogation(GameObject BaseObjt, Vector3 Offset)
    {
        if (InterrogationFab != null)
        {
            Parenter = BaseObjt;
            ObjectPool.Spawn<Component>(InterrogationFab, BaseObjt.transform.position + Offset);
        }
    }

    public void SpawnExclamation(GameObject BaseObjt, Vector3 Offset)
    {
        if (ExclamationFab != null)
        {
            Parenter = BaseObjt;
            ObjectPool.Spawn<Component>(ExclamationFab, BaseObjt.transform.position + Offset);
        }
    }

    public void SpawnWhiteFlashM()
    {
       if(WhiteFlashFab != null)
       {
           ObjectPool.Spawn<Component>(WhiteFlashFab);
       }
    }

    /// <summary>
    /// Same placement as SpawnBallonsM, with one difference: a target that is neither enemy nor
    /// player still gets PlayerOffset with a random mirror. Bribe sets are chosen by side only.
    /// </summary>
    public void SpawnBribeBallonsM(GameObject BaseObjt)
    {
        CurrColor = NullColor;
        bool IsRight = false;
        bool LikesIt = false;
        Vector3 NewPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            NewPos += EnemOffsetAdderM(BaseObjt, ref IsRight, ref LikesIt);
        }
        else if (BaseObjt.GetComponent<Explore_Movement>())
        {
            NewPos += PlayerOffsetAdder(BaseObjt, ref IsRight);
        }
        else
        {
            NewPos += PlayerOffsetAdder(BaseObjt);
        }
        NewPos += new Vector3(0, 0, -5);
        SpawnTheBribeBallonM(NewPos, IsRight);

    }

    /// <summary>
    /// A target flagged as right (IsRight) gets the left-hand set; otherwise it gets the right-hand
    /// set.
    /// </summary>
    private void SpawnTheBribeBallonM(Vector3 TargetPos, bool IsRight)
    {
        if(!IsRight)
        {
            BalloonerM(TargetPos, BribeRightBallons);
        }
        else
        {
            BalloonerM(TargetPos, BribeLeftBallons);
        }
    }


    /// <summary>
    /// IsRight and LikesIt are filled only by the enemy and player offset helpers. For any other
    /// target both stay false and no offset is added, so a normal right-hand balloon spawns at the
    /// target's position moved 5 toward negative z.
    /// </summary>
    public void SpawnBallonsM(GameObject BaseObjt)
    {
        CurrColor = NullColor;
        bool IsRight = false;
        bool LikesIt = false;
        Vector3 NewPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            NewPos += EnemOffsetAdderM(BaseObjt, ref IsRight, ref LikesIt);
        }
        else if (BaseObjt.GetComponent<Explore_Movement>())
        {
            NewPos += PlayerOffsetAdder(BaseObjt, ref IsRight);
        }
        else
        {
            
        }
        NewPos += new Vector3(0, 0, -5);
        SpawnTheBallonM(NewPos, IsRight, LikesIt);
    }

    /// <summary>
    /// Masochist enemies use the masochist sets; within each kind the side is picked as in
    /// SpawnTheBribeBallonM.
    /// </summary>
    private void SpawnTheBallonM(Vector3 TargetPos,bool IsRight, bool LikesIt)
    {
        if (LikesIt)
        {
            if (!IsRight)
            {
                BalloonerM(TargetPos, MasochistRightBallons);
            }
            else
            {
                BalloonerM(TargetPos, MasochistLeftBallons);
            }
        }
        else
        {
            if (!IsRight)
            {
                BalloonerM(TargetPos, NormalRightBallons);
            }
            else
            {
                BalloonerM(TargetPos, NormalLeftBallons);
            }
        }
    }

    /// <summary>
    /// Integer Random.Range excludes its upper bound, so a 3-entry array yields index 0, 1 or 2; an
    /// empty array makes the lookup throw.
    /// </summary>
    private void BalloonerM(Vector3 Pooser, Component[] BallsArr)
    {
        int Index = UnityEngine.Random.Range(0, BallsArr.Length);
        if (BallsArr[Index] != null)
        {
            ObjectPool.Spawn<Component>(BallsArr[Index], Pooser);
        }
    }


    /// <summary>
    /// Places only an addition label, using the same target offset and jitter as the number
    /// spawners but with no background or digits.
    /// </summary>
    public void SpawnOtherLettersM(GameObject BaseObjt,AdditActs Additter)
    {
        CurrColor = NullColor;
        Vector3 NewPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            NewPos += EnemOffsetAdderM(BaseObjt);
        }
        else if (BaseObjt.GetComponent<BossHealthPointsScript>())
        {
            NewPos += BossOffsetAdderM(BaseObjt);
        }
        else
        {
            NewPos += PlayerOffsetAdder(BaseObjt);
        }
        NewPos += new Vector3(0, 0, -5);
        NewPos += (Vector3.right * UnityEngine.Random.Range(-Values[1].ParamValue, Values[1].ParamValue)) + (Vector3.up * UnityEngine.Random.Range(-Values[2].ParamValue, Values[2].ParamValue));
        SpawnTheAdditM(NewPos, Additter);
    }

    /// <summary>
    /// Lays out up to three digits around the jittered position, then places the addition label at
    /// the last digit's position. The background is spawned before the jitter is added, so the
    /// digits shift around it by up to Values[1] in x and Values[2] in y.
    /// </summary>
    public void SpawnNumberersM(GameObject BaseObjt, string Stringer, Color ToColor, AdditActs Additter)
    {
        CurrColor = ToColor;
        Vector3 NewPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            NewPos += EnemOffsetAdderM(BaseObjt);
        }
        else if (BaseObjt.GetComponent<BossHealthPointsScript>())
        {
            NewPos += BossOffsetAdderM(BaseObjt);
        }
        else
        {
            NewPos += PlayerOffsetAdder(BaseObjt);
        }
        NewPos += new Vector3(0, 0, -5);
        if (BgFab != null)
        {
            ObjectPool.Spawn<Component>(BgFab, NewPos);
        }
        // Every character must be a decimal digit; int.Parse throws on anything else, such as a
        // minus sign.
        char[] NumArr = Stringer.ToCharArray();
        int[] IntArr = new int[NumArr.Length];
        for (int i = 0; i < NumArr.Length; i++)
            IntArr[i] = int.Parse(NumArr[i].ToString());

        NewPos += (Vector3.right * UnityEngine.Random.Range(-Values[1].ParamValue, Values[1].ParamValue)) + (Vector3.up * UnityEngine.Random.Range(-Values[2].ParamValue, Values[2].ParamValue));
        // With spacing 0.6, one digit sits at x, two digits at x-0.3 and x+0.3, and three at
        // x-0.6, x and x+0.6. Any other length spawns no digits and no label, though the
        // background has already spawned.
        switch (NumArr.Length)
        {
            case 1:
                SpawnNumberAtM(IntArr[0], NewPos);
                SpawnTheAdditM(NewPos, Additter);
                break;
            case 2:
                SpawnNumberAtM(IntArr[0], new Vector3(NewPos.x - Values[0].ParamValue / 2, NewPos.y, NewPos.z));
                SpawnNumberAtM(IntArr[1], new Vector3(NewPos.x + Values[0].ParamValue / 2, NewPos.y, NewPos.z));
                SpawnTheAdditM(new Vector3(NewPos.x + Values[0].ParamValue / 2, NewPos.y, NewPos.z), Additter);
                break;
            case 3:
                SpawnNumberAtM(IntArr[0], new Vector3(NewPos.x - Values[0].ParamValue, NewPos.y, NewPos.z));
                SpawnNumberAtM(IntArr[1], new Vector3(NewPos.x, NewPos.y, NewPos.z));
                SpawnNumberAtM(IntArr[2], new Vector3(NewPos.x + Values[0].ParamValue, NewPos.y, NewPos.z));
                SpawnTheAdditM(new Vector3(NewPos.x + Values[0].ParamValue, NewPos.y, NewPos.z), Additter);
                break;
        }

    }

    /// <summary>
    /// Exp is shifted right by Values[3] and up by Values[5]. Saved, Start, Finish and Groovy spawn
    /// exactly at the given position, and None spawns nothing.
    /// </summary>
    private void SpawnTheAdditM(Vector3 MostLeftPos, AdditActs Additter)
    {
        switch (Additter)
        {
            case AdditActs.None:
                break;
            case AdditActs.Saved:
                if (SavedFab != null)
                {
                    ObjectPool.Spawn<Component>(SavedFab, MostLeftPos);
                }
                break;
            case AdditActs.Exp:
                if (ExpFab != null)
                {
                    ObjectPool.Spawn<Component>(ExpFab, MostLeftPos + (Vector3.right * Values[3].ParamValue) + (Vector3.up * Values[5].ParamValue));
                }
                break;
            case AdditActs.Gold:
                if (GoldFab != null)
                {
                   
                }
                break;
            case AdditActs.Start:
                if (StartFab != null)
                {
                    ObjectPool.Spawn<Component>(StartFab, MostLeftPos);
                }
                break;
            case AdditActs.Finish:
                if (FinishFab != null)
                {
                    ObjectPool.Spawn<Component>(FinishFab, MostLeftPos);
                }
                break;
            case AdditActs.Groovy:
                if (GroovyFab != null)
                {
                    ObjectPool.Spawn<Component>(GroovyFab, MostLeftPos);
                }
                break;

        }
    }


    /// <summary>
    /// Same layout as the overload that takes AdditActs, but without the label.
    /// </summary>
    public void SpawnNumberersM(GameObject BaseObjt, string Stringer, Color ToColor)
    {
        CurrColor = ToColor;
        Vector3 NewPos = BaseObjt.transform.position;
        if (BaseObjt.GetComponent<EnemyHealthPointsScript>())
        {
            NewPos += EnemOffsetAdderM(BaseObjt);
        }
        else if (BaseObjt.GetComponent<BossHealthPointsScript>())
        {
            NewPos += BossOffsetAdderM(BaseObjt);
        }
        else
        {
            NewPos += PlayerOffsetAdder(BaseObjt);
        }
        NewPos += new Vector3(0, 0, -5);
        if (BgFab != null)
        {
            ObjectPool.Spawn<Component>(BgFab, NewPos);
        }
        char[] NumArr = Stringer.ToCharArray();
        int[] IntArr = new int[NumArr.Length];
        for (int i = 0; i < NumArr.Length; i++)
            IntArr[i] = int.Parse(NumArr[i].ToString());

        NewPos += (Vector3.right * UnityEngine.Random.Range(-Values[1].ParamValue, Values[1].ParamValue)) + (Vector3.up * UnityEngine.Random.Range(-Values[2].ParamValue, Values[2].ParamValue));
        switch (NumArr.Length)
        {
            case 1:
                SpawnNumberAtM(IntArr[0], NewPos);
                break;
            case 2:
                SpawnNumberAtM(IntArr[0], new Vector3(NewPos.x - Values[0].ParamValue / 2, NewPos.y, NewPos.z));
                SpawnNumberAtM(IntArr[1], new Vector3(NewPos.x + Values[0].ParamValue / 2, NewPos.y, NewPos.z));
                break;
            case 3:
                SpawnNumberAtM(IntArr[0], new Vector3(NewPos.x - Values[0].ParamValue, NewPos.y, NewPos.z));
                SpawnNumberAtM(IntArr[1], new Vector3(NewPos.x, NewPos.y, NewPos.z));
                SpawnNumberAtM(IntArr[2], new Vector3(NewPos.x + Values[0].ParamValue, NewPos.y, NewPos.z));
                break;
        }
               
    }

    /// <summary>
    /// No null check here: Numberer must be a valid index into NumberFabs, and that slot must be
    /// set.
    /// </summary>
    private void SpawnNumberAtM(int Numberer, Vector3 Pooser)
    {
        ObjectPool.Spawn<Component>(NumberFabs[Numberer], Pooser);
    }
    
    /// <summary>
    /// For a player, the offset is mirrored when it faces right outside a fight, or when the enemy
    /// is on its right during a fight. Any other object is mirrored at random: Range(0, 10000)
    /// yields 0 to 9999 and only 5001 and up flip, a little under half the time.
    /// </summary>
    private Vector3 PlayerOffsetAdder(GameObject BaseObjt)
    {
        Vector3 NewOffset = PlayerOffset;
        if (BaseObjt.GetComponent<Explore_Movement>())
        {
            Explore_Movement PlayerConfirm = BaseObjt.GetComponent<Explore_Movement>();
            if ((PlayerConfirm.right && PlayerConfirm.Over_State != Explore_Movement.Player_States.Fighting) || (PlayerConfirm.EnemyRight && PlayerConfirm.Over_State == Explore_Movement.Player_States.Fighting))
            {
                NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
            }
            else
            {
               
            }
        }
        else
        {
            if (UnityEngine.Random.Range(0, 10000) > 5000)
            {
                NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
            }
        }
        return NewOffset;
    }

    /// <summary>
    /// Same as the overload above, but also sets Righter when the player case mirrors. The random
    /// branch leaves Righter untouched, and this method only ever sets it to true.
    /// </summary>
    private Vector3 PlayerOffsetAdder(GameObject BaseObjt, ref bool Righter)
    {
         Vector3 NewOffset = PlayerOffset;
        if (BaseObjt.GetComponent<Explore_Movement>())
        {
            Explore_Movement PlayerConfirm = BaseObjt.GetComponent<Explore_Movement>();
            if ((PlayerConfirm.right && PlayerConfirm.Over_State != Explore_Movement.Player_States.Fighting) || (PlayerConfirm.EnemyRight && PlayerConfirm.Over_State == Explore_Movement.Player_States.Fighting))
            {
                NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
                Righter = true;
            }
            else
            {
               
            }
        }
        else
        {
            if (UnityEngine.Random.Range(0, 10000) > 5000)
            {
                NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
            }
        }
        return NewOffset;
    }

    /// <summary>
    /// Mirrors the boss's table offset when the player stands to the boss's right, comparing world
    /// x; this needs BossHealthPointsScript and its PlayerS to be present.
    /// </summary>
    private Vector3 BossOffsetAdderM(GameObject Enem)
    {
        Vector3 NewOffset = new Vector3();
        BossHealthPointsScript BaseEnem = Enem.GetComponent<BossHealthPointsScript>();
        for (int i = 0; i < BossOffsets.Count; i++)
        {
            if (BaseEnem.Boss == BossOffsets[i].Type)
            {
                NewOffset = BossOffsets[i].Offset;
                break;
            }
        }
        if (BaseEnem.PlayerS.transform.position.x > Enem.transform.position.x)
        {
            NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
        }
        return NewOffset;
    }

    /// <summary>
    /// Uses the table's number offset and mirrors it when the enemy reports the player on its
    /// right.
    /// </summary>
    private Vector3 EnemOffsetAdderM(GameObject Enem)
    {
        Vector3 NewOffset = new Vector3();
        EnemyHealthPointsScript BaseEnem = Enem.GetComponent<EnemyHealthPointsScript>();
        for (int i = 0; i < EnemOffsets.Count; i++)
        {
            if (BaseEnem.TypeOfEnemy == EnemOffsets[i].Type)
            {
                NewOffset = EnemOffsets[i].Offset;
                break;
            }
        }
        if (BaseEnem.PlayerRight)
        {
            NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
        }
        return NewOffset;
    }
    /// <summary>
    /// Balloon variant: reads BallonOffset instead of Offset, sets Righter when mirroring, and
    /// copies the enemy's Masochist flag into LikesIt.
    /// </summary>
    private Vector3 EnemOffsetAdderM(GameObject Enem, ref bool Righter, ref bool LikesIt)
    {
        Vector3 NewOffset = new Vector3();
        EnemyHealthPointsScript BaseEnem = Enem.GetComponent<EnemyHealthPointsScript>();
        for (int i = 0; i < EnemOffsets.Count; i++)
        {
            if (BaseEnem.TypeOfEnemy == EnemOffsets[i].Type)
            {
                NewOffset = EnemOffsets[i].BallonOffset;
                break;
            }
        }
        if (BaseEnem.PlayerRight)
        {
            NewOffset = new Vector3(-NewOffset.x, NewOffset.y, NewOffset.z);
            Righter = true;
        }
        LikesIt = BaseEnem.Masochist;
        return NewOffset;
    }

}
