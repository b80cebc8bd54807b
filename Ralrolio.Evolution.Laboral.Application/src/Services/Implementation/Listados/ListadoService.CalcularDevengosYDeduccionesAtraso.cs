/*
 * Builds per-month totals for a salary-concept summary from the arrears records of one month
 * group. For each record, concepts with a positive earning are added to the earnings rows, and
 * concepts with a positive deduction are added to the deductions rows. Each row is found by the
 * concept's description, or created if none exists yet. The integer key of the month group picks
 * which month column of the row receives the amount. Totals only grow through additions, so
 * repeated calls with the same listing and different keys accumulate into different columns of the
 * same rows.
 */
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
  #region Using

  using System.Collections.Generic;
  using System.Linq;

  using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
  using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
  using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
  using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
  using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;

  using DevExpress.XtraReports.UI;

  using ListadoCSCuadroDto = global::Ralrolio.Evolution.Laboral.Application.Dto.Listados.ListadoCSCuadroDto;

  #endregion

    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Auxiliar Methods
        /// <summary>
        /// Cuadro de conceptos salariales de la nómina.
        /// </summary>
        /// <param name="atrasos">
        /// The atrasos.
        /// </param>
        private void CalcularDevengosYDeduccionesAtraso(ListadoCuadroConceptosSalarialesNominaDto listado, List<Atraso> atrasos, KeyValuePair<int, List<Atraso>> nominasByMes)
        {
            // Iterates over a ToList copy of the group's records. Each record contributes both its
            // earnings and its deductions before the next record is read, and an empty list leaves
            // the listing unchanged.
            foreach (var a in nominasByMes.Value.ToList())
            {
                #region Devengos
                // Only concepts whose Devengo is strictly greater than zero count as earnings, so
                // zero or negative amounts are skipped. A concept with both a positive Devengo and
                // a positive Deduccion appears in both sections.
                foreach (var concepto in a.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    // Rows are matched by equality of NombreCS with the concept description, so
                    // concepts sharing a description from different records fold into one row. For
                    // example, amounts of 100 and 50 for "Plus" in a group keyed 3 leave that
                    // row's Marzo 150 higher than before.
                    if (!listado.ConceptosSalarialesNomina.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        // Creating the row before the switch guarantees that the lookup below
                        // finds it, so FirstOrDefault returns a row for this description. The row
                        // is added even when the key matches no month, in which case its columns
                        // are left untouched.
                        var conceptoDto = new ListadoCSCuadroDto();
                        conceptoDto.NombreCS = concepto.Descripcion;
                        listado.ConceptosSalarialesNomina.Add(conceptoDto);
                    }

                    // The key is read as a month number from 1 to 12, mapping to Enero through
                    // Diciembre. Any other key matches no case and adds nothing, though the row
                    // created above stays in the listing.
                    switch (nominasByMes.Key)
                    {
                        // Each case finds the row again by description and adds the amount with
                        // +=, so a value already in that month column is increased rather than
                        // replaced. If the listing already held more than one row with that name,
                        // only the first receives the amount.
                        case 1:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Enero += concepto.Devengo;
                            break;
                        case 2:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Febrero += concepto.Devengo;
                            break;
                        case 3:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Marzo += concepto.Devengo;
                            break;
                        case 4:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Abril += concepto.Devengo;
                            break;
                        case 5:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Mayo += concepto.Devengo;
                            break;
                        case 6:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Junio += concepto.Devengo;
                            break;
                        case 7:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Julio += concepto.Devengo;
                            break;
                        case 8:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Agosto += concepto.Devengo;
                            break;
                        case 9:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Septiembre += concepto.Devengo;
                            break;
                        case 10:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Octubre += concepto.Devengo;
                            break;
                        case 11:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Noviembre += concepto.Devengo;
                            break;
                        case 12:
                            listado.ConceptosSalarialesNomina.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Diciembre += concepto.Devengo;
                            break;
                    }
                }
                #endregion

                #region Deducciones
                // Deductions follow the same pattern as earnings but read Deduccion and write to
                // CSDescuentos, a separate list of rows. An earning and a deduction with the same
                // description are therefore kept apart.
                foreach (var concepto in a.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    // The existence check runs against CSDescuentos only, so a description already
                    // present among the earnings rows still gets its own deduction row here.
                    if (!listado.CSDescuentos.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        var conceptoDto = new ListadoCSCuadroDto();
                        conceptoDto.NombreCS = concepto.Descripcion;
                        listado.CSDescuentos.Add(conceptoDto);
                    }

                    // The same month key selects the column. Deductions are added as positive
                    // values, since only amounts above zero reach this point, and keys outside 1
                    // to 12 again add nothing.
                    switch (nominasByMes.Key)
                    {
                        case 1:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Enero += concepto.Deduccion;
                            break;
                        case 2:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Febrero += concepto.Deduccion;
                            break;
                        case 3:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Marzo += concepto.Deduccion;
                            break;
                        case 4:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Abril += concepto.Deduccion;
                            break;
                        case 5:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Mayo += concepto.Deduccion;
                            break;
                        case 6:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Junio += concepto.Deduccion;
                            break;
                        case 7:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Julio += concepto.Deduccion;
                            break;
                        case 8:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Agosto += concepto.Deduccion;
                            break;
                        case 9:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Septiembre += concepto.Deduccion;
                            break;
                        case 10:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Octubre += concepto.Deduccion;
                            break;
                        case 11:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Noviembre += concepto.Deduccion;
                            break;
                        // December is the last column. With no default case, a key such as 0 or 13
                        // passes through the switch without raising an error.
                        case 12:
                            listado.CSDescuentos.Where(
                                x => x.NombreCS == concepto.Descripcion)
                                .FirstOrDefault().Diciembre += concepto.Deduccion;
                            break;
                    }
                }
                #endregion
            }
        }

        #endregion
    }
}
