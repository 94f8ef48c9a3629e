// Stand-in for UnityEngine.MaterialPropertyBlock: shader values by property id.
using System.Collections.Generic;

namespace UnityEngine
{
    /// <summary>
    /// Takes only floats and colours; Unity's block also holds vectors, matrices and textures.
    /// </summary>
    public class MaterialPropertyBlock
    {
        readonly Dictionary<int, object> values = new Dictionary<int, object>();

        public void SetFloat(int nameID, float value)
        {
            values[nameID] = value;
        }

        public void SetColor(int nameID, Color value)
        {
            values[nameID] = value;
        }

        internal void CopyFrom(MaterialPropertyBlock other)
        {
            values.Clear();
            if (other != null)
            {
                foreach (KeyValuePair<int, object> pair in other.values)
                {
                    values[pair.Key] = pair.Value;
                }
            }
        }

        public float GetFloat(int nameID)
        {
            return values.TryGetValue(nameID, out object value) && value is float f ? f : 0;
        }
    }
}
