/*
 * Uses reflection to report whether every public field of the concrete subclass holds a value,
 * stopping at the first null and recursing into fields whose declared type derives from this
 * class. The MonoBehaviour overload runs the same check and logs an error naming the game object
 * when it fails.
 */
using System.Reflection;
using UnityEngine;

public abstract class AbstractComponentContainer
{
   
    public bool CheckMembers()
    {
        System.Type type = this.GetType();

        FieldInfo[] fields = type.GetFields();
        foreach (var field in fields)
        {
            if(field.GetValue(this) == null)
            {
                return false;
            }
            // Recursion only follows a field whose declared type is a strict subclass, so a field
            // typed exactly as AbstractComponentContainer is checked for null but not descended
            // into.
            if(field.FieldType.IsSubclassOf(typeof(AbstractComponentContainer)))
            {
                if (!(field.GetValue(this) as AbstractComponentContainer).CheckMembers())
                {
                    return false;
                }
            }
        }

        return true;
    }

    public void CheckMembers(MonoBehaviour _monoEx)
    {
        if (!CheckMembers())
        {
            Debug.LogError("Not All Comps Initialized in " + _monoEx.gameObject.name);
        }
    }
}
