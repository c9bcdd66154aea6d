/*
 * Decides whether the next barrier gets the extra feature. Calls 1–6 never do. From call 7 the
 * chance starts at 30 in 101 and rises 10 points per call. Call 12 always does, and any yes resets
 * the counter.
 */
using UnityEngine;

public class ExtraFeatureBarrier {

    int count;
    int extraBegin;
    int extraEnd;
    int per;
    int perAdd;

    public void settings()
    {
        count = 0;
        extraBegin = 7;
        extraEnd = 12;
        per = 20;
        perAdd = 10;
    }
    
    public bool isNextFeature()
    {
        count++;

        bool isFeature = false;
        if (count >= extraBegin)
        {
            per += perAdd;
            int roll = Random.Range(0, 101);
            if (roll < per)
            {
                isFeature = true;
            }
        }

        if (count == extraEnd)
        {
            isFeature = true;
        }

        if (isFeature)
        {
            this.settings();
        }

        return isFeature;

    }
}
