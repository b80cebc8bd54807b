using System;
using Ralrolio.Core.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Maestros
{
    /// <summary>
    /// Permite establecer las distintas formas de realizar el calculo de las cuotas patronales del T.C. 1
    /// </summary>
    public class TipoCondicionCalculoEmpresa : Entity
    {
        protected internal TipoCondicionCalculoEmpresa()
        {
        }

        /// <summary>
        /// Builds an instance with both values set up front.
        /// </summary>
        public TipoCondicionCalculoEmpresa(int codigo, string descripcion)
        {
            Codigo = codigo;
            Descripcion = descripcion;
        }

        public Int32 Codigo { get; set; }

        public String Descripcion { get; set; }

    }
}
