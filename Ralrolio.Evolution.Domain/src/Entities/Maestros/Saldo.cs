using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Domain.Entities.Maestros
{
    /// <summary>
    /// The balance of a ledger account in one fiscal year.
    /// </summary>
    public class Saldo : Entity
    {
        protected internal Saldo()
        {
        }

        public virtual EjercicioFiscal Ejercicio { get; set; }

        public double Valor { get; set; }
    }
}
