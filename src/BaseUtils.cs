/*
 * Loads a prefab from Resources by path and instantiates it.
 */
using UnityEngine;

namespace LOT.Core
{
    public static class BaseUtils
    {
        public static GameObject Instantiate(string path)
        {
            return Object.Instantiate(Resources.Load<GameObject>(path));
        }
    }
}
