namespace Ralrolio.Evolution.Reports
{
    /// <summary>Company rules handed to each worker, Romanian text: one page per worker (TrabajadorListadoDto).</summary>
    public class EntregaNormasRumaniaReport : ReportBase
    {
        public EntregaNormasRumaniaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
