/*
 * Serializable record for one limited purchase entry: category, start and end time strings, term,
 * repeat flag, cost, container and present code IDs.
 */
using System;
using UnityEngine;

[System.Serializable]
public class CFixedPurchaseLimitedData {
    public const int NUM_PRESENT_CODE = 3;
    
    public int category;
    public string startTime;
    public string endTime;
    public int term;
    public bool repeatFlag;
    public int cost;
    public int container;
    public int[] arrayPresentCodeID ;

    //コンストラクタ
    public CFixedPurchaseLimitedData() {
        // Every new instance starts with NUM_PRESENT_CODE (3) zeroed IDs.
        arrayPresentCodeID = new int[NUM_PRESENT_CODE];
    }
}
//--------------------------- end of file ---------------------------
