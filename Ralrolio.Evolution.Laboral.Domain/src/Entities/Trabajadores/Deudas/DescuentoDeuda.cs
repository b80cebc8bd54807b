/*
 * One discount taken from a debt on a receipt, holding the amount, the debt's pending amount after
 * it, and links back to the receipt and the debt. DeudaBase.AnyadirDescuento sets Deuda and
 * ImportePendiente when it records the discount, and EliminarDescuento clears Deuda.
 */
using System;

using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Factories.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas
{
    public class DescuentoDeuda : Entity
    {
        public DateTime Fecha { get; set; }

        public decimal Importe { get; set; }

        public decimal ImportePendiente { get; set; }
        [IgnoreAttribute]
        public virtual Sueldo Sueldo { get; set; }

        public virtual DeudaBase Deuda { get; set; }

        public decimal UtlimoResto { get; set; }

        public int UltimoTramo { get; set; }

        public decimal SMI { get; set; }

        internal Concepto CrearConcepto(Sueldo sueldo, CalculoNominaBase calculo)
        {
            // An unlinked discount, such as one removed by EliminarDescuento, produces no concept.
            if (Deuda == null)
            {
                return null;
            }

            return Deuda.CrearConcepto(sueldo, this, calculo);
        }

        internal DescuentoDeuda Clone()
        {
            // Sueldo and Deuda are reassigned after the property copy so the clone refers to the
            // same receipt and debt objects as the source.
            var descuentoClone = DtoEntityPropertyReplicator.CopyPropertyValuesFromDto<DescuentoDeuda, DescuentoDeuda>(new DescuentoDeuda(), this);
            descuentoClone.Sueldo = this.Sueldo;
            descuentoClone.Deuda = this.Deuda;

            return descuentoClone;
        }
    }
}
