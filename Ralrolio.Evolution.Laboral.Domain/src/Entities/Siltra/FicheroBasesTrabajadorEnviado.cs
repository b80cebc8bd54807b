/*
 * Persisted row for one worker inside a sent bases file, holding worker and company ids, codes and
 * names as plain values together with the tramo id, period and liquidation type, rather than
 * references to those entities.
 */
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Tramos;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra
{
    public class FicheroBasesTrabajadorEnviado : Entity
    {
        protected internal FicheroBasesTrabajadorEnviado()
        {
        }

        public int IdTrabajador { get; set; }
        public string CodigoTrabajador { get; set; }
        public string NombreTrabajador { get; set; }

        public int IdEmpresa { get; set; }
        public string CodigoEmpresa { get; set; }
        public string NombreEmpresa { get; set; }

        public int IdTramoAsociado { get; set; }

        public DateTime Periodo { get; set; }

        public TipoLiquidacionEnum TipoLiquidacion { get; set; }
    }
}
