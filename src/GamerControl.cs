/*
 * Drives the player. It runs forward at a speed that climbs toward a target, slides between lanes
 * 1.6 apart on touch or arrow keys, and shows the current a or b part. firstSetting must run
 * first: it fetches MainControls, rebuilds the part visuals from the chosen style, and sets the
 * lane and road width. startGame, continueGame and stopGame then steer movement through isRun,
 * which Update checks every frame.
 */
using UnityEngine;
using System.Collections;

public class GamerControl : MonoBehaviour {

    public float gamerStartSpeed = 60;

    private int gamerPartIndex;
    private MainControls mainControls;

    public GameObject gamer;
    public GameObject gamer2;
    public float speed1_ExtraFeatur;
    /// <summary>
    /// speed1 is the target speed and speed2 the current one. personMovement eases speed2 toward
    /// speed1, and the lane slide timing uses speed2 as well.
    /// </summary>
    public float speed1 = 0;
    public float speed2 = 0;

    public GameObject roadGameObject;

    int partCount;
    public EnumPartType partType;
    Transform part_a;
    Transform part_b;

    /// <summary>
    /// Lane index, updated as soon as a slide starts rather than when it ends.
    /// </summary>
    public int currentGamerPlace;

    public bool isRun = false;

    public GameObject[] gamerParts;

    /// <summary>
    /// True while a lane slide is running; new lane requests are ignored until it ends.
    /// </summary>
    bool isTumbling = false;

    // Use this for initialization
    void Start () {
     

    }
 

