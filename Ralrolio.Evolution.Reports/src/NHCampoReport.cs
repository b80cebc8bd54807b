namespace Ralrolio.Evolution.Reports
{
    /// <summary>Safety rules for field work handed to each worker: one page per worker (TrabajadorListadoDto).</summary>
    public class NHCampoReport : ReportBase
    {
        public NHCampoReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
