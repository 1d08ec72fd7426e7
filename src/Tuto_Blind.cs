/*
 * Empty MonoBehaviour that adds no fields or logic.
 */
using UnityEngine;

public class Tuto_Blind : MonoBehaviour {
}
