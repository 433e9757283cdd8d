/*
 * Palette of hair colors; HairColor indexes it with a 1-based number.
 */
using UnityEngine;
using System.Collections.Generic;

public class HairColors : MonoBehaviour
{
    public List<Color>  Colors = new List<Color>();
}
