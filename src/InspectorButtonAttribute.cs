/*
 * Marks a field so the inspector can show a button for the named method; each attribute copies its
 * width from kDefaultButtonWidth when it is built.
 */
using System;
using UnityEngine;

[AttributeUsage(AttributeTargets.Field)]
public class InspectorButtonAttribute : PropertyAttribute
{
    public static float kDefaultButtonWidth = 80;

    public readonly string MethodName;

    private float _buttonWidth = kDefaultButtonWidth;
    public float ButtonWidth
    {
        get => _buttonWidth;
        set => _buttonWidth = value;
    }

    public InspectorButtonAttribute(string MethodName)
    {
        this.MethodName = MethodName;
    }
}
