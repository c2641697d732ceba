// A stand-in for the Unity engine: only the members that the scripts in src/ call, and what a host
// needs to build objects, run frames and read what the engine was asked to do. It opens no browser
// and plays no sound.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
  public class Component
  {
    public GameObject gameObject;

    public Transform transform
    {
      get { return GetComponent<Transform>(); }
    }

    public T GetComponent<T>() where T : Component
    {
      return gameObject.GetComponent<T>();
    }
  }

  public class MonoBehaviour : Component
  {
  }

  public class GameObject
  {
    List<Component> components = new List<Component>();

    public T AddComponent<T>() where T : Component, new()
    {
      T component = new T();
      component.gameObject = this;
      components.Add(component);
      return component;
    }

    public T GetComponent<T>() where T : Component
    {
      return components.OfType<T>().FirstOrDefault();
    }
  }

  public class Transform : Component
  {
    public Vector3 position;
  }

  public class RectTransform : Transform
  {
    public Vector2 offsetMin;
    public Vector2 offsetMax;
  }

  public struct Vector2
  {
    public static readonly Vector2 zero;
    public float x, y;
  }

  public struct Vector3
  {
    public float x, y, z;
  }

  public static class Mathf
  {
    public static float Floor(float f)
    {
      return (float)Math.Floor(f);
    }

    // Halves go to the even neighbour, as in the engine.
    public static float Round(float f)
    {
      return (float)Math.Round(f, MidpointRounding.ToEven);
    }

    public static int Max(int a, int b)
    {
      return Math.Max(a, b);
    }

    public static int Min(int a, int b)
    {
      return Math.Min(a, b);
    }
  }

  // The host sets time each frame, in seconds since the start.
  public static class Time
  {
    public static float time;
  }

  public enum KeyCode
  {
    Escape
  }

  public static class Input
  {
    // The key that the host pressed in this frame, if any.
    public static KeyCode? keyDown;

    public static bool GetKeyDown(KeyCode key)
    {
      return keyDown == key;
    }
  }

  public static class Application
  {
    public static bool quitCalled;
    public static List<string> openedURLs = new List<string>();

    public static void Quit()
    {
      quitCalled = true;
    }

    public static void OpenURL(string url)
    {
      openedURLs.Add(url);
    }
  }

  public class AudioClip
  {
  }

  public static class AudioSource
  {
    public static List<AudioClip> played = new List<AudioClip>();

    public static void PlayClipAtPoint(AudioClip clip, Vector3 position)
    {
      played.Add(clip);
    }
  }

  // Also stands in for the screens' animator controller: layer 0 is in a state tagged "Active"
  // while the "On" bool is true, else in an untagged state.
  public class Animator : Component
  {
    Dictionary<string, bool> bools = new Dictionary<string, bool>();

    public bool GetBool(string name)
    {
      return bools.GetValueOrDefault(name);
    }

    public void SetBool(string name, bool value)
    {
      bools[name] = value;
    }

    public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
    {
      return new AnimatorStateInfo(GetBool("On") ? "Active" : "");
    }
  }

  public struct AnimatorStateInfo
  {
    string tag;

    public AnimatorStateInfo(string tag)
    {
      this.tag = tag;
    }

    public bool IsTag(string name)
    {
      return tag == name;
    }
  }

  public class CanvasGroup : Component
  {
    public bool blocksRaycasts;
    public bool interactable;
  }
}

namespace UnityEngine.UI
{
  public class Text : Component
  {
    public string text;
  }
}
