using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Core.Application
{
    /// <summary>
    /// Copies property values by name between entities and DTOs (or two entities). Values
    /// (numbers, texts, dates, enums) are copied; references to other objects only when asked
    /// (overwriteProperty), or when cloning a property marked [Clonable]; collections never.
    /// Properties marked [Ignore] are left alone.
    /// </summary>
    public static class DtoEntityPropertyReplicator
    {
        /// <param name="cloning">The target is a copy with an identity of its own: the Id is not copied.</param>
        /// <param name="isNew">The target is new: the Id is not copied.</param>
        /// <param name="ignoreEmpty">A null source value does not overwrite the target's.</param>
        /// <param name="overwriteNonEmptyValue">When false, only target properties still empty are filled.</param>
        /// <param name="overwriteProperty">References to other objects are copied too.</param>
        public static TTarget CopyPropertyValuesFromDto<TTarget, TSource>(this TTarget target, TSource source, bool cloning = false,
            bool isNew = false, bool ignoreEmpty = true, bool overwriteNonEmptyValue = true, bool overwriteProperty = false)
        {
            if (target == null || source == null) return target;
            foreach (PropertyInfo targetProperty in target.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                MethodInfo setter = targetProperty.GetSetMethod(true);
                if (setter == null || targetProperty.GetIndexParameters().Length > 0) continue;
                if (Attribute.IsDefined(targetProperty, typeof(IgnoreAttribute), true)) continue;
                if ((cloning || isNew) && targetProperty.Name == "Id") continue;
                PropertyInfo sourceProperty = source.GetType().GetProperty(targetProperty.Name, BindingFlags.Public | BindingFlags.Instance);
                if (sourceProperty == null || !sourceProperty.CanRead || sourceProperty.GetIndexParameters().Length > 0) continue;
                if (Attribute.IsDefined(sourceProperty, typeof(IgnoreAttribute), true)) continue;
                if (!IsValue(targetProperty.PropertyType))
                {
                    bool reference = !typeof(IEnumerable).IsAssignableFrom(targetProperty.PropertyType);
                    bool clonable = cloning && Attribute.IsDefined(targetProperty, typeof(ClonableAttribute), true);
                    if (!reference || !(overwriteProperty || clonable)) continue;
                }
                object value = sourceProperty.GetValue(source, null);
                if (value == null && ignoreEmpty) continue;
                if (value != null && !targetProperty.PropertyType.IsInstanceOfType(value)) continue;
                if (!overwriteNonEmptyValue && !IsEmpty(targetProperty.GetValue(target, null), targetProperty.PropertyType)) continue;
                setter.Invoke(target, new[] { value });
            }
            return target;
        }

        /// <summary>
        /// A copy of each item: a new object of its type with its property values (references
        /// included), so changes made to the copies do not reach the originals.
        /// </summary>
        public static IEnumerable<T> Clone<T>(this IEnumerable<T> items)
        {
            return items.Select(item => item == null ? item
                : (T)Activator.CreateInstance(item.GetType(), true).CopyPropertyValuesFromDto(item, ignoreEmpty: false, overwriteProperty: true)).ToList();
        }

        /// <summary>
        /// Adds to the copy's collection (through <paramref name="add"/>) a copy of each entity of
        /// <paramref name="source"/> made by <paramref name="create"/>; the copies are new
        /// entities when <paramref name="isNew"/>, and <paramref name="cloneEntityPropertiesDelegate"/>
        /// (source, copy) completes each one.
        /// </summary>
        public static void CloneList<TChild, TParent>(IList<TChild> source, Func<TChild> create, Func<TChild, TParent> add, bool isNew = false,
            Action<TChild, TChild> cloneEntityPropertiesDelegate = null) where TChild : class
        {
            if (source == null) return;
            foreach (TChild item in source.ToList())
            {
                TChild copy = create().CopyPropertyValuesFromDto(item, cloning: true, isNew: isNew);
                if (cloneEntityPropertiesDelegate != null) cloneEntityPropertiesDelegate(item, copy);
                add(copy);
            }
        }

        /// <summary>
        /// Copies one entity's (or DTO's) values into another (see
        /// <see cref="CopyPropertyValuesFromDto{TTarget,TSource}"/>): as a copy that keeps its own
        /// identity unless <paramref name="cloning"/> is false, when the Id is copied too.
        /// </summary>
        public static TTarget CopyPropertyValuesEntityFromEntity<TTarget, TSource>(this TTarget target, TSource source, bool cloning = true)
        {
            return target.CopyPropertyValuesFromDto(source, cloning: cloning);
        }

        private static bool IsValue(Type type)
        {
            Type underlying = Nullable.GetUnderlyingType(type) ?? type;
            return underlying.IsPrimitive || underlying.IsEnum || underlying == typeof(string) || underlying == typeof(decimal)
                   || underlying == typeof(DateTime) || underlying == typeof(TimeSpan) || underlying == typeof(Guid) || underlying == typeof(byte[]);
        }

        private static bool IsEmpty(object value, Type type)
        {
            if (value == null) return true;
            if (value is string) return ((string)value).Length == 0;
            return type.IsValueType && Nullable.GetUnderlyingType(type) == null && value.Equals(Activator.CreateInstance(type));
        }
    }
}
