/*
 * Serializable gameplay tuning numbers loaded from JSON: the perfect-tap time threshold, the
 * save-progress cost, and endless-mode coin rewards and a per-checkpoint value.
 */
using UnityEngine;
using System;

[System.Serializable]
public class GameplayConfiguration
{
    [SerializeField]
    public float perfectTimeTreshold;
    [SerializeField]
    public int saveProgressCost;
    [SerializeField]
    public int endlessBaseCoinReward;
    [SerializeField]
    public int endlessIncrementalCoinReward;
    [SerializeField]
    public int endlessMonssisPerCheckpoint;
}
