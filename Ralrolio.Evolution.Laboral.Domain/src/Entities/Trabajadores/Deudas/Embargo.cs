/*
 * Garnishment debt that stores reference, identity, bank and household fields, and hands both
 * discount calculations to the calculator that EmbargoCalculatorFactory picks for this instance.
 * It always applies to monthly payrolls, and to paga extra only when DescontarPagaExtra is set.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores.Deudas;
using Ralrolio.Core.Infraestructure.Validation;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Deudas
{
    public class Embargo : DeudaBase
    {
        public string Expediente { get; set; }
        public string ReferenciaDietas { get; set; }
        public string ReferenciaSueldos { get; set; }
        public string DNI { get; set; }
        public string NombreRazonSocial{ get; set; }
        public string CodigoIBAN { get; set; }
        public string CodigoSwift { get; set; }
        public FormaCalculoEmbargoEnum FormaCalculo { get; set; }
        public bool ViviendaHabitual { get; set; }
        public int MiembrosNucleoFamiliar { get; set; }

        internal override bool AfectaPagasExtra
        {
            get { return DescontarPagaExtra; }
        }

        internal override bool AfectaNomina
        {
            get { return true; }
        }

        public override InternalValidationResult Validar()
        {
            // DeudaBase.Validate delegates here, so validating an Embargo throws
            // NotSupportedException.
            throw new System.NotSupportedException();
        }

        protected override DescuentoDeuda Calcular(CalculoNominaBase calculoNominaBase)
        {
            return EmbargoCalculatorFactory.ObtenerCalculador(this).CalcularDescuento(calculoNominaBase);
        }

        internal override DescuentoDeuda CalcularEnPagaExtraFiniquito(Sueldo recibo, CalculoNominaBase calculoNominaBase, decimal? factor = null)
        {
            // The factor argument is not forwarded; the calculator receives only the receipt and
            // the payroll.
            return EmbargoCalculatorFactory.ObtenerCalculador(this).CalcularDescuentoEnPagaExtraFiniquito(recibo,calculoNominaBase);
        }
    }
}
