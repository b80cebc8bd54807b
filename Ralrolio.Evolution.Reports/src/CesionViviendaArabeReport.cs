namespace Ralrolio.Evolution.Reports
{
    /// <summary>Housing assignment to each worker, Arabic text: one page per worker (TrabajadorListadoDto).</summary>
    public class CesionViviendaArabeReport : ReportBase
    {
        public CesionViviendaArabeReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("CodigoTrabajador", "NombreCompleto", "NifCif", "NAF", "NombreEmpresa", "NombreCentro", "Nacionalidad", "CifRepresentante");
        }
    }
}
