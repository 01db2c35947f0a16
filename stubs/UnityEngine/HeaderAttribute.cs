// Stand-in for UnityEngine.HeaderAttribute (Unity engine): inspector header on a field, no effect here.
using System;

namespace UnityEngine
{
    [AttributeUsage(AttributeTargets.Field, Inherited = true, AllowMultiple = true)]
    public class HeaderAttribute : Attribute
    {
        /// <summary>
        /// The text is dropped here; Unity keeps it in header.
        /// </summary>
        public HeaderAttribute(string header)
        {
        }
    }
}
