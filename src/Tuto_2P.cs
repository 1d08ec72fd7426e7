/*
 * Empty component with no fields or behavior of its own.
 */
using UnityEngine;

public class Tuto_2P : MonoBehaviour {
}
