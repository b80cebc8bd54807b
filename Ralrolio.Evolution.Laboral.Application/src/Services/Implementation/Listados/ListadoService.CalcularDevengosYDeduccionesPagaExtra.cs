/*
 * Builds a year grid of extra-pay amounts by adding one month's receipts into a table DTO. The
 * private method is given the month number and that month's receipts, in the form of a key/value
 * pair. It adds each salary concept's earnings to a row in ConceptosSalarialesNomina and its
 * deductions to a row in CSDescuentos, under the column for that month. Rows are matched by
 * concept description, created on first sight and reused afterwards. Calling the method once per
 * month group against the same listado therefore accumulates every month into shared rows.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Mutates listado in place and returns nothing. Both listado lists must already exist, and
        /// nominasByMes.Key is expected to be a month number from 1 to 12.
        /// </summary>
        private void CalcularDevengosYDeduccionesPagaExtra(ListadoCuadroConceptosSalarialesNominaDto listado, List<ReciboPagaExtra> pagaExtra, KeyValuePair<int, List<ReciboPagaExtra>> nominasByMes)
        {
            // ToList enumerates the month's receipts into a new list before the loops run. The
            // outer loop handles one receipt at a time, doing its earnings pass before its
            // deductions pass.
            foreach (var item in nominasByMes.Value.ToList())
            {
                // Only strictly positive earnings count, so zero or negative Devengo values add no
                // row and no amount. A concept with both a positive Devengo and a positive
                // Deduccion is recorded in both tables.
                foreach (var concepto in item.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    // Rows are identified only by exact, case-sensitive equality of NombreCS with
                    // Descripcion. The same description on several receipts, or in several months,
                    // therefore shares one row.
                    if (!listado.ConceptosSalarialesNomina.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        var newCS = new ListadoCSCuadroDto();
                        newCS.NombreCS = concepto.Descripcion;
                        listado.ConceptosSalarialesNomina.Add(newCS);
                    }
                    // The month key picks the column to add to. For example, with key 3 and two
                    // receipts carrying "Base" earnings of 100 and 50, the Base row's Marzo grows
                    // by 150 over whatever earlier calls left in it.
                    switch (nominasByMes.Key)
                    {
                        case 1:
                            // FirstOrDefault finds a row here because a row with this name was
                            // added just above if none existed. If the list already held several
                            // rows with one name, only the first is updated.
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
                // The deductions pass mirrors the earnings pass, but reads Deduccion and writes to
                // CSDescuentos. A description can therefore appear as a row in both tables, each
                // row keeping its own totals.
                foreach (var concepto in item.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    if (!listado.CSDescuentos.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        var newCS = new ListadoCSCuadroDto();
                        newCS.NombreCS = concepto.Descripcion;
                        listado.CSDescuentos.Add(newCS);
                    }
                    // This uses the same month-to-column mapping as the earnings switch, so a
                    // given key always fills the same column in both tables.
                    switch (nominasByMes.Key)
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
                        // The switch has no default case. A key outside 1 to 12 still creates rows
                        // for new descriptions, but adds no amount to any column, so those rows
                        // keep whatever values they were created with.
                        case 12:
                            listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Diciembre += concepto.Deduccion;
                            break;
                    }
                }
            }
        }
    }
}
