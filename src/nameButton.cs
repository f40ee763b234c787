/*
 * Clickable buttons that fade between colours on hover and, on release, step or reroll chosen name
 * segments held by the nameManager. Awake stores the resting colour and finds the manager by
 * object name. Mouse enter and exit start ColourChange coroutines and mouse down shows clickState.
 * Mouse up restores overState and applies buttonFunction to each index in nameSegments.
 */
using System;
using System.Collections;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;


[Serializable]
public enum ButtonFunction : int
{
    cycleForward = 0,
    cycleBackward = 1, cycleRandom = 2,
}

[Serializable]
public class nameButtons : MonoBehaviour
{
    public nameManager nameScript;
    /// <summary>
    /// Segment indexes into nameManager's nameArray; each listed segment is changed once per click.
    /// </summary>
    public int[] nameSegments;
    public ButtonFunction buttonFunction;
    private Color offState;
    public Color overState;
    public Color clickState;
    private string buttonState;
    public float fadeTime;

    public nameButtons()
    {
        this.fadeTime = 0.25f;
    }

    public  void Awake()
    {
        this.offState = this.GetComponent<Renderer>().material.color;
        // The scene needs an active object named nameManager; Find returns null otherwise.
        this.nameScript = (nameManager) GameObject.Find("nameManager").GetComponent("nameManager");
    }

    public  void OnMouseEnter()
    {
        base.StartCoroutine(this.ColourChange("Over"));
    }

    public  void OnMouseExit()
    {
        base.StartCoroutine(this.ColourChange("Off"));
    }

    public  void OnMouseDown()
    {
        this.GetComponent<Renderer>().material.color = this.clickState;
    }

    /// <summary>
    /// Blends from whatever colour is current, such as clickState, toward the target over fadeTime;
    /// a state other than "Over" or "Off" leaves the colour alone but still waits out the time.
    /// </summary>
    public  IEnumerator ColourChange(object _buttonStates)
    {
        Color currentColor = this.GetComponent<Renderer>().material.color;
        float timeLeft = this.fadeTime;
        while (timeLeft > 0f)
        {
            if (RuntimeServices.EqualityOperator(_buttonStates, "Over"))
            {
                this.GetComponent<Renderer>().material.color = Color.Lerp(currentColor, this.overState, (this.fadeTime - timeLeft) / this.fadeTime);
            }
            if (RuntimeServices.EqualityOperator(_buttonStates, "Off"))
            {
                this.GetComponent<Renderer>().material.color = Color.Lerp(currentColor, this.offState, (this.fadeTime - timeLeft) / this.fadeTime);
            }
            yield return null;
            timeLeft -= Time.deltaTime;
        }
    }

    public  void OnMouseUp()
    {
        this.GetComponent<Renderer>().material.color = this.overState;
        Debug.Log(RuntimeServices.op_Addition("Full Name from Button ", nameManager.fullName));
        // The manager's fullName is logged before the segments change, so the log shows the
        // previous name.
        ButtonFunction function = this.buttonFunction;
        if (function == ButtonFunction.cycleBackward)
        {
            for (int i = 0; i < this.nameSegments.Length; i++)
            {
                this.nameScript.PrevSegment(this.nameSegments[i]);
            }
        }
        else if (function == ButtonFunction.cycleForward)
        {
            for (int i0 = 0; i0 < this.nameSegments.Length; i0++)
            {
                this.nameScript.NextSegment(this.nameSegments[i0]);
            }
        }
        else if (function == ButtonFunction.cycleRandom)
        {
            for (int i1 = 0; i1 < this.nameSegments.Length; i1++)
            {
                this.nameScript.RandomSegment(this.nameSegments[i1]);
            }
        }
    }

    public  void Main()
    {
    }
}
