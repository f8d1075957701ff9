/*
 * A static set of SingletonBehaviourChild objects; DetachParent sends a DetachParent message to
 * each one still alive.
 */
using UnityEngine;
using System.Collections.Generic;

public static class SingletonBehaviourChildList {
    static HashSet<MonoBehaviour> m_List = new HashSet<MonoBehaviour>();

    public static void Add(MonoBehaviour behaviour) {
        m_List.Add(behaviour);
    }

    public static void DetachParent() {
        foreach (var behaviour in m_List)
            if (behaviour != null)
                behaviour.SendMessage("DetachParent");
    }
}
