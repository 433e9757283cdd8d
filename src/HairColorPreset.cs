/*
 * Default 1-based hair color index, used when no saved choice exists.
 */
using UnityEngine;

public class HairColorPreset : MonoBehaviour
{
    public int          hairColorPreset = 1;
}
