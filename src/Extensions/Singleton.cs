/*
 * Base for scripts that have one live instance in a scene. Instance finds the live object of type
 * T when it has none or its one was destroyed, so OnEnable of any script may use it and a reloaded
 * scene finds its new one.
 */
using UnityEngine;

namespace Extensions
{
    public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
    {
        private static T _instance;

        public static T Instance
        {
            get
            {
                if (_instance == null)
                    _instance = FindObjectOfType<T>();
                return _instance;
            }
        }
    }
}
