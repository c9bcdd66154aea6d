/*
 * Lays out one pooled barrier row and reports the first hit on it. prepeareDesign hides every
 * child under "0" and "overlay", then shows one a_ or b_ part and one 1_ or 2_ overlay per lane,
 * 1.6 apart. barrierPartHit passes a hit to MainControls.barrierHitControl at most once, until
 * prepeareDesign or continueGame clears hitisOk.
 */
using UnityEngine;

public class Barrier : MonoBehaviour {

    public MainControls mainControls;
    public EnumGameType gameType;
    public EnumPartType[] partTypes;
    public bool[] partChange;

    public float start_x = 0;

    /// <summary>
    /// Latch that turns repeated trigger hits on this barrier into a single report.
    /// </summary>
    private bool hitisOk = false;

    public bool extraFeature = false;

    public void prepeareDesign()
    {
        gameObject.SetActive(true);
        hitisOk = false;

        int a_index = 0;
        int b_index = 0;
        start_x = 0;
        if (gameType == EnumGameType.game_double)
        {
            start_x = 0;
        } else if (gameType == EnumGameType.game_trible)
        {
            start_x = -0.9f;
        }
        

        // Everything is hidden first, so parts left active from this row's previous use in the
        // pool don't show.
        foreach (Transform child in gameObject.transform.Find("0"))
        {
            child.gameObject.SetActive(false);
        }
        foreach (Transform child in gameObject.transform.Find("overlay"))
        {
            child.gameObject.SetActive(false);
        }

        for (int i = 0; i < partTypes.Length; i++)
        {
            EnumPartType pt = partTypes[i];
            if (pt == EnumPartType.a)
            {
                // Each type has its own counter, so the n-th a part uses child a_n whatever its
                // lane. In triple mode with lanes a, b, a this shows a_0 at x -0.9, b_0 at 0.7 and
                // a_1 at 2.3.
                Transform part = gameObject.transform.Find("0/a_" + a_index);
                part.localPosition = new Vector3(start_x + (1.6f * i), 0, 0);
                part.gameObject.SetActive(true);
                a_index++;
            }
            if (pt == EnumPartType.b)
            {
                Transform part = gameObject.transform.Find("0/b_" + b_index);
                part.localPosition = new Vector3(start_x + (1.6f * i), 0, 0);
                part.gameObject.SetActive(true);
                b_index++;
            }
        }


        float overlay_start_x = 0;
        int overlayNormalPlace = 0;
        int overlayCngPlace = 0;
        if (gameType == EnumGameType.game_double)
        {
            overlay_start_x = -0.5f;
        }
        else if (gameType == EnumGameType.game_trible)
        {
            overlay_start_x = -1.3f;
        }

        gameObject.transform.Find("overlay").gameObject.SetActive(true);
        for (int i = 0; i < partChange.Length; i++)
        {
            bool isChange = partChange[i];
            // Unchanged lanes use the 1_ overlays and changed lanes the 2_ overlays, each with its
            // own counter. Only x is moved, so the authored y and z are kept.
            if (isChange == false)
            {
                Transform part = gameObject.transform.Find("overlay/1_" + overlayNormalPlace);
                part.localPosition = new Vector3(overlay_start_x + (1.6f * i), part.localPosition.y, part.localPosition.z);
                part.gameObject.SetActive(true);
                overlayNormalPlace++;
            }
            else
            {
                Transform part = gameObject.transform.Find("overlay/2_" + overlayCngPlace);
                part.localPosition = new Vector3(overlay_start_x + (1.6f * i), part.localPosition.y, part.localPosition.z);
                part.gameObject.SetActive(true);
                overlayCngPlace++;
            }
        }
    }


    public void barrierPartHit(int hitIndex)
    {
        

        print("hitts :" + hitisOk);
        if (!hitisOk)
        {
            mainControls.barrierHitControl(gameObject.GetComponent<Barrier>(), hitIndex);
            hitisOk = true;
        }
    }

    public void continueGame()
    {
        hitisOk = false;
    }
}
