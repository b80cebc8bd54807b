/*
 * ReduccionRegistroCanarioCalculator computes one breakdown amount. It sums Importe over bonus
 * lines whose Codigo belongs to a master Bonificacion with ClaveDeduccion "12". The lines are
 * gathered from payrolls, settlement receipts and arrears, in that order. There is no base, so
 * CalcularBase returns zero, and the constructor passes null for the base class's last three
 * arguments.
 */
using System;
using System.Linq;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Calculators
{
    public class ReduccionRegistroCanarioCalculator : ImporteDesglosadoCalculator
    {
        public ReduccionRegistroCanarioCalculator(IRepositoryFactory repositoryFactory, IQueryable<Nomina> nominas,
                                                IQueryable<Atraso> atrasos, IQueryable<ReciboFiniquito> finiquitos)
            : base(repositoryFactory, nominas, atrasos, finiquitos, null, null, null)
            
        {


        }

        public override decimal CalcularBase()
        {
            return decimal.Zero;
        }

        public override decimal CalcularImporte()
        {
            decimal totalIT = decimal.Zero;

            // Kept as an IQueryable rather than loaded into memory, so it is composed into each of
            // the queries below instead of being read once here.
            IQueryable<int> codigoBonificaciones = RepositoryFactory.GetAll<Maestros.Bonificacion>().Where(x => x.ClaveDeduccion == "12")
                                                                                         .Select(x => x.Codigo);

           // Count() runs the query just to test for rows; a null or empty source is skipped and
           // adds nothing.
           if (Nominas != null && Nominas.Count() > 0)
            {
                var bonificacionesNomina = Nominas.SelectMany(n => n.Bonificaciones
                                                                        .Where(c => codigoBonificaciones
                                                                        .Contains(c.Codigo)));

                if (bonificacionesNomina != null && bonificacionesNomina.Count() > 0)
                {
                    // Plain assignment for the first source, while the settlement and arrears sums
                    // below add on with +=. Lines of 30 in payrolls, 10 in settlements and 5 in
                    // arrears give 45.
                    totalIT = bonificacionesNomina.Sum(c => c.Importe);
                }
            }
           
           if (Finiquitos != null && Finiquitos.Count() > 0)
           {
               var bonificacionesFiniquitos = Finiquitos.SelectMany(n => n.Bonificaciones
                                                                        .Where(c => codigoBonificaciones
                                                                        .Contains(c.Codigo)));
               if (bonificacionesFiniquitos != null && bonificacionesFiniquitos.Count() > 0)
               {
                   totalIT += bonificacionesFiniquitos.Sum(c => c.Importe);


               }
           }
           
            if (Atrasos != null && Atrasos.Count() > 0)
            {

                var bonificacionesAtrasos = Atrasos.SelectMany(n => n.Bonificaciones
                                                                        .Where(c => codigoBonificaciones
                                                                        .Contains(c.Codigo)));
                if (bonificacionesAtrasos != null && bonificacionesAtrasos.Count() > 0)
                {
                    totalIT += bonificacionesAtrasos.Sum(c => c.Importe);


                }


            }

            return totalIT;

        }

    }
}
