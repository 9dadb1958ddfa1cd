using System;
using System.Collections.Generic;
using UnityEngine;

using EvklidFunctions;

public delegate void DrawFuncDelegat(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other);

public delegate Vector[] GetStandardPointsDelegat(ref Vector[][] parameters, GetObjectType[] types);

public delegate void InitFuncDelegat(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects);

/// <summary>
/// One construction: its result object, its input objects, and the functions that compute it.
/// </summary>
public class UpdateScriptSupport
{
    internal GameObject gameObject;
    internal DrawFuncDelegat draw;
    internal GetObjectType[] types;
    internal GetStandardPointsDelegat getStandardPoints;
    internal GetObjectType name;
    internal GameObject[] gameObjects;
    internal InitFuncDelegat init;
    internal Vector[][] parameters;
    internal object[] other;

    public UpdateScriptSupport(GameObject gameObject, DrawFuncDelegat draw, GetObjectType[] types, GetStandardPointsDelegat getStandardPoints, GetObjectType name, GameObject[] gameObjects, InitFuncDelegat init)
    {
        this.gameObject = gameObject;
        this.draw = draw;
        // Own copies: DrawMode.Finish clears the mode's arrays right after registering.
        this.types = (GetObjectType[])types.Clone();
        this.getStandardPoints = getStandardPoints;
        this.name = name;
        this.gameObjects = (GameObject[])gameObjects.Clone();
        this.init = init;
        parameters = new Vector[gameObjects.Length][];
    }
}

/// <summary>
/// Keeps every construction up to date: each frame it redraws them from their inputs' current
/// points, and removes those whose input was deleted.
/// </summary>
public class UpdateScript : MonoBehaviour
{
    private List<UpdateScriptSupport> supports = new List<UpdateScriptSupport>();

    /// <summary>
    /// Computes a new construction once; one whose init or draw throws has no result and is
    /// refused, its result object destroyed.
    /// </summary>
    public void Add(UpdateScriptSupport support)
    {
        try
        {
            ReadInputs(support);
            support.init(ref support.parameters, support.gameObject.GetComponent<LineRenderer>(), support.gameObject, support.types, ref support.other, support.gameObjects);
            Draw(support);
        }
        catch (Exception)
        {
            Destroy(support.gameObject);
            return;
        }
        supports.Add(support);
    }

    private void Update()
    {
        foreach (UpdateScriptSupport support in supports.ToArray())
        {
            // Deleting an input deletes what was built on it.
            if (support.gameObject == null || Array.Exists(support.gameObjects, input => input == null))
            {
                Destroy(support.gameObject);
                supports.Remove(support);
                continue;
            }
            ReadInputs(support);
            try
            {
                Draw(support);
            }
            catch (Exception)
            {
                // Without a result this frame the construction stays as it was.
            }
        }
    }

    private void ReadInputs(UpdateScriptSupport support)
    {
        for (int i = 0; i < support.gameObjects.Length; i++)
        {
            support.parameters[i] = support.gameObjects[i].GetComponent<WhatIsThat>().standardPoints;
        }
    }

    private void Draw(UpdateScriptSupport support)
    {
        LineRenderer lineRenderer = support.gameObject.GetComponent<LineRenderer>();
        support.draw(ref support.parameters, lineRenderer, support.gameObject, support.types, ref support.other);
        // The drawn line is baked into the collider, so that a click can pick it.
        if (lineRenderer != null)
        {
            Mesh mesh = new Mesh();
            lineRenderer.BakeMesh(mesh);
            support.gameObject.GetComponent<MeshCollider>().sharedMesh = mesh;
        }
        WhatIsThat whatIsThat = support.gameObject.GetComponent<WhatIsThat>();
        whatIsThat.what = support.name;
        whatIsThat.standardPoints = support.getStandardPoints(ref support.parameters, support.types);
    }
}
