using System.Collections.Generic;
using Ralrolio.Evolution.Domain.Entities.Bancos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    /// <summary>
    /// Two bank accounts are the same when they are the same stored account.
    /// </summary>
    public class CuentaBancoComparer : IEqualityComparer<CuentaBanco>
    {
        public bool Equals(CuentaBanco x, CuentaBanco y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.Id == y.Id;
        }

        public int GetHashCode(CuentaBanco obj)
        {
            return obj == null ? 0 : obj.Id.GetHashCode();
        }
    }
}
