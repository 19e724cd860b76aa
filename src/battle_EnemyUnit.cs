/*
 * Enemy unit holding a reference to its battle manager.
 */
using UnityEngine;

public class battle_EnemyUnit : MonoBehaviour
{
    public BattleManager BATTLEmanager;
}
