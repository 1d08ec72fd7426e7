/*
 * Adds no behaviour; attaching it only puts this component type on a GameObject.
 */
using UnityEngine;

public class EmptyBehaviour : MonoBehaviour {
}
