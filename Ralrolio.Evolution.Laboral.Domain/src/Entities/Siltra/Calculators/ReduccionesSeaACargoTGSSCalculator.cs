/*
 * Computes the B115 reduction amount for bonus code 654 from payslips, final settlements and
 * arrears. Payslip lines are summed and then split by TipoDCL according to whether each payslip
 * has a BCCERE value. Settlement and arrears lines are summed without that split. Each later
 * source that has code 654 lines overwrites the figure rather than adding to it, and the base is
 * always zero.
 */
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    /// <summary>
    /// Calculador de Reducciones SEA a Cargo B115
    /// </summary>
    public class ReduccionesSeaACargoTGSSCalculator : ImporteDesglosadoCalculator
    {
        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="repositoryFactory">Repositorio de factor&#237;a</param>
        /// <param name="nominas">Lista de n&#243;minas</param>
        /// <param name="atrasos">Lista de atrasos</param>
        /// <param name="finiquitos">Lista de finiquitos</param>
        /// <param name="tipoDCL">TipoDCL</param>
        public ReduccionesSeaACargoTGSSCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas, IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos, TipoDCLRLCEnum? tipoDCL) : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, tipoDCL) { }

        /// <summary>
        /// Calcular Base
        /// </summary>
        /// <returns>CalcularBase</returns>
        public override decimal CalcularBase()
        {
            return decimal.Zero;
        }

        /// <summary>
        /// Calcular Importe
        /// </summary>
        /// <returns>Importe</returns>
        public override decimal CalcularImporte()
        {
            decimal resultado = 0;

            if (this.Nominas != null && this.Nominas.Count() > 0)
            {
                // Total of all code 654 amounts across payslips; this stays the result when
                // TipoDCL is null or is neither E1 nor E4.
                var bonificacionNomina = this.Nominas.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 654));
                if (bonificacionNomina != null && bonificacionNomina.Count() > 0)
                {
                    resultado = bonificacionNomina.Select(c => c.Importe).Sum();
                }

                if (TipoDCL != null)
                {
                    // buf holds the code 654 amounts from payslips whose BCCERE is missing or
                    // zero. E1 keeps that share and E4 keeps the rest. For example, 100 on a
                    // payslip with BCCERE 0 and 50 on one with BCCERE 2 give 100 for E1 and 150 -
                    // 100 = 50 for E4.
                    var nominasa = this.Nominas.Where(x => !x.BCCERE.HasValue || (x.BCCERE == 0)).SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 654));
                    decimal buf = 0;
                    if (nominasa != null && nominasa.Count() > 0)
                    {
                        buf = nominasa.Select(c => c.Importe).Sum();
                    }

                    if (TipoDCL.Value == TipoDCLRLCEnum.E1)
                    {
                        resultado = buf;
                    }

                    if (TipoDCL.Value == TipoDCLRLCEnum.E4)
                    {
                        resultado = resultado - buf;

                    }
                }
            }

            if (Finiquitos != null && Finiquitos.Count() > 0)
            {
                var bonificacionNomina = Finiquitos.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 654));
                if (bonificacionNomina != null && bonificacionNomina.Count() > 0)
                {
                    // This assigns rather than adds: when settlements carry code 654 lines, their
                    // total replaces the payslip figure.
                    resultado = bonificacionNomina.Select(c => c.Importe).Sum();
                }
            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {
                var bonificacionNomina = Atrasos.SelectMany(n => n.Bonificaciones.Where(c => c.Codigo == 654));
                if (bonificacionNomina != null && bonificacionNomina.Count() > 0)
                {
                    // Arrears with code 654 lines likewise replace any earlier figure, so they
                    // decide the result when several sources are present.
                    resultado = bonificacionNomina.Select(c => c.Importe).Sum();
                }
            }

            return resultado;
        }
    }
}
