namespace Ralrolio.Evolution.Reports
{
    /// <summary>Health-surveillance offer to each worker, Arabic text: one page per worker (TrabajadorListadoDto).</summary>
    public class VigilanciaSaludArabeReport : ReportBase
    {
        public VigilanciaSaludArabeReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
