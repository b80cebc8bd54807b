namespace Ralrolio.Evolution.Reports
{
    /// <summary>Company rules handed to each worker, Bulgarian text: one page per worker (TrabajadorListadoDto).</summary>
    public class EntregaNormasBulgariaReport : ReportBase
    {
        public EntregaNormasBulgariaReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
