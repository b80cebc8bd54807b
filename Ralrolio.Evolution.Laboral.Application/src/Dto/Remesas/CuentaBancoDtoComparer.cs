using System.Collections.Generic;
using Ralrolio.Evolution.Application.Dto.Bancos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Remesas
{
    /// <summary>
    /// Two paying accounts of a batch are the same when they are the same stored account (as
    /// CuentaBancoComparer does for the entities).
    /// </summary>
    public class CuentaBancoDtoComparer : IEqualityComparer<CuentaBancoDto>
    {
        public bool Equals(CuentaBancoDto x, CuentaBancoDto y)
        {
            if (ReferenceEquals(x, y)) return true;
            if (x == null || y == null) return false;
            return x.Id == y.Id;
        }

        public int GetHashCode(CuentaBancoDto obj)
        {
            return obj == null ? 0 : obj.Id.GetHashCode();
        }
    }
}
