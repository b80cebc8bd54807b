/*
 * Adds one month's settlement receipts into a yearly grid of salary concepts, with one row per
 * concept description and one column per month. The month comes from the key of nominasByMes and
 * the receipts from its value. For each receipt, concepts with a positive Devengo are added to
 * ConceptosSalarialesNomina and concepts with a positive Deduccion to CSDescuentos. A row is
 * created the first time a description appears. Calling the method once per month group fills the
 * whole year in the same listado, because the rows persist between calls and later amounts are
 * added to them.
 */
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using DevExpress.Xpf.Charts;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto;
using Ralrolio.Evolution.Laboral.Domain.Entities;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    /// <summary>
    /// Implementación de servicio de negocio para el listado del árbol de contenidos
    /// </summary>
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Private Methods

        /// <summary>
        /// Método que calcula los devengos y deducciones de los finiquitos
        /// </summary>
        private void CalcularDevengosYDeduccionesFiniquitos(ListadoCuadroConceptosSalarialesNominaDto listado, List<ReciboFiniquito> finiquitos, KeyValuePair<int, List<ReciboFiniquito>> nominasByMes)
        {
            // Each receipt of the month is processed in turn, so amounts from several receipts add
            // up in the same cell; for example, two March receipts with "Salario base" devengos of
            // 1000 and 500 leave 1500 in that row's Marzo.
            foreach (var nomina in nominasByMes.Value.ToList())
            {
                // Only concepts with an earning strictly above zero count as devengos; concepts
                // with zero or negative amounts are skipped here.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    // Rows are matched by comparing NombreCS with the concept description, so
                    // equal descriptions from any receipt or month share one row instead of
                    // creating duplicates.
                    if (!listado.ConceptosSalarialesNomina.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        // The new row carries only the name; the month cells below are incremented
                        // onto whatever initial values the DTO has.
                        ListadoCSCuadroDto nuevoConcepto = new ListadoCSCuadroDto();
                        nuevoConcepto.NombreCS = concepto.Descripcion;
                        listado.ConceptosSalarialesNomina.Add(nuevoConcepto);
                    }

                    //Sumamos el devengo a la cuadrícula segun mes y concepto
                    var mes = nominasByMes.Key;
                    // The group key selects the month column, with 1 meaning Enero through 12
                    // meaning Diciembre. For a key outside 1–12 no case matches and nothing is
                    // added, but the row created above stays in the grid.
                    switch (mes)
                    {
                        case 1:
                            // The row lookup always finds a match here, because the check just
                            // before adds the row when it is missing.
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Enero += concepto.Devengo;
                            break;
                        case 2:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Febrero += concepto.Devengo;
                            break;
                        case 3:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Marzo += concepto.Devengo;
                            break;
                        case 4:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Abril += concepto.Devengo;
                            break;
                        case 5:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Mayo += concepto.Devengo;
                            break;
                        case 6:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Junio += concepto.Devengo;
                            break;
                        case 7:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Julio += concepto.Devengo;
                            break;
                        case 8:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Agosto += concepto.Devengo;
                            break;
                        case 9:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Septiembre += concepto.Devengo;
                            break;
                        case 10:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Octubre += concepto.Devengo;
                            break;
                        case 11:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Noviembre += concepto.Devengo;
                            break;
                        case 12:
                            listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Diciembre += concepto.Devengo;
                            break;
                    }
                }

                // Deductions go through a second pass over the same receipt, independent of the
                // earnings pass, so a concept with both a positive Devengo and a positive
                // Deduccion shows up in both grids.
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    // CSDescuentos keeps its own set of rows, so a description that already exists
                    // among the earnings still gets a separate deductions row the first time it
                    // appears here.
                    if (!listado.CSDescuentos.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        ListadoCSCuadroDto nuevoConcepto = new ListadoCSCuadroDto();
                        nuevoConcepto.NombreCS = concepto.Descripcion;
                        listado.CSDescuentos.Add(nuevoConcepto);
                    }

                    //Sumamos la deducción a la cuadrícula segun mes y concepto
                    var mes = nominasByMes.Key;
                    // The month-to-column mapping repeats the earnings switch, so a change to one
                    // switch has to be made in the other to keep both grids aligned by month.
                    switch (mes)
                    {
                        case 1:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Enero += concepto.Deduccion;
                            break;
                        case 2:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Febrero += concepto.Deduccion;
                            break;
                        case 3:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Marzo += concepto.Deduccion;
                            break;
                        case 4:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Abril += concepto.Deduccion;
                            break;
                        case 5:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Mayo += concepto.Deduccion;
                            break;
                        case 6:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Junio += concepto.Deduccion;
                            break;
                        case 7:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Julio += concepto.Deduccion;
                            break;
                        case 8:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Agosto += concepto.Deduccion;
                            break;
                        case 9:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Septiembre += concepto.Deduccion;
                            break;
                        case 10:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Octubre += concepto.Deduccion;
                            break;
                        case 11:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Noviembre += concepto.Deduccion;
                            break;
                        case 12:
                            // Because the deduction is added rather than assigned, repeated calls
                            // with the same month group would count those receipts twice in these
                            // cells.
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Diciembre += concepto.Deduccion;
                            break;
                    }
                }
            }
        }

        #endregion
    }
}
