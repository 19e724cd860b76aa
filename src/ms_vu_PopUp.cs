/*
 * Declares an empty MonoBehaviour with no fields or messages.
 */
using UnityEngine;

public class ms_vu_PopUp : MonoBehaviour
{
}
