using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// Base of every domain object: equality and hash code come from the properties marked with
    /// <see cref="DomainSignatureAttribute"/> (the object's signature).
    /// </summary>
    [Serializable]
    public abstract class BaseObject
    {
        private const int HashMultiplier = 31;

        [ThreadStatic]
        private static ConcurrentDictionary<Type, IEnumerable<PropertyInfo>> signaturePropertiesDictionary;

        public override bool Equals(object obj)
        {
            BaseObject compareTo = obj as BaseObject;
            if (ReferenceEquals(this, compareTo)) return true;
            return compareTo != null && GetTypeUnproxied().Equals(compareTo.GetTypeUnproxied()) && HasSameObjectSignatureAs(compareTo);
        }

        public override int GetHashCode()
        {
            IEnumerable<PropertyInfo> signatureProperties = GetSignatureProperties();
            unchecked
            {
                int hashCode = GetType().GetHashCode();
                foreach (PropertyInfo property in signatureProperties)
                {
                    object value = property.GetValue(this, null);
                    if (value != null) hashCode = (hashCode * HashMultiplier) ^ value.GetHashCode();
                }
                return signatureProperties.Any() ? hashCode : base.GetHashCode();
            }
        }

        /// <summary>
        /// Compares the signature properties of both objects; with no signature, only the same
        /// reference is the same object.
        /// </summary>
        public virtual bool HasSameObjectSignatureAs(BaseObject compareTo)
        {
            IEnumerable<PropertyInfo> signatureProperties = GetSignatureProperties();
            foreach (PropertyInfo property in signatureProperties)
            {
                object valueOfThisObject = property.GetValue(this, null);
                object valueToCompareTo = property.GetValue(compareTo, null);
                if (valueOfThisObject == null && valueToCompareTo == null) continue;
                if ((valueOfThisObject == null ^ valueToCompareTo == null) || !valueOfThisObject.Equals(valueToCompareTo)) return false;
            }
            return signatureProperties.Any() || base.Equals(compareTo);
        }

        public virtual IEnumerable<PropertyInfo> GetSignatureProperties()
        {
            if (signaturePropertiesDictionary == null) signaturePropertiesDictionary = new ConcurrentDictionary<Type, IEnumerable<PropertyInfo>>();
            return signaturePropertiesDictionary.GetOrAdd(GetType(), t => GetTypeSpecificSignatureProperties().ToList());
        }

        /// <summary>
        /// The values of the signature properties, in their order.
        /// </summary>
        public virtual IEnumerable<object> GetSignaturePropertiesValues()
        {
            return GetSignatureProperties().Select(p => p.GetValue(this, null)).ToList();
        }

        protected virtual IEnumerable<PropertyInfo> GetTypeSpecificSignatureProperties()
        {
            return GetType().GetProperties().Where(p => Attribute.IsDefined(p, typeof(DomainSignatureAttribute), true));
        }

        /// <summary>
        /// The entity's own type, also when EF hands back a dynamic proxy deriving from it.
        /// </summary>
        protected virtual Type GetTypeUnproxied()
        {
            Type type = GetType();
            return type.BaseType != null && type.Namespace == "System.Data.Entity.DynamicProxies" ? type.BaseType : type;
        }
    }
}
