// Stand-in for the Unity engine (UnityEngine.Object): names, deep-copy Instantiate, DontDestroyOnLoad.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine {

    public class Object {
        public string name { get; set; }

        public static implicit operator bool(Object o) {
            // Only a null reference is false here; Unity also gives false for a destroyed object.
            return !ReferenceEquals(o, null);
        }

        // A copy of a GameObject, its children, components and their serialized fields, placed in the scene.
        public static T Instantiate<T>(T original) where T : Object {
            // Only a GameObject can be passed; a component fails the cast, while Unity copies the
            // component's object and returns the copied component.
            GameObject copia = Copiar((GameObject)(Object)original);
            Engine.AddRoot(copia);
            return (T)(Object)copia;
        }

        public static T Instantiate<T>(T original, Vector3 position, Quaternion rotation, Transform parent) where T : Object {
            GameObject copia = Copiar((GameObject)(Object)original);
            Engine.AddRoot(copia);
            copia.transform.parent = parent;
            copia.transform.position = position;
            copia.transform.rotation = rotation;
            return (T)(Object)copia;
        }

        public static void DontDestroyOnLoad(Object target) {
            GameObject go = target as GameObject ?? ((Component)target).gameObject;
            go.transform.root.gameObject.persistent = true;
        }

        static GameObject Copiar(GameObject original) {
            var mapa = new Dictionary<Object, Object>();
            var pares = new List<KeyValuePair<Component, Component>>();
            GameObject copia = CopiarNodo(original, null, mapa, pares);
            copia.name = original.name + "(Clone)";
            foreach (var par in pares) {
                for (Type t = par.Key.GetType(); t != typeof(Component); t = t.BaseType) {
                    foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)) {
                        if ((f.IsPublic || f.IsDefined(typeof(SerializeField))) && !f.IsInitOnly && !f.IsDefined(typeof(NonSerializedAttribute))) {
                            f.SetValue(par.Value, Mapear(f.GetValue(par.Key), mapa));
                        }
                    }
                }
            }
            return copia;
        }

        static GameObject CopiarNodo(GameObject original, Transform padre, Dictionary<Object, Object> mapa, List<KeyValuePair<Component, Component>> pares) {
            var copia = new GameObject(original.name, original.transform is RectTransform, false);
            copia.tag = original.tag;
            copia.activeSelf = original.activeSelf;
            Transform t = copia.transform;
            t.Attach(padre);
            t.localPosition = original.transform.localPosition;
            t.rotation = original.transform.rotation;
            t.localScale = original.transform.localScale;
            mapa[original] = copia;
            mapa[original.transform] = t;
            foreach (Component c in original.components) {
                if (c is Transform) continue;
                Component nuevo = copia.AddComponent(c.GetType());
                mapa[c] = nuevo;
                pares.Add(new KeyValuePair<Component, Component>(c, nuevo));
            }
            foreach (Transform hijo in original.transform.children) {
                CopiarNodo(hijo.gameObject, t, mapa, pares);
            }
            return copia;
        }

        static object Mapear(object valor, Dictionary<Object, Object> mapa) {
            if (valor is Object o && mapa.TryGetValue(o, out Object copia)) return copia;
            // Each Material gets a new copy, whereas Unity keeps asset references such as
            // materials shared between original and copy.
            if (valor is Material m) return new Material(m);
            if (valor is Array a) {
                var nuevo = (Array)a.Clone();
                for (int i = 0; i < nuevo.Length; i++) nuevo.SetValue(Mapear(nuevo.GetValue(i), mapa), i);
                return nuevo;
            }
            return valor;
        }
    }
}
