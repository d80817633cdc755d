/*
 * Reflection helpers: they find a static generic method on a type by name, close it over a type
 * argument, cache the result and invoke it. They also list public or static properties of a type
 * and filter them by JsonPropertyAttribute. The invoke methods go through verGnrcStaticMethod, so
 * each method lookup happens only once per key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

using Newtonsoft.Json;

#nullable disable
namespace Is3.Islemler;

public static class MyRefl
{

    #region CHECK SEMINA UTILZ

    /// <summary>
    /// Cache of closed generic methods keyed by container type, type argument and method name;
    /// Tuple keys compare by value, so equal triples hit the same entry. It is created lazily on
    /// the first lookup.
    /// </summary>
    static Dictionary<Tuple<Type, Type, string>, MethodInfo> _dicStatikMetodlarAdaGore;


    private static MethodInfo verGnrcStaticMethod_Ic(Type containerKlas, Type jenerikTip, string methodName)
    {
        // Finds the public or non-public static method by name and closes it over jenerikTip. A
        // missing name makes GetMethod return null, so MakeGenericMethod fails. Overloads sharing
        // the name make GetMethod throw.
        var metodCekici = containerKlas.GetMethod(methodName, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).MakeGenericMethod(jenerikTip);

        return metodCekici;
    }

    public static MethodInfo verGnrcStaticMethod(Type containerKlas, Type jenerikTip, string methodName)
    {
        if (_dicStatikMetodlarAdaGore == null)
            _dicStatikMetodlarAdaGore = new Dictionary<Tuple<Type, Type, string>, MethodInfo>();


        var mtrcKey = new Tuple<Type, Type, string>(containerKlas, jenerikTip, methodName);

        // If the lookup throws, nothing is added, so a failed triple is tried again on the next
        // call.
        if (!_dicStatikMetodlarAdaGore.ContainsKey(mtrcKey))
        {

            var metodCekici = verGnrcStaticMethod_Ic(containerKlas, jenerikTip, methodName);

            _dicStatikMetodlarAdaGore.Add(mtrcKey, metodCekici);
        }

        return _dicStatikMetodlarAdaGore[mtrcKey];

    }

    public static object Islet_GenStatMtd_CokPar(Type containerKlas, Type jenerikTip, string fnName, object[] parameters)
    {
        var metodCekici = MyRefl.verGnrcStaticMethod(containerKlas, jenerikTip, fnName);

        // Static methods are invoked with a null target; parameters must match the method's
        // parameter count and types.
        var generiksoru = metodCekici.Invoke(null, parameters);

        return generiksoru;

    }
    public static object Islet_GenStatMtd_TekPar(Type containerKlas, Type jenerikTip, string fnName, object parameter)
    {
        // A null parameter is passed as a null argument array, which means no arguments, so this
        // path only suits a parameterless method.
        if (parameter != null)
            return MyRefl.Islet_GenStatMtd_CokPar(containerKlas, jenerikTip, fnName, new object[] { parameter });

        else
            return MyRefl.Islet_GenStatMtd_CokPar(containerKlas, jenerikTip, fnName, null);

    }
    #endregion


    #region GetPublicProperties
    public static List<PropertyInfo> GetStaticPublicProperties(Type tip)
    {

        // Only properties declared on tip itself: FlattenHierarchy is not passed, so static
        // properties of base types are left out.
        return tip.GetProperties(BindingFlags.Static | BindingFlags.Public).ToList();
    }
    public static List<PropertyInfo> GetStaticPublicProperties<T>()
    {
        return GetStaticPublicProperties(typeof(T));
    }

    public static List<PropertyInfo> GetJsonPropertyAttributedFields(Type tip)
    {
        // For each public property, the first member of tip with that name is checked for
        // JsonPropertyAttribute, and only properties carrying it are kept.
        return GetAllPublicProperties(tip).Where(tek => (JsonPropertyAttribute)Attribute.GetCustomAttribute(tip.GetMember(tek.Name)[0], typeof(JsonPropertyAttribute))
        != null && true)
       .ToList();
    }

    #endregion


    #region VERILEN_OBJENIN_PUBLIC_Field_ve_PROPERTYLERİ


    public static List<PropertyInfo> GetAllPublicProperties<T>()
    {
        return GetAllPublicProperties(typeof(T));
    }

    public static List<PropertyInfo> GetAllPublicProperties(Type tip)
    {
        // Public instance and static properties of tip, including inherited public ones.
        return tip.GetProperties().ToList();
    }
    #endregion
}
