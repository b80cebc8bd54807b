/*
 * Describes one period: its start and end dates, its classification text fields and a collection
 * of requested data items. Both dates also have read-only string forms in a fixed day/month/year
 * pattern for display. The setters raise no change notification, and neither do the derived
 * strings. A view bound to FechaDesdeString or FechaHastaString therefore does not refresh when
 * the underlying date is set.
 */
using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    public class InfoTramoSiltraDto : BaseDto
    {
        /// <summary>
        /// Non-nullable, so a period that was never assigned a start holds DateTime.MinValue, and
        /// FechaDesdeString formats that minimum value.
        /// </summary>
        private DateTime fechaDesde;
        public DateTime FechaDesde
        {
            get { return fechaDesde; }
            set { fechaDesde = value; }
        }

        /// <summary>
        /// Computed on every read with two-digit day, two-digit month and four-digit year. In .NET
        /// the '/' in a custom format is the culture's date separator, so a culture that uses '.'
        /// or '-' produces those characters instead.
        /// </summary>
        public string FechaDesdeString { get { return this.FechaDesde.ToString("dd/MM/yyyy"); } }

        private DateTime fechaHasta;
        public DateTime FechaHasta
        {
            get { return fechaHasta; }
            set { fechaHasta = value; }
        }

        /// <summary>
        /// Same format and culture rule as FechaDesdeString, applied to FechaHasta.
        /// </summary>
        public string FechaHastaString { get { return this.FechaHasta.ToString("dd/MM/yyyy"); } }

        /// <summary>
        /// Text, not a number, so totals across periods need parsing by the caller.
        /// </summary>
        private string diasCotizados;
        public string DiasCotizados
        {
            get { return diasCotizados; }
            set { diasCotizados = value; }
        }

        private string grupoCotizacion;
        public string GrupoCotizacion
        {
            get { return grupoCotizacion; }
            set { grupoCotizacion = value; }
        }

        private string tipoContrato;
        public string TipoContrato
        {
            get { return tipoContrato; }
            set { tipoContrato = value; }
        }

        private string cNAE;
        public string CNAE
        {
            get { return cNAE; }
            set { cNAE = value; }
        }

        private string ocupacion;
        public string Ocupacion
        {
            get { return ocupacion; }
            set { ocupacion = value; }
        }

        private string tRL;
        public string TRL
        {
            get { return tRL; }
            set { tRL = value; }
        }

        private ObservableCollection<InfoTramoDatoSolicitadoSiltraDto> datosSolicitados;
        public ObservableCollection<InfoTramoDatoSolicitadoSiltraDto> DatosSolicitados
        {
            get { return datosSolicitados; }
            set { datosSolicitados = value; }
        }
        /// <summary>
        /// Starts DatosSolicitados as an empty collection so items can be added without a null
        /// check.
        /// </summary>
        public InfoTramoSiltraDto()
        {
            DatosSolicitados = new ObservableCollection<InfoTramoDatoSolicitadoSiltraDto>();
        }
    }
}
