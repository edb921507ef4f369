// Stand-in for the Unity engine's object model: objects, components, behaviours and transforms.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        internal int id = ++lastId;
        internal bool destroyed;
        public string name;

        // A destroyed object compares equal to null, as in Unity.
        public static bool operator ==(Object a, Object b)
        {
            bool aNull = a is null || a.destroyed, bNull = b is null || b.destroyed;
            return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
        }

        public static bool operator !=(Object a, Object b) => !(a == b);

        internal virtual Object Clone()
        {
            var copy = (Object)MemberwiseClone();
            copy.id = ++lastId;
            return copy;
        }

        /// <summary>
        /// Copies the whole hierarchy; a reference that points inside the original points to its copy.
        /// </summary>
        public static GameObject Instantiate(GameObject original, Vector3 position, Quaternion rotation)
        {
            var map = new Dictionary<Object, Object>();
            var copy = CloneTree(original, null, map);
            foreach (var pair in map)
                if (pair.Key is Component && !(pair.Key is Transform))
                    Remap(pair.Value, map);
            copy.transform.position = position;
            copy.transform.rotation = rotation;
            if (copy.activeInHierarchy && !Engine.loading)
                Engine.Activate(copy);
            return copy;
        }

        static GameObject CloneTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
        {
            // Every copy keeps its source's name here, whereas Unity appends "(Clone)" to the name
            // of the top copy.
            var copy = new GameObject(source.name) { tag = source.tag, layer = source.layer };
            copy.activeSelf = source.activeSelf;
            map[source] = copy;
            map[source.transform] = copy.transform;
            copy.transform.localPosition = source.transform.localPosition;
            copy.transform.localRotation = source.transform.localRotation;
            copy.transform.localScale = source.transform.localScale;
            if (parent != null)
            {
                copy.transform.parentField = parent;
                parent.children.Add(copy.transform);
            }
            foreach (var component in source.components)
            {
                if (component is Transform)
                    continue;
                // A memberwise copy carries every field over, private and unserialized ones
                // included, and a List field still points to the original's list; Unity copies
                // only serialized fields, and it gives a copied list its own storage.
                var clone = (Component)component.Clone();
                copy.components.Add(clone);
                map[component] = clone;
            }
            foreach (var child in source.transform.children)
                CloneTree(child.gameObject, copy.transform, map);
            return copy;
        }

        static void Remap(Object target, Dictionary<Object, Object> map)
        {
            for (var type = target.GetType(); type != typeof(Object); type = type.BaseType)
            {
                foreach (var field in type.GetFields(BindingFlags.DeclaredOnly | BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    var value = field.GetValue(target);
                    if (value is Object reference && map.TryGetValue(reference, out var mapped))
                        field.SetValue(target, mapped);
                    else if (value is Array array)
                    {
                        var copy = (Array)array.Clone();
                        for (int i = 0; i < copy.Length; i++)
                            if (copy.GetValue(i) is Object element && map.TryGetValue(element, out var mappedElement))
                                copy.SetValue(mappedElement, i);
                        field.SetValue(target, copy);
                    }
                }
            }
        }

        /// <summary>
        /// Destroy acts at once here, including OnDestroy and removal from the object list, whereas
        /// Unity defers destruction to the end of the frame; a component passed here is ignored,
        /// whereas Unity removes it from its object.
        /// </summary>
        public static void Destroy(Object obj)
        {
            var gameObject = obj as GameObject;
            if (gameObject == null)
                return;
            gameObject.transform.parentField?.children.Remove(gameObject.transform);
            MarkDestroyed(gameObject);
            Engine.objects.RemoveAll(o => o.destroyed);
        }

        static void MarkDestroyed(GameObject gameObject)
        {
            gameObject.destroyed = true;
            foreach (var component in gameObject.components)
            {
                if (component is MonoBehaviour behaviour && behaviour.awoken)
                {
                    behaviour.StopAllCoroutines();
                    Engine.Send(behaviour, "OnDestroy");
                }
                component.destroyed = true;
            }
            foreach (var child in gameObject.transform.children)
                MarkDestroyed(child.gameObject);
        }

        public static void DontDestroyOnLoad(Object target)
        {
            ((target as Component)?.gameObject ?? (GameObject)target).keptOnLoad = true;
        }

        public static T FindObjectOfType<T>() where T : Component
        {
            foreach (var gameObject in Engine.objects)
                if (gameObject.activeInHierarchy && gameObject.GetComponent<T>() is T found)
                    return found;
            return null;
        }

        public override bool Equals(object other) => base.Equals(other);
        public override int GetHashCode() => id;
    }

    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal bool keptOnLoad;
        public string tag = "Untagged";
        public int layer;

        public GameObject(string name)
        {
            this.name = name;
            Attach(new Transform());
            Engine.objects.Add(this);
        }

        public Transform transform { get; private set; }
        public bool activeSelf { get; internal set; } = true;
        public bool activeInHierarchy => activeSelf && !destroyed && (transform.parentField == null || transform.parentField.gameObject.activeInHierarchy);

        void Attach(Component component)
        {
            component.gameObjectField = this;
            if (component is Transform newTransform)
            {
                if (transform != null)
                {
                    newTransform.parentField = transform.parentField;
                    newTransform.children.AddRange(transform.children);
                    newTransform.localPosition = transform.localPosition;
                    newTransform.localRotation = transform.localRotation;
                    foreach (var child in newTransform.children)
                        child.parentField = newTransform;
                    if (newTransform.parentField != null)
                        newTransform.parentField.children[newTransform.parentField.children.IndexOf(transform)] = newTransform;
                    components.Remove(transform);
                }
                transform = newTransform;
                components.Insert(0, newTransform);
            }
            else
                components.Add(component);
        }

        /// <summary>
        /// Adding a RectTransform replaces the object's Transform, as in Unity.
        /// </summary>
        public T AddComponent<T>() where T : Component, new()
        {
            var component = new T();
            Attach(component);
            if (component is Behaviour && activeInHierarchy && !Engine.loading)
                Engine.Activate(this);
            return component;
        }

        public T GetComponent<T>()
        {
            foreach (var component in components)
                if (component is T found)
                    return found;
            return default;
        }

        public void SetActive(bool value)
        {
            if (activeSelf == value)
                return;
            bool was = activeInHierarchy;
            activeSelf = value;
            if (Engine.loading)
                return;
            if (!was && activeInHierarchy)
                Engine.Activate(this);
            else if (was && !activeInHierarchy)
                Engine.Deactivate(this);
        }

        /// <summary>
        /// Here a tag that is not defined gives null, unlike Unity, which throws.
        /// </summary>
        public static GameObject FindWithTag(string tag) => Engine.objects.Find(o => o.tag == tag && o.activeInHierarchy);

        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.objects.FindAll(o => o.tag == tag && o.activeInHierarchy).ToArray();
    }

    public class Component : Object
    {
        internal GameObject gameObjectField;
        public GameObject gameObject => gameObjectField;
        public Transform transform => gameObjectField.transform;
        public string tag => gameObjectField.tag;
        public T GetComponent<T>() => gameObjectField.GetComponent<T>();
    }

    public class Behaviour : Component
    {
        bool enabledField = true;
        internal bool awoken, onEnabled, started;

        public bool enabled
        {
            get => enabledField;
            set
            {
                // Setting false sends no OnDisable here and leaves onEnabled set, so enabling
                // again sends no second OnEnable; Unity sends OnDisable and then OnEnable on each
                // toggle.
                enabledField = value;
                if (value && gameObject.activeInHierarchy && !Engine.loading)
                    Engine.Activate(gameObject);
            }
        }

        public bool isActiveAndEnabled => enabledField && !destroyed && gameObject.activeInHierarchy;

        internal override Object Clone()
        {
            var copy = (Behaviour)base.Clone();
            copy.awoken = copy.onEnabled = copy.started = false;
            return copy;
        }
    }

    public class MonoBehaviour : Behaviour
    {
        public Coroutine StartCoroutine(IEnumerator routine) => Engine.StartCoroutine(this, routine, null);

        public Coroutine StartCoroutine(string methodName)
        {
            var method = Engine.FindMethod(GetType(), methodName);
            return Engine.StartCoroutine(this, (IEnumerator)method.Invoke(this, null), methodName);
        }

        public void StopCoroutine(string methodName) => Engine.StopCoroutines(this, methodName);

        public void StopAllCoroutines() => Engine.StopCoroutines(this, null);
    }

    public class Transform : Component
    {
        internal Transform parentField;
        internal readonly List<Transform> children = new List<Transform>();
        public Vector3 localPosition;
        public Quaternion localRotation = Quaternion.identity;
        public Vector3 localScale = Vector3.one;

        public Transform root => parentField == null ? this : parentField.root;

        public Vector3 position
        {
            // Position and rotation ignore every parent's localScale here, whereas Unity scales a
            // child's local position by the parent's scale.
            get => parentField == null ? localPosition : parentField.position + parentField.rotation * localPosition;
            set => localPosition = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * (value - parentField.position);
        }

        public Quaternion rotation
        {
            get => parentField == null ? localRotation : parentField.rotation * localRotation;
            set => localRotation = parentField == null ? value : Quaternion.Inverse(parentField.rotation) * value;
        }

        /// <summary>
        /// Keeps the world position and rotation.
        /// </summary>
        public void SetParent(Transform newParent)
        {
            var worldPosition = position;
            var worldRotation = rotation;
            parentField?.children.Remove(this);
            parentField = newParent;
            newParent?.children.Add(this);
            position = worldPosition;
            rotation = worldRotation;
        }

        public void LookAt(Vector3 worldPosition) => rotation = Quaternion.LookRotation(worldPosition - position);

        public void Translate(Vector3 translation) => position += rotation * translation;
    }

    public class RectTransform : Transform
    {
    }
}
