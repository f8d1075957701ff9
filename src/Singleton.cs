/*
 * Creates one T per type on first access; private constructors are allowed.
 */
using UnityEngine;

public class Singleton<T> 
{
    public static T Instance { get; private set; }

    static Singleton() {
        Instance = (T)System.Activator.CreateInstance(typeof(T), true);
    }
}
