/*
 * Passes a SpellEffectEnded call on to handler; with no handler set, nothing happens.
 */
using System;
using UnityEngine;

public class SpellEffectEndedListener : MonoBehaviour
{
    public Action handler;

    protected void SpellEffectEnded()
    {
        if (handler != null)
        {
            handler();
        }
    }
}
