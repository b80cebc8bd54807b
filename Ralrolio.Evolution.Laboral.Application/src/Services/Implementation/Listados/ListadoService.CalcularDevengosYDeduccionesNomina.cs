/*
 * Builds a month-by-month summary table of payroll concepts from one month's group of payrolls.
 * Salary concepts with a positive earnings amount are summed into rows of
 * listado.ConceptosSalarialesNomina. Those with a positive deduction amount are summed into rows
 * of listado.CSDescuentos. Each list holds one row per concept description, created the first time
 * that description is seen and reused afterwards. Calling the method once per month group with the
 * same listado therefore fills the twelve month columns of the same rows.
 */
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Data.Odbc;
using System.Data.SqlClient;
using System.Linq;
using System.Linq.Expressions;
using System.Transactions;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Bancos;
using Ralrolio.Evolution.Application.Services.Interfaces.Bancos;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using DevExpress.XtraReports.UI;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados.IListadoService, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ITransientDependency, Ralrolio.Core.Infraestructure.CrossCutting.Dependency.ILifetimeDependency, Ralrolio.Core.Infraestructure.CrossCutting.Scope.IDbContextScoped
    {
     
        /// <summary>
        /// nominasByMes pairs a month number with the payrolls of that month, and only its key and
        /// value are read here. Results accumulate into listado, so amounts already in its rows are
        /// added to rather than replaced.
        /// </summary>
        private void CalcularDevengosYDeduccionesNomina(ListadoCuadroConceptosSalarialesNominaDto listado, List<Nomina> Nominas, KeyValuePair<int, System.Collections.Generic.List<Nomina>> nominasByMes)
        {

            //se recorren una por una las nominas seleccionadas
            foreach (var nomina in nominasByMes.Value.ToList())
            {
                //se recorren los conceptos salariales de la nomina para los devengos
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Devengo > 0))
                {
                    // Only concepts that passed the positive-amount filter reach this point, so a
                    // concept whose earnings are zero or negative never creates a row. Rows are
                    // matched by exact, case-sensitive string equality on the description, so
                    // "Plus transporte" and "Plus Transporte" become two separate rows. Adding the
                    // missing row here guarantees that the lookup in the switch below finds it.
                    if (!listado.ConceptosSalarialesNomina.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        ListadoCSCuadroDto listadoCSCuadro = new ListadoCSCuadroDto();
                        listadoCSCuadro.NombreCS = concepto.Descripcion;
                        listado.ConceptosSalarialesNomina.Add(listadoCSCuadro);      
                    }
                  
                        // The key selects the month column, with 1 for Enero through 12 for
                        // Diciembre. A key outside 1 to 12 matches no case, so nothing is summed,
                        // although a new row with zero totals may already have been added above.
                        // For example, two March payrolls with earnings of 1000 and 1200 for the
                        // same description leave that row's Marzo at 2200.
                        switch (nominasByMes.Key)
                        {
                            // Each case searches the list again by description and takes the first
                            // match. Rows are only added when absent, so that match is the single
                            // row for this description.
                            case 1: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Enero += concepto.Devengo; break;

                            case 2: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Febrero += concepto.Devengo; break;
                            case 3: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Marzo += concepto.Devengo; break;

                            case 4: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Abril += concepto.Devengo; break;
                            case 5: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Mayo += concepto.Devengo; break;
                            case 6: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Junio += concepto.Devengo; break;
                            case 7: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Julio += concepto.Devengo; break;
                            case 8: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Agosto += concepto.Devengo; break;

                            case 9: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Septiembre += concepto.Devengo; break;
                            case 10: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Octubre += concepto.Devengo; break;
                            case 11: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Noviembre += concepto.Devengo; break;
                            case 12: listado.ConceptosSalarialesNomina.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Diciembre += concepto.Devengo; break;
                        }
                   
                }

                //se recorren los conceptos salariales de la nomina para las deducciones
                foreach (var concepto in nomina.ConceptosSalariales.Where(x => x.Deduccion > 0))
                {
                    // A concept with both a positive earnings amount and a positive deduction
                    // amount is counted in both lists, each under its own amount. The same
                    // case-sensitive name matching applies, and deductions of zero or less never
                    // create a row.
                    if (!listado.CSDescuentos.Any(x => x.NombreCS == concepto.Descripcion))
                    {
                        ListadoCSCuadroDto listadoCSCuadro = new ListadoCSCuadroDto();
                        listadoCSCuadro.NombreCS = concepto.Descripcion;
                        listado.CSDescuentos.Add(listadoCSCuadro);
                    }

                    // This switch uses the same month mapping as the earnings switch, but adds the
                    // deduction amount to the chosen column of the discounts row.
                    switch (nominasByMes.Key)
                    {
                            case 1: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Enero += concepto.Deduccion; break;

                            case 2: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Febrero += concepto.Deduccion; break;
                            case 3: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Marzo += concepto.Deduccion; break;

                            case 4: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Abril += concepto.Deduccion; break;
                            case 5: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Mayo += concepto.Deduccion; break;
                            case 6: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Junio += concepto.Deduccion; break;
                            case 7: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Julio += concepto.Deduccion; break;
                            case 8: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Agosto += concepto.Deduccion; break;

                            case 9: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Septiembre += concepto.Deduccion; break;
                            case 10: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Octubre += concepto.Deduccion; break;
                            case 11: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Noviembre += concepto.Deduccion; break;
                            case 12: listado.CSDescuentos.Where(x => x.NombreCS == concepto.Descripcion).FirstOrDefault().Diciembre += concepto.Deduccion; break;
                        }
                    
                }                
            }
        }
    }
}
