using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;
using System;
using System.Data.Entity;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class DiasDescuentoPagaExtraUpdater : IUpdater
    {
        #region Propiedades

        /// <summary>
        /// Returns the same fixed timestamp on every call; nothing in this class reads it.
        /// </summary>
        public DateTime UltimaActualizacion
        {
            get
            {
                return new DateTime(2020, 07, 13, 10, 00, 00);
            }
        }

        #endregion

        #region Métodos privados

        private static void ActualizarPagasExtraTrabajador<TContext>(TContext context) where TContext : DbContext
        {
            // The segment filter runs in the database and loads every matching payroll into
            // memory; each one must be a Sueldo, or the casts below throw InvalidCastException.
            var nominas = context.Set<Nomina>()
                .Where(x => x.Tramos.Any(y => y.TipoTramo == Domain.Entities.Tramos.TipoTramoEnum.Alta || y.TipoTramo == Domain.Entities.Tramos.TipoTramoEnum.TIEMPO_PARCIAL))
                .ToList();

            // SaveChanges runs only when at least one payroll matched; with none, nothing is
            // written.
            if (nominas != null && nominas.Count > 0)
            {
                foreach (var nomina in nominas)
                {
                    // Ficha is the worker whose extra pays are updated; payrolls without one are
                    // skipped.
                    var trabajador = ((Sueldo)nomina).Ficha;

                    if (trabajador != null && trabajador.PagasExtra != null && trabajador.PagasExtra != null && trabajador.PagasExtra.Count > 0)
                    {
                        foreach (var pagaTrabajador in trabajador.PagasExtra)
                        {
                            //Se llena el array de DiasDescuentoPagaExtra.
                            //Por cada nomina se comprueba si tiene algún tramo con dias cotizados o dias cotizados parciales y se compara con los datos de escala de la nómina
                            if (pagaTrabajador != null && pagaTrabajador.PagaExtraCentro.DescontarEre && pagaTrabajador.PagaExtraCentro.TipoDescuentoIt != Domain.Entities.Empresas.Convenios.TipoDescuentoIt.NoDescuenta
                                && ((Sueldo)nomina).DatosCalculoNomina.ImportesPagaExtra.Where(x => x.Codigo == pagaTrabajador.PagaExtraCentro.Codigo && x.TipoDistribucion == Domain.Entities.Empresas.Convenios.DistribucionPagasExtra.Todos).FirstOrDefault() != null)
                            {
                                //Mes y año de la nómina
                                var diasDescuentoPagaExtra = pagaTrabajador.DiasDescuentoPagaExtra.Where(x => x.Anyo == ((Sueldo)nomina).FechaInicio.Year && x.Mes == ((Sueldo)nomina).FechaInicio.Month).FirstOrDefault();
                                // Alta segments count DiasCotizados, and every other segment
                                // counts DiasCotizadosParcial, with null counting as zero; for
                                // example, an Alta segment with 20 days plus a TIEMPO_PARCIAL
                                // segment with 5.5 partial days gives 25.5.
                                decimal diasCotizados = ((Sueldo)nomina).Tramos.Sum(x => x.TipoTramo != Domain.Entities.Tramos.TipoTramoEnum.Alta ? (x.DiasCotizadosParcial != null ? x.DiasCotizadosParcial.Value : (decimal)0) : (x.DiasCotizados != null ? x.DiasCotizados.Value : (decimal)0)); //Días del sueldo
                                // A record for that month whose DiasEre is already non-zero is
                                // left as it is, so running again keeps earlier values.
                                if (diasDescuentoPagaExtra != null && diasDescuentoPagaExtra.DiasEre == 0)
                                {
                                    diasDescuentoPagaExtra.DiasEre = diasCotizados; //Días descuento paga extra ERE se actualiza en la tabla de DiasDescuentoPagaExtra.
                                }
                                else if (diasDescuentoPagaExtra == null)
                                {
                                    // The new record is attached to the pay's collection, so it is
                                    // persisted through that relationship by the SaveChanges call
                                    // below.
                                    diasDescuentoPagaExtra = TrabajadorFactory.CreateDiasDescuentoPagaExtra();
                                    diasDescuentoPagaExtra.Anyo = ((Sueldo)nomina).FechaInicio.Year;
                                    diasDescuentoPagaExtra.Mes = ((Sueldo)nomina).FechaInicio.Month;
                                    diasDescuentoPagaExtra.DiasEre = diasCotizados;
                                    pagaTrabajador.DiasDescuentoPagaExtra.Add(diasDescuentoPagaExtra);
                                }
                            }
                        }
                    }
                }
                // One save covers both the filled and the newly created records of every payroll
                // processed.
                context.SaveChanges();
            }
        }

        #endregion

        #region IUpdater implementation

        /// <summary>
        /// The entry point only delegates; the context type must be a DbContext so Set and
        /// SaveChanges are available.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            ActualizarPagasExtraTrabajador(context); //Modificado 13/07/20
        }

        #endregion
    }
}
