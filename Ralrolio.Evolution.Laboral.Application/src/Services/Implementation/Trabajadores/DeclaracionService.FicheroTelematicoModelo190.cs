/*
 * Builds the fixed-width text file for model 190 and computes some per-worker values that feed its
 * records. The four ILT getters share one rule: a value is read from the IRPF accumulator only for
 * perception key "A" and origin PreDeclaracion, and any invoice forces zero. The two
 * GetTipoSituacionLaboralContrato overloads turn the employment-situation flags on a Ficha into a
 * numeric code. GetFicheroTelematicoModelo190 writes one header record followed by one detail
 * record per entry in Registros, each ending in CRLF.
 */
#region Namespaces

using System;
using System.Collections.Generic;
using System.Text;
using System.Linq;

using AutoMapper;

using Ralrolio.Core.Application;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Domain.Exceptions;
using Ralrolio.Core.Infraestructure.Utils;

using Ralrolio.Evolution.Domain.Entities.Declaraciones;


using Ralrolio.Evolution.Application.Dto.Declaraciones;

using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;

using System.Xml.Serialization;
using System.Xml.Xsl;

#endregion Namespaces

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Trabajadores
{
    public partial class DeclaracionService : BaseService<Declaracion, DeclaracionDto>, IDeclaracionService
    {
        /// <summary>
        /// Returns the accumulator's ILTRetencionesDinerarias only when three things hold: the
        /// accumulator exists, the ficha's perception key is "A", and the origin is PreDeclaracion.
        /// Every other origin leaves the initial 0. A non-null invoice overrides all of this and
        /// yields 0.
        /// </summary>
        private decimal GetILTRetencionesDinerarias(AcumuladoIRPF acumulado, Ficha ficha, FacturaProfesional factura, OrigenRegistro origen)
        {
            decimal res = 0;
            // The && stops at a null accumulator before ficha is touched. When an accumulator is
            // given, ficha, its DatosIrpf and ClavePercepcionIrpf must all be non-null.
            if ((acumulado != null) && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo=="A"))
            {
                if (origen == OrigenRegistro.PreDeclaracion) { res = acumulado.ILTRetencionesDinerarias.Safe(); }
                else if (origen == OrigenRegistro.Acumulado) { res = 0; }
                else if (origen == OrigenRegistro.Factura) { res = 0; }
            }
            // This check runs after the origin branches, so an invoice zeroes even a
            // PreDeclaracion value. For example, key "A", PreDeclaracion, accumulator 120 and a
            // non-null invoice still return 0.
            if (factura != null) { res = 0; }
            return res;
        }

        /// <summary>
        /// Same gating as GetILTRetencionesDinerarias, applied to the accumulator's
        /// ILTValoracionPercepcionesEnEspecie.
        /// </summary>
        private decimal GetILTValoracionPercepcionesEnEspecie(AcumuladoIRPF acumulado, Ficha ficha, FacturaProfesional factura, OrigenRegistro origen)
        {
            decimal res = 0;
            if ((acumulado != null) && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"))
            {
                if (origen == OrigenRegistro.PreDeclaracion) { res = acumulado.ILTValoracionPercepcionesEnEspecie.Safe(); }
                else if (origen == OrigenRegistro.Acumulado) { res = 0; }
                else if (origen == OrigenRegistro.Factura) { res = 0; }
            }
            if (factura != null) { res = 0; }
            return res;
        }

        /// <summary>
        /// Same gating as GetILTRetencionesDinerarias, applied to the accumulator's
        /// ILTIngresosACuenta.
        /// </summary>
        private decimal GetILTIngresosACuenta(AcumuladoIRPF acumulado, Ficha ficha, FacturaProfesional factura, OrigenRegistro origen)
        {
            decimal res = 0;
            if ((acumulado != null) && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"))
            {
                if (origen == OrigenRegistro.PreDeclaracion) { res = acumulado.ILTIngresosACuenta.Safe(); }
                else if (origen == OrigenRegistro.Acumulado) { res = 0; }
                else if (origen == OrigenRegistro.Factura) { res = 0; }
            }
            if (factura != null) { res = 0; }
            return res;
        }

        /// <summary>
        /// Same gating as GetILTRetencionesDinerarias, applied to ILTIngresosACuentaRepercutidos.
        /// </summary>
        private decimal GetILTIngresosACuentaRepercutidos(AcumuladoIRPF acumulado, Ficha ficha, FacturaProfesional factura, OrigenRegistro origen)
        {
            decimal res = 0;
            if ((acumulado != null) && (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A"))
            {
                if (origen == OrigenRegistro.PreDeclaracion) { res = acumulado.ILTIngresosACuentaRepercutidos.Safe(); }
                else if (origen == OrigenRegistro.Acumulado) { res = 0; }
                else if (origen == OrigenRegistro.Factura) { res = 0; }
            }
            if (factura != null) { res = 0; }
            return res;
        }





        /// <summary>
        /// Maps the ficha's situation flags to a code from 1 to 4, only for perception key "A".
        /// Another key, or no flag set, gives 0. The accumulator argument is not read here.
        /// </summary>
        private int GetTipoSituacionLaboralContrato(AcumuladoIRPF acumulado, Ficha ficha)
        {
            int res = 0;
            if (ficha.DatosIrpf.ClavePercepcionIrpf.Codigo == "A")
            {
                // The checks do not stop at the first match, so the last true flag wins. With both
                // General and EsporadicaPeonadasJornales set, the result is 4.
                if (ficha.DatosIrpf.SituacionLaboralGeneral) { res = 1; }
                if (ficha.DatosIrpf.SituacionLaboralDuracionInferiorAnyo) { res = 2; }
                if (ficha.DatosIrpf.SituacionLaboralEspecialCaracterDependiente) { res = 3; }
                if (ficha.DatosIrpf.SituacionLaboralEsporadicaPeonadasJornales) { res = 4; }
            }
            return res;
        }

        /// <summary>
        /// Unlike the other overload, the perception key is not checked and the default is 1, so a
        /// ficha with no flags yields 1.
        /// </summary>
        private int GetTipoSituacionLaboralContrato(Ficha ficha, IList<Ficha> fichasPosterioresDelEjercicio)
        {
            int res = 1;
            // A later ficha of the same year marked General forces 1, unless the current ficha is
            // DuracionInferiorAnyo. For example, a current ficha flagged
            // EspecialCaracterDependiente with a later General ficha returns 1, not 3.
            if ((fichasPosterioresDelEjercicio != null) && (fichasPosterioresDelEjercicio.Count>0) && (fichasPosterioresDelEjercicio.Any(x=>x.DatosIrpf.SituacionLaboralGeneral)) && (!ficha.DatosIrpf.SituacionLaboralDuracionInferiorAnyo))
            {
                return 1;
            }
            if (ficha.DatosIrpf.SituacionLaboralGeneral) { res = 1; }
            // The same last-true-flag-wins order as the other overload applies from here. A ficha
            // with both DuracionInferiorAnyo and EspecialCaracterDependiente returns 3.
            if (ficha.DatosIrpf.SituacionLaboralDuracionInferiorAnyo) { res = 2; }
            if (ficha.DatosIrpf.SituacionLaboralEspecialCaracterDependiente) { res = 3; }
            if (ficha.DatosIrpf.SituacionLaboralEsporadicaPeonadasJornales) { res = 4; }
            return res;
        }







        /// <summary>
        /// Returns an empty string for a null model. Otherwise it returns the header record
        /// followed by the detail records, in the order of Registros.
        /// </summary>
        private string GetFicheroTelematicoModelo190(Modelo190Dto m190)
        {
            string res = string.Empty;
            if (m190 != null)
            {
                // Header record. The declared widths add up to 500: 4 for "1190", 4, 9, 40, 1, 9,
                // 40, 13, 1, 1, 13, 9, 1, 15, 15, 50, 262 and 13. TotalPerceptores,
                // TotalPercepciones and TotalRetenciones are copied from the model, not summed
                // from Registros, so the caller must keep them consistent with the detail records.
                string reg1 = "1190" +
                    m190.Ejercicio.ToString().SubstringPadLeftSafe(4, '0') +
                    m190.NifCif.Safe().SubstringPadLeftSafe(9, '0') +
                    m190.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40, ' ') +
                    "T" +
                    m190.TelefonoPersonaContacto.Safe().SubstringPadRightSafe(9, ' ') +
                    m190.NombrePersonaContacto.Safe().Trim().SubstringPadRightSafe(40, ' ') +
                    m190.Justificante.Safe().SubstringPadRightSafe(13, ' ') +
                    (m190.Complementaria ?"C":" ") +
                    (m190.Sustitutiva ? "S" : " ") +
                    m190.JustificanteDeclaracionAnterior.Safe().SubstringPadLeftSafe(13, '0') +
                    m190.TotalPerceptores.ToString().SubstringPadLeftSafe(9, '0') +
                    (m190.TotalPercepciones < 0 ? "N" : " ") +
                    StringExtensions.ObtenerValorDeDecimal(m190.TotalPercepciones).SubstringPadLeftSafe(15, '0') +
                    StringExtensions.ObtenerValorDeDecimal(m190.TotalRetenciones).SubstringPadLeftSafe(15, '0') +
                    m190.EmailPersonaContacto.Safe().SubstringPadRightSafe(50, ' ') +
                    string.Empty.SubstringPadRightSafe(262,' ') +
                    string.Empty.SubstringPadRightSafe(13,' ') +
                    "\r\n"
                    ;

                // Detail records are collected first and joined after the header at the end.
                IList<string> regs = new List<string>();

                // An empty Registros produces a file with only the header record.
                foreach (RegistroModeloDto reg in m190.Registros)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("2");
                    sb.Append("190");
                    sb.Append(m190.Ejercicio.ToString().SubstringPadLeftSafe(4, '0'));
                    sb.Append(m190.NifCif.Safe().SubstringPadLeftSafe(9, '0'));
                    sb.Append(reg.NIF.Safe().SubstringPadLeftSafe(9, '0'));
                    // With no representative NIF, the field is filled through the one-argument pad
                    // overload so that its width stays 9.
                    sb.Append(!string.IsNullOrEmpty(reg.NifRepresentante.Safe())? reg.NifRepresentante.Safe().SubstringPadLeftSafe(9, '0'): string.Empty.SubstringPadRightSafe(9));
                    sb.Append(reg.NombreCompleto.Safe().Trim().SubstringPadRightSafe(40, ' '));
                    sb.Append(reg.CodigoProvincia.Safe().SubstringPadRightSafe(2, '0'));
                    sb.Append(reg.Clave.Safe().SubstringPadRightSafe(1, ' '));
                    sb.Append(reg.Subclave.Safe().SubstringPadRightSafe(2, '0'));
                    // The sign is a separate character, "N" for negative and a blank for zero or
                    // positive, placed before the amount field. The same pattern is used for
                    // Valoracion, ILTPercepcion and ILTValoracion.
                    sb.Append(reg.Percepcion < 0 ? "N" : " ");
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.Percepcion).SubstringPadLeftSafe(13, '0'));
                    // Retenciones has no sign character in front of it, unlike Percepcion.
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.Retenciones).SubstringPadLeftSafe(13, '0'));
                    sb.Append(reg.Valoracion < 0 ? "N" : " ");
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.Valoracion).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.IngresoACuenta).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.IngresoACuentaRepercutido).SubstringPadLeftSafe(13, '0'));
                    // A missing accrual year becomes four zeros.
                    sb.Append(reg.EjercicioDevengo.HasValue ? reg.EjercicioDevengo.Value.ToString().SubstringPadLeftSafe(4, '0') : string.Empty.SubstringPadLeftSafe(4, '0'));
                    sb.Append(reg.CeutaOMelilla ? "1" : "0");
                    // A present year is appended with ToString and no padding. A year that is not
                    // four digits would shift every field after it.
                    sb.Append(reg.AnyoNacimiento.HasValue ? reg.AnyoNacimiento.Value.ToString() : string.Empty.SubstringPadLeftSafe(4, '0'));
                    // SituacionFamiliar, and Discapacidad below, are appended as they render, with
                    // no width control. The record length depends on each rendering as exactly one
                    // character.
                    sb.Append(reg.SituacionFamiliar);
                    sb.Append(!string.IsNullOrEmpty(reg.NifConyuge.Safe()) ? reg.NifConyuge.Safe().SubstringPadLeftSafe(9, '0') : string.Empty.SubstringPadRightSafe(9));
                    sb.Append(reg.Discapacidad);
                    sb.Append(reg.TipoContrato.ToString().SubstringPadRightSafe(1, ' '));
                    // A single literal blank between the contract type and the geographic-mobility
                    // flag.
                    sb.Append(" ");
                    sb.Append(reg.MovilidadGeografica ? "1" : "0");
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.ReduccionesAplicables).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.GastosDeducibles).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.PensionesCompensatorias).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.AnualidadesPorAlimentos).SubstringPadLeftSafe(13, '0'));
                    sb.Append(reg.DescendientesMenos3.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.DescendientesMenos3PorEntero.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.DescendientesMas3.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesMas3PorEntero.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesDisc33_65.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesDisc33_65Entero.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesDisc33_65MovRed.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesDisc33_65MovRedEntero.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesDiscMas65.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.DescendientesDiscMas65Entero.ToString().SubstringPadLeftSafe(2, '0'));
                    sb.Append(reg.AscendientesMenos75.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesMenos75Entero.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesMas75.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesMas75Entero.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesDisc33_65.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesDisc33_65Entero.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesDisc33_65MovRed.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesDisc33_65MovRedEntero.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesDiscMas65.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.AscendientesDiscMas65Entero.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.ComputoHijo1.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.ComputoHijo2.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.ComputoHijo3.ToString().SubstringPadLeftSafe(1, '0'));
                    sb.Append(reg.PrestamoVivienda ? "1" : "0");
                    sb.Append(reg.ILTPercepcion < 0 ? "N" : " ");
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.ILTPercepcion).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.ILTRetenciones).SubstringPadLeftSafe(13, '0'));
                    sb.Append(reg.ILTValoracion<0?"N":" ");
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.ILTValoracion).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.ILTIngresoACuenta).SubstringPadLeftSafe(13, '0'));
                    sb.Append(StringExtensions.ObtenerValorDeDecimal(reg.ILTIngresoACuentaRepercutido).SubstringPadLeftSafe(13, '0'));
                    // Trailing filler. With a four-digit birth year and one-character
                    // SituacionFamiliar and Discapacidad, the widths total 500, the same as the
                    // header.
                    sb.Append(string.Empty.SubstringPadRightSafe(179,' '));
                    // Each detail record, like the header, ends in CRLF, so the file also ends
                    // with a line break.
                    sb.Append("\r\n");

                    regs.Add(sb.ToString());
                }

                // The header always comes first, followed by the detail records in the order they
                // were built.
                StringBuilder sb2 = new StringBuilder();
                
                sb2.Append(reg1);
                foreach(string item in regs)
                {
                    sb2.Append(item);
                }
                res = sb2.ToString();
            }
            return res;
        }


    }
}
