/*
 * A single static flag, dropped, shared by all code without an instance.
 */
using UnityEngine;

public class Dropper : MonoBehaviour
{
    public static bool dropped;
}