    public void firstSetting(int PartCount, int PartStyleIndex)
    {
        mainControls = gameObject.GetComponent<MainControls>();

        speed1 = gamerStartSpeed;

        Transform gamerPart = gamer2.transform.Find("0");


        // Old part visuals are destroyed so that a style change doesn't leave earlier clones
        // beside the new a and b.
        foreach (Transform child in gamerPart.GetComponentInChildren<Transform>())
        {
            Destroy(child.gameObject);
        }



        GameObject tempPart_a = Instantiate(mainControls.gamersBarriersType[mainControls.partStylesIndex].transform.Find("a").gameObject, new Vector3(0, 0, 0), Quaternion.identity);
        GameObject tempPart_b = Instantiate(mainControls.gamersBarriersType[mainControls.partStylesIndex].transform.Find("b").gameObject, new Vector3(0, 0, 0), Quaternion.identity);

        tempPart_a.transform.parent = gamerPart;
        tempPart_a.name = "a";
        tempPart_b.transform.parent = gamerPart;
        tempPart_b.name = "b";

        tempPart_a.transform.localPosition = Vector3.zero;
        tempPart_b.transform.localPosition = Vector3.zero;



        gamer.transform.localPosition = Vector3.zero;
        gamerPartIndex = PartStyleIndex;
        gamer2.transform.localPosition = new Vector3(0, 0, 1.72f);
        
        partCount = PartCount;
        part_a = tempPart_a.transform;
        part_b = tempPart_b.transform;

        partType = EnumPartType.a;

        
        isTumbling = false;

        // Runs only after part_a and part_b are assigned, because prepeareDesign toggles them. The
        // double-mode x it sets is then overridden to 0.8 below.
        prepeareDesign();

        if (mainControls.gameType == EnumGameType.game_double)
        {
            gamer2.transform.localPosition = new Vector3(0.8f, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
        }
    }
    

    public void startGame()
    {
        if (mainControls.gameType == EnumGameType.game_double)
        {
            gamer2.transform.localPosition = new Vector3(0, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
            currentGamerPlace = 0;
        } else if (mainControls.gameType == EnumGameType.game_trible)
        {
            currentGamerPlace = 1;
            gamer2.transform.localPosition = new Vector3(0.76f, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
        }
        speed1_ExtraFeatur = speed1;
        isRun = true;
        // Running starts at a tenth of the target speed: 6 when speed1 is 60.
        speed2 = speed1 / 10f;

        
    }

    public void stopGame()
    {
        isRun = false;
    }

    public void continueGame()
    {
        // The new target is halfway between the start speed and the speed reached, never below the
        // start. Reaching 90 from a start of 60 gives 75, and reaching 40 gives 60.
        speed1 = gamerStartSpeed + ((speed2 - gamerStartSpeed) / 2f);
        if (speed1 < gamerStartSpeed)
        {
            speed1 = gamerStartSpeed;
        }
        speed2 = speed1 / 10f;
        isRun = true;
    }

    public void finishGame()
    {
        if (mainControls.gameType == EnumGameType.game_double)
        {
            gamer2.transform.localPosition = new Vector3(0.8f, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
            currentGamerPlace = 0;
        }
        else if (mainControls.gameType == EnumGameType.game_trible)
        {
            currentGamerPlace = 1;
            gamer2.transform.localPosition = new Vector3(0.76f, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
        }
    }

    void Update()
    {
        if (isRun)
        {
            personMovement();    
        }


        if (Input.GetKeyDown(KeyCode.S))
        {
            isRun = true;
        }
          // S always starts running and A toggles it, whatever the touch input.
          if (Input.GetKeyDown(KeyCode.A))
        {
            isRun = !isRun;
        }
    }

    void personMovement()
    {
        if (speed2 < speed1)
        {
            // Below the target the gain is 5·(speed2/10 + 1) per second, which is 8 at speed2 6,
            // so acceleration grows with speed. Above the target, speed2 keeps creeping up by 2/3
            // per second.
            speed2 += (Time.deltaTime * 5) * (speed2 / 10 + 1);
        }
        else
        {
            speed2 += (Time.deltaTime / 3) * 2;
        }
        gamer.transform.Translate(Vector3.forward * Time.deltaTime * speed2);

        Touch[] myTouches = Input.touches;
        if (Input.touches.Length > 0)
        {
            Touch touch = myTouches[0];
            if (touch.phase == TouchPhase.Began)
            {
                // In double mode any tap switches to the other lane. In triple mode the half of
                // the screen tapped picks the direction.
                if (mainControls.gameType == EnumGameType.game_double)
                {
                    if (currentGamerPlace == 0)
                    {
                        leftRightScroll(false);
                    }
                    else
                    {
                        leftRightScroll(true);
                    }
                }
                else if (mainControls.gameType == EnumGameType.game_trible)
                {
                    if (touch.position.x < (Screen.width / 2))
                        leftRightScroll(true);
                    else
                        leftRightScroll(false);
                }
            }
        }


        if (Input.GetKeyDown(KeyCode.LeftArrow))
        {
            leftRightScroll(true);
        }
        else if (Input.GetKeyDown(KeyCode.RightArrow))
        {
            leftRightScroll(false);
        }
    }

    public void leftRightScroll(bool isLeft)
    {
        if (!isTumbling)
        {
            if (isLeft)
            {
                // Moves are refused at the edge lanes, so currentGamerPlace stays within 0 to
                // partCount - 1.
                if (currentGamerPlace > 0)
                {
                    StartCoroutine(enumeratorLeftRightScroll(gamer2, -1.6f,isLeft));
                    currentGamerPlace--;
                }
            }
            if (!isLeft)
            {
                if (currentGamerPlace < (partCount - 1))
                {
                    StartCoroutine(enumeratorLeftRightScroll(gamer2, 1.6f,isLeft));
                    currentGamerPlace++;
                }
            }
        }
    }

    IEnumerator enumeratorLeftRightScroll(GameObject gamerObject, float shift, bool isLeft)
    {
        isTumbling = true;
        float runningTime = 0;

        Transform trans = gamerObject.GetComponent<Transform>();

        Vector3 position1 = trans.position;
        Vector3 position2 = new Vector3(trans.position.x + shift, trans.position.y, trans.position.z);
        // The slide takes 1.6 / speed2 seconds, which is 0.1 s at speed2 16, so lane changes get
        // quicker as the player speeds up. Lerp clamps t, so the slide ends exactly at position2.
        float totalRunningTime = Vector3.Distance(position1, position2) / speed2;

        while (runningTime < totalRunningTime)
        {
            runningTime += Time.deltaTime;
            trans.position = new Vector3(Vector3.Lerp(position1, position2, (runningTime / totalRunningTime)).x, trans.position.y, trans.position.z);

            yield return 0;
        }

        isTumbling = false;

    }

    void prepeareDesign()
    {
        part_a.gameObject.SetActive(false);
        part_b.gameObject.SetActive(false);
        if (partType == EnumPartType.a)
        {
            part_a.gameObject.SetActive(true);
        } else if (partType == EnumPartType.b)
        {
            part_b.gameObject.SetActive(true);
        }

        if (mainControls.gameType == EnumGameType.game_double)
        {
            // Road width and start lane depend on the mode: double uses scale 4.72 and lane 0,
            // triple uses 6.13 and the middle lane 1.
            roadGameObject.transform.localScale = new Vector3(4.72f, roadGameObject.transform.localScale.y, roadGameObject.transform.localScale.z);
            currentGamerPlace = 0;
            gamer2.transform.localPosition = new Vector3(-0.03f, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
        }
        else if (mainControls.gameType == EnumGameType.game_trible)
        {
            currentGamerPlace = 1;
            gamer2.transform.localPosition = new Vector3(0.76f, gamer2.transform.localPosition.y, gamer2.transform.localPosition.z);
            roadGameObject.transform.localScale = new Vector3(6.13f, roadGameObject.transform.localScale.y, roadGameObject.transform.localScale.z);
        }
    }

    public void gamerPartChange()
    {
        // Only a and b alternate. Any other part type is left as it is, and neither visual is
        // toggled.
        if (partType == EnumPartType.a)
        {
            partType = EnumPartType.b;
        } else if (partType == EnumPartType.b)
        {
            partType = EnumPartType.a;
        }

        if (partType == EnumPartType.a)
        {
            // The newly shown part takes the position of the one being hidden.
            part_a.localPosition = part_b.localPosition;
            part_a.gameObject.SetActive(true);
            part_b.gameObject.SetActive(false);
        } else if (partType == EnumPartType.b)
        {
            part_b.localPosition = part_a.localPosition;
            part_a.gameObject.SetActive(false);
            part_b.gameObject.SetActive(true);
        }
    }
}
