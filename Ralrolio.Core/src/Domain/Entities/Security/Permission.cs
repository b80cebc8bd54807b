using System;

namespace Ralrolio.Core.Domain.Entities.Security
{
    /// <summary>
    /// A right, identified by <see cref="Identifier"/> and filed by module, section and group;
    /// when <see cref="AppliesAmbitSecurity"/> is set it is granted only inside its
    /// <see cref="Ambit"/>.
    /// </summary>
    [Serializable]
    public class Permission<TAmbit> : Entity where TAmbit : class
    {
        public string Name { get; set; }

        public string Identifier { get; set; }

        public string Module { get; set; }

        public string Section { get; set; }

        public string Group { get; set; }

        public bool AppliesAmbitSecurity { get; set; }

        public virtual TAmbit Ambit { get; set; }

        public Permission<TAmbit> WithAmbit(TAmbit ambit)
        {
            Ambit = ambit;
            return this;
        }
    }
}
