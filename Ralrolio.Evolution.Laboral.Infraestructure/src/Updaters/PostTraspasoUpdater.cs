/*
 * Runs one-off data fixes over an Entity Framework context. Update first fills blank
 * contribution-account codes on centre changes from the centre's Social Security configuration. It
 * then links salary concepts to CRA concepts from a code table, defaults null quantities to zero,
 * and saves. The CRA step also saves on its own after its raw SQL update, so its work is persisted
 * before Update's final SaveChanges. Two further helpers copy seniority data onto records and
 * categories and build monthly IRPF accumulators from payslips.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Calculos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using EFUtils = EntityFramework.Utilities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    public class PostTraspasoUpdater : IUpdater
    {
        public DateTime UltimaActualizacion { get { return new DateTime(2017, 9, 26, 10, 0, 0); } }

        public void Update<TContext>(TContext context) where TContext : System.Data.Entity.DbContext
        {
            // The account codes set here are still pending when the CRA step runs, so they are
            // persisted by that step's own SaveChanges.
            CCCPorDefectoVariaciones(context);

            ArregloFicherosCRAEnConceptosSalariales(context);

            // Saves anything still pending after the CRA step's save. If nothing changed since
            // then, no rows are written.
            context.SaveChanges();
        }

        /// <summary>
        /// Fills missing seniority data in two places. Each Ficha lacking it gets its category's
        /// data when the agreement exists as a master. Each company agreement category lacking it
        /// gets the data of the same-coded category in the master agreement. The TrabajadorService
        /// is built with null dependencies and used only for CloneAntiguedad, whose result is
        /// assigned instead of the source instance.
        /// </summary>
        private void CrearModulosAntiguedad(System.Data.Entity.DbContext context)
        {
            TrabajadorService tService = new TrabajadorService(null, null, null, null, null, null, null, null, null, null, null, null, null);

            foreach (Ficha ficha in context.Set<Ficha>())
            {
                if (ficha.DatosAntiguedad == null
                    && ficha.DatosIdentificacion.CategoriaConvenio != null
                    && ficha.DatosIdentificacion.CategoriaConvenio.DatosAntiguedad != null
                    && ficha.DatosIdentificacion.ConvenioColectivo != null)
                {
                    // Solo asignamos el módulo de la categoría si el convenio de la ficha está dado de alta con dicha categoría
                    if (context.Set<ConvenioMaestro>().Where(con => con.Codigo.Equals(ficha.DatosIdentificacion.ConvenioColectivo.Codigo)).FirstOrDefault() != null)
                    {
                        ficha.DatosAntiguedad = tService.CloneAntiguedad(ficha.DatosIdentificacion.CategoriaConvenio.DatosAntiguedad);
                    }
                }
            }


            foreach (var centro in context.Set<Centro>())
            {
                if (centro.Convenios != null)
                {
                    foreach (ConvenioEmpresa convenioEmpresa in centro.Convenios)
                    {
                        if(convenioEmpresa.Categorias != null)
                        {
                            // Master agreements are matched by Codigo. When none matches,
                            // FirstOrDefault yields null and the whole company agreement is
                            // skipped.
                            ConvenioMaestro convenio = context.Set<ConvenioMaestro>().Where(con => con.Codigo.Equals(convenioEmpresa.Codigo)).FirstOrDefault();
                            if (convenio != null)
                            {
                                foreach (Categoria categoria in convenioEmpresa.Categorias)
                                {
                                    // Verificar si existen las tablas antigüedad en cada categoría
                                    if (categoria.DatosAntiguedad == null)
                                    {
                                        // Matching is by Codigo within the master agreement's
                                        // categories, and the first match wins. A match without
                                        // seniority data leaves the category unchanged.
                                        Categoria categoriaWeb = convenio.Categorias.Where(x => x.Codigo == categoria.Codigo).FirstOrDefault();
                                        if (categoriaWeb != null && categoriaWeb.DatosAntiguedad != null)
                                        {
                                            categoria.WithDatosAntiguedad(tService.CloneAntiguedad(categoriaWeb.DatosAntiguedad));
                                        }
                                    }
                                }
                            }
                        }                        
                    }
                }
            }
        }

        /// <summary>
        /// Builds an IRPF accumulator for each payslip starting in 2016 or later. It skips a
        /// payslip when an accumulator with IdOriginal set already exists for the same worker,
        /// record, month and year. New accumulators are kept in a list and added together with
        /// AddRange, only when at least one was built.
        /// </summary>
        private void CrearAcumuladosIRPF(System.Data.Entity.DbContext context)
        {
            CalculoAcumuladoIRPF calculoAcumuladoIRPF = new CalculoAcumuladoIRPF(null, null);
            List<AcumuladoIRPF> lstAcumuladosNuevos = new List<AcumuladoIRPF>();

            foreach (Nomina nomina in context.Set<Nomina>())
            {
                if (nomina.FechaInicio.Year >= 2016)
                {
                    if ((context.Set<AcumuladoIRPF>().Where(ac => ac.IdTrabajador == nomina.Trabajador.Id && ac.IdFicha == nomina.Ficha.Id && ac.Mes == nomina.FechaInicio.Month
                        && ac.Anyo == nomina.FechaInicio.Year && ac.IdOriginal != null)).Count() == 0)
                    {
                        AcumuladoIRPF acumulado = calculoAcumuladoIRPF.CalculateAcumuladoIRPF(nomina, null);

                        lstAcumuladosNuevos.Add(acumulado);
                    }
                }
            }

            if (lstAcumuladosNuevos.Count > 0)
            {
                context.Set<AcumuladoIRPF>().AddRange(lstAcumuladosNuevos);
            }
        }

        private void CCCPorDefectoVariaciones(System.Data.Entity.DbContext context)
        {
            // Only centres with at least one change lacking an account code are loaded, and inside
            // the loop only the changes of such a centre that lack a code are reassigned.
            foreach (Centro centro in context.Set<Centro>().Where(c => c.Variaciones.Where(v => v.CuentaCotizacion == null || v.CuentaCotizacion.Length == 0).Count() > 0).ToList())
            {
                foreach (Variacion variacion in centro.Variaciones.Where(v => v.CuentaCotizacion == null || v.CuentaCotizacion.Length == 0))
                {
                    // Account types are tried in the order Provisional, General, Agraria, Mina,
                    // Mar, and the first non-empty code wins. Provisional is queried with its
                    // second argument false, the rest with true. If every code is empty, the
                    // change keeps its blank code.
                    if(!String.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Provisional,false, false)))
                    {
                        variacion.CuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Provisional,false, false);
                    }
                    else if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General,true, false)))
                    {
                        variacion.CuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.General,true, false);
                    }
                    else if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Agraria,true, false)))
                    {
                        variacion.CuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Agraria,true, false);
                    }
                    else if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Mina,true, false)))
                    {
                        variacion.CuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Mina,true, false);
                    }
                    else if (!string.IsNullOrEmpty(centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Mar,true, false)))
                    {
                        variacion.CuentaCotizacion = centro.ConfiguracionSeguridadSocial.GetCodigoCuentaCotizacion(TipoCuentaCotizacionEnum.Mar,true, false);
                    }
                }
            }
        }

        /// <summary>
        /// Links salary concepts to CRA concepts using the code-to-CRA table from
        /// ConceptosCRAEnConceptosSalarialesUpdater, keyed by the salary concept's Codigo. Ids are
        /// walked from 1 to the highest Id, loading each concept by Id, so gaps in the Id range
        /// yield null and are skipped. On an empty table Max has no value to return and throws.
        /// </summary>
        private void ArregloFicherosCRAEnConceptosSalariales(System.Data.Entity.DbContext context)
        {
            Dictionary<int, string> crasAsignar = new ConceptosCRAEnConceptosSalarialesUpdater().GetCRAVsConceptoSalarial();

            List<int> lista = crasAsignar.Keys.ToList();

            var conceptosSalariales = context.Set<ConceptoSalarial>();
            ConceptoSalarial conceptosalarial = conceptosSalariales.Where(x => lista.Contains(x.Codigo) && x.ConceptoCRA == null).FirstOrDefault();

            ConceptoCRA conceptoCRA = null;

            int cantidadConceptos = context.Set<ConceptoSalarial>().Max(x=>x.Id);
            for (int idCS = 1; idCS <= cantidadConceptos; idCS++)
            {
                // Concepts whose CRA concept has Id 58 are excluded by this query, so they are not
                // reassigned.
                conceptosalarial = context.Set<ConceptoSalarial>().Where(x => x.Id == idCS && x.ConceptoCRA.Id != 58).FirstOrDefault();
                if (conceptosalarial != null)
                {
                    if (crasAsignar.ContainsKey(conceptosalarial.Codigo))
                    {
                        try
                        {
                            string cra = crasAsignar[conceptosalarial.Codigo];
                            // Table values map to CRA Ids as follows: "####" maps to Id 58, "0000"
                            // to Id 1, and any other numeric code to its value plus one. For
                            // example, "0012" parses to 12 and selects Id 13.
                            if (cra.Equals("####"))
                            {
                                conceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Id == 58).FirstOrDefault();
                            }
                            else if (cra.Equals("0000"))
                            {
                                conceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Id == 1).FirstOrDefault();
                            }
                            else
                            {
                                // A non-numeric code makes int.Parse throw, and the catch below
                                // then leaves that concept as it was.
                                int craId = int.Parse(cra) + 1;
                                conceptoCRA = context.Set<ConceptoCRA>().Where(x => x.Id == craId).FirstOrDefault();
                            }

                            // If no CRA concept has the computed Id, FirstOrDefault gives null and
                            // the link is cleared.
                            conceptosalarial.ConceptoCRA = conceptoCRA;
                        }
                        catch (Exception)
                        {
                            // No hay CRA
                        }
                    }
                }
            }

            List<string> lstcrasAsignar = new List<string>();
            foreach (int value in lista)
            {
                lstcrasAsignar.Add(value.ToString());
            }

            // The raw SQL runs immediately against the database, outside the change tracker. It
            // sets Cantidad to 0 on ConceptoSalarialNomina rows where it is null.
            context.Database.ExecuteSqlCommand("update Conceptoes set Cantidad=0 where Discriminator = 'ConceptoSalarialNomina' and Cantidad is null;");

            context.SaveChanges();
        }
    }
}
