/*
 * Declares option enums in the AstarClasses namespace, plus a pair struct holding a Transform and
 * an int key. The enums carry no explicit values, so each member's number is its position,
 * starting at 0.
 */
using UnityEngine;
using System.Timers;

namespace AstarClasses
{
    public enum CoordinateSystem
    {
        LeftHanded,
        RightHanded
    }
    public enum IsNeighbour
    {
        Eight,
        Four
    }
    public enum PhysicsType
    {
        OverlapSphere,
        TouchSphere,
        TouchCapsule,
        Raycast
    }
    public enum Simplify
    {
        None, Full, Simple
    }
    public enum Height
    {
        Flat,
        Terrain,
        Raycast
    }
    public enum Formula
    { HG, H, G }
    public enum GridGenerator
    {
        Grid, Texture, Mesh, Bounds, List, Procedural
    }
    public enum DebugMode
    {
        Areas,
        Angles,
        H,
        G,
        F
    }
    public enum LinkType
    { Link, NodeDisabler, NodeEnabler, Disabler }

    public enum MeshNodePosition
    { Edge, Center }
    public enum UpDown
    {
        Up, Down
    }
}
namespace UnityEngine
{
    /// <summary>
    /// Declared inside UnityEngine, so any file with using UnityEngine sees this type without
    /// another using.
    /// </summary>
    public struct KeyTransformPair
    {
        public Transform t;
        public int k;
    }
}
