/*
 * Reflection helpers that follow a dotted property path such as "Customer.Address.City" one name
 * at a time. The public methods split the path into a queue, and the private recursive overloads
 * dequeue one name per level. GetPropertyType walks declared property types, while
 * GetPropertyValue reads each value and looks up the next property on that value's runtime type.
 * GetTypes lists the types of the assembly that contains this class.
 */
using NLog;
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Altelor.Core.Functions
{
    public static class ReflectionHelper
    {
        private static readonly Logger Logger = LogManager.GetCurrentClassLogger();

        public static Type GetPropertyType(Type baseType, string propertyString)
        {
            // A null path throws on Split; an empty segment, as in "A..B", matches no property and
            // yields null.
            var propertyStrings = propertyString.Split('.');

            var propertyQueue = new Queue<string>();

            foreach (var property in propertyStrings)
                propertyQueue.Enqueue(property);

            return GetPropertyType(baseType, propertyQueue);
        }

        public static object GetPropertyValue(object baseObject, string propertyString)
        {
            var propertyStrings = propertyString.Split('.');

            var propertyQueue = new Queue<string>();

            foreach (var property in propertyStrings)
                propertyQueue.Enqueue(property);

            return GetPropertyValue(baseObject, propertyQueue);
        }

        public static Type[] GetTypes()
        {
            var result = (Type[]) null;

            try
            {
                result = Assembly.GetExecutingAssembly().GetTypes();
            }
            catch (Exception exception)
            {
                // Each loader exception of a ReflectionTypeLoadException is logged; that exception
                // and any other leave the result null.
                if (exception is ReflectionTypeLoadException reflectionTypeLoadException)
                    foreach (var item in reflectionTypeLoadException.LoaderExceptions)
                        Logger.Error(item);
            }

            return result;
        }

        private static Type GetPropertyType(Type type, Queue<string> propertyStrings)
        {
            var propertyName = propertyStrings.Dequeue();

            var propertyInfo = type.GetProperty(propertyName);

            // A missing property at any level makes the whole path return null; GetProperty(name)
            // finds public instance or static properties only.
            if (propertyInfo != (PropertyInfo) null)
            {
                if (propertyStrings.Count == 0)
                    return propertyInfo.PropertyType;
                return GetPropertyType(propertyInfo.PropertyType, propertyStrings);
            }

            return null;
        }

        private static object GetPropertyValue(object currentObject, Queue<string> propertyStrings)
        {
            object result = null;

            // A null value at any level, or a missing property, yields null; an empty queue
            // returns the current object itself.
            if (currentObject != null)
            {
                if (propertyStrings.Count > 0)
                {
                    var propertyName = propertyStrings.Dequeue();

                    var propertyInfo = currentObject.GetType().GetProperty(propertyName);

                    if (propertyInfo != (PropertyInfo) null)
                    {
                        var propertyValue = propertyInfo.GetValue(currentObject, null);

                        if (propertyStrings.Count == 0)
                            return propertyValue;
                        return GetPropertyValue(propertyValue, propertyStrings);
                    }
                }
                else
                {
                    result = currentObject;
                }
            }

            return result;
        }
    }
}
