/*
 * Runs a pool of three barrier rows that leapfrog ahead of the player along z. firstSetttings
 * destroys any old pool, clones three rows from barrierTemp with a_/b_ parts from the chosen
 * style, and deals the first row. Each prepeareNextBarrier call recycles the oldest row and moves
 * it nextBarrierWidth further on. It then rolls the row's part types, change flags and extra
 * feature, lays the row out and places a gem. The game-over, finish and continue paths all act on
 * lastBarrier.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class BarrierControl : MonoBehaviour {

    public float nextBarrierWidth = 50;

    public GameObject barrierTemp;
    public GameObject[] gemsObject;
    public GameObject playgroundBarriers;

    /// <summary>
    /// Z of the most recently dealt row. Each deal adds nextBarrierWidth, so with the default 50
    /// rows sit at 50, 100, 150 and so on.
    /// </summary>
    public float nextBarrierWidthTotal = 0;
    /// <summary>
    /// Rows dealt since the last reset. It names rows, picks the gem by parity and keeps the first
    /// row free of change flags.
    /// </summary>
    private int barrierCount = 0;
    private GameObject[] barrierPooling;

    private Barrier lastBarrier;

    private GameObject barrierGame;

    public List<GameObject> barriersList;
    private MainControls mainControls;
    private int samePartTypePercent = 0;
    private int createBarrierCount = 0;

    public ExtraFeatureBarrier extraFeatureBarrier;

    // Use this for initialization
    void Start()
    {
        mainControls = gameObject.GetComponent<MainControls>();

    }

    // Update is called once per frame
    void Update()
    {
        if (Input.GetKeyDown(KeyCode.X))
        {
            mainControls.firstSetting();
        }

        if (Input.GetKeyDown(KeyCode.Z))
        {
            mainControls.continueGame();
        }
    }
    
    public void firstSetttings(int PartCount, int PartStyleIndex)
    {
        extraFeatureBarrier = new ExtraFeatureBarrier();
        extraFeatureBarrier.settings();
        // The old pool is destroyed before barriersList is replaced; otherwise its rows would stay
        // in the scene.
        removeAllBarriers();
        nextBarrierWidthTotal = 0;

        barriersList = new List<GameObject>();
        // Exactly three rows are created, and prepeareNextBarrier only recycles these, so the pool
        // never grows.
        createBarriers();
        createBarriers();
        createBarriers();

        createBarrierCount = 0;
        barrierCount = 0;

        barrierTemp.SetActive(false);

        prepeareNextBarrier();
        
        if (mainControls.gameType == EnumGameType.game_double)
        {
        } else if (mainControls.gameType == EnumGameType.game_trible)
        {

        }
    }

    private void removeAllBarriers()
    {
        if (barriersList != null)
        {
            for (var i = 0; i < barriersList.Count; i++)
            {
                Destroy(barriersList[i]);
            }
        }
    }

    public void newGameSettings()
    {
        extraFeatureBarrier = new ExtraFeatureBarrier();
        extraFeatureBarrier.settings();
        // Counting restarts at 1, so the next deal becomes barrier_2 and, with barrierCount above
        // 1, can get change flags.
        barrierCount = 1;
        lastBarrier.prepeareDesign();
        for (var i = 0; i < barriersList.Count; i++)
        {
            barriersList[i].SetActive(false);
        }
        // This second prepeareDesign is what reactivates lastBarrier after the loop above hid the
        // whole pool, including it.
        lastBarrier.prepeareDesign();
        newGameSettingPositions();
    }

    private void newGameSettingPositions()
    {
        // Stops any running game-over slide or flash coroutine on this component, so it can't move
        // lastBarrier after it is placed here.
        StopAllCoroutines();
        Vector3 pos = mainControls.gamerControl.gamer.transform.localPosition;
        mainControls.gamerControl.gamer.transform.localPosition = new Vector3(pos.x, pos.y, 0);
        nextBarrierWidthTotal = 0;
        nextBarrierWidthTotal += nextBarrierWidth;
        // The player goes back to z 0 and the kept row one nextBarrierWidth ahead (z 50 by
        // default), so dealing resumes from there.
        lastBarrier.transform.localPosition = new Vector3(lastBarrier.transform.localPosition.x, 0, nextBarrierWidthTotal);
    }

    public void continueGame()
    {
        // Only the most recently dealt barrier is reset.
        Barrier barrier = lastBarrier;
        for (int i = 0; i < barrier.partChange.Length; i++)
        {
            barrier.partChange[i] = false;
        }

        // Undoing the count makes the next deal reuse this row's number and the same gem object.
        barrierCount--;

        // While the total still equals lastBarrier's z, the next row lands nextBarrierWidth + 20
        // past it: 70 with the default width.
        nextBarrierWidthTotal += 20;

        barrier.prepeareDesign();
    }

    private void createBarriers()
    {
        mainControls = gameObject.GetComponent<MainControls>();

        GameObject barrier = Instantiate(barrierTemp, new Vector3(0, 0, 0), Quaternion.identity);

        int loopCount = 0;
        if (mainControls.gameType == EnumGameType.game_double)
        {
            loopCount = 2;
            barrier.transform.Find("GameDouble").gameObject.SetActive(true);
            barrier.transform.Find("GameTrible").gameObject.SetActive(false);
            barrier.transform.Find("0").localPosition = new Vector3(0, 0, 0);
        } else if (mainControls.gameType == EnumGameType.game_trible)
        {
            // Triple mode gets four a_/b_ pairs and double mode two. A row of a single type, as
            // the extra feature makes, therefore still finds a clone for every lane.
            loopCount = 4;
            barrier.transform.Find("GameDouble").gameObject.SetActive(false);
            barrier.transform.Find("GameTrible").gameObject.SetActive(true);
            barrier.transform.Find("0").localPosition = new Vector3(0.09f, 0, 0);
        }

        for (int i = 0; i < loopCount; i++)
        {
            GameObject a_tempPart = Instantiate(mainControls.gamersBarriersType[mainControls.partStylesIndex].transform.Find("a_").gameObject, new Vector3(0, 0, 0), Quaternion.identity);
            GameObject b_tempPart = Instantiate(mainControls.gamersBarriersType[mainControls.partStylesIndex].transform.Find("b_").gameObject, new Vector3(0, 0, 0), Quaternion.identity);
            // Barrier.prepeareDesign looks up these a_i and b_i names under "0".
            a_tempPart.name = "a_" + i;
            b_tempPart.name = "b_" + i;
            a_tempPart.transform.parent = barrier.transform.Find("0");
            b_tempPart.transform.parent = barrier.transform.Find("0");
        }
        
        barrier.AddComponent<Barrier>();
        barrier.GetComponent<Barrier>().gameType = mainControls.gameType;
        barrier.transform.parent = playgroundBarriers.transform;
        barrier.SetActive(false);

        barriersList.Add(barrier);

    }

    public void prepeareNextBarrier()
    {
        GameObject barrier = barriersList[0];
        barriersList.Remove(barriersList[0]);
        barriersList.Add(barrier);


        barrierCount++;
        nextBarrierWidthTotal += nextBarrierWidth;
        barrier.transform.localPosition = new Vector3(barrier.transform.localPosition.x, 0, nextBarrierWidthTotal);
        
        barrier.name = "barrier_" + barrierCount;

        Barrier nextBarrier = barrier.GetComponent<Barrier>();
        nextBarrier.mainControls = mainControls;
        
        bool noWork = true;

        
        //part type
        while (noWork)
        {
            // Each pass rerolls the part types. The loop ends only once a pass is accepted by the
            // lane check below.
            noWork = false;
            
            if (nextBarrier.gameType == EnumGameType.game_double)
            {
                // In double mode the two lanes always get one a and one b. The a-first order wins
                // on rolls 0 to 50.
                nextBarrier.partTypes = new EnumPartType[2];
                nextBarrier.partChange = new bool[2];

                int roll = UnityEngine.Random.Range(0, 100);
                if (roll < 51)
                {
                    nextBarrier.partTypes[0] = EnumPartType.a;
                    nextBarrier.partTypes[1] = EnumPartType.b;
                }
                else
                {
                    nextBarrier.partTypes[0] = EnumPartType.b;
                    nextBarrier.partTypes[1] = EnumPartType.a;
                }
            }
            if (nextBarrier.gameType == EnumGameType.game_trible)
            {
                nextBarrier.partTypes = new EnumPartType[3];
                nextBarrier.partChange = new bool[3];

                int roll = UnityEngine.Random.Range(0, 100);
                if (roll < 51)
                {
                    nextBarrier.partTypes[0] = EnumPartType.a;
                    nextBarrier.partTypes[1] = EnumPartType.b;
                }
                else
                {
                    nextBarrier.partTypes[0] = EnumPartType.b;
                    nextBarrier.partTypes[1] = EnumPartType.a;
                }

                roll = UnityEngine.Random.Range(0, 100);
                if (roll < 51)
                {
                    nextBarrier.partTypes[2] = EnumPartType.a;
                }
                else
                {
                    nextBarrier.partTypes[2] = EnumPartType.b;
                }
            }

            if (mainControls.gamerRowTransition.Count > 0)
            {
                int last = mainControls.gamerRowTransition[mainControls.gamerRowTransition.Count - 1];
                int sameLaneCount = 0;
                // Walks back from the end of gamerRowTransition, counting equal entries until the
                // first different one; setting i to 0 ends the loop. For [0, 1, 1, 1] the run is
                // 3.
                for (int i = mainControls.gamerRowTransition.Count; i > 0; i--)
                {
                    if (mainControls.gamerRowTransition[i-1] == last)
                    {
                        sameLaneCount++;
                    } else
                    {
                        i = 0;
                    }
                }
                
                int roll = UnityEngine.Random.Range(0, 100);
                // A pass is accepted when roll ≤ acceptLimit. A run of 1 always passes. A run of 2
                // needs at most 50, 3 at most 20, 4 or 5 at most 5, and above 5 at most 2.
                int acceptLimit = 100;
                if (sameLaneCount == 2)
                {
                    acceptLimit = 50;
                }
                if (sameLaneCount == 3)
                {
                    acceptLimit = 20;
                }
                if (sameLaneCount > 3)
                {
                    acceptLimit = 5;
                }
                if (sameLaneCount > 5)
                {
                    acceptLimit = 2;
                }

                if (roll > acceptLimit)
                {
                    noWork = true;
                }
            }
        }


        //change part;
        float limitChangePercent = 100;
        // Rows dealt while barrierCount ≤ 1 cap the draw at 70, and a draw capped at 70 can never
        // exceed 70, so they get no change flags.
        if (barrierCount <= 1)
        {
            limitChangePercent = 70;
        }
        for (int i = 0; i < nextBarrier.partChange.Length; i++)
        {
            // A part changes when the truncated draw is above 70, and each change lowers the cap
            // by 15. From a cap of 100 the chance is about 29%, then about 16%. After two changes
            // the cap is 70, so a third can't occur.
            int randVal = (int)UnityEngine.Random.Range(0, limitChangePercent);
            bool val = false;
            if (randVal > 70)
            {
                val = true;
                limitChangePercent -= 15;
            }
            nextBarrier.partChange[i] = val;
        }
        if (barrierCount == 1)
        {
            for (int i = 0; i < nextBarrier.partChange.Length; i++)
            {
                nextBarrier.partChange[i] = false;
            }
        }


        nextBarrier.extraFeature = false;
        // An extra-feature row copies the player's current part type into every lane, treating
        // normal as a. Exactly one random lane is marked as changed; integer Random.Range excludes
        // the lane count.
        bool nextPartFeature = extraFeatureBarrier.isNextFeature();
        if (nextPartFeature)
        {
            nextBarrier.extraFeature = true;
            EnumPartType pt = mainControls.gamerControl.partType;
            if (pt == EnumPartType.normal)
            {
                pt = EnumPartType.a;
            }
            for (int i = 0; i < nextBarrier.partTypes.Length; i++)
            {
                nextBarrier.partTypes[i] = pt;
            }

            int changeIndex = UnityEngine.Random.Range(0, nextBarrier.partChange.Length);
            for (int i = 0; i < nextBarrier.partChange.Length; i++)
            {
                nextBarrier.partChange[i] = false;
                if (i == changeIndex)
                {
                    nextBarrier.partChange[i] = true;
                }
            }
        }


        barrier.SetActive(true);
        nextBarrier.prepeareDesign();


        lastBarrier = nextBarrier;
        gemsPrepeare();
    }

    private void gemsPrepeare()
    {
        float x = -1 * 1.6f;
        // The two gem objects alternate by barrierCount parity, so the gem placed for the previous
        // row stays where it was.
        GameObject gemObject = gemsObject[barrierCount % 2];

        Vector3 currentPos = gemObject.transform.localPosition;
        // The gem lands between 2/5 and 3/5 of the gap past this row. With width 50 and total 100
        // its z is 120 to 130, before the next row at 150.
        float distance = UnityEngine.Random.Range((nextBarrierWidth/5)*2, (nextBarrierWidth / 5) * 3);
        float lane = UnityEngine.Random.Range(0, mainControls.maxPart);
        x += 1.6f * lane;
        currentPos = new Vector3(x, currentPos.y, nextBarrierWidthTotal + distance);
        gemObject.transform.localPosition = currentPos;
        gemObject.gameObject.SetActive(true);

    }

    public void barrierGameOverFinish()
    {
        Transform trans = mainControls.gamerControl.gamer.GetComponent<Transform>();
        float gamerZ = trans.localPosition.z;
        // next is the shortfall from nextBarrierWidth. With the barrier at z 300, the player at z
        // 280 and width 50 it is 30, so the slide leaves the barrier 50 ahead of where the player
        // stood.
        float next = lastBarrier.transform.localPosition.z - gamerZ;
        next = nextBarrierWidth - next;
        barrierCount = 0;
        StartCoroutine(Enumerator_BarrierGamerOverFinish(lastBarrier, next));
    }

    public void barrierGameOver(Barrier barrier)
    {
        // Every row but the one that was hit is hidden during the game-over animation.
        for (var i = 0; i < barriersList.Count; i++)
        {
            GameObject pooledBarrier = barriersList[i];
            if (pooledBarrier != barrier.gameObject)
            {
                pooledBarrier.gameObject.SetActive(false);
            }
        }

        print("Barrier Game over" + barrier.name);
        for (int i = 0; i < barrier.partChange.Length; i++)
        {
            barrier.partChange[i] = false;
        }
        barrier.prepeareDesign();
        MeshRenderer flash1 = new MeshRenderer();
        MeshRenderer flash2 = new MeshRenderer();
        // flash2 is moved to the player's lane: place is lane × 1.6, offset by -0.5 in double mode
        // and -1.6 in triple mode. Triple lane 1 gives x 0.
        float place = mainControls.gamerControl.currentGamerPlace * 1.6f;
        if (mainControls.gameType == EnumGameType.game_double)
        {
            flash1 = barrier.gameObject.transform.Find("GameDouble/gimp").gameObject.GetComponent<MeshRenderer>();
            flash2 = barrier.gameObject.transform.Find("GameDouble/gimp2").gameObject.GetComponent<MeshRenderer>();
            flash2.transform.localPosition = new Vector3(place - 0.5f, flash2.transform.localPosition.y, flash2.transform.localPosition.z);
        } else if (mainControls.gameType == EnumGameType.game_trible)
        {
            flash1 = barrier.gameObject.transform.Find("GameTrible/gimp").gameObject.GetComponent<MeshRenderer>();
            flash2 = barrier.gameObject.transform.Find("GameTrible/gimp2").gameObject.GetComponent<MeshRenderer>();
            flash2.transform.localPosition = new Vector3(place-1.6f, flash2.transform.localPosition.y, flash2.transform.localPosition.z);
        }

        StartCoroutine(Enumerator_BarrierGamerOver(barrier, flash1, flash2, 20));
    }

    /// <summary>
    /// Flashes flash1 and flash2 in turn every 7 frames while rotating the barrier. It starts sliding
    /// 'next' units along z only after 20 frames, and calls barrierGameOverEnd when finished.
    /// </summary>
    private IEnumerator Enumerator_BarrierGamerOver(Barrier barrier, MeshRenderer flash1, MeshRenderer flash2, float next)
    {

        float runningTime = 0;
        int count = 0;
        bool isloop = true;

        float slideSpeed = 20f;
        Transform trans = barrier.gameObject.GetComponent<Transform>();

        Vector3 position1 = trans.position;
        Vector3 position2 = new Vector3(trans.position.x, trans.position.y, trans.position.z + next);// moving end position
        float totalRunningTime = Vector3.Distance(position1, position2) / slideSpeed;

        while (runningTime < totalRunningTime)
        {
            count++;
            if (count  > 20)
            {
                // runningTime advances only after frame 20, so the loop lasts 20 frames plus the
                // slide time; with next 20 and slideSpeed 20 that slide is 1 s. Vector3.Lerp
                // clamps t to 1, so the last frame lands exactly on position2.
                runningTime += Time.deltaTime;
                trans.position = new Vector3(trans.position.x, trans.position.y, Vector3.Lerp(position1, position2, (runningTime / totalRunningTime)).z);

            }
            if (count % 7 == 0)
            {
                bool isActiv = flash1.enabled;
                flash1.enabled = !isActiv;
                // flash2 takes flash1's old state, so after the first toggle the two are always
                // opposite.
                flash2.enabled = isActiv;
            }
            // Turns by totalRunningTime degrees per second about local y, which is one degree per
            // second for a 1 s slide.
            trans.Rotate(new Vector3(0, Time.deltaTime * totalRunningTime, 0));

            yield return 0;
        }

        flash1.enabled = false;
        flash2.enabled = false;
        mainControls.barrierGameOverEnd();
        
    }

    /// <summary>
    /// Slides the barrier 'next' units along z over a fixed 3.7 s.
    /// </summary>
    private IEnumerator Enumerator_BarrierGamerOverFinish(Barrier barrier, float next)
    {
        
        Transform trans = barrier.gameObject.GetComponent<Transform>();

        Vector3 p1 = trans.position;
        Vector3 p2 = new Vector3(p1.x, p1.y, p1.z + next);

        float runningTime = 0;
        float totalRunningTime = 3.7f;

        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            // Vector3.Lerp clamps t at 1, so if runningTime overshoots on the last frame the
            // barrier still ends exactly at p2. Only z is animated.
            trans.position = new Vector3(trans.position.x, trans.position.y, Vector3.Lerp(p1, p2, (runningTime / totalRunningTime)).z);
            yield return 0;
        }
        

    }
}
