/*
 * Holds one instance of T, built once via reflection so even a non-public parameterless
 * constructor works.
 */
using UnityEngine;
using System.Reflection;

//Singleton for Pure C#

public class SyvobexSingleton<T> where T : class
{
    public readonly static T Instance = typeof(T).InvokeMember(typeof(T).Name,
               BindingFlags.CreateInstance | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
               null, null, null) as T;
}
