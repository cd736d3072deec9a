using UnityEngine;

namespace DG.Tweening
{
    /// <summary>
    /// Extensions for DOTweenAnimation unity type
    /// </summary>
    public static class DOTweenAnimationExtensions
    {
        /// <summary>
        /// Returns TRUE if the given Component is of type 'T' or a subclass of it
        /// </summary>
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            // 'is' also matches implemented interfaces; a null component returns false.
            return t is T;
        }
    }
}
