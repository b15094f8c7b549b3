/*
 * Declares a callback type that takes one string and returns nothing.
 */
using UnityEngine;

public delegate void HandleFormClosed(string s);
