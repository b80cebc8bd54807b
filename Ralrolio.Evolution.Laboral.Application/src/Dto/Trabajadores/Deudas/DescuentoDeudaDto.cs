/*
 * A plain record of one deduction against a debt: its date, amount, remaining amount, period as
 * text and as a date, description and total. Unlike the debt DTOs it raises no change
 * notifications. DeudaBaseDto sums its Importe values to derive the pending total.
 */
using System;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Deudas
{
    [MapFrom(typeof(DescuentoDeuda))]
    public class DescuentoDeudaDto 
    {
        public DateTime Fecha
        {
            get;
            set;
        }

        public decimal Importe
        {
            get;
            set;
        }

        public decimal ImportePendiente
        {
            get;
            set;
        }

        public string Periodo
        {
            get;
            set;
        }

        public DateTime PeriodoDateTime
        {
            get;
            set;
        }

        public string Descripcion
        {
            get;
            set;
            
        }

        public decimal ImporteTotal
        {
            get;
            set;
        }

    }
}
