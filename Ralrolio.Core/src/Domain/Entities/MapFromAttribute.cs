using System;

namespace Ralrolio.Core.Domain.Entities
{
    /// <summary>
    /// Marks a DTO as the projection of an entity type: the type adapter maps between the two by
    /// member name.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = false)]
    public sealed class MapFromAttribute : Attribute
    {
        public MapFromAttribute(Type sourceType)
        {
            SourceType = sourceType;
        }

        public Type SourceType { get; private set; }
    }
}
