using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra.Recibidos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    /// <summary>
    /// Fichero de respuesta recibido de SILTRA en la lista de ficheros a leer: su nombre y fecha,
    /// el periodo que liquida, su tipo y cuándo se leyó. Se compone con los métodos With.
    /// </summary>
    public class FicheroRespuestaDto : BaseDto
    {
        public string Fichero { get; set; }

        public DateTime? FechaFichero { get; set; }

        public string PeriodoDesde { get; set; }

        public string PeriodoHasta { get; set; }

        public string Periodo { get; set; }

        public string FechaControl { get; set; }

        public string FechaRecaudacion { get; set; }

        public TipoFicherosRespuestaMostrar Tipo { get; set; }

        /// <summary>
        /// Momento en que se leyó el fichero; vacío si no se ha leído.
        /// </summary>
        public DateTime? FechaHoraLectura { get; set; }

        /// <summary>
        /// Year and month of the period bounds, read from their "MM/yyyy" text; 0 when missing.
        /// </summary>
        public int PeriodoDesdeAnyo { get { return ParteDePeriodo(PeriodoDesde, 1); } }

        public int PeriodoDesdeMes { get { return ParteDePeriodo(PeriodoDesde, 2); } }

        public int PeriodoHastaAnyo { get { return ParteDePeriodo(PeriodoHasta, 1); } }

        public int PeriodoHastaMes { get { return ParteDePeriodo(PeriodoHasta, 2); } }

        /// <summary>
        /// Read once its reading is recorded.
        /// </summary>
        public EstadoFicheroRespuesta Estado
        {
            get { return FechaHoraLectura.HasValue ? EstadoFicheroRespuesta.Leido : EstadoFicheroRespuesta.Pendiente; }
        }

        private static int ParteDePeriodo(string periodo, int desdeElFinal)
        {
            var partes = (periodo ?? string.Empty).Split('/');
            int valor;
            return partes.Length >= desdeElFinal && int.TryParse(partes[partes.Length - desdeElFinal], out valor) ? valor : 0;
        }

        public FicheroRespuestaDto WithFichero(string fichero)
        {
            Fichero = fichero;
            return this;
        }

        public FicheroRespuestaDto WithFechaFichero(DateTime fechaFichero)
        {
            FechaFichero = fechaFichero;
            return this;
        }

        public FicheroRespuestaDto WithPeriodoDesde(string periodoDesde)
        {
            PeriodoDesde = periodoDesde;
            return this;
        }

        public FicheroRespuestaDto WithPeriodoHasta(string periodoHasta)
        {
            PeriodoHasta = periodoHasta;
            return this;
        }

        public FicheroRespuestaDto WithPeriodo(string periodo)
        {
            Periodo = periodo;
            return this;
        }

        public FicheroRespuestaDto WithFechaControl(string fechaControl)
        {
            FechaControl = fechaControl;
            return this;
        }

        public FicheroRespuestaDto WithFechaRecaudacion(string fechaRecaudacion)
        {
            FechaRecaudacion = fechaRecaudacion;
            return this;
        }

        public FicheroRespuestaDto WithTipo(TipoFicherosRespuestaMostrar tipo)
        {
            Tipo = tipo;
            return this;
        }

        public FicheroRespuestaDto WithFechaHoraLectura(DateTime fechaHoraLectura)
        {
            FechaHoraLectura = fechaHoraLectura;
            return this;
        }

        public override string ToString()
        {
            return Fichero;
        }
    }
}
