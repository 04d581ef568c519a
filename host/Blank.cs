using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Fills the inspector fields whose value does not matter: every empty public Text, Image,
/// GameObject or Button field of a component gets a blank child object named after the field.
/// </summary>
public static class Blank
{
    /// <summary>
    /// Null arrays of those types get length blank entries (none when length is 0); null entries of
    /// existing arrays are filled too.
    /// </summary>
    public static void Fill(Component c, int length = 0)
    {
        foreach (FieldInfo field in c.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
        {
            Type type = field.FieldType;
            if (type.IsArray && Fillable(type.GetElementType()))
            {
                Array array = (Array)field.GetValue(c);
                if (array == null)
                {
                    array = Array.CreateInstance(type.GetElementType(), length);
                    field.SetValue(c, array);
                }
                for (int i = 0; i < array.Length; i++)
                {
                    if (array.GetValue(i) == null)
                    {
                        array.SetValue(Make(type.GetElementType(), field.Name + i, c), i);
                    }
                }
            }
            else if (Fillable(type) && (UnityEngine.Object)field.GetValue(c) == null)
            {
                field.SetValue(c, Make(type, field.Name, c));
            }
        }
    }

    static bool Fillable(Type type)
    {
        return type == typeof(Text) || type == typeof(Image) || type == typeof(GameObject) || type == typeof(Button);
    }

    static object Make(Type type, string name, Component owner)
    {
        GameObject go = new GameObject(name);
        go.transform.SetParent(owner.transform, false);
        if (type == typeof(Text))
        {
            return go.AddComponent<Text>();
        }
        if (type == typeof(Image))
        {
            return go.AddComponent<Image>();
        }
        if (type == typeof(Button))
        {
            return go.AddComponent<Button>();
        }
        return go;
    }
}
