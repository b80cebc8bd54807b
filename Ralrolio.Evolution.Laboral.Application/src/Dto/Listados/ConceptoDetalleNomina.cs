/*
 * Holds one payroll concept line for a listing: name, code and amount are set at construction,
 * while Cantidad and ImporteTotal stay at zero until assigned.
 */
using System;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class ConceptoDetalleNomina
    {
        public ConceptoDetalleNomina(string nombre, decimal importe, string codigoCS)
        {
            this.CodigoCS = codigoCS;
            this.NombreCS = nombre;
            this.Importe = importe;
        }

        public string NombreCS{ get; set; }

        public string CodigoCS { get; set; }

        public Decimal Importe { get; set; }

        public Decimal Cantidad { get; set; }

        public Decimal ImporteTotal { get; set; }
    }
}
