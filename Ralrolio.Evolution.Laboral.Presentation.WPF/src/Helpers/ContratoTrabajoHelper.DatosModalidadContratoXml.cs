/*
 * Builds the optional XML data blocks of an employment contract communication from a
 * ContratoTrabajoDto. Most builders return a filled block only when the DTO holds the data that
 * triggers it, and return null otherwise, so the block is left unset in the record. The
 * Transformacion*Xml methods assemble the transformation records for contract codes 109, 139 and
 * 189 from these builders and from others such as GetDatosEmpresa and
 * ContratoTrabajoService.GetDatosContrato. ValidarContratoTrabajoXml then checks a generated XML
 * file against an embedded XSD chosen by communication type. It returns an empty string on success
 * and the validation message on failure.
 */
using Ralrolio.Core.Application.Helpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Linq;
using System.Xml.Schema;
using System.IO;
using System.Xml;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        #region Métodos privados

        /// <summary>
        /// Builds the part-time block, which is always created even when no part-time data is set.
        /// Contract codes 309, 339 and 389 are treated specially in the three fields below: the
        /// first two read the DTO directly, while the last reads the HORAS_JORNADA value already
        /// stored on the block.
        /// </summary>
        private DATOS_CONTRATOTIEMPOPARCIALTYPE GetDatosContratoTiempoParcialTransformacion(ContratoTrabajoDto datos)
        {
            var retorno = new DATOS_CONTRATOTIEMPOPARCIALTYPE();
            // When JornadaTiempoParcial has a value, codes 309, 339 and 389 always report type D
            // and other codes use the enum member's name. When it has no value, the field stays
            // null.
            retorno.TIPO_JORNADA =
            datos.JornadaTiempoParcial.HasValue
            ? ((datos.CodigoContrato == 309 || datos.CodigoContrato == 339 || datos.CodigoContrato == 389) ? TipoJornadaTiempoParcialEnum.D.ToString() : datos.JornadaTiempoParcial.Value.ToString())
            : null;
            // Hours are left-padded to four digits and minutes to two. For example, 20 h 5 min
            // gives "002005". For codes 309, 339 and 389 with PeriodoActividad set, the hours are
            // omitted (null).
            retorno.HORAS_JORNADA = ((datos.CodigoContrato == 309 || datos.CodigoContrato == 339 || datos.CodigoContrato == 389) && datos.PeriodoActividad) ? null : string.Format("{0}{1}", datos.JornadaTiempoParcialHoras.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutos.ToString().PadLeft(2, '0'));
            // Agreement hours are written only when either part is positive, so 0 h 0 min leaves
            // HORAS_CONVENIO null. The format is the same six-digit hours-and-minutes string as
            // above.
            if (datos.JornadaTiempoParcialHorasConvenio > 0 || datos.JornadaTiempoParcialMinutosConvenio > 0)
            {
                retorno.HORAS_CONVENIO = string.Format("{0}{1}", datos.JornadaTiempoParcialHorasConvenio.ToString().PadLeft(4, '0'), datos.JornadaTiempoParcialMinutosConvenio.ToString().PadLeft(2, '0'));

            }
            // Reads HORAS_JORNADA from the block, so it must run after that field is set. The
            // result is "S" exactly in the case that nulled the hours, and null otherwise.
            retorno.ACTIVIDAD_SIN_FECHACIERTA = ((datos.CodigoContrato == 309 || datos.CodigoContrato == 339 || datos.CodigoContrato == 389) && (retorno.HORAS_JORNADA == null && datos.PeriodoActividad)) ? "S" : null;
            return retorno;
        }

        /// <summary>
        /// The research block is created when any of its four indicators is present, and null is
        /// returned otherwise. The employer indicator is the enum's integer padded to two digits,
        /// so 3 becomes "03". The worker indicator is left unpadded.
        /// </summary>
        private DATOS_CONTRATOINVESTIGACIONTYPE GetDatosContratoInvestigacion(ContratoTrabajoDto datos)
        {
            if (datos.EmpleadorContratoInvestigacion != null || datos.TrabajadorContratoInvestigacion != null || datos.ContratoInvestigadorFormacion || datos.ContratoPredoctoral)
            {
                var retorno = new DATOS_CONTRATOINVESTIGACIONTYPE
                {
                    IND_EMPLEADOR = datos.EmpleadorContratoInvestigacion != null ? ((int)datos.EmpleadorContratoInvestigacion).ToString().PadLeft(2, '0') : null,
                    IND_TRABAJADOR = datos.TrabajadorContratoInvestigacion != null ? ((int)datos.TrabajadorContratoInvestigacion).ToString() : null,
                    IND_RD63_2006 = datos.ContratoInvestigadorFormacion ? "S" : null,
                    IND_CONTRATO_PREDOCTORAL = datos.ContratoPredoctoral ? "S" : null
                };
                return retorno;
            }

            // Objeto vacío: no tiene que inicializarse el bloque
            return null;
        }

        /// <summary>
        /// The substitution block exists only when CausaInterinidad has a value. Its code comes
        /// from GetValueAttribute on that enum member rather than from its name or number.
        /// </summary>
        private DATOS_CONTRATOSUSTITUCIONTYPE GetDatosContratoSustitucion(ContratoTrabajoDto datos)
        {
            DATOS_CONTRATOSUSTITUCIONTYPE retorno = null;
            if (datos.CausaInterinidad.HasValue)
            {
                retorno = new DATOS_CONTRATOSUSTITUCIONTYPE
                {
                    CAUSA_SUSTITUCION = datos.CausaInterinidad.HasValue ? datos.CausaInterinidad.Value.GetValueAttribute() : string.Empty
                };
            }

            return retorno;
        }


        /// <summary>
        /// The promotion-measures block is produced only when LeyFomentoEmpleo is set. The
        /// dismissal group is written as the enum's integer with two digits, so 7 becomes "07".
        /// When no group is chosen, it is left null.
        /// </summary>
        private DATOS_MEDIDASFOMENTOTYPE GetDatosMedidasFomento(ContratoTrabajoDto datos)
        {
            if (datos.LeyFomentoEmpleo)
            {
                var retorno = new DATOS_MEDIDASFOMENTOTYPE()
                {
                    IND_COSTE_DESPIDO = datos.LeyFomentoEmpleo ? "1" : "2",
                    CODIGO_COLECTIVO_DESPIDO = datos.ColectivoFomentoEmpleo != null ? ((int)datos.ColectivoFomentoEmpleo).ToString("D2") : null
                };
                return retorno;
            }
            return null;
        }

        /// <summary>
        /// The relief-contract annex is built only when TipoTrabajadorRelevado is set, and the type
        /// is written as the enum's integer. The names go through SubstringSafe with limits of 15
        /// characters for the first name and 20 for each surname. An empty second surname becomes
        /// null rather than an empty element.
        /// </summary>
        private DATOS_ANEXOCONTRATORELEVOTYPE GetDatosAnexoContratoRelevo(ContratoTrabajoDto datos)
        {
            if (datos.TipoTrabajadorRelevado != null)
            {

                var retorno = new DATOS_ANEXOCONTRATORELEVOTYPE();
                retorno.TIPO_TRABAJADOR = ((int)datos.TipoTrabajadorRelevado).ToString();
                retorno.NOMBRE_APELLIDOS = new NOMBREAPELLIDOSTYPE();
                retorno.NOMBRE_APELLIDOS.NOMBRE = datos.NombreTrabajadorRelevado.SubstringSafe(0, 15);
                retorno.NOMBRE_APELLIDOS.PRIMER_APELLIDO = datos.PrimerApellidoTrabajadorRelevado.SubstringSafe(0, 20);
                retorno.NOMBRE_APELLIDOS.SEGUNDO_APELLIDO = (!string.IsNullOrEmpty(datos.SegundoApellidoTrabajadorRelevado)) ? datos.SegundoApellidoTrabajadorRelevado.SubstringSafe(0, 20) : null;

                return retorno;
            }
            return null;
        }

        /// <summary>
        /// Emits the ET/CO/TE code as its ToString text, but only when a code is present.
        /// </summary>
        private DATOS_ET_CO_TYPE GetDatosETCOTE(ContratoTrabajoDto datos)
        {
            if (datos.CodigoEtCoTe != null)
            {
                return new DATOS_ET_CO_TYPE()
                {
                    CODIGO_ET_CO_TE = datos.CodigoEtCoTe.ToString()
                };
            }

            return null;
        }

        /// <summary>
        /// The temporary-agency block appears when either the user company's CIF/NIF or its
        /// business name is non-empty. This means the CIF/NIF element can still be built with an
        /// empty value when only the name is given.
        /// </summary>
        private DATOS_ETT_TYPE GetDatosETT(ContratoTrabajoDto datos)
        {
            if (!string.IsNullOrEmpty(datos.CifNifEmpresaUsuaria) || !string.IsNullOrEmpty(datos.RazonSocialEmpresaUsuaria))
            {
                var retorno = new DATOS_ETT_TYPE();
                retorno.CIF_NIF_EMPRESA_USUARIA = new CIFNIFTYPE();
                retorno.CIF_NIF_EMPRESA_USUARIA.CIF_NIF = datos.CifNifEmpresaUsuaria;
                // The user company's contribution account is written only for the self-employed
                // employer case. It is the régimen's CodigoSeguridadSocial followed by the CCC,
                // and it is null if no régimen is chosen.
                if (datos.IndicadorEmpresarioAutonomo)
                {
                    retorno.CUENTA_COTIZACION_EMPRESA_USUARIA = datos.RegimenEmpresaUsuaria != null ? string.Format("{0}{1}", datos.RegimenEmpresaUsuaria.CodigoSeguridadSocial, datos.CccEmpresaUsuaria) : null;
                }

                // The flags below use "S" for true and null for false, so a false flag is left
                // unset instead of being written as "N".
                retorno.RAZON_SOCIAL_EMPRESA_USUARIA = !string.IsNullOrEmpty(datos.RazonSocialEmpresaUsuaria) ? datos.RazonSocialEmpresaUsuaria : null;
                retorno.IND_CTO_PLANTILLA = datos.IndicadorContratoPlantilla ? "S" : null;
                retorno.IND_EMPRESARIO_AUTONOMO = datos.IndicadorEmpresarioAutonomo ? "S" : null;

                return retorno;
            }

            return null;
        }

        /// <summary>
        /// When FormacionDual is set, all four training periods are always created, even if their
        /// dates are null. Each date is converted with ValorSiltra.
        /// </summary>
        private DATOS_FP_DUAL_PARCIALTYPE GetDatosFPDual(ContratoTrabajoDto datos)
        {
            if (datos.FormacionDual)
            {
                var retorno = new DATOS_FP_DUAL_PARCIALTYPE()
                {
                    PRIMER_PERIODO_FORMATIVO = CrearPeriodoFormativo(datos.FechaInicioPeriodo1, datos.FechaFinPeriodo1),
                    SEGUNDO_PERIODO_FORMATIVO = CrearPeriodoFormativo(datos.FechaInicioPeriodo2, datos.FechaFinPeriodo2),
                    TERCER_PERIODO_FORMATIVO = CrearPeriodoFormativo(datos.FechaInicioPeriodo3, datos.FechaFinPeriodo3),
                    CUARTO_PERIODO_FORMATIVO = CrearPeriodoFormativo(datos.FechaInicioPeriodo4, datos.FechaFinPeriodo4)
                };

                return retorno;
            }
            return null;
        }

        /// <summary>
        /// Shared by all four periods, even though the parameter names mention period 4. It wraps
        /// one start date and one end date into a period element.
        /// </summary>
        private FECHA_PERIODOTYPE CrearPeriodoFormativo(DateTime? fechaInicioPeriodo4, DateTime? fechaFinPeriodo4)
        {
            return new FECHA_PERIODOTYPE()
            {
                FECHA_INICIO = fechaInicioPeriodo4.ValorSiltra(),
                FECHA_FIN = fechaFinPeriodo4.ValorSiltra()
            };
        }

        /// <summary>
        /// Returns one code per selected support option, in a fixed order: "01" for first contract,
        /// "02" for unemployed beneficiary, "03" for no tax deduction. For example, selecting the
        /// first and third gives ["01", "03"]. Null is returned when none is selected.
        /// </summary>
        private string[] GetDatosContratoEmprededores(ContratoTrabajoDto datos)
        {
            if (datos.ApoyoEmprendedoresPrimerContrato || datos.ApoyoEmprendedoresDesempleadoBeneficiario || datos.ApoyoEmprendedoresContratoSinDeduccionFiscal)
            {
                IList<string> retorno = new List<string>();
                if (datos.ApoyoEmprendedoresPrimerContrato)
                {
                    retorno.Add("01");
                }
                if (datos.ApoyoEmprendedoresDesempleadoBeneficiario)
                {
                    retorno.Add("02");
                }
                if (datos.ApoyoEmprendedoresContratoSinDeduccionFiscal)
                {
                    retorno.Add("03");
                }

                return retorno.Count > 0 ? retorno.ToArray() : null;
            }
            return null;
        }

        /// <summary>
        /// Built when a local corporation, an action type or a non-zero budget year is present. A
        /// budget year of 0 is treated as absent.
        /// </summary>
        private DATOS_PROGEMPLEOPUBLICOTYPE GetDatosProgEmpleoPublico(ContratoTrabajoDto datos)
        {
            if (datos.CorporacionLocal != null || datos.TipoActuacionEmploPublico != null || datos.EjercicioPresupuestario != 0)
            {
                var retorno = new DATOS_PROGEMPLEOPUBLICOTYPE();
                retorno.CORPORACION_LOCAL = datos.CorporacionLocal != null ? ((int)datos.CorporacionLocal).ToString() : null;
                // The action is the enum name followed by the sequence number padded to two
                // digits, so sequence 4 appends "04".
                retorno.ACTUACION = datos.TipoActuacionEmploPublico != null ? datos.TipoActuacionEmploPublico.ToString() + datos.NumeroSecuenciaActuacion.ToString("D2") : null;
                retorno.EJERCICIO_PRESUPUESTARIO = datos.EjercicioPresupuestario != 0 ? datos.EjercicioPresupuestario.ToString() : null;
                // These two fields are always written as null by this builder.
                retorno.GRUPOCOTIZACION_CORPORACIONLOCAL = null;
                retorno.NUMERO_EXPEDIENTE_PFEA = null;
                return retorno;
            }

            return null;
        }

        /// <summary>
        /// Always returns null, so this builder never produces its block.
        /// </summary>
        private DATOS_RDL_13_2020TYPE GetDatosRDL132020(ContratoTrabajoDto datos)
        {
            return null;
        }

        /// <summary>
        /// The RDL 4/2013 block depends on the reduction group being set. The group is written as a
        /// two-digit number.
        /// </summary>
        private DATOS_RDL_4_2013TYPE GetDatosRDL42013(ContratoTrabajoDto datos)
        {

            if (datos.ColectivoReduccionCuotasLey42013 != null)
            {
                var retorno = new DATOS_RDL_4_2013TYPE();
                retorno.CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotasLey42013).ToString("D2");
                // The training-link sub-block is added only when TipoFormacion is set. Unlike most
                // flags here, FORMACION_DURANTE_EMPLEO is always "S" or "N".
                if (datos.TipoFormacion != null)
                {
                    retorno.DATOS_TPARC_VINC_FORM = new DATOS_TPARC_VINC_FORMTYPE();
                    retorno.DATOS_TPARC_VINC_FORM.VINCULACION_FORMATIVA = ((int)datos.TipoFormacion).ToString("D2");
                    retorno.DATOS_TPARC_VINC_FORM.FORMACION_DURANTE_EMPLEO = datos.CompatibilizaEmpleoConFormacion ? "S" : "N";
                    retorno.DATOS_TPARC_VINC_FORM.PORCENTAJE_REDUCCION = datos.TipoPorcentajeReduccionCuotas42013 != null ? ((int)datos.TipoPorcentajeReduccionCuotas42013).ToString() : null;
                }

                retorno.PRIMER_EMPLEO_JOVEN = datos.PrimerContratoMenor30 ? "S" : null;

                // The day percentage is converted by ObtenerValorDeDecimal with false as its
                // second argument, then left-padded with zeros to at least four characters.
                retorno.PORCENTAJE_JORNADA = StringExtensions.ObtenerValorDeDecimal(datos.PorcentajeReduccionCuotas42013, false).PadLeft(4, '0');
                return retorno;
            }

            return null;
        }

        /// <summary>
        /// Youth Guarantee is reported here only for contract codes 130, 150, 230, 250, 330, 350,
        /// 450 and 550. Any other code returns null even when GarantiaJuvenil is set.
        /// </summary>
        private DATOS_RDL_GARANTIA_JUVENILTYPE GetDatosRDLGarantiaJuvenil(ContratoTrabajoDto datos)
        {
            if (datos.GarantiaJuvenil && (datos.CodigoContrato == 130 || datos.CodigoContrato == 150 || datos.CodigoContrato == 230 || datos.CodigoContrato == 250 || datos.CodigoContrato == 330 || datos.CodigoContrato == 350 || datos.CodigoContrato == 450 || datos.CodigoContrato == 550))
            {
                return new DATOS_RDL_GARANTIA_JUVENILTYPE()
                {
                    GARANTIA_JUVENIL = "S"
                };
            }
            return null;
        }
        /// <summary>
        /// Writes the RDL 3/2014 reduction group as a two-digit number when it is set.
        /// </summary>
        private DATOS_RDL_3_2014TYPE GetDatosRDL32014(ContratoTrabajoDto datos)
        {

            if (datos.ColectivoReduccionCuotasLey32014o82014 != null)
            {
                return new DATOS_RDL_3_2014TYPE()
                {
                    CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotasLey32014o82014).ToString("D2")
                };
            }
            return null;
        }
        /// <summary>
        /// Writes the RDL 1/2015 reduction group as a two-digit number when it is set.
        /// </summary>
        private DATOS_RDL_1_2015TYPE GetDatosRDL12015(ContratoTrabajoDto datos)
        {

            if (datos.ColectivoReduccionCuotasLey12015 != null)
            {
                return new DATOS_RDL_1_2015TYPE()
                {
                    CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotasLey12015).ToString("D2")
                };
            }
            return null;
        }
        /// <summary>
        /// Only ColectivoReduccionCuotas decides whether this block is built. When it is, the
        /// percentage type and the day percentage are read as well, and the day percentage is
        /// zero-padded to four characters as in the RDL 4/2013 block.
        /// </summary>
        private DATOS_REDUCCION_RDL_1_2011TYPE GetDatosReduccionRDL12011(ContratoTrabajoDto datos)
        {

            if (datos.ColectivoReduccionCuotas != null)
            {
                return new DATOS_REDUCCION_RDL_1_2011TYPE()
                {
                    CODIGO_COLECTIVO_REDUCCION = ((int)datos.ColectivoReduccionCuotas).ToString("D2"),
                    PORCENTAJE_REDUCCION = ((int)datos.TipoPorcentajeReduccionCuotas).ToString(),
                    PORCENTAJE_JORNADA_REDUCCION = StringExtensions.ObtenerValorDeDecimal(datos.PorcentajeReduccionCuotas, false).PadLeft(4, '0')
                };
            }
            return null;
        }


        /// <summary>
        /// Requires a disability degree of 33 or more, where 33 itself qualifies and 32 does not,
        /// and contract code 420, 421 or 520. Code 421 maps to "21", and codes 420 and 520 map to
        /// "22". ClausulasContrato is dereferenced here, so it must not be null.
        /// </summary>
        private REDUCCION_D_A_20TYPE GetReduccionDA20(ContratoTrabajoDto datos)
        {

            if (datos.ClausulasContrato.PorcentajeMinusvalia >= 33 && (datos.CodigoContrato == 420 || datos.CodigoContrato == 421 || datos.CodigoContrato == 520))
            {
                return new REDUCCION_D_A_20TYPE()
                        {
                            COLECTIVO_REDUCCION_DA20 =
                          datos.CodigoContrato == 421 ? "21" : (datos.CodigoContrato == 420 || datos.CodigoContrato == 520) ? "22" : null
                        };
            }
            return null;
        }

        /// <summary>
        /// Unlike the Youth Guarantee block above, this one depends only on the GarantiaJuvenil
        /// flag, whatever the contract code.
        /// </summary>
        private DATOS_AYUDA_ACOMP_SNGJTYPE GetDatosAyudaSNGJ(ContratoTrabajoDto datos)
        {
            if (datos.GarantiaJuvenil)
            {
                return new DATOS_AYUDA_ACOMP_SNGJTYPE()
                {
                    IND_AYUDA_ACOMP_SNGJ = "S"
                };
            }
            return null;
        }
        /// <summary>
        /// Always returned, never null. Both indicators are written explicitly as "S" or "N".
        /// </summary>
        private DATOS_COPIABASICATYPE GetDatosCopiaBasica(ContratoTrabajoDto datos)
        {
            var retorno = new DATOS_COPIABASICATYPE()
            {
                IND_CONTRATO_ALTA_DIRECCION = datos.IndicadorContratoAltaDireccion ? "S" : "N",
                IND_CONTRATO_ESCRITO = datos.IndicadorContratoEscrito ? "S" : "N"
            };

            return retorno;
        }

        /// <summary>
        /// Built only when a signature type is chosen, which is written as the enum's integer.
        /// Empty text becomes null, and the formatted workplace address is passed through as given.
        /// </summary>
        private DATOS_COMUNICA_COPIA_BASICATYPE GetDatosComunicaCopiaBasica(ContratoTrabajoDto datos)
        {
            if (datos.FirmaCopiaBasica != null)
            {
                var retorno = new DATOS_COMUNICA_COPIA_BASICATYPE();
                retorno.TIPO_FIRMA = ((int)datos.FirmaCopiaBasica).ToString();
                retorno.TEXTO_COPIABASICA = !string.IsNullOrEmpty(datos.TextoCopiaBasica) ? datos.TextoCopiaBasica : null;
                retorno.DOMIC_CENTRO_TRABAJO = datos.DomiSocialCentroTrabajoFormatted;
                return retorno;
            }
            return null;
        }

        /// <summary>
        /// The company free-use field is filled from Observaciones through SubstringSafe with a
        /// limit of 30 characters, and only when the text is non-empty.
        /// </summary>
        private DATOS_USOLIBRE_EMPRESATYPE GetDatosUsoLibreEmpresa(ContratoTrabajoDto datos)
        {
            if (!string.IsNullOrEmpty(datos.Observaciones))
            {
                return new DATOS_USOLIBRE_EMPRESATYPE()
                {
                    USOLIBRE_EMPRESA = StringExtensions.SubstringSafe(datos.Observaciones, 0, 30)
                };
            }
            return null;
        }

        /// <summary>
        /// Always returns a new empty block rather than null.
        /// </summary>
        private DATOS_JUBILACION_PARCIALTYPE GetDatosJubilacion(ContratoTrabajoDto datos)
        {
            return new DATOS_JUBILACION_PARCIALTYPE();
        }

        #endregion

        #region Transformación

        /// <summary>
        /// DATOS_CONTRATO uses the registration number from the previous record when one exists,
        /// and falls back to the current one otherwise. Both are passed through
        /// StringExtensions.Safe first. Each block is built independently, and builders that return
        /// null leave their element unset.
        /// </summary>
        private TRANSFORMACION_109TYPE Transformacion109Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_109TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? StringExtensions.Safe(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) : StringExtensions.Safe(datos.ClausulasContrato.NumeroRegistroContratoTrabajador), datos),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };
        }


        /// <summary>
        /// Same composition as the 109 record, but filled into the 139 record type.
        /// </summary>
        private TRANSFORMACION_139TYPE Transformacion139Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_139TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? StringExtensions.Safe(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) : StringExtensions.Safe(datos.ClausulasContrato.NumeroRegistroContratoTrabajador), datos),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };
        }

        /// <summary>
        /// Same as the 109 and 139 records except that no DATOS_BONIFICACION block is set.
        /// </summary>
        private TRANSFORMACION_189TYPE Transformacion189Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_189TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = ContratoTrabajoService.GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? StringExtensions.Safe(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) : StringExtensions.Safe(datos.ClausulasContrato.NumeroRegistroContratoTrabajador), datos),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };
        }

        #endregion

        public string ValidarContratoTrabajoXml(string ficheroXML, IList<ContratoTrabajoDto> datosList)
        {
            //Valida el XML generado contra el esquema XSD correspondiente según el tipo de fichero a generar. Si supera la validación, el fichero XML es coherente y está bien generado.
            //En caso de que no supere la validación, devuelve el mensaje de error indicando donde se ha producido el error.

            var nombreEsquema = "EsquemaContrato50.xsd";
            // EsquemaContrato50.xsd is kept when the list is null or empty, or when the first
            // item's type matches none of the cases below. Only the first item's TipoComunicacion
            // is checked, so the list is validated as a single communication type.
            if (datosList != null && datosList.Count > 0)
            {
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Contrato || datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.AprendicesFPDual)
                {
                    nombreEsquema = "EsquemaContratos50.xsd";
                }

                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.Transformacion)
                {
                    nombreEsquema = "EsquemaTransformaciones50.xsd";
                }
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.CopiaBasica)
                {
                    nombreEsquema = "EsquemaCopiaBasica50.xsd";
                }
                if (datosList[0].TipoComunicacion == TipoComunicacionContratoEnum.HorasComplementarias)
                {
                    nombreEsquema = "EsquemaHorasComplementarias50.xsd";
                }
            }
            // Reads the schema text from the resources of the Ralrolio.Evolution.Laboral.Domain
            // assembly, by file name.
            var xsdSource = FileHelper.ReadFileFromResource("Ralrolio.Evolution.Laboral.Domain", nombreEsquema);

            // Loads the XML from the given location. Load errors such as a missing file or
            // malformed XML are not caught here and propagate to the caller.
            XDocument doc = XDocument.Load(ficheroXML);
            XmlSchemaSet schemas = new XmlSchemaSet();
            // Passing null as the namespace makes XmlSchemaSet take the target namespace declared
            // inside the XSD.
            schemas.Add(null, XmlReader.Create(new StringReader(xsdSource)));

            try
            {
                // With a null handler, Validate throws XmlSchemaValidationException at the first
                // error it finds, so at most one problem is reported per call.
                doc.Validate(schemas, null);
                return string.Empty;
            }
            catch (XmlSchemaValidationException ex)
            {
                // Callers tell success from failure by comparing the result with the empty string.
                return ex.Message;
            }            
        }
    }
}
