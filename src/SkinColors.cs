/*
 * Holds the editable list of colours that SkinColor indexes by a 1-based number.
 */
using System.Collections.Generic;
using UnityEngine;

public class SkinColors : MonoBehaviour
{
    public List<Color> Colors = new List<Color>();
}
