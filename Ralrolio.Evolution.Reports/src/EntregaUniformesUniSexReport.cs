namespace Ralrolio.Evolution.Reports
{
    /// <summary>Uniforms handed to each worker: one page per worker (TrabajadorListadoDto).</summary>
    public class EntregaUniformesUniSexReport : ReportBase
    {
        public EntregaUniformesUniSexReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
