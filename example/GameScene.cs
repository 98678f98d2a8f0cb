using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The game's scene, built in code as the Unity editor would have saved it: objects, components and
/// their serialized fields, and the prefabs.
/// </summary>
public static class GameScene {
    public static void Build() {
        GameObject canvas = Obj("Canvas");
        Add<RotateAllTheTime>(Obj("Spinner", canvas), "speed", 90f);
        Add<SpriteLifetime>(Obj("Sparkle", canvas), "lifetime", 1f);
        Add<TadaAnimationBehaviour>(Obj("Tada", canvas), "tadaDuration", 0.5f);
        GameObject loader = Obj("Loader", canvas);
        Add<RotateAnimationBehaviour>(loader, "objectToRotate", Obj("Icon", loader), "rotationDuration", 0.5f);
        GameObject sound = Obj("SoundToggle", canvas);
        Add<ToggleTextAnimator>(sound, "_textON", Label("On", sound, "Sound ON"), "_textOff", Label("Off", sound, "Sound OFF", false));
        GameObject music = Obj("MusicToggle", canvas);
        Add<ToggleChildGameObjectBehaviour>(music);
        Label("Check", music, "Music ON");
    }

    public static GameObject Obj(string name, GameObject parent = null, bool active = true) {
        var go = new GameObject(name);
        if (parent != null) go.transform.SetParent(parent.transform);
        go.SetActive(active);
        return go;
    }

    /// <summary>Adds a component and sets its fields, as name/value pairs, private ones too.</summary>
    public static T Add<T>(GameObject go, params object[] fields) where T : Component, new() {
        T c = go.AddComponent<T>();
        for (int i = 0; i < fields.Length; i += 2) {
            for (Type t = typeof(T); t != null; t = t.BaseType) {
                FieldInfo f = t.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
                if (f != null) { f.SetValue(c, fields[i + 1]); break; }
            }
        }
        return c;
    }

    public static Text Label(string name, GameObject parent, string text = "", bool active = true) => Add<Text>(Obj(name, parent, active), "text", text);
}
