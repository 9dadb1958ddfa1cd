using System;
using UnityEngine;

using EvklidFunctions;

/// <summary>
/// The kinds of objects a click may pick; modes combine them with | to accept several.
/// </summary>
[Flags]
public enum GetObjectType
{
    point = 1,
    circle = 2,
    arc = 4,
    section = 8,
    line = 16,
    ray = 32,
    any = point | circle | arc | section | line | ray
}

[Flags]
public enum CanMove
{
    yes = 1,
    not = 2,
    any = yes | not
}

/// <summary>
/// On every object a click can pick: what it is, the points that define it, and whether it may be
/// dragged.
/// </summary>
public class WhatIsThat : MonoBehaviour
{
    public GetObjectType what;
    public Vector[] standardPoints;
    public CanMove canMove;
}
