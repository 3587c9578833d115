using System;
using System.Linq;
using System.Text;
using UnityEngine;

namespace Assets.Scripts.Utils
{
    public static class Helper
    {
        /// <summary>
        /// Sets the parent, then resets local position, rotation and scale
        /// </summary>
        public static void SetParentAndReset(this Transform transform, Transform parent)
        {
            transform.SetParent(parent);
            transform.localPosition = Vector3.zero;
            transform.localRotation = Quaternion.identity;
            transform.localScale = Vector3.one;
        }

        /// <summary>
        /// First descendant with that name
        /// </summary>
        public static Transform FindRecursive(Transform transform, string name)
        {
            foreach (Transform child in transform)
            {
                if (child.name == name) return child;
                var found = FindRecursive(child, name);
                if (found) return found;
            }
            return null;
        }

        /// <summary>
        /// Calls action on each direct child; the action may destroy the child
        /// </summary>
        public static void EnumerateChildren(this Transform transform, Action<Transform> action)
        {
            transform.Cast<Transform>().ToList().ForEach(action);
        }

        public static string ToBase64(this string text)
        {
            return Convert.ToBase64String(Encoding.UTF8.GetBytes(text));
        }

        public static string FromBase64(this string text)
        {
            return Encoding.UTF8.GetString(Convert.FromBase64String(text));
        }
    }
}
