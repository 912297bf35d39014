// Stand-in: no es Unity. Una sustitución mínima de los miembros de UnityEngine que llaman los
// scripts, más los pocos que el ejemplo (example/) necesita para hacer la parte del motor.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Object
    {
        public string name { get; set; }

        //como en el motor, un objeto vale true cuando existe
        public static implicit operator bool(Object o) => o != null;
    }

    public class GameObject : Object
    {
        //todos los objetos creados, para Find
        private static readonly List<GameObject> all = new List<GameObject>();
        private readonly List<Component> components = new List<Component>();
        private bool active = true;

        //el objeto se crea activo, como último hijo de su padre
        public GameObject(string name, GameObject parent = null)
        {
            this.name = name;
            transform = AddComponent<Transform>();
            if (parent != null)
            {
                transform.parent = parent.transform;
                parent.transform.children.Add(transform);
            }
            all.Add(this);
        }

        public Transform transform { get; }

        //activo cuando él y todos sus padres lo están
        public bool activeInHierarchy =>
            active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy);

        public void SetActive(bool value) => active = value;

        public T AddComponent<T>() where T : Component, new()
        {
            T component = new T { gameObject = this };
            components.Add(component);
            return component;
        }

        public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();

        //los componentes de tipo T en el objeto y sus descendientes, en orden de jerarquía
        public T[] GetComponentsInChildren<T>()
        {
            List<T> found = components.OfType<T>().ToList();
            for (int i = 0; i < transform.childCount; i++)
            {
                found.AddRange(transform.GetChild(i).gameObject.GetComponentsInChildren<T>());
            }
            return found.ToArray();
        }

        //solo encuentra objetos activos en la jerarquía
        public static GameObject Find(string name) => all.Find(g => g.name == name && g.activeInHierarchy);
    }

    public class Component : Object
    {
        public GameObject gameObject { get; internal set; }

        public T GetComponent<T>() => gameObject.GetComponent<T>();

        public T[] GetComponentsInChildren<T>() => gameObject.GetComponentsInChildren<T>();
    }

    public class Transform : Component
    {
        internal Transform parent;
        internal readonly List<Transform> children = new List<Transform>();

        public int childCount => children.Count;

        public Transform GetChild(int index) => children[index];
    }

    public class Behaviour : Component
    {
        public bool enabled { get; set; } = true;
    }

    public class MonoBehaviour : Behaviour
    {
    }

    public static class Debug
    {
        public static void Log(object message) => Console.WriteLine(message);
    }

    public enum KeyCode
    {
        Escape
    }

    public static class Input
    {
        //la tecla que baja en este frame; el ejemplo la marca y la borra
        public static KeyCode? keyDown;

        public static bool GetKeyDown(KeyCode key) => keyDown == key;
    }

    public static class Application
    {
        //Quit solo anota que se pidió salir; no termina el proceso
        public static bool quitAsked { get; private set; }

        public static void Quit() => quitAsked = true;
    }
}
