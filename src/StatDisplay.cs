/*
 * Shows one stat as a number beside its icon, and takes the icon from the stat system in Awake.
 * While enabled it listens to Game.Instance.OnStatChanged. A change to its stat, or a SetValue
 * call, stores the target in trueValue and starts a coroutine that steps the text toward it,
 * drawing negative numbers in red.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using TMPro;

public class StatDisplay : MonoBehaviour
{
    [SerializeField]
    TextMeshPro textDisplay = default;
    [SerializeField]
    SpriteRenderer iconRenderer = default;
    [SerializeField]
    StatTypes statToListenTo = StatTypes.Happiness;

    /// <summary>
    /// Start point for the next animation. It is set to each new target at once, so an interrupted
    /// count restarts from the previous target, not from the number on screen.
    /// </summary>
    int lastAmount = 0;
    protected int trueValue = 0;

    private void OnEnable()
    {
        Game.Instance.OnStatChanged += StatChanged;
    }

    private void OnDisable()
    {
        Game.Instance.OnStatChanged -= StatChanged;
    }

    private void Awake()
    {
        iconRenderer.sprite = Game.Instance.FindStatSystem(statToListenTo).Icon;
    }

    void StatChanged(StatTypes type, int newAmount)
    {
        if (type == statToListenTo)
        {
            trueValue = newAmount;
            StartCoroutine(SetValueAsync(newAmount));
        }
    }

    public virtual void SetValue(int amt)
    {
        trueValue = amt;
        StartCoroutine(SetValueAsync(amt));
    }
    
    /// <summary>
    /// Halves the gap every 0.05 s until it is within 2, then snaps to amt: going from 0 to 100
    /// shows 50, 75, 87, 93, 96, 98, 100. Stops once a newer value has come.
    /// </summary>
    IEnumerator SetValueAsync(int amt)
    {
        int thisAmt = lastAmount;
        lastAmount = amt;
        while(Mathf.Abs(thisAmt - amt) > 2)
        {
            if (thisAmt < amt)
            {
                thisAmt += (amt - thisAmt) / 2;
            }
            if (thisAmt > amt)
            {
                thisAmt -= (thisAmt - amt) / 2;
            }
            textDisplay.text = thisAmt.ToString();
            textDisplay.color = thisAmt >= 0 ? Color.black: Color.red;
            yield return new WaitForSeconds(0.05f);
            // A different target means a newer coroutine is now running, so this one stops.
            if (trueValue != amt)
            {
                yield break;
            }
        }

        yield return null;
        if (trueValue != amt)
        {
            yield break;
        }
        textDisplay.text = amt.ToString();
        textDisplay.color = amt >= 0 ? Color.black: Color.red;
    }
}
