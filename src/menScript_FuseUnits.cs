/*
 * Fuse menu that collects ingredient units in the order they are added; Awake makes the instance
 * reachable through self.
 */
using UnityEngine;
using System.Collections.Generic;

public class menScript_FuseUnits : MonoBehaviour
{
    public static menScript_FuseUnits self;
    public List<monsterUnit> ingredients = new List<monsterUnit>();

    void Awake()
    {
        self = this;
    }

    public void AddIngredient(monsterUnit unit)
    {
        ingredients.Add(unit);
    }
}
