using System;
using System.Collections.Generic;
using System.Reflection;

namespace Server.Helmets.StateProcessing.Repository.Concrete.Db
{
    /// <summary>
    /// Reflection results are cached per runtime type, so repeated inserts skip GetProperties.
    /// </summary>
    public static class PropertiesInfo
    {
        /// <summary>
        /// This plain Dictionary has no locking, so concurrent first calls for a new type can race.
        /// </summary>
        private static readonly Dictionary<Type, PropertyInfo[]> _properties = new();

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
