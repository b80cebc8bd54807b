namespace Ralrolio.Evolution.Reports
{
    /// <summary>Company rules handed to each worker, Spanish text: one page per worker (TrabajadorListadoDto).</summary>
    public class EntregaNormasCastellanoReport : ReportBase
    {
        public EntregaNormasCastellanoReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
