/*
 * Component holding an integer index, which stays -1 until it is assigned.
 */
using UnityEngine;

public class HasIndex : MonoBehaviour {

	public int index = -1;
}
