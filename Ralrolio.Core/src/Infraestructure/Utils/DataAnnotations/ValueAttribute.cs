using System;

namespace Ralrolio.Core.Infraestructure.Utils.DataAnnotations
{
    /// <summary>
    /// The value an enum member stands for in files and official formats (read with
    /// <c>GetStringValue()</c> and <c>GetValue&lt;T&gt;()</c>).
    /// </summary>
    [AttributeUsage(AttributeTargets.Field, AllowMultiple = false)]
    public sealed class ValueAttribute : Attribute
    {
        public ValueAttribute(string value)
        {
            Value = value;
        }

        public string Value { get; private set; }
    }
}
