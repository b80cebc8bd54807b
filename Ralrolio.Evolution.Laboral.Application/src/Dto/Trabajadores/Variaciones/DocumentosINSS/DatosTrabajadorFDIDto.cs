/*
 * Groups the worker's segments for an INSS document, with one DTO property per segment and two
 * collection-valued ones. It has no logic and no initialisers, so every property, the two
 * collections included, is null until something sets it.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Movimientos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones.DocumentosINSS;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones.DocumentosINSS
{
    /// <summary>
    /// Segmentos del trabajador en un documento para el INSS; each one that is set is written as
    /// its own record of the FDI file.
    /// </summary>
    [MapFrom(typeof(DatosTrabajadorFDI))]
    public class DatosTrabajadorFDIDto : BaseDto
    {
        public TRADto Trabajador { get; set; }

        public ODTDto OtrosDatosTrabajador { get; set; }

        /// <summary>
        /// This is a list rather than a single DTO so that several FUNDto segments can be held.
        /// BasesCotizacionMaternidadPaternidad is the other collection; as an ObservableCollection,
        /// it reports its own adds and removes to bindings.
        /// </summary>
        public IList<FUNDto> DescripcionFunciones { get; set; }

        public DOMDto Domicilio { get; set; }

        public LDDDto LocalidadDomicilio { get; set; }

        public DITDto DatosIncapacidadTemporal { get; set; }

        public DECDto DatosEconomicos { get; set; }

        public ODPDto OtrosDatosParte { get; set; }

        public ODIDto OtrosDatosIT { get; set; }

        public DMPDto DatosMaternidadPaternidad { get; set; }

        public OMPDto OtrosDatosMaternidadPaternidadCuidadoMenor { get; set; }

        public DRCDto DatosRiegosCuidadoMenorEnfermedadGrave { get; set; }

        public ObservableCollection<BMPDto> BasesCotizacionMaternidadPaternidad { get; set; }

        public TXTDto Texto { get; set; }
    }
}
