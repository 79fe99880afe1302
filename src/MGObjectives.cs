/*
 * Keeps game objectives grouped by batting or bowling and lets other code reach them through a
 * static instance. Objectives are added per type, then recordUserBatScore asks each batting
 * objective to check itself for completion.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MGObjectives : MonoBehaviour
{
    public enum CCObjectTypes
    {
        Batting, Bowling
    }

    static MGObjectives instance;
    public Dictionary<CCObjectTypes, List<CCObjective>> dictObjectives = new Dictionary<CCObjectTypes, List<CCObjective>>();

    public MGObjectives()
    {
        // Each construction overwrites the shared reference, so Instance returns the most recently
        // constructed object.
        instance = this;
    }

    public void addObjective(CCObjectTypes type, CCObjective obj)
    {
        if (dictObjectives.ContainsKey(type))
        {
            dictObjectives[type].Add(obj);
        }
        else
        {
            dictObjectives.Add(type, new List<CCObjective>());
            dictObjectives[type].Add(obj);
        }
    }

    public static MGObjectives Instance { get { return instance; } }

    public List<CCObjective> getObjective(CCObjectTypes type)
    {
        // Indexing a type with no objectives added yet throws KeyNotFoundException rather than
        // returning an empty list.
        return dictObjectives[type];
    }

    public void recordUserBatScore()
    {
        // A type's list exists only after its first add, so with no batting objective there is
        // nothing to check.
        if (!dictObjectives.ContainsKey(CCObjectTypes.Batting))
        {
            return;
        }
        foreach (CCObjective objective in dictObjectives[CCObjectTypes.Batting])
        {
            objective.checkDone();
        }
    }

    public void recordUserBowlScore()
    {
    }
}
