using UnityEngine;


namespace DG.Tweening
{
    /// <summary>
    /// Methods that extend Unity classes.
    /// </summary>
    public static class DOTweenAnimationExtensions
    {
        /// <summary>
        /// True when t is a T, a subclass, or implements T; false when t is null.
        /// </summary>
        public static bool IsSameOrSubclassOf<T>(this Component t)
        {
            return t is T;
        }
    }
}
