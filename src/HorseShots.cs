/*
 * Holds an inspector-editable list of shot records, each giving a direction, position, angle and
 * power.
 */
using UnityEngine;
using System.Collections.Generic;

[System.Serializable]
public class ShotData
{
    public int      shotDirection;
    public float    position;
    public float    shotAngle;
    public float    shotPower;
}

public class HorseShots : MonoBehaviour
{
    public List<ShotData>       horseShots = new List<ShotData>();
}
