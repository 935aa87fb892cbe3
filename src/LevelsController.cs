/*
 * Holds per-level inspector data. Each array is indexed by level number minus one, so element 0
 * serves level 1, as InGame reads them.
 */
using UnityEngine;

public class LevelsController : MonoBehaviour
{
    [System.Serializable]
    public class SurvivalEnemy
    {
        public int AEnemyCount;
        public int BEnemyCount;
        public int CEnemyCount;
        public int DEnemyCount;
    }

    public SurvivalEnemy[] EnemyList;
    public int[] totalTarget;
    public int[] totalAttackingTarget;
    public int[] Target;
    public int[] FrontEnemyAttackers;
    public int[] FrontEnemyAttackers_Timer;
    public int[] totalTimer;
}
