/*
 * Sets up the days and hours listing. The culture code goes to ReportBase, and seventeen detail
 * fields are registered: company, centre, worker and period, then day counts, then hour counts
 * including overtime.
 */
namespace Ralrolio.Evolution.Reports
{
    /// <summary>Days and hours listing: one row per worker and period (ListadoDiasYHorasDto).</summary>
    public class ListadoDiasYHorasReport : ReportBase
    {
        public ListadoDiasYHorasReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("NombreEmpresa", "NombreCentro", "NombreTrabajador", "Periodo", "DiasAlta", "DiasCotizados", "DiasDevengados", "DiasFestivos",
                "DiasVacaciones", "DiasAbsentismo", "HorasDevengadas", "HorasCotizadas", "HorasExtraTipo1", "HorasExtraTipo2",
                "HorasExtraEstructuralesTipo1", "HorasExtraEstructuralesTipo2", "HorasComplementarias");
        }
    }
}
