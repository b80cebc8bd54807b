using Ralrolio.Core.Domain.Entities;
using System;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Movimientos
{
    /// <summary>
    /// Otros Datos Laborales.
    /// Estos datos sólo se admiten (y, por tanto, sólo se exige cumplimentar) si
    /// el concepto del segmento GRU no viene cumplimentado en la operación de
    /// movimiento.
    /// </summary>
    public class ODL : Entity
    {
        /// <summary>
        /// Cabecera del Segmento ODL (3)
        /// </summary>
        public string CabeceraSegmentoODL { get; set; }

        /// <summary>
        ///	Sólo obligatorio en caso de que sí se conozca el COLECTIVO, es decir, cuando el campo
        /// COLTRA
        ///	de FAB no venga en blanco
        /// </summary>
        public string ConvenioColectivo { get; set; }

        /// <summary>
        /// Reservado (4)
        /// </summary>
        public string Reservado { get; set; }

        /// <summary>
        /// No aplicable.
        ///		No aplicable.
        ///		Tradueror e intérprete jurado.(8402)
        ///		Guía acompañante (5164)
        ///		Esquiador profesional (3385)
        ///		Grabador Imprenta (8365)
        ///		Artistas de variedades (C861)
        ///		Técnico de electricidad, fonotécnico e iluminación.(C862)
        ///		Utillero (C863)
        ///		Artistas de variedades (Cobra Cuota propia (C8611)
        ///		Técnico de electricidad, fonotécnico e iluminación.(C8621)
        ///		Utillero  (C8631)
        ///	Nota: Cuando nos llegue alguno de los 20 anteriores calificados con el TIPTRA “A”,
        ///	mecanizar el Colectivo de trabajador 150 con la cotización estándar (xxx00) que corresponda
        ///	según acuerdo de crear una colectivo por ocupación y función.
        /// </summary>
        public string OcupacionCNO { get; set; }

        /// <summary>
        /// (Extinto año 1999). Reservado (1)
        /// </summary>
        public string Reservado2 { get; set; }

        /// <summary>
        /// Parte entera del importe de la contribución del empresario a planes de pensiones o aportación.
        /// </summary>
        public string ParteEnteraImporteContribucion { get; set; }

        /// <summary>
        /// Parte decimal del importe de la contribución del empresario a planes de pensiones o
        /// aportación.
        /// </summary>
        public string ParteDecimalImporteContribucion { get; set; }

        /// <summary>
        /// Entidad gestora del plan de pensiones o aportación.
        /// </summary>
        public string EntidadGestoraPlanPensiones { get; set; }

        /// <summary>
        /// País.
        /// </summary>
        public string Pais { get; set; }

        /// <summary>
        /// Región especial de país.
        /// (USO INTERNO IGSS)
        /// </summary>
        public string RegionEspecialPais { get; set; }

        /// <summary>
        /// Previsión de Fecha de finalización.
        /// </summary>
        public Nullable<DateTime> FechaFinPrevista { get; set; }

        /// <summary>
        /// Reservado (61)
        /// </summary>
        public string Reservado3 { get; set; }
    }
}
