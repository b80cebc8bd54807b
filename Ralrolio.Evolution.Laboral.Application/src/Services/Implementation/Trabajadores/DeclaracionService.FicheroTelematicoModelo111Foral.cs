/*
 * Builds fixed-width text records for filing a withholding declaration electronically, with one
 * builder per regional variant. Each builder casts the incoming Declaracion to its own subtype and
 * returns an empty string if the cast fails. It then appends fields in a fixed order, each sized
 * by the width passed to the padding helpers. The Guipuzcoa and Vizcaya builders write the same
 * layout: count fields 7 wide, amount fields 13 wide, and summed totals. The Navarra builder
 * writes a shorter record headed by a model code. The methods share no state.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain;
using Ralrolio.Core.Infraestructure.CrossCutting;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
using Ralrolio.Core.Infraestructure.Data;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using DevExpress.XtraPrinting;
using iTextSharp.text;
using iTextSharp.text.pdf;
using System;
using System.Transactions;
using System.Web.Services.Description;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        #region Privados

        #region GetFicheroTelematicoModelo111Guipuzcoa

        /// <summary>
        /// Writes the tax id twice, then year, model and period, the IBAN split into body and
        /// prefix, then seven groups of one count and two amounts, two total fields, and C_30 last.
        /// The field order is positional, so moving or resizing any append shifts every later
        /// field.
        /// </summary>
        private string GetFicheroTelematicoModelo111Guipuzcoa(Declaracion declaracion)
        {
            // Stays empty when the declaration is not a Modelo111Guipuzcoa, so callers get ""
            // instead of an exception for the wrong subtype.
            string ficheroTelematico = string.Empty;

            Modelo111Guipuzcoa modelo111Guipuzcoa = declaracion as Modelo111Guipuzcoa;
            if (modelo111Guipuzcoa != null)
            {
                // The same NifCif fills two consecutive 9-character fields.
                ficheroTelematico += declaracion.NifCif.SubstringPadLeftSafe(9, '0');
                ficheroTelematico += declaracion.NifCif.SubstringPadLeftSafe(9, '0');
                ficheroTelematico += declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0');
                // A quarterly period selects model code "110" and any other period selects "111".
                ficheroTelematico += declaracion.Periodo.EsTrimestral ? "110" : "111";
                // For quarterly periods only the first character of the code is kept and
                // left-padded to two, so a code starting with 3 becomes "03". Otherwise the whole
                // code goes through PadLeft, which never shortens, so the code must be at most two
                // characters to keep the record width.
                ficheroTelematico += declaracion.Periodo.EsTrimestral ? declaracion.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2,'0') : declaracion.Periodo.Codigo.PadLeft(2, '0');
                ficheroTelematico += "01";
                // Takes 20 characters starting at index 4, which is the part of the IBAN after the
                // country code and check digits. The prefix is appended after it, on the next
                // line.
                ficheroTelematico += declaracion.IBAN.SubstringSafe(4, 20).SubstringPadLeftSafe(20, '0');
                ficheroTelematico += declaracion.IBAN.SubstringSafe(0, 4);
                // Count fields go through ObtenerValorDeEntero at width 7, and amount fields go
                // through ObtenerValorDeDecimal at width 13.
                ficheroTelematico += modelo111Guipuzcoa.C_01.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_02.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_03.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // C_07 and C_25 are added before formatting, so they fill one count field. The two
                // amount fields that follow are merged the same way.
                ficheroTelematico += (modelo111Guipuzcoa.C_07 + modelo111Guipuzcoa.C_25).ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += (modelo111Guipuzcoa.C_08 + modelo111Guipuzcoa.C_26).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += (modelo111Guipuzcoa.C_09 + modelo111Guipuzcoa.C_27).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_19.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_20.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_21.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_13.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_14.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_15.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // Sums the first amount of every group written above, which for the second group
                // is C_08 + C_26. For example, 100 + 200 + 0 + 50 + 25 gives 375 before
                // formatting. Adding or removing a group requires updating this total to match.
                ficheroTelematico += (modelo111Guipuzcoa.C_02 + modelo111Guipuzcoa.C_08 + modelo111Guipuzcoa.C_26 + modelo111Guipuzcoa.C_14 + modelo111Guipuzcoa.C_20).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // Does the same for the second amount of each group written above.
                ficheroTelematico += (modelo111Guipuzcoa.C_03 + modelo111Guipuzcoa.C_09 + modelo111Guipuzcoa.C_27 + modelo111Guipuzcoa.C_15 + modelo111Guipuzcoa.C_21).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_04.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_05.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_06.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_10.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_11.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_12.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_22.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_23.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_24.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_16.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_17.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Guipuzcoa.C_18.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // Totals the first amounts of the groups C_04, C_10, C_22 and C_16, which are the
                // four written just above.
                ficheroTelematico += (modelo111Guipuzcoa.C_05 + modelo111Guipuzcoa.C_11 + modelo111Guipuzcoa.C_23 + modelo111Guipuzcoa.C_17).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // Does the same for the second amounts of those four groups.
                ficheroTelematico += (modelo111Guipuzcoa.C_06 + modelo111Guipuzcoa.C_12 + modelo111Guipuzcoa.C_24 + modelo111Guipuzcoa.C_18).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // C_30 closes the record as a single 13-wide amount.
                ficheroTelematico += modelo111Guipuzcoa.C_30.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
            }

            return ficheroTelematico;
        }

        #endregion
        #region GetFicheroTelematicoModelo111Navarra

        /// <summary>
        /// Writes model code, year, period, receipt number, the declarant's tax id and name, blank
        /// payee fields, the C_30 amount, the IBAN body and the payment flag, all in one line.
        /// </summary>
        private string GetFicheroTelematicoModelo111Navarra(Declaracion declaracion)
        {
            // Stays empty when the declaration is not a Modelo111Navarra.
            string ficheroTelematico = string.Empty;

            Modelo111Navarra modelo111Navarra = declaracion as Modelo111Navarra;
            if (modelo111Navarra != null)
            {
                // Plain assignment starts the record, choosing "715" for quarterly periods and
                // "745" otherwise.
                ficheroTelematico = declaracion.Periodo.EsTrimestral ? "715" : "745";
                ficheroTelematico += declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0');
                // A quarterly period takes one character while any other takes two, so quarterly
                // records are one character shorter from this field on.
                ficheroTelematico += declaracion.Periodo.EsTrimestral ? declaracion.Periodo.Codigo.SubstringPadLeftSafe(1, '0') : declaracion.Periodo.Codigo.PadLeft(2, '0');
                // Safe() is applied before padding so a missing receipt number still produces a
                // 13-wide field. It is right-padded with '0', unlike the left-padded numeric
                // fields.
                ficheroTelematico += declaracion.Justificante.Safe().SubstringPadRightSafe(13, '0');
                ficheroTelematico += declaracion.NifCif.SubstringPadLeftSafe(9, '0');
                // The name is trimmed first so that leading or trailing spaces do not eat into the
                // 40 characters. It is then padded on the right with spaces.
                ficheroTelematico += declaracion.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40, ' ');
                // The payee code is always written as filler: nine '0' characters.
                ficheroTelematico += string.Empty.SubstringPadLeftSafe(9, '0');                                            //Codigo del perceptor
                // The payee name is also filler, 50 characters wide.
                ficheroTelematico += string.Empty.SubstringPadRightSafe(50);                                               //Nombre completo del perceptor
                // This amount is 15 wide, whereas amounts in the other two layouts are 13 wide.
                ficheroTelematico += modelo111Navarra.C_30.ObtenerValorDeDecimal().SubstringPadLeftSafe(15, '0');
                // Only the 20-character IBAN body is written here. The four-character prefix is
                // not appended in this layout.
                ficheroTelematico += declaracion.IBAN.SubstringSafe(4, 20).SubstringPadLeftSafe(20, '0');                        //IBAN sin el indicativo de control (20 posiciones)
                // The integer value of SolicitudTramitacionPago is appended with no padding, so
                // the width of this last field equals its number of digits.
                ficheroTelematico += modelo111Navarra.SolicitudTramitacionPago.GetIntValue().ToString();        //Solicitud de tramitación de pago                                                              

            }

            return ficheroTelematico;
        }

        #endregion
        #region GetFicheroTelematicoModelo111Vizcaya

        /// <summary>
        /// Produces exactly the same field sequence, widths and totals as the Guipuzcoa builder,
        /// reading from Modelo111Vizcaya. A change to one layout must be repeated in the other to
        /// keep them aligned.
        /// </summary>
        private string GetFicheroTelematicoModelo111Vizcaya(Declaracion declaracion)
        {
            // Stays empty when the declaration is not a Modelo111Vizcaya.
            string ficheroTelematico = string.Empty;

            Modelo111Vizcaya modelo111Vizcaya = declaracion as Modelo111Vizcaya;
            if (modelo111Vizcaya != null)
            {
                ficheroTelematico += declaracion.NifCif.SubstringPadLeftSafe(9, '0');
                ficheroTelematico += declaracion.NifCif.SubstringPadLeftSafe(9, '0');
                ficheroTelematico += declaracion.Ejercicio.ToString().SubstringPadLeftSafe(4, '0');
                ficheroTelematico += declaracion.Periodo.EsTrimestral ? "110" : "111";
                // Period encoding here matches the Guipuzcoa builder: the first character of a
                // quarterly code is padded to two, and other codes are used whole.
                ficheroTelematico += declaracion.Periodo.EsTrimestral ? declaracion.Periodo.Codigo.SubstringSafe(0, 1).PadLeft(2, '0') : declaracion.Periodo.Codigo.PadLeft(2, '0');
                ficheroTelematico += "01";
                // The IBAN body comes first and the four-character prefix follows, as in the
                // Guipuzcoa layout.
                ficheroTelematico += declaracion.IBAN.SubstringSafe(4, 20).SubstringPadLeftSafe(20, '0');
                ficheroTelematico += declaracion.IBAN.SubstringSafe(0, 4);
                ficheroTelematico += modelo111Vizcaya.C_01.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_02.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_03.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // C_07 + C_25, C_08 + C_26 and C_09 + C_27 each fill a single field.
                ficheroTelematico += (modelo111Vizcaya.C_07 + modelo111Vizcaya.C_25).ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += (modelo111Vizcaya.C_08 + modelo111Vizcaya.C_26).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += (modelo111Vizcaya.C_09 + modelo111Vizcaya.C_27).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_19.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_20.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_21.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_13.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_14.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_15.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // This total must include the first amount of every group above, with C_08 and
                // C_26 added separately.
                ficheroTelematico += (modelo111Vizcaya.C_02 + modelo111Vizcaya.C_08 + modelo111Vizcaya.C_26 + modelo111Vizcaya.C_14 + modelo111Vizcaya.C_20).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += (modelo111Vizcaya.C_03 + modelo111Vizcaya.C_09 + modelo111Vizcaya.C_27 + modelo111Vizcaya.C_15 + modelo111Vizcaya.C_21).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_04.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_05.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_06.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_10.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_11.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_12.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_22.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_23.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_24.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_16.ObtenerValorDeEntero().SubstringPadLeftSafe(7, '0');
                ficheroTelematico += modelo111Vizcaya.C_17.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_18.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                // This total covers the first amounts of the C_04, C_10, C_22 and C_16 groups
                // only. The next line does the same for their second amounts.
                ficheroTelematico += (modelo111Vizcaya.C_05 + modelo111Vizcaya.C_11 + modelo111Vizcaya.C_23 + modelo111Vizcaya.C_17).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += (modelo111Vizcaya.C_06 + modelo111Vizcaya.C_12 + modelo111Vizcaya.C_24 + modelo111Vizcaya.C_18).ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
                ficheroTelematico += modelo111Vizcaya.C_30.ObtenerValorDeDecimal().SubstringPadLeftSafe(13, '0');
            }

            // Returns either the full record or "" when the cast failed.
            return ficheroTelematico;
        }

        #endregion

        #endregion
    }
}
