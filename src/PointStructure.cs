/*
 * A tree node holding a position, an integer id and a list of children, which only the
 * two-argument constructor creates.
 */
using System.Collections.Generic;
using UnityEngine;

public class PointStructure : MonoBehaviour
{
    public List<PointStructure> children;
    public Vector3 point;
    public int id;
    public PointStructure()
    {

    }
    public PointStructure(Vector3 Point, int ID)
    {

        point = Point;
        id = ID;
        children = new List<PointStructure>();


    }
}
