/*
 * Combines the world bounds of every renderer in this object's hierarchy into one box. In the
 * editor the gizmo callbacks rebuild the box and draw it, and optionally each renderer's own box,
 * as wire cubes or spheres. In play mode Update rebuilds it and hands each box that is in the
 * camera frustum to IPLinesPro.Box, keeping the returned objects in a list whose renderers follow
 * drawInGame. OnGUI labels the box centre with its values.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class IPBoundingBox : MonoBehaviour
{
    public enum Mode { BBox, Sphere, Both }
    public Mode DrawShape;
    public bool drawIt = true;
    public bool ShowCenter;
    public Color boundColor = Color.yellow;
    public Color boundColorSelected = Color.red;
    public bool boundsInChildren = true;
    public Color boundColorChildren = Color.green;
    public bool showData = false;
    public bool drawInGame = true;
    public Color boundColorPlayMode = Color.red;
    public float width = 1;

    /// <summary>
    /// Slot 0 holds the combined box and later slots hold one box per renderer; entries can be
    /// null.
    /// </summary>
    List<GameObject> BoxObjects = new List<GameObject>();

    void Start()
    {
        foreach (Transform t in transform)
        {
            NumberOfChilds++;
        }
    }

    Vector3 topFrontLeft;
    Vector3 topFrontRight;
    Vector3 topBackLeft;
    Vector3 topBackRight;
    Vector3 bottomFrontLeft;
    Vector3 bottomFrontRight;
    Vector3 bottomBackLeft;
    Vector3 bottomBackRight;

    /// <summary>
    /// Written by the gizmo and Update passes and read by OnGUI, so the label shows whatever the
    /// last pass left.
    /// </summary>
    Bounds bounds;

    int NumberOfChilds;

    void Update()
    {
        bool _encapsulate = false;
        int _slot = 0;
        // Bounds is not reset here, because the first renderer found overwrites min and max. A
        // false result means no renderer exists anywhere below, and no combined box is drawn.
        if (DrawBoundWithChildren(transform, ref _encapsulate, ref _slot))
        {
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            if (GeometryUtility.TestPlanesAABB(planes, bounds))
            {
                // The per-renderer slots are filled first, so slot 0 may already be a null padding
                // entry; then the else branch passes null.
                if (BoxObjects.Count == 0) BoxObjects.Add(IPLinesPro.Box(bounds, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive));
                else BoxObjects[0] = IPLinesPro.Box(bounds, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive, BoxObjects[0]);
            }
        }

        if (!drawInGame)
        {
            foreach (GameObject o in BoxObjects)
            {
                // The null check skips padding slots and destroyed objects.
                if (o && o.GetComponent<Renderer>().enabled) o.GetComponent<Renderer>().enabled = false;
            }
        }
        else
        {
            foreach (GameObject o in BoxObjects)
            {
                if (o && !o.GetComponent<Renderer>().enabled) o.GetComponent<Renderer>().enabled = true;
            }
        }
    }

    void OnGUI()
    {
        if (!drawInGame) return;

        if (!enabled) return;

        if (showData)
        {
            Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
            if (GeometryUtility.TestPlanesAABB(planes, bounds))
            {
                Vector2 po = Camera.main.WorldToScreenPoint(bounds.center);
                // Screen points count y from the bottom while GUI rects count from the top.
                po.y = Screen.height - po.y;
                Vector2 size = GUI.skin.label.CalcSize(new GUIContent(bounds.ToString()));
                // Centred under the box centre: a 120 px label at x 400 starts at 340, 4 px lower.
                GUI.Label(new Rect(po.x - size.x / 2, po.y + 4, size.x, size.y), bounds.ToString());
            }
        }
    }

    void OnDrawGizmosSelected()
    {
        if (!drawIt) return;
        if (!enabled) return;

        // With no renderer found, bounds stays zero and the centre lines collapse at the world
        // origin.
        bounds = new Bounds();
        bool encapsulate = false;
        if (GetBoundWithChildren(transform, ref encapsulate))
        {
            Gizmos.color = boundColorSelected;
            if (DrawShape == Mode.BBox) Gizmos.DrawWireCube(bounds.center, bounds.size);
            else if (DrawShape == Mode.Sphere) Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
            else
            {
                Gizmos.DrawWireCube(bounds.center, bounds.size);
                // The radius is the half-diagonal, so extents (1, 2, 2) give 3 and the sphere
                // passes through the box corners.
                Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
            }
        }

        if (ShowCenter)
        {
			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(bounds.min.x, bounds.center.y, bounds.center.z), new Vector3(bounds.max.x, bounds.center.y, bounds.center.z));

			Gizmos.color = Color.green;
			Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.min.y, bounds.center.z), new Vector3(bounds.center.x, bounds.max.y, bounds.center.z));

			Gizmos.color = Color.blue;
			Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.center.y, bounds.min.z), new Vector3(bounds.center.x, bounds.center.y, bounds.max.z));
        }
    }

    void OnDrawGizmos()
    {
        if (!drawIt) return;
        if (!enabled) return;

        bounds = new Bounds();
        bool encapsulate = false;
        if (GetBoundWithChildren(transform, ref encapsulate))
        {
            Gizmos.color = boundColor;
            if (DrawShape == Mode.BBox) Gizmos.DrawWireCube(bounds.center, bounds.size);
            else if (DrawShape == Mode.Sphere) Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
            else
            {
                Gizmos.DrawWireCube(bounds.center, bounds.size);
                Gizmos.DrawWireSphere(bounds.center, bounds.extents.magnitude);
            }
        }

        if (ShowCenter)
        {
			Gizmos.color = Color.red;
			Gizmos.DrawLine(new Vector3(bounds.min.x, bounds.center.y, bounds.center.z), new Vector3(bounds.max.x, bounds.center.y, bounds.center.z));

			Gizmos.color = Color.green;
			Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.min.y, bounds.center.z), new Vector3(bounds.center.x, bounds.max.y, bounds.center.z));

			Gizmos.color = Color.blue;
			Gizmos.DrawLine(new Vector3(bounds.center.x, bounds.center.y, bounds.min.z), new Vector3(bounds.center.x, bounds.center.y, bounds.max.z));
        }
    }

    /// <summary>
    /// Depth-first over the whole hierarchy; encapsulate tells whether a renderer has set bounds
    /// yet. Boxes min (0,0,0) max (1,1,1) then min (2,-1,0) max (3,0,1) combine to min (0,-1,0) max
    /// (3,1,1).
    /// </summary>
    bool GetBoundWithChildren(Transform transform, ref bool encapsulate)
    {
        Bounds newBounds;
        bool res = false;
        if (transform.gameObject.GetComponent<Renderer>() != null)
        {
            newBounds = transform.gameObject.GetComponent<Renderer>().bounds;
            if (encapsulate)
            {
                bounds.Encapsulate(newBounds.min);
                bounds.Encapsulate(newBounds.max);
            }
            else
            {
                bounds.min = newBounds.min;
                bounds.max = newBounds.max;
                encapsulate = true;
            }
            res = true;
            // Draws every renderer's own box, including this object's.
            if (boundsInChildren)
            {
                Gizmos.color = boundColorChildren;
                if (DrawShape == Mode.BBox) Gizmos.DrawWireCube(newBounds.center, newBounds.size);
                else if (DrawShape == Mode.Sphere) Gizmos.DrawWireSphere(newBounds.center, newBounds.extents.magnitude);
                else
                {
                    Gizmos.DrawWireCube(newBounds.center, newBounds.size);
                    Gizmos.DrawWireSphere(newBounds.center, newBounds.extents.magnitude);
                }
            }
        }

        foreach (Transform t in transform)
        {
            // True when this node or any descendant has a renderer.
            if (GetBoundWithChildren(t, ref encapsulate)) res = true;
        }

        return res;
    }

    /// <summary>
    /// Builds the same combined bounds as GetBoundWithChildren, but creates line boxes in play mode
    /// instead of gizmos; i carries the slot counter through the recursion.
    /// </summary>
    bool DrawBoundWithChildren(Transform transform, ref bool encapsulate, ref int i)
    {
        Bounds newBounds;
        bool res = false;
        if (transform.gameObject.GetComponent<Renderer>() != null)
        {
            newBounds = transform.gameObject.GetComponent<Renderer>().bounds;
            if (encapsulate)
            {
                bounds.Encapsulate(newBounds.min);
                bounds.Encapsulate(newBounds.max);
            }
            else
            {
                bounds.min = newBounds.min;
                bounds.max = newBounds.max;
                encapsulate = true;
            }
            res = true;
            if (boundsInChildren)
            {
                // Each renderer takes the next slot after the combined box, depth-first, whether
                // or not its box is in view, so every node keeps its own entry. An entry stays
                // empty until its box is first in view.
                i++;
                Plane[] planes = GeometryUtility.CalculateFrustumPlanes(Camera.main);
                if (GeometryUtility.TestPlanesAABB(planes, newBounds))
                {
                    while (BoxObjects.Count <= i) BoxObjects.Add(null);
                    BoxObjects[i] = IPLinesPro.Box(newBounds, boundColorPlayMode, width, TypeLine.Strip, BehaviorLine.Interactive, BoxObjects[i]);
                }
            }
        }
        foreach (Transform t in transform)
        {
            if (DrawBoundWithChildren(t, ref encapsulate, ref i)) res = true;
        }

        return res;
    }
}
