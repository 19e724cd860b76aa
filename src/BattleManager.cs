/*
 * Battle state: current battle number plus active skill counters and a flag.
 */
using UnityEngine;

public class BattleManager : MonoBehaviour
{
    public int game_currentBattle;
    public int skillActive_Invulnerability;
    public int skillActive_RoyalGuard;
    public bool skillActive_LifeRestoration;
}
