/*
 * Works out the monthly net totals of a salary-concepts payroll listing. For each month from
 * January to December it adds up that month's value across all salary concept rows, subtracts the
 * sum of that month's value across the discount rows, and writes the result into the first row of
 * the listing's net total collection. A second pass then raises any negative month to zero, so the
 * net row never shows a negative amount. Months are handled independently, and the listing is
 * changed in place rather than returned.
 */
using System.Linq;
using System.Web;
using FileHelpers;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Caliburn.Micro;
using DevExpress.XtraReports.Parameters;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System.Data;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        #region Métodos Privados

        /// <summary>
        /// Precondition: TotalNeto must hold at least one row, because every step reads
        /// FirstOrDefault() and would dereference null on an empty collection.
        /// ConceptosSalarialesNomina and CSDescuentos must also be non-null. Rows after the first
        /// in TotalNeto are left untouched.
        /// </summary>
        private void CalcularTotalNetoListado(ListadoCuadroConceptosSalarialesNominaDto listado)
        {
            // Each month line sums the concept rows and subtracts the discount rows for that
            // month. An empty collection sums to zero, so with no discounts the net equals the
            // gross. Example for Enero: concepts of 1200 and 300 give 1500, and discounts of 1700
            // leave -200 before clamping.
            listado.TotalNeto.FirstOrDefault().Enero = listado.ConceptosSalarialesNomina.Select(x => x.Enero).Sum() - listado.CSDescuentos.Select(x => x.Enero).Sum();
            listado.TotalNeto.FirstOrDefault().Febrero = listado.ConceptosSalarialesNomina.Select(x => x.Febrero).Sum() - listado.CSDescuentos.Select(x => x.Febrero).Sum();
            listado.TotalNeto.FirstOrDefault().Marzo = listado.ConceptosSalarialesNomina.Select(x => x.Marzo).Sum() - listado.CSDescuentos.Select(x => x.Marzo).Sum();
            listado.TotalNeto.FirstOrDefault().Abril = listado.ConceptosSalarialesNomina.Select(x => x.Abril).Sum() - listado.CSDescuentos.Select(x => x.Abril).Sum();
            listado.TotalNeto.FirstOrDefault().Mayo = listado.ConceptosSalarialesNomina.Select(x => x.Mayo).Sum() - listado.CSDescuentos.Select(x => x.Mayo).Sum();
            listado.TotalNeto.FirstOrDefault().Junio = listado.ConceptosSalarialesNomina.Select(x => x.Junio).Sum() - listado.CSDescuentos.Select(x => x.Junio).Sum();
            listado.TotalNeto.FirstOrDefault().Julio = listado.ConceptosSalarialesNomina.Select(x => x.Julio).Sum() - listado.CSDescuentos.Select(x => x.Julio).Sum();
            listado.TotalNeto.FirstOrDefault().Agosto = listado.ConceptosSalarialesNomina.Select(x => x.Agosto).Sum() - listado.CSDescuentos.Select(x => x.Agosto).Sum();
            listado.TotalNeto.FirstOrDefault().Septiembre = listado.ConceptosSalarialesNomina.Select(x => x.Septiembre).Sum() - listado.CSDescuentos.Select(x => x.Septiembre).Sum();
            listado.TotalNeto.FirstOrDefault().Octubre = listado.ConceptosSalarialesNomina.Select(x => x.Octubre).Sum() - listado.CSDescuentos.Select(x => x.Octubre).Sum();
            listado.TotalNeto.FirstOrDefault().Noviembre = listado.ConceptosSalarialesNomina.Select(x => x.Noviembre).Sum() - listado.CSDescuentos.Select(x => x.Noviembre).Sum();
            listado.TotalNeto.FirstOrDefault().Diciembre = listado.ConceptosSalarialesNomina.Select(x => x.Diciembre).Sum() - listado.CSDescuentos.Select(x => x.Diciembre).Sum();

            // Clamping runs after all twelve subtractions because it reads the values just stored.
            // Continuing the example, Enero at -200 becomes 0, while a month at exactly 0 or above
            // is kept as it is.
            if (listado.TotalNeto.FirstOrDefault().Enero < 0)
                listado.TotalNeto.FirstOrDefault().Enero = 0;
            if (listado.TotalNeto.FirstOrDefault().Febrero < 0)
                listado.TotalNeto.FirstOrDefault().Febrero = 0;
            if (listado.TotalNeto.FirstOrDefault().Marzo < 0)
                listado.TotalNeto.FirstOrDefault().Marzo = 0;
            if (listado.TotalNeto.FirstOrDefault().Abril < 0)
                listado.TotalNeto.FirstOrDefault().Abril = 0;
            if (listado.TotalNeto.FirstOrDefault().Mayo < 0)
                listado.TotalNeto.FirstOrDefault().Mayo = 0;
            if (listado.TotalNeto.FirstOrDefault().Junio < 0)
                listado.TotalNeto.FirstOrDefault().Junio = 0;
            if (listado.TotalNeto.FirstOrDefault().Julio < 0)
                listado.TotalNeto.FirstOrDefault().Julio = 0;
            if (listado.TotalNeto.FirstOrDefault().Agosto < 0)
                listado.TotalNeto.FirstOrDefault().Agosto = 0;
            if (listado.TotalNeto.FirstOrDefault().Septiembre < 0)
                listado.TotalNeto.FirstOrDefault().Septiembre = 0;
            if (listado.TotalNeto.FirstOrDefault().Octubre < 0)
                listado.TotalNeto.FirstOrDefault().Octubre = 0;
            if (listado.TotalNeto.FirstOrDefault().Noviembre < 0)
                listado.TotalNeto.FirstOrDefault().Noviembre = 0;
            if (listado.TotalNeto.FirstOrDefault().Diciembre < 0)
                listado.TotalNeto.FirstOrDefault().Diciembre = 0;
        }
        #endregion Métodos Privados
    }
}
