/*
 * An empty MonoBehaviour: it has no fields and handles no messages.
 */
using UnityEngine;

public class CanvasAlpha : MonoBehaviour
{
}
