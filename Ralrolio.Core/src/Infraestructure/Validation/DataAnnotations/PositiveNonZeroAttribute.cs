using System;

namespace Ralrolio.Core.Infraestructure.Validation.DataAnnotations
{
    /// <summary>
    /// The number must be greater than zero; it passes while missing.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = false)]
    public class PositiveNonZeroAttribute : PositiveAttribute
    {
        public PositiveNonZeroAttribute()
            : base("PositiveNonZero")
        {
        }

        protected override bool Accepts(decimal value)
        {
            return value > 0;
        }
    }
}
