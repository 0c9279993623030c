using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Boo.Lang;
using UnityEngine;
using UnityScript.Lang;

/// <summary>
/// The office's walk graph from the "map" table: each node has a location and links to other nodes,
/// and a link goes both ways.
/// </summary>
[Serializable]
public class JMap : MonoBehaviour
{
    Hashtable pNodes;

    /// <summary>A Hashtable with "name", "loc" (a Vector3) and "links" (a list of node names).</summary>
    public virtual Hashtable GetNode(string nodeName)
    {
        if (pNodes == null)
            LoadMap();
        Hashtable node = (Hashtable) pNodes[nodeName];
        if (node == null)
            throw new ArgumentException("no map node " + nodeName);
        return node;
    }

    void LoadMap()
    {
        pNodes = new Hashtable();
        Hashtable rows = JFunc.GetTable("map");
        foreach (DictionaryEntry entry in rows)
        {
            Hashtable row = (Hashtable) entry.Value;
            Vector3 loc = new Vector3(UnityBuiltins.parseFloat((string) row["x"]), UnityBuiltins.parseFloat((string) row["y"]), UnityBuiltins.parseFloat((string) row["z"]));
            pNodes[entry.Key] = new Hash { { "name", entry.Key }, { "loc", loc }, { "links", new List<string>() } };
        }
        foreach (DictionaryEntry entry in rows)
            foreach (string link in ((string) ((Hashtable) entry.Value)["links"]).Split(','))
            {
                ((List<string>) GetNode((string) entry.Key)["links"]).Add(link);
                ((List<string>) GetNode(link)["links"]).Add((string) entry.Key);
            }
    }

    /// <summary>
    /// The nodes along the shortest path, after fromNode up to and including toNode; empty when they
    /// are the same node. An unreachable node is an error.
    /// </summary>
    public virtual UnityScript.Lang.Array FindPath(string fromNode, string toNode)
    {
        Hashtable distance = new Hashtable { { fromNode, 0f } };
        Hashtable previous = new Hashtable();
        List<string> open = new List<string> { fromNode };
        while (open.Count > 0)
        {
            string nearest = open.OrderBy(n => (float) distance[n]).First();
            if (nearest == toNode)
                break;
            open.Remove(nearest);
            Hashtable node = GetNode(nearest);
            foreach (string link in (List<string>) node["links"])
            {
                float through = (float) distance[nearest] + ((Vector3) GetNode(link)["loc"] - (Vector3) node["loc"]).magnitude;
                if (distance.ContainsKey(link) && (float) distance[link] <= through)
                    continue;
                distance[link] = through;
                previous[link] = nearest;
                if (!open.Contains(link))
                    open.Add(link);
            }
        }
        if (!distance.ContainsKey(toNode))
            throw new ArgumentException("no path from " + fromNode + " to " + toNode);
        List<Hashtable> steps = new List<Hashtable>();
        for (string step = toNode; step != fromNode; step = (string) previous[step])
            steps.Insert(0, GetNode(step));
        UnityScript.Lang.Array path = new UnityScript.Lang.Array();
        foreach (Hashtable step in steps)
            path.Add(step);
        return path;
    }

    public virtual Vector3[] PathToITweenPath(UnityScript.Lang.Array path)
    {
        Vector3[] points = new Vector3[path.length];
        for (int i = 0; i < path.length; i++)
            points[i] = (Vector3) ((Hashtable) path[i])["loc"];
        return points;
    }
}
