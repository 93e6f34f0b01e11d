// The host's helpers for building objects in code, as the engine would from scene and prefab files.
using System;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

internal static class Build
{
    public static GameObject Obj(string pName, Transform pParent, params Type[] pComponents)
    {
        bool bRect = Array.IndexOf(pComponents, typeof(RectTransform)) >= 0;
        GameObject go = bRect ? new GameObject(pName, typeof(RectTransform)) : new GameObject(pName);
        if (pParent != null) go.transform.SetParent(pParent, false);
        foreach (Type t in pComponents)
            if (t != typeof(RectTransform)) go.AddComponent(t);
        return go;
    }

    public static GameObject Obj(string pName, Transform pParent, Vector3 pLocalPos, params Type[] pComponents)
    {
        GameObject go = Obj(pName, pParent, pComponents);
        go.transform.localPosition = pLocalPos;
        return go;
    }

    public static GameObject Off(GameObject go) { go.SetActive(false); return go; }

    public static Text Txt(string pName, Transform pParent, string pText = "")
    {
        Text t = Obj(pName, pParent, typeof(Text)).GetComponent<Text>();
        t.text = pText;
        return t;
    }

    public static Image Img(string pName, Transform pParent) { return Obj(pName, pParent, typeof(Image)).GetComponent<Image>(); }

    /// <summary>A button with an Image and a child Text.</summary>
    public static Button Btn(string pName, Transform pParent, string pLabel = "")
    {
        Button b = Obj(pName, pParent, typeof(Image), typeof(Button)).GetComponent<Button>();
        Txt("Text", b.transform, pLabel);
        return b;
    }

    /// <summary>A button wired to a public method, as the inspector would.</summary>
    public static Button Btn(string pName, Transform pParent, UnityEngine.Object pTarget, string pMethod)
    {
        Button b = Btn(pName, pParent);
        b.onClick.AddPersistentListener(pTarget, pMethod);
        return b;
    }

    public static Sprite Spr(string pName) { return new Sprite { name = pName }; }
    public static AudioClip Clip(string pName) { return new AudioClip { name = pName }; }

    public static AnimationClip Anim(string pName, float pLength = 1f, string pEvent = null, float pEventTime = 0.5f)
    {
        AnimationClip c = new AnimationClip { name = pName, length = pLength };
        if (pEvent != null) c.AddEvent(new AnimationEvent { time = pEventTime, functionName = pEvent });
        return c;
    }

    public static GameObject Camera()
    {
        GameObject go = Obj("Main Camera", null, new Vector3(0, 0, -10), typeof(Camera));
        go.tag = "MainCamera";
        return go;
    }

    public static GameObject Canvas(string pName, params Type[] pComponents)
    {
        GameObject go = Obj(pName, null, pComponents);
        go.AddComponent<Canvas>();
        return go;
    }

    /// <summary>
    /// Gives each unset public field of a behaviour that is a UI element, an object, a sprite or a
    /// sound a child object (or a placeholder asset) named after the field, with pSuffix after it;
    /// the fields named in pSkip stay unset.
    /// </summary>
    public static T Fill<T>(T b, string pSuffix = "", params string[] pSkip) where T : MonoBehaviour
    {
        foreach (FieldInfo f in b.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance | BindingFlags.DeclaredOnly))
        {
            if ((f.GetValue(b) is UnityEngine.Object o && o) || Array.IndexOf(pSkip, f.Name) >= 0) continue;
            string n = f.Name + pSuffix;
            object v = null;
            if (f.FieldType == typeof(Button)) v = Btn(n, b.transform);
            else if (f.FieldType == typeof(Text)) v = Txt(n, b.transform);
            else if (f.FieldType == typeof(Image)) v = Img(n, b.transform);
            else if (f.FieldType == typeof(GameObject)) v = Obj(n, b.transform);
            else if (f.FieldType == typeof(Transform)) v = Obj(n, b.transform).transform;
            else if (f.FieldType == typeof(Sprite)) v = Spr(n);
            else if (f.FieldType == typeof(AudioClip)) v = Clip(n);
            if (v != null) f.SetValue(b, v);
        }
        return b;
    }
}
