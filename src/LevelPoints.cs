/*
 * An empty MonoBehaviour: it declares no fields, methods or messages, so attaching it adds no
 * behaviour.
 */
using UnityEngine;

public class LevelPoints : MonoBehaviour
{
}
