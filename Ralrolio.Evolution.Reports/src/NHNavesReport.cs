namespace Ralrolio.Evolution.Reports
{
    /// <summary>Safety rules for warehouse work handed to each worker: one page per worker (TrabajadorListadoDto).</summary>
    public class NHNavesReport : ReportBase
    {
        public NHNavesReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
