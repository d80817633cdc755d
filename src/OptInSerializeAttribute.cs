/*
 * Declares a marker attribute with no members, for classes, structs and interfaces.
 */
using System;

[AttributeUsage(AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Interface, Inherited = true, AllowMultiple = false)]
public sealed class OptInSerializeAttribute : Attribute
{
    public OptInSerializeAttribute() { }
}
