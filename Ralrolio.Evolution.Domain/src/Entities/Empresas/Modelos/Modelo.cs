using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Domain.Entities.Empresas.EjerciciosFiscales;

namespace Ralrolio.Evolution.Domain.Entities.Empresas.Modelos
{
    /// <summary>
    /// A tax form of a company for one fiscal year, dated when it is generated.
    /// </summary>
    public abstract class Modelo : Entity
    {
        public virtual Empresa Empresa { get; set; }

        public virtual EjercicioFiscal EjercicioFiscal { get; set; }

        public DateTime FechaGeneracion { get; set; }
    }
}
