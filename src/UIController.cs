/*
 * Its one static int belongs to the type rather than any instance, so scene loads keep it.
 */
using UnityEngine;

public class UIController : MonoBehaviour
{
    public static int SelectedMissionMode;
}
