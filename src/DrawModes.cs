/*
 * BaseMode is a tool base whose methods do nothing; DrawMode turns left clicks into a
 * construction. Each click picks one object of the type expected at slot now, records its kind and
 * standard points, and advances. After n picks the mode hands the UpdateScript its draw, init and
 * getStandardPoints delegates, the picks, and a fresh renderer or point, then resets. Subclasses
 * fix the expected types and result in the constructor and override the three delegates. There,
 * parameters[i] holds the standard points of the i-th pick, and init may add slots for derived
 * values.
 */
using System;
using EvklidFunctions;
using UnityEngine;

public class BaseMode
{
    protected CoordsTransformator coordsTransformator;
    protected PointGetter pointGetter;
    public BaseMode()
    {
        coordsTransformator = new CoordsTransformator();
        pointGetter = new PointGetter();
    }
    public virtual void Finish()
    {
    }

    public virtual void Update()
    {
    }
}

public class DrawMode : BaseMode
{
    protected int n;
    protected DrawerLobachevskiy drawerLobachevskiy;
    private bool canTwice;
    private GetObjectType name;
    protected DrawerEvklid drawerEvklid;
    protected UpdateScript script;
    /// <summary>
    /// Index of the next pick, from 0 up to n; Finish sets it back to 0.
    /// </summary>
    private int now;
    protected GetObjectType[] types;
    private GameObject lineRendererOriginal;
    private Transform lineRendererContainerTransform;
    /// <summary>
    /// Jagged: one array of standard points per pick, null until that slot is filled.
    /// </summary>
    protected Vector[][] parameters;
    protected GameObject[] gameObjects;
    private ObjectsGetter objectsGetter;
    private GetObjectType[] GetObjectTypes;
    public override void Update()
    {
        if (!Input.GetMouseButtonDown(0))
        {
            return;
        }
        GameObject go;
        bool success;
        go = objectsGetter.getOne(Input.mousePosition, GetObjectTypes[now],out success);
        if (!success)
        {
            return;
        }
        
        // The expected type is a flag set. When no object was found and the slot accepts points, a
        // point is taken from pointGetter instead.
        if (go == null && (GetObjectTypes[now] & GetObjectType.point) == GetObjectType.point)
        {
            go = pointGetter.get(Input.mousePosition, true);
        }
        if (go == null)
        {
            return;
        }
        gameObjects[now] = go;

        WhatIsThat whatIsThat = go.GetComponent<WhatIsThat>();
        Vector[] tempParameters = whatIsThat.standardPoints;
        types[now] = whatIsThat.what;
        if (types[now] == GetObjectType.point)
        {
            go.GetComponent<SelectPoint>().Select();
        }
        // Unless repeats are allowed, the pick is dropped without advancing now when it matches an
        // earlier slot. A match needs the new type to contain every flag of the earlier slot's
        // type, the same number of standard points, and each point within 1e-4 per coordinate.
        if (!canTwice)
        {
            for (int i = 0; i < now; i++)
            {
                if ((types[now] & types[i]) == types[i])
                {
                    bool flag = true;
                    if (parameters[i].Length == tempParameters.Length)
                    {
                        for (int j = 0; j < tempParameters.Length; j++)
                        {
                            if (!drawerEvklid.IsSmall(parameters[i][j] - tempParameters[j]))
                            {
                                flag = false;
                                break;
                            }
                        }
                        if (flag)
                        {
                            return;
                        }
                    }
                }
            }
        }

        parameters[now] = tempParameters;
        now += 1;
        // The last pick registers the construction and resets the mode for the next one.
        if (now == n)
        {
            AddToUpdateScript();
            Finish();
        }
    }

    protected void AddToUpdateScript()
    {
        
        
        UpdateScriptSupport obj;
        if (name == GetObjectType.point)
        {
            // A point result gets a non-movable point object created at (0, -100); any other
            // result gets a cloned line renderer.
            obj = new UpdateScriptSupport(pointGetter.create(new Vector3(0f, -100f, 0f), CanMove.not), draw, types, getStandardPoints, name, gameObjects, init);
        }
        else
        {
            obj = new UpdateScriptSupport(getNewLineRenderer(), draw, types, getStandardPoints, name, gameObjects, init);
        }
        script.Add(obj);
    }

    public override void Finish()
    {
        // Slots with stored points were picked, so their objects are deselected if they carry a
        // SelectPoint.
        for (int i = 0; i < n; i++)
        {
            if (parameters[i] != null)
            {
                SelectPoint sp = gameObjects[i].GetComponent<SelectPoint>();
                if (sp != null)
                {
                    sp.DeSelect();
                }
            }
            parameters[i] = null;
            gameObjects[i] = null;
        }
        now = 0;
    }

    protected GameObject getNewLineRenderer()
    {
        // Clones the template found at "Objects/LineRenderer" at the origin, parented to the
        // container transform.
        return UnityEngine.Object.Instantiate(lineRendererOriginal, Vector3.zero, Quaternion.identity, lineRendererContainerTransform);
    }

    public virtual void draw(ref Vector[][] parameters, LineRenderer lineRenderer, GameObject gameObject, GetObjectType[] types, ref object[] other)
    {
        Debug.LogError("Draw method must be overrided!");
    }

    public virtual void init(ref Vector[][] parameters, LineRenderer lineRenderer,GameObject gameObject, GetObjectType[] types, ref object[] other, GameObject[] gameObjects)
    {
    }

    protected virtual Vector[] getStandardPoints(ref Vector[][] parameters, GetObjectType[] types)
    {
        Debug.LogError("GetStandardPoints method must be overrided!");
        return null;
    }

    public DrawMode(GetObjectType[] getObjectTypes, GetObjectType name, bool canTwice = false)
    {
        n = getObjectTypes.Length;
        this.name = name;
        this.canTwice = canTwice;
        GetObjectTypes = getObjectTypes;
        now = 0;
        parameters = new Vector[n][];
        for (int i = 0; i < n; i++)
        {
            parameters[i] = null;
        }
        objectsGetter = new ObjectsGetter();
        // The constructor looks these scene objects up by path, so they must exist whenever a mode
        // is created.
        lineRendererContainerTransform = GameObject.Find("Containers/LineRenderer").GetComponent<Transform>();
        lineRendererOriginal = GameObject.Find("Objects/LineRenderer");
        drawerEvklid = new DrawerEvklid();
        drawerLobachevskiy = new DrawerLobachevskiy();
        script = GameObject.Find("MyUpdater").GetComponent<UpdateScript>();
        types = new GetObjectType[n];
        gameObjects = new GameObject[n];
    }
}
