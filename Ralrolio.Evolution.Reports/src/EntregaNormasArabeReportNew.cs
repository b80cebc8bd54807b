namespace Ralrolio.Evolution.Reports
{
    /// <summary>Company rules handed to each worker, Arabic text: one page per worker (TrabajadorListadoDto).</summary>
    public class EntregaNormasArabeReportNew : ReportBase
    {
        public EntregaNormasArabeReportNew(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
