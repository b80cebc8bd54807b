/*
 * ReduccionesSeaItCargoSEPECalculator computes one breakdown amount: the sum of Importe over bonus
 * lines with Codigo 657, taken from payrolls and then arrears. Its base is always zero. The
 * optional TipoDCL is handed to the base class and is also checked here, where it can switch the
 * amount off.
 */
using System;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Core.Domain;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class ReduccionesSeaItCargoSEPECalculator : ImporteDesglosadoCalculator
    {
        public ReduccionesSeaItCargoSEPECalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas,
                                                    IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos,
                                                    TipoDCLRLCEnum? tipoDCL)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, tipoDCL)
        {


        }

        public override decimal CalcularBase()
        {
            return decimal.Zero;
        }

        public override decimal CalcularImporte()
        {
            decimal totalIT = decimal.Zero;
            // A null TipoDCL is treated like any non-E4 type. Only E4 returns zero, and it does so
            // before any source is queried.
            if (TipoDCL.HasValue)
            {
                if (TipoDCL.Value == TipoDCLRLCEnum.E4)
                    return decimal.Zero;
            }
            // A null or empty source is skipped and adds nothing.
            if (Nominas != null && Nominas.Count() > 0)
            {

                var bonificacionesNomina = Nominas.SelectMany(n => n.Bonificaciones
                                                                        .Where(c => c.Codigo == 657));
                if (bonificacionesNomina != null && bonificacionesNomina.Count() > 0)
                {
                    // The first source assigns and arrears add with +=, so 657 lines of 50 in
                    // payrolls and 20 in arrears give 70.
                    totalIT = bonificacionesNomina.Sum(c => c.Importe);


                }


            }

            if (Atrasos != null && Atrasos.Count() > 0)
            {

                var bonificacionesAtrasos = Atrasos.SelectMany(n => n.Bonificaciones
                                                                        .Where(c => c.Codigo == 657));
                if (bonificacionesAtrasos != null && bonificacionesAtrasos.Count() > 0)
                {
                    totalIT += bonificacionesAtrasos.Sum(c => c.Importe);


                }


            }

            return totalIT;

        }
    }
}
