using UnityEngine;

namespace ExtensionMethods
{
    public static class TransformExtensions
    {
        /// <summary>
        /// Moves this transform and all of its descendants to the named layer
        /// (MGTools.recursiveLayerChange).
        /// </summary>
        public static void recursiveLayerChange(this Transform inTransform, string inLayerName)
        {
            MGTools.recursiveLayerChange(inTransform, inLayerName);
        }
    }
}
