// Stand-in for the NGUI plug-in: labels, sprites, an input field, the UI camera and BetterList.
using System.Collections.Generic;
using UnityEngine;

public class UILabel : MonoBehaviour
{
    public string text = "";
    public Color color = Color.white;
}

public class UISprite : MonoBehaviour
{
    public string spriteName = "";
    public float fillAmount = 1;
}

public class UIInput : MonoBehaviour { public string value = ""; }

/// <summary>The camera that draws the UI; it names itself mainCamera when it wakes.</summary>
public class UICamera : MonoBehaviour
{
    public static Camera mainCamera;
    void Awake() { mainCamera = GetComponent<Camera>(); }
}

public class BetterList<T>
{
    readonly List<T> items = new List<T>();
    public int size => items.Count;
    public T this[int i] { get => items[i]; set => items[i] = value; }
    public void Add(T item) { items.Add(item); }
    public void Insert(int index, T item) { items.Insert(index, item); }
    public bool Remove(T item) => items.Remove(item);
    public int IndexOf(T item) => items.IndexOf(item);
}
