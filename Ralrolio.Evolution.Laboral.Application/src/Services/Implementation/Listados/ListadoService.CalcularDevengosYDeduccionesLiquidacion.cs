/*
 * Builds a yearly table of salary concepts from one month's group of settlements, adding each
 * concept's amount into that month's column. Earnings go into ConceptosSalarialesNomina and
 * deductions into CSDescuentos, one row per distinct description in each list. Rows are created
 * the first time a description appears and then shared by every later settlement, so calling this
 * once per month group with the same listado builds up the whole year. The month comes from the
 * group key, not from the settlements.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Application;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using AutoMapper;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
     	/// <summary>
     	/// Only liquidacionesByMes is read here. Its Key chooses the month column and its Value
     	/// supplies the settlements. Totals are added on top of what listado already holds, so
     	/// running the same month group twice doubles that month's figures.
     	/// </summary>
     	private void CalcularDevengosYDeduccionesLiquidacion(ListadoCuadroConceptosSalarialesNominaDto listado, List<Liquidacion> liquidaciones, KeyValuePair<int, List<Liquidacion>> liquidacionesByMes)
        {
            // Loops over a copy made by ToList, so the settlements are walked in their stored
            // order. New rows are appended in the order their description is first met.
            foreach (var liquidacionMes in liquidacionesByMes.Value.ToList())
            {
                // Only strictly positive earnings count, so zero or negative amounts neither
                // create a row nor change a total. A concept with both a positive Devengo and a
                // positive Deduccion appears in both lists.
                foreach (var devengo in liquidacionMes.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    // A new row is built on every pass, but it is kept only when no row with this
                    // description exists yet.
                    var registroDevengo = new ListadoCSCuadroDto
                    {
                        NombreCS = devengo.Descripcion
                    };

                    // Rows are matched on exact, case-sensitive equality of the description. This
                    // check has to run before the switch below, because the lookups there take
                    // FirstOrDefault and would get null for a description that had no row.
                    if (!listado.ConceptosSalarialesNomina.Any(x => x.NombreCS == devengo.Descripcion))
                    {
                        listado.ConceptosSalarialesNomina.Add(registroDevengo);
                    }
                
                    // A key that matches no month case changes no column, but a row added just
                    // above is kept. Repeated descriptions add up: two March settlements each
                    // carrying "Salario base" with Devengo 1000 add 1000 to Marzo twice, so Marzo
                    // grows by 2000 on the one shared row.
                    switch (liquidacionesByMes.Key)
                    {
                        case (int)Meses.Enero:
                            // The row is found again by description instead of reusing
                            // registroDevengo, because registroDevengo is not the stored row when
                            // the description already existed.
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Enero += devengo.Devengo;
                            break;
                        case (int)Meses.Febrero:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Febrero += devengo.Devengo;
                            break;
                        case (int)Meses.Marzo:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Marzo += devengo.Devengo;
                            break;
                        case (int)Meses.Abril:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Abril += devengo.Devengo;
                            break;
                        case (int)Meses.Mayo:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Mayo += devengo.Devengo;
                            break;
                        case (int)Meses.Junio:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Junio += devengo.Devengo;
                            break;
                        case (int)Meses.Julio:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Julio += devengo.Devengo;
                            break;
                        case (int)Meses.Agosto:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Agosto += devengo.Devengo;
                            break;
                        case (int)Meses.Septiembre:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Septiembre += devengo.Devengo;
                            break;
                        case (int)Meses.Octubre:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Octubre += devengo.Devengo;                            
                            break;
                        case (int)Meses.Noviembre:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Noviembre += devengo.Devengo;                            
                            break;
                        case (int)Meses.Diciembre:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == devengo.Descripcion).FirstOrDefault().Diciembre += devengo.Devengo;        
                            break;
                    }
                }

                // Deductions follow the same pattern as earnings, kept in their own list. Only
                // strictly positive Deduccion values are taken.
                foreach (var deduccion in liquidacionMes.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    var registroDeduccion = new ListadoCSCuadroDto
                    {
                        NombreCS = deduccion.Descripcion
                    };

                    // Earnings and deductions keep separate rows, so a description can exist in
                    // both lists without the two totals mixing.
                    if (!listado.CSDescuentos.Any(x => x.NombreCS == deduccion.Descripcion))
                    {
                        listado.CSDescuentos.Add(registroDeduccion);
                    }

                    // The same month key selects the column here, so earnings and deductions from
                    // one group always land in the same month.
                    switch (liquidacionesByMes.Key)
                    {
                        case (int)Meses.Enero:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Enero += deduccion.Deduccion;
                            break;
                        case (int)Meses.Febrero:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Febrero += deduccion.Deduccion;
                            break;
                        case (int)Meses.Marzo:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Marzo += deduccion.Deduccion;
                            break;
                        case (int)Meses.Abril:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Abril += deduccion.Deduccion;
                            break;
                        case (int)Meses.Mayo:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Mayo += deduccion.Deduccion;
                            break;
                        case (int)Meses.Junio:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Junio += deduccion.Deduccion;
                            break;
                        case (int)Meses.Julio:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Julio += deduccion.Deduccion;
                            break;
                        case (int)Meses.Agosto:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Agosto += deduccion.Deduccion;
                            break;
                        case (int)Meses.Septiembre:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Septiembre += deduccion.Deduccion;
                            break;
                        case (int)Meses.Octubre:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Octubre += deduccion.Deduccion;
                            break;
                        case (int)Meses.Noviembre:
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Noviembre += deduccion.Deduccion;
                            break;
                        case (int)Meses.Diciembre:
                            // The added amount is the deduction's positive value, so each month
                            // column in CSDescuentos holds a sum of positive figures.
                            listado.CSDescuentos.Where(x => x.NombreCS == deduccion.Descripcion).FirstOrDefault().Diciembre += deduccion.Deduccion;
                            break;
                    }
                }
            }
        }
    }
}
