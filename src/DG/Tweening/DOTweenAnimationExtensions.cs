/*
 * Component extension reporting whether the instance is of type T, using is.
 */
using UnityEngine;

namespace DG.Tweening {
    public static class DOTweenAnimationExtensions {
        
        public static bool IsSameOrSubclassOf<T>(this Component t) {
            return t is T;
        }        
    }
}
