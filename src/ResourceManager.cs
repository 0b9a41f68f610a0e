/*
 * Keeps images by file name so graph items can look them up.
 */
using System.Collections.Generic;
using System.Drawing;

namespace MelviRix.Graph.Control
{

    public class ResourceManager
    {
        private Dictionary<string, Image> imageDict = new Dictionary<string, Image>();

        public ResourceManager()
        {
        }

        /// <summary>
        /// Replaces all stored entries, keeping the same Image references that the caller passed
        /// in.
        /// </summary>
        public void Setup(Dictionary<string, Image> images)
        {
            imageDict.Clear();
            foreach(var v in images)
            {
                imageDict.Add(v.Key, v.Value);
            }
        }

        /// <summary>
        /// Returns null when no image is stored under the name.
        /// </summary>
        public Image GetImage(string fileName)
        {
            Image result = null;
            imageDict.TryGetValue(fileName, out result);
            return result;
        }
    }
}
