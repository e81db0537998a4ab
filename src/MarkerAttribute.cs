/*
 * Declares an attribute whose constructor accepts a string but keeps nothing.
 */
using System;

internal class MarkerAttribute : Attribute { public MarkerAttribute(string value) { } }
