namespace Ralrolio.Evolution.Reports
{
    /// <summary>Occupational-risk prevention information handed to each worker, Arabic text: one page per worker (TrabajadorListadoDto).</summary>
    public class PRL_ArabeReport : ReportBase
    {
        public PRL_ArabeReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad");
        }
    }
}
