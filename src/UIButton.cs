/*
 * Declares three callback signatures: no argument, a bool, and a float.
 */
using UnityEngine;

public delegate void ButtonClicked();
public delegate void CheckboxClicked(bool value);
public delegate void SliderSet(float value);
