/*
 * Pairs conditions with a combining rule: VariableSystem.Evaluate needs every entry true under
 * All, and one true entry under AnyTrue.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class ConditionList
{
    [SerializeField]
    ConditionListLogicTypes logicType = default;
    [SerializeField]
    List<Condition> conditions = new List<Condition>();

    public ConditionListLogicTypes LogicType { get { return logicType; } }
    public List<Condition> Conditions { get { return conditions; } }

    public void InternalSetLogicType(ConditionListLogicTypes type)
    {
        logicType = type;
    }
}
