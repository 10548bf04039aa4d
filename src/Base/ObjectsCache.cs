using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Base
{
    /// <summary>
    /// Pool of named game objects kept across levels; a free object is an inactive one.
    /// </summary>
    public class ObjectsCache : MonoBehaviour
    {
        private static ObjectsCache _sharedObjectsCache;

        public static ObjectsCache SharedObjectsCache
        {
            get
            {
                if (_sharedObjectsCache == null)
                {
                    var obj = new GameObject(typeof(ObjectsCache).Name);
                    DontDestroyOnLoad(obj);
                    _sharedObjectsCache = obj.AddComponent<ObjectsCache>();
                }
                return _sharedObjectsCache;
            }
        }

        private readonly List<GameObject> _objects = new List<GameObject>();

        public GameObject[] InitObjects(string name, int count)
        {
            var objects = new GameObject[count];
            for (int i = 0; i < count; i++)
            {
                objects[i] = CreateObject(name);
            }
            return objects;
        }

        public GameObject GetGameObject(string name)
        {
            // Objects parented into a level were destroyed with it.
            _objects.RemoveAll(o => o == null);

            GameObject obj = _objects.Find(o => o.name == name && !o.activeSelf);
            if (obj == null)
            {
                obj = CreateObject(name);
            }
            obj.SetActive(true);
            return obj;
        }

        public void DisableObject(GameObject obj, float seconds, Action onComplete)
        {
            StartCoroutine(DisableAfter(obj, seconds, onComplete));
        }

        private IEnumerator DisableAfter(GameObject obj, float seconds, Action onComplete)
        {
            yield return new WaitForSeconds(seconds);

            if (obj != null)
            {
                obj.SetActive(false);
                obj.transform.parent = transform;
            }
            if (onComplete != null)
            {
                onComplete();
            }
        }

        private GameObject CreateObject(string name)
        {
            var obj = new GameObject(name);
            obj.SetActive(false);
            obj.transform.parent = transform;
            _objects.Add(obj);
            return obj;
        }
    }
}
