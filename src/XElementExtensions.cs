using System.Xml.Linq;
using UnityEngine;

namespace Common
{
    public static class XElementExtensions
    {
        /// <summary>
        /// Appends a new child element and returns it.
        /// </summary>
        public static XElement AppendElement(this XElement parent, string name)
        {
            var element = new XElement(name);
            parent.Add(element);
            return element;
        }

        /// <summary>
        /// Writes the vector as x, y and z attributes, which LoadVector3 reads back.
        /// </summary>
        public static XElement AppendElement(this XElement parent, string name, Vector3 vector)
        {
            return parent.AppendElement(name, null, "x", vector.x, "y", vector.y, "z", vector.z);
        }

        /// <summary>
        /// The child holds the value as content, and the attributes come as name, value pairs.
        /// </summary>
        public static XElement AppendElement(this XElement parent, string name, object value, params object[] attributes)
        {
            var element = parent.AppendElement(name);
            element.Add(value);
            for (int i = 0; i < attributes.Length; i += 2)
            {
                element.SetAttributeValue((string)attributes[i], attributes[i + 1]);
            }
            return element;
        }

        /// <summary>
        /// A missing attribute throws in the float conversion.
        /// </summary>
        public static Vector3 LoadVector3(this XElement element)
        {
            float x = (float)element.Attribute("x");
            float y = (float)element.Attribute("y");
            float z = (float)element.Attribute("z");
            return new Vector3(x, y, z);
        }
    }
}
