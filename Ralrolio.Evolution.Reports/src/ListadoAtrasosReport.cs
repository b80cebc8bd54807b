namespace Ralrolio.Evolution.Reports
{
    /// <summary>Arrears listing: one row per arrears record of a worker (DatosAtrasoDto), a line per month in arrears.</summary>
    public class ListadoAtrasosReport : ReportBase
    {
        public ListadoAtrasosReport(string cultureCode = "") : base(cultureCode)
        {
            AddDetail("Empresa.Codigo", "Empresa.NombreEmpresa", "Trabajador.CodigoTrabajador", "Trabajador.NombreCompleto", "Ejercicio", "Revision", "Motivo", "PeriodoDevengo", "FechaControl");
            AddDetailReport("Atrasos", "MesAnyo", "BrutoCotizableAtraso", "BrutoNoCotizableAtraso", "BCCAlta", "BCPAlta", "DtoCC", "DtoCP", "DtoIRPFDinerario", "CosteEmpresaSegSocial");
        }
    }
}
