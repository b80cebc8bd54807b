/*
 * Returns how much of the accumulated in-kind payment on account remains after this payroll. That
 * is the accumulated amount, rounded to two decimals, minus the accrual of the worker's in-kind
 * IRPF deduction concept, and never below zero.
 */
using Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Domain.Calculos.CalculadoresAcumuladoIRPF
{
    public class RetribucionesOrdinariasIngresosACuentaRepercutidos : BaseCalculoAcumuladoIRPFValor
    {

        private AcumuladoIRPF AcumuladoIRPF { get; set; }

        public RetribucionesOrdinariasIngresosACuentaRepercutidos(AcumuladoIRPF acumulado)
        {
            this.AcumuladoIRPF = acumulado;
        }
        
        public override decimal? Calcular(Nomina nomina, decimal? porcentajeIRPF = null)
        {
            // Without an accumulated in-kind amount there is nothing to pass on, so null is
            // returned instead of 0.
            if (!AcumuladoIRPF.IngresoACuentaEnEspecie.HasValue)
                return null;


            decimal? importe = null;
            // Only the first matching concept's accrual is used; with none the subtraction is 0.
            importe = nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador).Count() > 0 ? nomina.ConceptosSalariales.Where(c => int.Parse(c.Codigo) == (int)ConceptosNominaEnum.DeduccionIRPFEspecieTrabajador).FirstOrDefault().Devengo : 0;

            var importeActual = Math.Round(AcumuladoIRPF.IngresoACuentaEnEspecie.Value, 2);

            // Example: an accumulated 100.456 rounds to 100.46, and with an accrual of 120 the
            // difference of -19.54 is clamped to 0.
            var valor = importeActual - importe.Value;
            if (valor < 0)
                valor = 0;

            return valor.Redondear();

        }
        
    }
}
