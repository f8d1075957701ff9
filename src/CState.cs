/*
 * An empty generic MonoBehaviour that adds no members of its own.
 */
using UnityEngine;

public class CState<T> : MonoBehaviour
{
}
