/*
 * Empty serializable class with no fields, so it stores no data.
 */
using UnityEngine;

[System.Serializable]
public class Behave {
}
