using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// Marks a property as part of the object's signature: two objects with equal signature
    /// properties are the same object (see <see cref="BaseObject"/>).
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false, Inherited = true)]
    public sealed class DomainSignatureAttribute : Attribute
    {
    }
}
