/*
 * Holds, for one worker, the decoded segments of a fixed-width file. Segments that occur once are
 * single properties. Temporary incapacity data and direct-payment entries can repeat, so they are
 * lists. Two read-only string properties join each list's entries into display text. Only the two
 * lists are created by the constructor; every other segment stays null until something assigns it.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE {
    /// <summary>
    /// Incluye todos los tipos de segmento aparte de los que corresponden a la identificación.
    /// </summary>
    public class DatosTrabajadorDto {

        /// <summary>
        /// Repeating segment, one entry per incapacity. The constructor creates it empty, and
        /// DatosIncapacidadesTemporalesString reads from it.
        /// </summary>
        public IList<DatosIncapacidadTemporalDto> DatosIncapacidadesTemporales { get; set; }

        public DatosIncapacidadTemporal2Dto DatosIncapacidadTemporal2 { get; set; }

        public IList<ITPagoDirectoDto> ITsPagosDirectos { get; set; }




        /// <summary>
        /// Creates the lists so entries can be added straight away. Trabajador,
        /// DatosIncapacidadTemporal2 and the other single segments start null, so code reading them
        /// has to check for null.
        /// </summary>
        public DatosTrabajadorDto() {
            this.DatosIncapacidadesTemporales = new List<DatosIncapacidadTemporalDto>();
            this.ITsPagosDirectos = new List<ITPagoDirectoDto>();
        }


        public TrabajadorDto Trabajador { get; set; }
        public ApellidosYNombreDto ApellidosYNombre { get; set; }
        public DatosAfiliacionDto DatosAfiliacion { get; set; }
        public OtrosDatosITDto OtrosDatosIT { get; set; }
        public ContinuacionSituacionITDto ContinuacionSituacionIT { get; set; }
        public DatosIncapacidadPermanenteDto DatosIncapacidadPermanente { get; set; }
        public DatosJubilacionDto DatosJubilacion { get; set; }
        public DatosOtrasPrestacionesDto DatosOtrasPrestaciones { get; set; }
        public DatosNacimientosDto DatosNacimientos { get; set; }



        /// <summary>
        /// Puts a newline before every entry except the one at index 0, so nothing trails the last
        /// entry. Entries A and B give "A", newline, "B". A null or empty list gives an empty
        /// string.
        /// </summary>
        public string DatosIncapacidadesTemporalesString {
            get {
                string str = string.Empty;

                if (DatosIncapacidadesTemporales != null && DatosIncapacidadesTemporales.Count > 0) {
                    foreach (DatosIncapacidadTemporalDto dato in DatosIncapacidadesTemporales) {
                        if (DatosIncapacidadesTemporales.IndexOf(dato) != 0) str += Environment.NewLine;
                        str += dato.ToString();
                    }
                }

                return str;
            }
        }

        /// <summary>
        /// Built the same way as DatosIncapacidadesTemporalesString. Each ITPagoDirectoDto text is
        /// several lines and has no trailing newline, so consecutive payments are separated by a
        /// single newline with no blank line between them.
        /// </summary>
        public string ITsPagosDirectosString {
            get {
                string str = string.Empty;

                if (ITsPagosDirectos != null && ITsPagosDirectos.Count > 0) {
                    foreach (ITPagoDirectoDto dato in ITsPagosDirectos) {
                        if (ITsPagosDirectos.IndexOf(dato) != 0) str += Environment.NewLine;
                        str += dato.ToString();
                    }
                }

                return str;
            }
        }

        /// <summary>
        /// Set when the worker was read in the layout of 11 June 2024, whose grid shows it.
        /// </summary>
        public bool Visible20240611 { get; set; }
    }
}
