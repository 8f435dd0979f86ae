/*
 * Ordered assignments; VariableSystem.Evaluate applies them first to last, so later ones see
 * earlier results.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class VariableAssignmentList
{
    [SerializeField]
    List<VariableAssignment> assignments = new List<VariableAssignment>();

    public List<VariableAssignment> Assignments { get { return assignments; } }
}
