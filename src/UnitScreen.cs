/*
 * Unit screen with its back button and a static, shared UNIT_ID.
 */
using UnityEngine;

public class UnitScreen : MonoBehaviour
{
    public static int UNIT_ID;
    public GameObject backButton;
}
