namespace Ralrolio.Evolution.Reports
{
    /// <summary>Arrears listing: one row per arrears record of a worker (DatosAtrasoDto).</summary>
    public class ListadoAtrasosReport : ReportBase
    {
        public ListadoAtrasosReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Empresa.Codigo", "Empresa.NombreEmpresa", "Trabajador.CodigoTrabajador", "Trabajador.NombreCompleto", "Ejercicio", "Revision", "Motivo", "PeriodoDevengo", "FechaControl", "Atrasos");
        }
    }
}
