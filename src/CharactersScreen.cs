/*
 * Holds the character screen's dragged-unit object, set when the scene is built.
 */
using UnityEngine;

public class CharactersScreen : MonoBehaviour
{
    public GameObject dragbleUnit;
}
