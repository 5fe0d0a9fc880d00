using System;
using System.Collections.Concurrent;
using System.Reflection;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    /// <summary>
    /// Reflection results are cached per runtime type, so repeated inserts skip GetProperties.
    /// </summary>
    public static class PropertiesInfo
    {
        /// <summary>
        /// A ConcurrentDictionary, so concurrent first calls for a new type can't corrupt it.
        /// </summary>
        private static readonly ConcurrentDictionary<Type, PropertyInfo[]> _properties = new();

        public static PropertyInfo[] Get(object obj)
        {
            var objType = obj.GetType();
            if (!_properties.ContainsKey(objType))
            {
                _properties[objType] = objType.GetProperties();
            }

            return _properties[objType];
        }
    }
}
