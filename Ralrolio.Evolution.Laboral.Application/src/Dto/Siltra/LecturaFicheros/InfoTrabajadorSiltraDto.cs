/*
 * Holds, without change notification, what is read about one worker: identifying text fields, the
 * quoted hours and days, a base description and amount, a collection of InfoTramoSiltraDto
 * periods, and a separate set of flat Tramo* fields. Each setter only stores the value and raises
 * no event, so a bound view will not refresh when these change. The hours and days appear twice,
 * as nullable numbers and as strings. Nothing in this class derives one form from the other, so
 * whoever fills it must keep the two forms consistent.
 */
using System;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.LecturaFicheros
{
    /// <summary>
    /// Data holder derived from BaseDto that uses plain get/set pairs, unlike the notifying DTOs in
    /// the Trabajadores namespace.
    /// </summary>
    public class InfoTrabajadorSiltraDto : BaseDto
    {
        #region Properties

        private string nAF;
        public string NAF
        {
            get { return nAF; }
            set { nAF = value; }
        }

        private string iPF;
        public string IPF
        {
            get { return iPF; }
            set { iPF = value; }
        }

        private string nombre;
        public string Nombre
        {
            get { return nombre; }
            set { nombre = value; }
        }

        private string tramo;
        public string Tramo
        {
            get { return tramo; }
            set { tramo = value; }
        }

        private string caf;
        public string Caf
        {
            get { return caf; }
            set { caf = value; }
        }

        /// <summary>
        /// Null means no number was set. HorasCotizadasString holds the text form, and nothing here
        /// keeps the two forms in step.
        /// </summary>
        private int? horasCotizadas;
        public int? HorasCotizadas
        {
            get { return horasCotizadas; }
            set { horasCotizadas = value; }
        }

        private string horasCotizadasString;
        public string HorasCotizadasString
        {
            get { return horasCotizadasString; }
            set { horasCotizadasString = value; }
        }

        /// <summary>
        /// Nullable number paired with DiasCotizadosString, and the same rule applies: callers fill
        /// and read both forms themselves.
        /// </summary>
        private int? diasCotizados;
        public int? DiasCotizados
        {
            get { return diasCotizados; }
            set { diasCotizados = value; }
        }

        private string diasCotizadosString;
        public string DiasCotizadosString
        {
            get { return diasCotizadosString; }
            set { diasCotizadosString = value; }
        }

        private int? horasComplementarias;
        public int? HorasComplementarias
        {
            get { return horasComplementarias; }
            set { horasComplementarias = value; }
        }

        private string horasComplementariasString;
        public string HorasComplementariasString
        {
            get { return horasComplementariasString; }
            set { horasComplementariasString = value; }
        }

        private string baseDescripcion;
        public string BaseDescripcion
        {
            get { return baseDescripcion; }
            set { baseDescripcion = value; }
        }

        /// <summary>
        /// A non-nullable decimal, so an unset amount reads as 0 and cannot be told apart from a
        /// real zero.
        /// </summary>
        private decimal baseImporte;
        public decimal BaseImporte
        {
            get { return baseImporte; }
            set { baseImporte = value; }
        }

        /// <summary>
        /// Starts as an empty collection from the constructor, but the setter accepts any value,
        /// including null.
        /// </summary>
        private ObservableCollection<InfoTramoSiltraDto> tramos;
        public ObservableCollection<InfoTramoSiltraDto> Tramos
        {
            get { return tramos; }
            set { tramos = value; }
        }

        /// <summary>
        /// Flat fields for a single period that sit beside the Tramos collection. Nothing in this
        /// class links them to any element of that collection.
        /// </summary>
        private DateTime? tramoFechaDesde;
        public DateTime? TramoFechaDesde
        {
            get { return tramoFechaDesde; }
            set { tramoFechaDesde = value; }
        }

        private DateTime? tramoFechaHasta;
        public DateTime? TramoFechaHasta
        {
            get { return tramoFechaHasta; }
            set { tramoFechaHasta = value; }
        }

        /// <summary>
        /// Stored as a string, unlike the top-level DiasCotizados, which is a nullable int.
        /// </summary>
        private string tramoDiasCotizados;
        public string TramoDiasCotizados
        {
            get { return tramoDiasCotizados; }
            set { tramoDiasCotizados = value; }
        }

        private string tramoGrupoCotizacion; 
        public string TramoGrupoCotizacion
        {
            get { return tramoGrupoCotizacion; }
            set { tramoGrupoCotizacion = value; }
        }

        private string tramoTipoContrato;
        public string TramoTipoContrato
        {
            get { return tramoTipoContrato; }
            set { tramoTipoContrato = value; }
        }

        private string tramoCNAE;
        public string TramoCNAE
        {
            get { return tramoCNAE; }
            set { tramoCNAE = value; }
        }

        private string tramoOcupacion;
        public string TramoOcupacion
        {
            get { return tramoOcupacion; }
            set { tramoOcupacion = value; }
        }

        private string tramoTRL;
        public string TramoTRL
        {
            get { return tramoTRL; }
            set { tramoTRL = value; }
        }

        #endregion

        #region Constructor
        /// <summary>
        /// Creating Tramos here lets readers add periods straight away without a null check on a
        /// freshly built instance.
        /// </summary>
        public InfoTrabajadorSiltraDto()
        {
            Tramos = new ObservableCollection<InfoTramoSiltraDto>();
        }
        #endregion
    }
}
