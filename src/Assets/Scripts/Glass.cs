/*
 * Carries one public speed value, set on its scene object.
 */
using UnityEngine;

public class Glass : MonoBehaviour
{
    public float speed;
}
