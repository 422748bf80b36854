using System;

namespace Com.Zalsafen.Common.Attr
{
    /// <summary>
    /// Can be placed at most once on a field or property. Name and IsKey are optional settings.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property, AllowMultiple = false)]
    public class XMLFieldAttribute : Attribute
    {
        public XMLFieldAttribute()
        {
        }

        /// <summary>
        /// Whether the member is the unique key.
        /// </summary>
        public Boolean IsKey { get; set; }

        /// <summary>
        /// Specified the attribute name.
        /// </summary>
        public String Name { get; set; }
    }
}
