/*
 * Plain data holder for one enemy wave's settings: auto-properties only, with no logic or checks,
 * so numbers default to zero and EnemyGroup to null until assigned.
 */
using UnityEngine;
using System.Collections.Generic;

public class EnemyGroupList {


    public int EnemyCount
    {
        get;
        set;
    }

    public int PlaneNum
    {
        get;
        set;
    }
    public float RefreshTime
    {
        get;
        set;
    }
    public float PaoSpeed
    {
        get;
        set;
    }
    
    public int PaoNum
    {
        get;
        set;
    }
    public float Reload
    {
        get;
        set;
    }
    public float HealthAddition
    {
        get;
        set;
    }
    public float AttackAddition
    {
        get;
        set;
    }
    /// <summary>
    /// Callers must assign a dictionary before indexing it.
    /// </summary>
    public Dictionary<int,EnemyGroup> EnemyGroup
    {
        get;
        set;
    }
}
