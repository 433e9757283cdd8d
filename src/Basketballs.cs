using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// A ball set: the pool of balls a shooter fires, each inactive until shot.
/// </summary>
public class Basketballs : MonoBehaviour
{
	public List<GameObject> basketballs = new List<GameObject>();
}
