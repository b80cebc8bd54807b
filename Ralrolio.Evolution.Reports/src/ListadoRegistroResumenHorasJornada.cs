namespace Ralrolio.Evolution.Reports
{
    /// <summary>Monthly summary of a worker's recorded working hours: worker and company as parameters, one row per day (RegistroResumenHorasJornadaDto).</summary>
    public class ListadoRegistroResumenHorasJornada : ReportBase
    {
        public ListadoRegistroResumenHorasJornada(string cultureCode = "") : base(cultureCode)
        {
            AddParameters("RazonSocial", "CIFNIF", "CodigoEmpresa", "CCC", "CodigoCentro", "NombreCentro", "CodigoTrabajador",
                "NombreTrabajador", "NIF", "NAF", "NumHorasSemana", "Periodo");
            AddDetail("Dia", "HoraEntrada", "HoraSalida", "HorasOrdinarias", "HorasComplementarias", "HorasExtras", "HorasTotales");
        }
    }
}
