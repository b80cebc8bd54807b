/*
 * Validates a contract XML file against an XSD schema and builds the optional data blocks of a
 * contract XML document from a ContratoTrabajoDto. The validator picks its schema from the
 * communication type of the first DTO in the list. Each Get helper reads one DTO and returns a
 * filled XML type, or null when the DTO lacks the field that triggers that block. Times are
 * written as four-digit hours followed by two-digit minutes. Within some helpers a later field
 * reads an earlier result field, so the order of assignments matters.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;
using System.Xml.Schema;
using System.Linq;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Application.Services.Implementation;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService
    {
        /// <summary>
        /// Returns an empty string when the document matches the chosen schema, otherwise the
        /// message of the first schema violation; errors loading the file or compiling the schema
        /// are not caught and reach the caller.
        /// </summary>
        public string ValidarContratoTrabajoXml(string ficheroXML, IList<ContratoTrabajoDto> datosList)
        {
            // ContratoXSD is the default when the list is null or empty, or when the first item's
            // communication type matches none of the branches below. The translated label is used
            // as the XSD text itself, not as a path.
            string xsdContrato = ResourceProviderFactory.TranslateLabel("ContratoXSD");

            // Only the first DTO chooses the schema; the remaining items do not affect validation.
            if (datosList != null && datosList.Count > 0)
            {
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.AltaSinGenerarContrato || datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.AltaGenerandoContrato)
                    xsdContrato = ResourceProviderFactory.TranslateLabel("ContratoXSD");

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Transformacion)
                    xsdContrato = ResourceProviderFactory.TranslateLabel("TransformacionXSD");

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.ConversionEnDefinitivo)
                    xsdContrato = ResourceProviderFactory.TranslateLabel("LlamamientoXSD");

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Comunicacioncopiabasica)
                    xsdContrato = ResourceProviderFactory.TranslateLabel("CopiaBasicaXSD");

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.HorasComplementarias)
                    xsdContrato = ResourceProviderFactory.TranslateLabel("HorasComplemetariasXSD");
            }

            // ficheroXML is passed to XDocument.Load, so it is read as a file path or URI, not as
            // XML content.
            XDocument document = XDocument.Load(ficheroXML);

            XmlSchemaSet xsc = new XmlSchemaSet();
            // A null target namespace lets the schema's own targetNamespace apply.
            xsc.Add(null, XmlReader.Create(new StringReader(xsdContrato)));
            try
            {
                // With no validation handler, Validate throws on the first error, so at most one
                // message is ever returned.
                document.Validate(xsc, null);
                return string.Empty;
            }
            catch (XmlSchemaValidationException ex)
            {

                return ex.Message;
            }


        }

        /// <summary>
        /// Fills the part-time block for a new contract. Codes 300, 330 and 350 are handled apart:
        /// they force jornada type D and never send HORAS_JORNADA.
        /// </summary>
        private DATOS_CONTRATOTIEMPOPARCIALTYPE GetDatosContratoTiempoParcial(ContratoTrabajoDto datos)
        {
            DATOS_CONTRATOTIEMPOPARCIALTYPE result = new DATOS_CONTRATOTIEMPOPARCIALTYPE();

            // TIPO_JORNADA stays null whenever JornadaTiempoParcial is null, even for codes 300,
            // 330 and 350.
            result.TIPO_JORNADA = datos.JornadaTiempoParcial != null ?
                ((datos.CodigoContrato == 300 || datos.CodigoContrato == 330 || datos.CodigoContrato == 350) ? TipoJornadaTiempoParcialEnum.D.ToString() : datos.JornadaTiempoParcial.Value.ToString()) : null;


            // Example: 20 hours and 5 minutes become "0020" + "05" = "002005".
            result.HORAS_JORNADA = (datos.CodigoContrato != 300 && datos.CodigoContrato != 330 && datos.CodigoContrato != 350) ?
                (String.Format("{0}{1}", datos.JornadaTiempoParcialHoras.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutos.ToString().PadLeft(2, '0'))) : null;

            // Sent only for the listed codes. Zero hours and minutes still produce "000000" here,
            // unlike the transformation variant, which skips zeros.
            result.HORAS_CONVENIO = (datos.CodigoContrato == 200 || datos.CodigoContrato == 250 || datos.CodigoContrato == 230 ||
                                     datos.CodigoContrato == 300 || datos.CodigoContrato == 350 || datos.CodigoContrato == 330) ?
                (String.Format("{0}{1}", datos.JornadaTiempoParcialHorasConvenio.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutosConvenio.ToString().PadLeft(2, '0'))) : null;

            // Needs code 421 or the theoretical-training flag, plus a non-zero hour or minute; 0 h
            // 0 min gives null.
            result.HORAS_FORMACION = (datos.CodigoContrato == 421 || datos.IndicadorFormacionTeorica)
                && (datos.JornadaTiempoParcialHorasFormacion > 0 || datos.JornadaTiempoParcialMinutosFormacion > 0) ?
                (String.Format("{0}{1}", datos.JornadaTiempoParcialHorasFormacion.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutosFormacion.ToString().PadLeft(2, '0'))) : null;

            // The theoretical-training flag is sent only for code 421 when no training hours were
            // produced, so it depends on the line above running first.
            result.INDIC_FORMACION_TEORICA = (datos.CodigoContrato == 421 && result.HORAS_FORMACION == null) ? (datos.IndicadorFormacionTeorica ? "S" : "N") : null;

            // Example: an enum whose integer value is 5 is written as "05".
            result.COLECTIVO_EDAD = (datos.CodigoContrato == 421 && datos.ColectivoEdadFormacion != null) ?
                (datos.ColectivoEdadFormacion.Value.GetIntValue()).ToString().PadLeft(2, '0') : null;

            // Only code 540 carries the partial-retirement percentage, left-padded to four
            // characters.
            result.PORCENTAJE_JUBILACION_PARCIAL = datos.CodigoContrato == 540 ? ((decimal?)datos.PorcentajeJubilacion).ObtenerValorDeDecimal().PadLeft(4, '0') : null;

            // HORAS_JORNADA is always null for codes 300, 330 and 350, so this yields "S" for
            // those codes exactly when PeriodoActividad is true.
            result.ACTIVIDAD_SIN_FECHACIERTA = ((datos.CodigoContrato == 300 || datos.CodigoContrato == 330 || datos.CodigoContrato == 350) && result.HORAS_JORNADA == null && datos.PeriodoActividad) ? "S" : null;

            // Codes 200, 230 and 250 always get "S" or "N"; every other code gets null.
            result.FIJODISCONTINUO_PERIODICO = (datos.CodigoContrato == 200 || datos.CodigoContrato == 230 || datos.CodigoContrato == 250) ? (datos.TrabajosFijosDiscontinuos ? "S" : "N") : null;


            // Codes 250 and 350 send the agreed-hours percentage, padded to four characters.
            result.PORC_JORNADA_PACTADA = datos.CodigoContrato == 250 || datos.CodigoContrato == 350 ?
                ((decimal?)datos.PorcentajeJornadaPactada).ObtenerValorDeDecimal().PadLeft(4, '0') : null;

            // Same codes as the line above. Example: 1800 hours and 0 minutes become "180000".
            result.HORAS_ANUALES_TIEMPO_COMPLETO = (datos.CodigoContrato == 250 || datos.CodigoContrato == 350) ?
                String.Format("{0}{1}", datos.NumeroHorasAnualesHoras.ToString().PadLeft(4, '0'), datos.NumeroHorasAnualesMinutos.ToString().PadLeft(2, '0')) : null;
            return result;
        }

        /// <summary>
        /// Part-time block for a transformation. It uses codes 309, 339 and 389 where the
        /// new-contract version uses 300, 330 and 350, and 209, 239 and 289 for fixed-discontinuous
        /// work. It sets no training, age-group or percentage fields.
        /// </summary>
        private DATOS_CONTRATOTIEMPOPARCIALTYPE GetDatosContratoTiempoParcialTransformacion(ContratoTrabajoDto datos)
        {
            DATOS_CONTRATOTIEMPOPARCIALTYPE result = new DATOS_CONTRATOTIEMPOPARCIALTYPE();

            result.TIPO_JORNADA = datos.JornadaTiempoParcial != null ?
                ((datos.CodigoContrato == 309 || datos.CodigoContrato == 339 || datos.CodigoContrato == 389) ?
                    TipoJornadaTiempoParcialEnum.D.ToString() : datos.JornadaTiempoParcial.Value.ToString()) : null;
            // HORAS_JORNADA is dropped only when one of the three codes meets PeriodoActividad;
            // any other code always sends the hours, including "000000".
            result.HORAS_JORNADA = ((datos.CodigoContrato == 309 || datos.CodigoContrato == 339 || datos.CodigoContrato == 389) && datos.PeriodoActividad) ?
                null : (String.Format("{0}{1}", datos.JornadaTiempoParcialHoras.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutos.ToString().PadLeft(2, '0')));

            // Unlike the new-contract version, agreement hours do not depend on the code: they are
            // assigned whenever hours or minutes are non-zero, and left untouched otherwise.
            if (datos.JornadaTiempoParcialHorasConvenio > 0 || datos.JornadaTiempoParcialMinutosConvenio > 0)
                result.HORAS_CONVENIO = String.Format("{0}{1}", datos.JornadaTiempoParcialHorasConvenio.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutosConvenio.ToString().PadLeft(2, '0'));

            // Because of the HORAS_JORNADA rule above, this is "S" exactly when the code is 309,
            // 339 or 389 and PeriodoActividad is true.
            result.ACTIVIDAD_SIN_FECHACIERTA = ((datos.CodigoContrato == 309 || datos.CodigoContrato == 339 || datos.CodigoContrato == 389) && result.HORAS_JORNADA == null && datos.PeriodoActividad) ? "S" : null;

            result.FIJODISCONTINUO_PERIODICO = (datos.CodigoContrato == 209 || datos.CodigoContrato == 239 || datos.CodigoContrato == 289) ? (datos.TrabajosFijosDiscontinuos ? "S" : "N") : null;

            return result;
        }

        /// <summary>
        /// The research block is built when any of its four inputs is set. Enum indicators are
        /// written as their numeric value, and the two flags become "S" or null.
        /// </summary>
        private DATOS_CONTRATOINVESTIGACIONTYPE GetDatosContratoInvestigacion(ContratoTrabajoDto datos)
        {
            if (datos.EmpleadorContratoInvestigacion != null || datos.TrabajadorContratoInvestigacion != null || datos.ContratoInvestigadorFormacion || datos.ContratoPredoctoral)
            {
                DATOS_CONTRATOINVESTIGACIONTYPE result = new DATOS_CONTRATOINVESTIGACIONTYPE
                {
                    IND_EMPLEADOR = datos.EmpleadorContratoInvestigacion != null ? ((int)datos.EmpleadorContratoInvestigacion).ToString() : null,
                    IND_TRABAJADOR = datos.TrabajadorContratoInvestigacion != null ? ((int)datos.TrabajadorContratoInvestigacion).ToString() : null,
                    IND_RD63_2006 = datos.ContratoInvestigadorFormacion ? "S" : null,
                    IND_CONTRATO_PREDOCTORAL = datos.ContratoPredoctoral ? "S" : null
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Returns null when there is no cause, so GetCodigoInterinidad only runs with a value
        /// present.
        /// </summary>
        private DATOS_CONTRATOINTERINIDADTYPE GetDatosContratoInterinidad(ContratoTrabajoDto datos)
        {
            DATOS_CONTRATOINTERINIDADTYPE result = null;
            if (datos.CausaInterinidad != null)
            {
                result = new DATOS_CONTRATOINTERINIDADTYPE { CAUSA_INTERINIDAD = GetCodigoInterinidad(datos) };
            }
            return result;
        }

        /// <summary>
        /// Maps each cause to a single letter from A to P. A value not listed in the switch returns
        /// an empty string. The caller must ensure CausaInterinidad has a value, because .Value on
        /// null throws.
        /// </summary>
        private string GetCodigoInterinidad(ContratoTrabajoDto datos)
        {
            string result = string.Empty;
            switch (datos.CausaInterinidad.Value)
            {
                case CausaInterinidadEnum.Sustitucion:
                    result = "A";
                    break;
                case CausaInterinidadEnum.InicioProcesoSeleccionPromocion:
                    result = "B";
                    break;
                case CausaInterinidadEnum.PruebaSelectivaProcesoSeleccion:
                    result = "C";
                    break;
                case CausaInterinidadEnum.Ampliacion:
                    result = "D";
                    break;
                case CausaInterinidadEnum.ContratacionIndefinidaDireccion:
                    result = "E";
                    break;
                case CausaInterinidadEnum.PersonaFallecidaJubiladaIncapacidad:
                    result = "F";
                    break;
                case CausaInterinidadEnum.PersonaPapelCaractereTemporal:
                    result = "G";
                    break;
                case CausaInterinidadEnum.PersonaJubiladaParcialmente:
                    result = "H";
                    break;
                case CausaInterinidadEnum.PersonaConExcedencia:
                    result = "I";
                    break;
                case CausaInterinidadEnum.PersonaConSuspensionContrato:
                    result = "J";
                    break;
                case CausaInterinidadEnum.AusenciaDerechoReservaPuesto:
                    result = "K";
                    break;
                case CausaInterinidadEnum.CambioPuestolaboral:
                    result = "L";
                    break;
                case CausaInterinidadEnum.AccidenteTrabajoEnfermedadProfesional:
                    result = "M";
                    break;
                case CausaInterinidadEnum.PersonaEnExcedencia:
                    result = "N";
                    break;
                case CausaInterinidadEnum.Desempleado:
                    result = "O";
                    break;
                case CausaInterinidadEnum.EmpleadoFijoProgramacionPeriodica:
                    result = "P";
                    break;
            }
            return result;
        }

        /// <summary>
        /// The block exists only when LeyFomentoEmpleo is true, so IND_COSTE_DESPIDO is "1" in
        /// every returned object. The collective is padded to two digits, for example 3 becomes
        /// "03".
        /// </summary>
        private DATOS_MEDIDASFOMENTOTYPE GetDatosMedidasFomento(ContratoTrabajoDto datos)
        {
            if (datos.LeyFomentoEmpleo)
            {
                DATOS_MEDIDASFOMENTOTYPE result = new DATOS_MEDIDASFOMENTOTYPE
                {
                    IND_COSTE_DESPIDO = datos.LeyFomentoEmpleo ? "1" : "2",
                    CODIGO_COLECTIVO_DESPIDO = (datos.ColectivoFomentoEmpleo != null) ? ((int)datos.ColectivoFomentoEmpleo).ToString("D2") : null
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// The relief block is keyed on the relieved worker's type. The first name is cut to 15
        /// characters and each surname to 20.
        /// </summary>
        private DATOS_ANEXOCONTRATORELEVOTYPE GetDatosAnexoContratoRelevo(ContratoTrabajoDto datos)
        {
            if (datos.TipoTrabajadorRelevado != null)
            {
                DATOS_ANEXOCONTRATORELEVOTYPE result = new DATOS_ANEXOCONTRATORELEVOTYPE();

                result.TIPO_TRABAJADOR = ((int)datos.TipoTrabajadorRelevado).ToString();
                result.NOMBRE_APELLIDOS = new NOMBREAPELLIDOSTYPE();
                result.NOMBRE_APELLIDOS.NOMBRE = datos.NombreTrabajadorRelevado.SubstringSafe(0, 15);
                result.NOMBRE_APELLIDOS.PRIMER_APELLIDO = datos.PrimerApellidoTrabajadorRelevado.SubstringSafe(0, 20);

                // An empty second surname is sent as null, not as an empty string.
                result.NOMBRE_APELLIDOS.SEGUNDO_APELLIDO = !string.IsNullOrEmpty(datos.SegundoApellidoTrabajadorRelevado) ?
                    datos.SegundoApellidoTrabajadorRelevado.SubstringSafe(0, 20) : null;
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// The code is converted to text with ToString; the block is null when there is no code.
        /// </summary>
        private DATOS_ET_CO_TYPE GetDatosETCOTE(ContratoTrabajoDto datos)
        {
            if (datos.CodigoEtCoTe != null)
            {
                DATOS_ET_CO_TYPE result = new DATOS_ET_CO_TYPE
                {
                    CODIGO_ET_CO_TE = datos.CodigoEtCoTe.ToString()
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// The temporary-agency block is present only when the user company's CIF/NIF is non-empty.
        /// </summary>
        private DATOS_ETT_TYPE GetDatosETT(ContratoTrabajoDto datos)
        {
            if (!string.IsNullOrEmpty(datos.CifNifEmpresaUsuaria))
            {
                DATOS_ETT_TYPE result = new DATOS_ETT_TYPE
                {
                    CIF_NIF_EMPRESA_USUARIA = new CIFNIFTYPE { CIF_NIF = datos.CifNifEmpresaUsuaria }
                };
                if(datos.RegimenEmpresaUsuaria != null)
                {
                    // The contribution account is the regime's social-security code followed
                    // directly by the CCC, with no separator.
                    result.CUENTA_COTIZACION_EMPRESA_USUARIA = string.Format("{0}{1}", datos.RegimenEmpresaUsuaria.CodigoSeguridadSocial, datos.CccEmpresaUsuaria);
                }
                else
                {
                    result.CUENTA_COTIZACION_EMPRESA_USUARIA = null;
                }
                // An empty company name becomes null, not an empty element value.
                result.RAZON_SOCIAL_EMPRESA_USUARIA = !string.IsNullOrEmpty(datos.RazonSocialEmpresaUsuaria) ?
                    datos.RazonSocialEmpresaUsuaria : null;

                // Both indicators are "S" when true and null otherwise, never "N".
                result.IND_CTO_PLANTILLA = datos.IndicadorContratoPlantilla ? "S" : null;

                result.IND_EMPRESARIO_AUTONOMO = datos.IndicadorEmpresarioAutonomo ? "S" : null;
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Collects entrepreneur-support codes in a fixed order. Example: the first-contract and
        /// no-tax-deduction flags give ["01", "03"]. Returns null when no flag is set.
        /// </summary>
        private string[] GetDatosContratoEmprededores(ContratoTrabajoDto datos)
        {
            if (datos.ApoyoEmprendedoresPrimerContrato || datos.ApoyoEmprendedoresDesempleadoBeneficiario || datos.ApoyoEmprendedoresContratoSinDeduccionFiscal)
            {
                IList<string> lista = new List<string>();
                if(datos.ApoyoEmprendedoresPrimerContrato)
                {
                    lista.Add("01");
                }
                if (datos.ApoyoEmprendedoresDesempleadoBeneficiario)
                {
                    lista.Add("02");
                }
                if(datos.ApoyoEmprendedoresContratoSinDeduccionFiscal)
                {
                    lista.Add("03");
                }
                if(lista.Count > 0)
                    return lista.ToArray();
            }
            return null;
        }

        /// <summary>
        /// Public employment block, built when any of the three inputs is present. A budget year of
        /// 0 counts as absent.
        /// </summary>
        private DATOS_PROGEMPLEOPUBLICOTYPE GetDatosProgEmpleoPublico(ContratoTrabajoDto datos)
        {
            if (datos.CorporacionLocal != null ||
                datos.TipoActuacionEmploPublico != null ||
                datos.EjercicioPresupuestario != 0)
            {
                // ACTUACION joins the action type's text with a two-digit sequence, for example
                // sequence 7 adds "07". GRUPOCOTIZACION_CORPORACIONLOCAL is always null.
                DATOS_PROGEMPLEOPUBLICOTYPE result = new DATOS_PROGEMPLEOPUBLICOTYPE
                {
                    CORPORACION_LOCAL = (datos.CorporacionLocal != null) ?
                        ((int)datos.CorporacionLocal).ToString() : null,
                    ACTUACION = (datos.TipoActuacionEmploPublico != null) ?
                        datos.TipoActuacionEmploPublico.ToString() + datos.NumeroSecuenciaActuacion.ToString("D2") : null,
                    EJERCICIO_PRESUPUESTARIO = (datos.EjercicioPresupuestario != 0) ?
                        datos.EjercicioPresupuestario.ToString() : null,

                    GRUPOCOTIZACION_CORPORACIONLOCAL = null
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// RDL 4/2013 block, keyed on the reduction collective and written as two digits.
        /// PRIMER_EMPLEO_JOVEN is "S" or null, and PORCENTAJE_JORNADA is set in every returned
        /// block.
        /// </summary>
        private DATOS_RDL_4_2013TYPE GetDatosRDL42013(ContratoTrabajoDto datos)
        {
            if (datos.ColectivoReduccionCuotasLey42013 != null)
            {
                DATOS_RDL_4_2013TYPE result = new DATOS_RDL_4_2013TYPE();
                result.CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotasLey42013).ToString("D2");

                // The training sub-block is added only when TipoFormacion has a value. Its
                // reduction percentage comes from a separate enum, written as its integer value.
                if (datos.TipoFormacion != null)
                {
                    result.DATOS_TPARC_VINC_FORM =
                        new DATOS_TPARC_VINC_FORMTYPE
                        {
                            VINCULACION_FORMATIVA = ((int)datos.TipoFormacion).ToString("D2"),
                            FORMACION_DURANTE_EMPLEO = datos.CompatibilizaEmpleoConFormacion ? "S" : "N",
                            // PORCENTAJE REDUCCION
                            PORCENTAJE_REDUCCION = ((int)datos.TipoPorcentajeReduccionCuotas42013).ToString()
                        };

                }
                result.PRIMER_EMPLEO_JOVEN = datos.PrimerContratoMenor30 ? "S" : null;
                result.PORCENTAJE_JORNADA = ((decimal?)datos.PorcentajeReduccionCuotas42013).ObtenerValorDeDecimal().PadLeft(4, '0');


                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Only the collective code, padded to two digits, is sent for this regulation.
        /// </summary>
        private DATOS_RDL_3_2014TYPE GetDatosRDL32014(ContratoTrabajoDto datos)
        {
            if (datos.ColectivoReduccionCuotasLey32014o82014 != null)
            {
                DATOS_RDL_3_2014TYPE result = new DATOS_RDL_3_2014TYPE();

                result.CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotasLey32014o82014).ToString("D2");

                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Same pattern as the previous block: one two-digit collective code, or null.
        /// </summary>
        private DATOS_RDL_1_2015TYPE GetDatosRDL12015(ContratoTrabajoDto datos)
        {
            if (datos.ColectivoReduccionCuotasLey12015 != null)
            {
                DATOS_RDL_1_2015TYPE result = new DATOS_RDL_1_2015TYPE();

                result.CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotasLey12015).ToString("D2");

                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Writes the collective as two digits, the percentage type as its integer, and the workday
        /// percentage padded to four characters.
        /// </summary>
        private DATOS_REDUCCION_RDL_1_2011TYPE GetDatosReduccionRDL12011(ContratoTrabajoDto datos)
        {
            if (datos.ColectivoReduccionCuotas != null)
            {
                DATOS_REDUCCION_RDL_1_2011TYPE result = new DATOS_REDUCCION_RDL_1_2011TYPE();
                result.CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotas).ToString("D2");
                result.PORCENTAJE_REDUCCION = ((int)datos.TipoPorcentajeReduccionCuotas).ToString();
                result.PORCENTAJE_JORNADA_REDUCCION = ((decimal?)datos.PorcentajeReduccionCuotas).ObtenerValorDeDecimal().PadLeft(4, '0');
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Applies when disability is at least 33 and the code is 420, 421 or 520. Code 421 maps to
        /// "21"; 420 and 520 map to "22". ClausulasContrato must be non-null, because it is read
        /// before the code is checked.
        /// </summary>
        private REDUCCION_D_A_20TYPE GetReduccionDA20(ContratoTrabajoDto datos)
        {
            if (datos.ClausulasContrato.PorcentajeMinusvalia >= 33 &&
                (datos.CodigoContrato == 420 || datos.CodigoContrato == 421 || datos.CodigoContrato == 520))
            {
                REDUCCION_D_A_20TYPE result = new REDUCCION_D_A_20TYPE
                {
                    COLECTIVO_REDUCCION_DA20 =
                    datos.CodigoContrato == 421 ? "21" :
                    (datos.CodigoContrato == 420 || datos.CodigoContrato == 520) ? "22" : null
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// The youth-guarantee block carries only the "S" flag; it is null when GarantiaJuvenil is
        /// false.
        /// </summary>
        private DATOS_AYUDA_SNGJTYPE GetDatosAyudaSNGJ(ContratoTrabajoDto datos)
        {
            if (datos.GarantiaJuvenil)
            {
                DATOS_AYUDA_SNGJTYPE result = new DATOS_AYUDA_SNGJTYPE
                {
                    IND_AYUDA_SNGJ = "S"
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Always returned, whatever the DTO holds. Each indicator is "S" or "N".
        /// </summary>
        private DATOS_COPIABASICATYPE GetDatosCopiaBasica(ContratoTrabajoDto datos)
        {
            DATOS_COPIABASICATYPE result = new DATOS_COPIABASICATYPE
            {
                IND_CONTRATO_ALTA_DIRECCION = datos.IndicadorContratoAltaDireccion ? "S" : "N",

                IND_CONTRATO_ESCRITO = datos.IndicadorContratoEscrito ? "S" : "N"
            };

            return result;
        }

        /// <summary>
        /// Keyed on the signature type, sent as its integer value. Empty text becomes null, and
        /// DOMIC_CENTRO_TRABAJO is always null.
        /// </summary>
        private DATOS_COMUNICA_COPIA_BASICATYPE GetDatosComunicaCopiaBasica(ContratoTrabajoDto datos)
        {
            if (datos.FirmaCopiaBasica != null)
            {
                DATOS_COMUNICA_COPIA_BASICATYPE result = new DATOS_COMUNICA_COPIA_BASICATYPE
                {
                    TIPO_FIRMA = ((int)datos.FirmaCopiaBasica).ToString(),

                    TEXTO_COPIABASICA = !string.IsNullOrEmpty(datos.TextoCopiaBasica) ? datos.TextoCopiaBasica : null,

                    DOMIC_CENTRO_TRABAJO = null
                };
                return result;
            }
            else
                return null;
        }

        /// <summary>
        /// Free-use company data is taken from Observaciones, cut to 30 characters; it is null when
        /// Observaciones is empty.
        /// </summary>
        private DATOS_USOLIBRE_EMPRESATYPE GetDatosUsoLibreEmpresa(ContratoTrabajoDto datos)
        {
            if (!string.IsNullOrEmpty(datos.Observaciones))
            {
                DATOS_USOLIBRE_EMPRESATYPE result = new DATOS_USOLIBRE_EMPRESATYPE
                {
                    USOLIBRE_EMPRESA = datos.Observaciones.SubstringSafe(0, 30)
                };
                return result;
            }
            else
                return null;
        }

    }
}
