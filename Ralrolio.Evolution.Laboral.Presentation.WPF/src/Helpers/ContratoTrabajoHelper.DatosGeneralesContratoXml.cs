/*
 * Converts one ContratoTrabajoDto into the blocks of the XML contract model: worker data, general
 * contract data, transformation data, bonuses, social exclusion, benefits and part-time working
 * hours. Each Get method reads only the DTO and fills one new block. Dates are written as
 * yyyyMMdd, yes/no flags as "S"/"N", and codes as zero-padded fixed-width strings. A field that
 * does not apply to the contract code is left null. GetDatosBonificacionTransformacion and
 * GetDatosAdicionalesTransformacion can return null for the whole block, and the
 * bonus-transformation block gets its disability group from GetColectivoDiscapacitados.
 */
using System;
using Ralrolio.Evolution.Laboral.Domain.XML;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.Application.Services;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Windows;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;
using Ralrolio.Core.Infraestructure.CrossCutting;
using System.Xml.Serialization;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {

        /// <summary>
        /// Builds the internship block. A missing TitulacionAcademica becomes an empty string
        /// rather than null; a present one is the result of Codigo.Safe(). The
        /// professional-certificate flag is always sent as "S" or "N".
        /// </summary>
        private DATOSCONTRATOPRACTICASTYPE GetDatosContratoPracticas(ContratoTrabajoDto datos)
        {
            return new DATOSCONTRATOPRACTICASTYPE()
            {
                TITULACION_ACADEMICA = datos.TitulacionAcademica != null ? datos.TitulacionAcademica.Codigo.Safe() : string.Empty,
                IND_CERTIF_PROFESIONALIDAD = datos.CertificadoProfesionalidad ? "S" : "N",
               
            };
        }

        private DATOS_TRABAJADORTYPE GetDatosTrabajador(ContratoTrabajoDto datos)
        {
            DATOS_TRABAJADORTYPE datosTrabajadorType = new DATOS_TRABAJADORTYPE();
            // Joins the document type's enum name with the DNI/NIF left-padded with zeros to 9
            // characters. For example, a member named N and DniNif "1234567Z" give "N01234567Z".
            // PadLeft does not shorten an input that is already longer than 9 characters.
            datosTrabajadorType.IDENTIFICADORPFISICA = string.Format("{0}{1}", datos.TipoDocumento.ToString(), datos.DniNif.PadLeft(9,'0'));
            datosTrabajadorType.NOMBRE_APELLIDOS = new NOMBREAPELLIDOSTYPE();
            // SubstringSafe is called with start 0 and lengths 15 for the name and 20 for each
            // surname. Only the second surname is checked for empty first: an empty one becomes
            // null instead of an empty element.
            datosTrabajadorType.NOMBRE_APELLIDOS.NOMBRE = datos.Nombre.SubstringSafe(0,15);
            datosTrabajadorType.NOMBRE_APELLIDOS.PRIMER_APELLIDO = datos.PrimerApellido.SubstringSafe(0, 20);
            datosTrabajadorType.NOMBRE_APELLIDOS.SEGUNDO_APELLIDO = !string.IsNullOrEmpty(datos.SegundoApellido) ? datos.SegundoApellido.SubstringSafe(0, 20) : null;
            // Sex is sent as the enum's integer from GetIntValue, and birth date as yyyyMMdd, for
            // example 1985-03-07 becomes "19850307". Each is null when the DTO has no value.
            datosTrabajadorType.SEXO = datos.Sexo != null ? datos.Sexo.Value.GetIntValue().ToString() : null;
            datosTrabajadorType.FECHA_NACIMIENTO = datos.FechaNacimiento != null ? datos.FechaNacimiento.Value.ToString("yyyyMMdd") : null;
            // The nationality code goes through SubstringPadLeftSafe with width 3 and '0'. The
            // residence municipality and country codes are written without padding.
            datosTrabajadorType.NACIONALIDAD = datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString().SubstringPadLeftSafe(3, '0') : null;
            datosTrabajadorType.MUNICIPIO_RESIDENCIA = datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.ToString() : null;
            datosTrabajadorType.PAIS_RESIDENCIA = datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : null;
            // The Social Security number is left-padded with zeros to 12 digits, so "28123456789"
            // becomes "028123456789". An empty or null NAF gives null.
            datosTrabajadorType.NUMERO_SEGURIDAD_SOCIAL = !string.IsNullOrEmpty(datos.NAF) ? datos.NAF.PadLeft(12, '0') : null;
            return datosTrabajadorType;
        }

        private DATOS_GENERALESCONTRATOTYPE GetDatosGeneralesContrato(ContratoTrabajoDto datos)
        {
            DATOS_GENERALESCONTRATOTYPE dgct = new DATOS_GENERALESCONTRATOTYPE();
            // Both dates are optional. The day count between them is only computed when both are
            // present, and otherwise is -1. That -1 counts as "short" in every "<=" or "<" test
            // below, so missing dates can still set the indicator.
            dgct.FECHA_INICIO = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("yyyyMMdd") : null;
            dgct.FECHA_TERMINO = datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("yyyyMMdd") : null;
            decimal diferenciaFechasEnDias = datos.FechaInicioContrato.HasValue && datos.FechaFinContrato.HasValue ? datos.FechaInicioContrato.Value.TotalDays(datos.FechaFinContrato.Value) : -1;

            // IND_CONVENIO_COLECTIVO is only ever set for these seven contract codes. Each code
            // family maps OtrosDatosContrato402o502 to its own letter pair, chosen by duration,
            // régimen and start date.
            if (datos.CodigoContrato == 402 || datos.CodigoContrato == 502
                || datos.CodigoContrato == 421 || datos.CodigoContrato == 450 || datos.CodigoContrato == 550
                || datos.CodigoContrato == 404 || datos.CodigoContrato == 412)
            {
                // Worked example: a 402 contract with régimen "0163", 100 days and a start on
                // 2025-03-01 gives "E" or "F". The same contract with a 200-day span falls through
                // to "S"/"N", and with 60 days to "C"/"D". With no start date, the lifted
                // comparison against null is false, so the special case is skipped.
                if (datos.CodigoContrato == 402 || datos.CodigoContrato == 502)
                {
                    //Este caso es para los contratos 402 y 502 con régimen 0163 o 0613, máximo 120 días, empezados a partir del 02/01/2025
                    if (datos.Regimen != null &&
                        (datos.Regimen.CodigoSeguridadSocial == "0163" || datos.Regimen.CodigoSeguridadSocial == "0613") &&
                        diferenciaFechasEnDias <= 120 && datos.FechaInicioContrato?.StartOfDay() >= new DateTime(2025,01,02).StartOfDay())
                    {
                        dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "E" : "F";
                    }
                    else
                    {
                        // In this branch every duration produces a value: over 90 days gives
                        // "S"/"N", and 90 days or fewer, including the -1 for missing dates, gives
                        // "C"/"D".
                        if (diferenciaFechasEnDias > 90)
                        {
                            dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "S" : "N";
                        }
                        else
                        {
                            dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "C" : "D";
                        }
                    }
                }
                else if (datos.CodigoContrato == 404)
                {
                    //el convenio colectivo va a ser obligatorio si la duracíon es inferior a 365
                    if (diferenciaFechasEnDias < 365)
                    {
                        // For 404 and 412, durations at or above the limit leave the indicator
                        // unset. A -1 from missing dates is below both limits, so it still sets
                        // "S"/"N".
                        dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "S" : "N";
                    }
                }
                else if (datos.CodigoContrato == 412)
                {
                    //el convenio colectivo va a ser obligatorio si la duracíon es inferior a 1095
                    if (diferenciaFechasEnDias < 1095)
                    {
                        dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "S" : "N";
                    }
                }
                else if(datos.CodigoContrato == 421)
                {
                    // For 421 only spans from 730 to 1095 days inclusive set the indicator. The -1
                    // from missing dates is outside that range, so the field stays unset.
                    if(diferenciaFechasEnDias >= 730 && diferenciaFechasEnDias <= 1095)
                    {
                        dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "S" : "N";
                    }
                }

                // This check sits outside the else-if chain because 450 and 550 are handled
                // separately from 402/502. It uses the same régimen and 2025-01-02 rule for
                // "E"/"F". Otherwise only spans of 90 days or fewer set "C"/"D"; longer ones leave
                // the field empty.
                if (datos.CodigoContrato == 450 || datos.CodigoContrato == 550)
                {

                    if (datos.Regimen != null &&
                        (datos.Regimen.CodigoSeguridadSocial == "0163" || datos.Regimen.CodigoSeguridadSocial == "0613") &&
                        diferenciaFechasEnDias <= 120 && datos.FechaInicioContrato?.StartOfDay() >= new DateTime(2025, 01, 02).StartOfDay())
                    {
                        dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "E" : "F";
                    }
                    else
                    {
                        if (diferenciaFechasEnDias <= 90)
                        {
                            dgct.IND_CONVENIO_COLECTIVO = datos.OtrosDatosContrato402o502 ? "C" : "D";
                        }
                    }

   
                    
                }
            }


                // Enum-backed codes are cast to their integer and zero-padded, so training level 3
                // becomes "03". Disability is sent as the nullable's own ToString.
                dgct.NIVEL_FORMATIVO = datos.NivelFormativo != null ?
                                       ((int)datos.NivelFormativo.Value).ToString().PadLeft(2, '0') : null;
            dgct.IND_DISCAPACIDAD = datos.IndicadorDiscapacidad != null ?
                                       datos.IndicadorDiscapacidad.Value.ToString() : null;
            // The occupation code is padded on the right with spaces to 8 characters, so "5120"
            // becomes "5120    ". The job offer ID is left-padded with zeros to 17 characters.
            dgct.CODIGO_OCUPACION = datos.CodigoCNO != null ?
                                       datos.CodigoCNO.Codigo.PadRight(8, ' ') : null; 
            dgct.ID_OFERTA = !string.IsNullOrEmpty(datos.IdentificadorOfertaEmpleo) ?
                                       datos.IdentificadorOfertaEmpleo.PadLeft(17, '0') : null; 
            // The employment programme code is only written for contracts 403 and 503, and only
            // when a value is set. For any other code it is null even if the DTO holds one.
            dgct.CODIGOPROGRAMAEMPLEO = (datos.CodigoContrato == 403 || datos.CodigoContrato == 503) &&
                                        datos.CodigoProgramaEmpleo.HasValue ?
                                            ((int)datos.CodigoProgramaEmpleo.Value).ToString().PadLeft(2, '0') : null;
            // Work-centre nationality is padded to 3 digits and municipality to 5, so a
            // municipality code 8019 becomes "08019".
            dgct.NACIONALIDAD_CT = datos.NacionalidadCentroTrabajo != null ?
                                       datos.NacionalidadCentroTrabajo.Codigo.ToString().PadLeft(3, '0') : null;
            dgct.MUNICIPIO_CT = datos.PoblacionCentroTrabajo != null ?
                                       datos.PoblacionCentroTrabajo.Codigo.ToString().PadLeft(5, '0') : null;
            dgct.OTRAS_LEGISLACIONES = datos.OtrasLegislaciones != null ?
                                       ((int)datos.OtrasLegislaciones.Value).ToString().PadLeft(3, '0') : null;
            // Each bonus flag below is only produced for its listed contract codes and is "S"/"N"
            // there. FORMACION_BONIFICADO reads OtrosDatosContrato421 even for 450, and the
            // public-administration/university flag covers 401, 450, 501 and 550.
            dgct.TEMPORAL_MINUSV_BONIFICADO = datos.CodigoContrato == 430 || datos.CodigoContrato == 530 ?
                                              (datos.OtrosDatosContrato430o530 ? "S" : "N") : null;
            dgct.FORMACION_BONIFICADO = datos.CodigoContrato == 421 || datos.CodigoContrato == 450 ?
                                        (datos.OtrosDatosContrato421 ? "S" : "N") : null;
            dgct.DATOS_CAMPAÑAS = !string.IsNullOrEmpty(datos.DatosCampaña) ?
                                  datos.DatosCampaña.PadLeft(9, '0') : null; 
            dgct.IND_EMPRESA_AAPP_UNIVERSIDAD = datos.CodigoContrato == 401 || datos.CodigoContrato == 450 ||
                datos.CodigoContrato == 501 || datos.CodigoContrato == 550 ?
                                                (datos.OtrosDatosContrato401o501o450o550 ? "S" : "N") : null;
            // These two flags are sent only as "S" when set. When unset they are null, never "N".
            dgct.REGULARIZACION_RDL_5_2011 = datos.OtrosDatosContratoLey52011 ? "S" : null;          
            dgct.IND_LEY_27_2011 = null; 
            dgct.PROGRAMA_ACTIVACION_EMPLEO = datos.OtrosDatosContratoProgramaActivacionEmpleo ? "S" : null;
            // The RD 368/2021 mark needs all three conditions together: contract 421, that decree
            // type chosen, and the limited-intellectual-capacity certificate. Any missing
            // condition gives null.
            dgct.REAL_DECRETO_368_2021 = (datos.CodigoContrato == 421 && datos.TipoRealDecreto.HasValue && datos.TipoRealDecreto.Value == TxReaDec.RD_368_2021 && datos.PosesionCertCapacidadIntelectLimite) == true ? "S" : null;
            // TipoRealDecreto holds a single choice, so at most one of the decree and
            // university-law fields below gets the enum's value attribute. The rest stay null.
            dgct.REAL_DECRETO_1435_1985 = (datos.TipoRealDecreto.HasValue &&
                                          (datos.TipoRealDecreto.Value == TxReaDec.Real_Decreto_1435_1985_Apartado_1 ||
                                           datos.TipoRealDecreto.Value == TxReaDec.Real_Decreto_1435_1985_Apartado_2))
                                          ? datos.TipoRealDecreto.Value.GetValueAttribute()
                                          : null;
            dgct.REAL_DECRETO_1006_1985 = datos.TipoRealDecreto.HasValue &&
                                          datos.TipoRealDecreto.Value == TxReaDec.RD_1006_1985
                                          ? datos.TipoRealDecreto.Value.GetValueAttribute()
                                          : null;
            dgct.LEY_ORG_UNIVERSIDADES_6_2001 = datos.TipoRealDecreto.HasValue &&
                                                (datos.TipoRealDecreto.Value == TxReaDec.Ley_Org_Universidades_6_2001_APART_A ||
                                                 datos.TipoRealDecreto.Value == TxReaDec.Ley_6_2001_Universidades_contratos_excepcionales_art_50_2 ||
                                                 datos.TipoRealDecreto.Value == TxReaDec.Ley_Org_Universidades_6_2001_art_114_1_y_115_APART_A ||
                                                 datos.TipoRealDecreto.Value == TxReaDec.Ley_Org_Universidades_6_2001_art_115_APART_A_1_a_POSDOCTORALES_4_Y_5)
                                                ? datos.TipoRealDecreto.Value.GetValueAttribute()
                                                : null;
            dgct.LEY_ORG_SIS_UNIVERSITARIO_2_2023 = datos.TipoRealDecreto.HasValue &&
                                                (datos.TipoRealDecreto.Value == TxReaDec.Ley_Org_Sis_Universitario_2_2023_Art_54_SUBPARRAFO_D_2 ||
                                                 datos.TipoRealDecreto.Value == TxReaDec.Ley_Org_Sis_Universitario_2_2023_Art_54_SUBPARRAFO_F_POSDOCTORALES)
                                                ? datos.TipoRealDecreto.Value.GetValueAttribute()
                                                : null;
            // The recovery-plan indicator is suppressed for 405/505 and is "S"/"N" for every other
            // code.
            dgct.INDICATIVO_PRTR =
                datos.CodigoContrato == 405 || datos.CodigoContrato == 505 ? null 
                : datos.IndicativoPlanTransformacionRecuperacionResiliencia ? "S" : "N";

            // The ministerial order is omitted for the six listed codes or when none is chosen.
            // Otherwise its value attribute is sent.
            dgct.ORDEN_MINISTERIAL =
                datos.CodigoContrato == 405 || datos.CodigoContrato == 505 ||
                datos.CodigoContrato == 409 || datos.CodigoContrato == 509 ||
                datos.CodigoContrato == 413 || datos.CodigoContrato == 513 ||
                datos.OrdenMinisterial == null
                ? null : datos.OrdenMinisterial.GetValueAttribute();
            // The DANA mark needs contract 405 or 505 and that exact decree type. A null
            // TipoRealDecreto compares unequal, so it yields null.
            dgct.AFECTADOS_DANA_2024 = (datos.CodigoContrato == 405 || datos.CodigoContrato == 505)
                    && datos.TipoRealDecreto == TxReaDec.RDL_7_2024_AfectadosDANA
                    ? datos.TipoRealDecreto.GetValueAttribute() : null;
            return dgct;
        }

        /// <summary>
        /// The ERE indicator is always sent, as "S" or "N".
        /// </summary>
        private DATOS_PRESTACIONESTYPE GetDatosPrestaciones(ContratoTrabajoDto datos)
        {
            return new DATOS_PRESTACIONESTYPE()
            {
                IND_ERE = datos.IND_ERE ? "S" : "N"
            };
        }
        /// <summary>
        /// The transformation block reuses the same date, occupation and work-centre formatting as
        /// the general contract block. The contract end date is sent here as the real end date.
        /// </summary>
        private DATOS_GENERALES_TRANSFORMACIONTYPE GetDatosGeneralesTransformacion(ContratoTrabajoDto datos)
        {

            DATOS_GENERALES_TRANSFORMACIONTYPE dgtt = new DATOS_GENERALES_TRANSFORMACIONTYPE();

            dgtt.FECHA_INICIO = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("yyyyMMdd") : null;
            dgtt.INDICADOR_DISCONTINUIDAD = datos.IndicadorDiscontinuidad != null ? datos.IndicadorDiscontinuidad.ToString() : null;
            dgtt.FECHA_TERMINO_REAL = datos.FechaFinContrato != null ? datos.FechaFinContrato.Value.ToString("yyyyMMdd") : null;
            dgtt.CODIGO_OCUPACION = datos.CodigoCNO != null ? datos.CodigoCNO.Codigo.PadRight(8, ' ') : null;
            dgtt.NACIONALIDAD_CT = datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString().PadLeft(3, '0') : null;
            dgtt.MUNICIPIO_CT = datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.ToString().PadLeft(5, '0') : null;
            return dgtt;
        }

        /// <summary>
        /// The exclusion modality is the enum's integer from GetIntValue, or null when none is
        /// chosen.
        /// </summary>
        private DATOS_EXCLUSIONSOCIALTYPE GetDatosExclusionSocial(ContratoTrabajoDto datos)
        {
            return new DATOS_EXCLUSIONSOCIALTYPE()
            {
                MODALIDAD_EXCLUSION = datos.ModalidadContratoExclusionSocial450_550 != null ?
                                      datos.ModalidadContratoExclusionSocial450_550.Value.GetIntValue().ToString() : null
            };
        }
        /// <summary>
        /// The bonus group code is the enum's integer padded to 3 digits, so 7 becomes "007".
        /// </summary>
        private DATOS_BONIFICACIONTYPE GetDatosBonificacion(ContratoTrabajoDto datos)
        {

            DATOS_BONIFICACIONTYPE dbct = new DATOS_BONIFICACIONTYPE()
            {
                CODIGO_COLECTIVO_BONIF = datos.ColectivoBonificado != null ?
                    ((int)datos.ColectivoBonificado).ToString().PadLeft(3, '0') : null
            };

            // The self-employed employer indicator is only filled for contracts 150, 250 and 350
            // that started before 1 July 2006, as "1" for true and "2" for false. A missing start
            // date skips it.
            if (datos.FechaInicioContrato != null && datos.FechaInicioContrato < new DateTime(2006, 07, 01))
            {
                if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350)
                {
                    dbct.INDIC_EMPLEAD_AUTONOMO = datos.IndicadorEmpleadorAutonomo ? "1" : "2";
                }
            }
            // For these codes an insertion company is marked "S". Otherwise the field is left null
            // rather than "N".
            if (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350 ||
                datos.CodigoContrato == 450 || datos.CodigoContrato == 452 ||    
                datos.CodigoContrato == 550 || datos.CodigoContrato == 552)
            {
                dbct.EXCLUIDO_MENOR_30 = datos.EmpresaInsercion ? "S" : null;
            }
            dbct.LEY_31_2015 = null; 
            return dbct;
        }

        /// <summary>
        /// Only the six listed codes can produce this block; any other code returns null at once.
        /// Codes 139/239/339 get a disability group and 109/209/309 get the bonus group code.
        /// </summary>
        private DATOS_BONIFICACIONTYPE_TRANSFORMACION GetDatosBonificacionTransformacion(ContratoTrabajoDto datos)
        {
            if (datos.CodigoContrato == 139 || datos.CodigoContrato == 239 || datos.CodigoContrato == 339
                || datos.CodigoContrato == 109 || datos.CodigoContrato == 209 || datos.CodigoContrato == 309)
            {
                DATOS_BONIFICACIONTYPE_TRANSFORMACION datosBonificacionTransformacion = new DATOS_BONIFICACIONTYPE_TRANSFORMACION();

                datosBonificacionTransformacion.ACOGIDO_MATERNIDAD_EXCEDENCIA = datos.AcogidoMaternidadExcedencia ? "S" : null; 
                if (datos.CodigoContrato == 139 || datos.CodigoContrato == 239 || datos.CodigoContrato == 339)
                {
                    datosBonificacionTransformacion.COLECTIVO_DISCAPACITADOS = GetColectivoDiscapacitados(datos);
                }
                if (datos.CodigoContrato == 109 || datos.CodigoContrato == 209 || datos.CodigoContrato == 309)
                {
                    datosBonificacionTransformacion.CODIGO_COLECTIVO_BONIF = datos.ColectivoBonificado != null ?
                    ((int)datos.ColectivoBonificado).ToString().PadLeft(3, '0') : null;
                }

                // When none of the three fields got a value, the whole block is replaced by null,
                // so the caller receives null instead of an empty element.
                if (datosBonificacionTransformacion.ACOGIDO_MATERNIDAD_EXCEDENCIA == null &&
                    datosBonificacionTransformacion.COLECTIVO_DISCAPACITADOS == null &&
                    datosBonificacionTransformacion.CODIGO_COLECTIVO_BONIF == null)
                {
                    datosBonificacionTransformacion = null;

                }
                return datosBonificacionTransformacion;
            }
            return null;
        }

        /// <summary>
        /// Returns null unless a disability indicator is set. The reduction group is written with
        /// the "D2" format, so 5 becomes "05".
        /// </summary>
        private DATOS_ADICIONALES_TRANSFORMACIONTYPE GetDatosAdicionalesTransformacion(ContratoTrabajoDto datos)
        {
            if (datos.IndicadorDiscapacidad != null)
            {
                return new DATOS_ADICIONALES_TRANSFORMACIONTYPE()
                {
                    IND_DISCAPACIDAD = datos.IndicadorDiscapacidad != null ? datos.IndicadorDiscapacidad.ToString() : null,
                    CODIGO_COLECTIVO_REDUCCION = datos.ColectivoReduccionCuotas != null ?
                        ((int)datos.ColectivoReduccionCuotas).ToString("D2") : null 
                };
            }
            return null;
        }
        /// <summary>
        /// Picks one of eight group codes from sex, whether PorcentajeMinusvalia is above zero, and
        /// whether age at contract start is under 45. A null Sex returns null.
        /// </summary>
        private string GetColectivoDiscapacitados(ContratoTrabajoDto datos)
        {
            if (datos.Sexo != null)
            {
                // Subtracts the birth ticks from the start date. The Year of the resulting
                // DateTime minus 1 gives whole years elapsed. For example, born 1979-06-01 with a
                // start on 2024-06-15, about 45 years have elapsed, Year is 46, and edad is 45,
                // which is not under 45.
                int edad = datos.FechaInicioContrato.Value.AddTicks(-datos.FechaNacimiento.Value.Ticks).Year - 1;

                if (datos.Sexo.Value == TipoSexo.Hombre)
                {
                    // Hombre gives "072"/"073" with a disability percentage and "070"/"071"
                    // without. Every other sex value gives "076"/"077" or "074"/"075". In each
                    // pair, the first code is for under 45.
                    if (datos.ClausulasContrato.PorcentajeMinusvalia > 0)
                    {
                        if (edad < 45)
                        {
                            return "072";
                        }
                        else
                        {
                            return "073";
                        }
                    }
                    else
                    {
                        if (edad < 45)
                        {
                            return "070";
                        }
                        else
                        {
                            return "071";
                        }
                    }
                }
                else
                {
                    if (datos.ClausulasContrato.PorcentajeMinusvalia > 0)
                    {
                        if (edad < 45)
                        {
                            return "076";
                        }
                        else
                        {
                            return "077";
                        }
                    }
                    else
                    {
                        if (edad < 45)
                        {
                            return "074";
                        }
                        else
                        {
                            return "075";
                        }
                    }
                }
            }
            return null;
        }
        /// <summary>
        /// The fields here depend on earlier ones in the same method: INDIC_FORMACION_TEORICA reads
        /// HORAS_FORMACION, and ACTIVIDAD_SIN_FECHACIERTA reads HORAS_JORNADA. Those two must be
        /// assigned first.
        /// </summary>
        private DATOS_CONTRATOTIEMPOPARCIALTYPE GetDatosContratoTiempoParcial(ContratoTrabajoDto datos)
        {
            DATOS_CONTRATOTIEMPOPARCIALTYPE dct = new DATOS_CONTRATOTIEMPOPARCIALTYPE();
            // For contracts 300, 330 and 350, any chosen working-day type is replaced by the
            // Fijo_Discontinuo enum name. With no working-day type the field is null for every
            // code.
            dct.TIPO_JORNADA = datos.JornadaTiempoParcial != null ?
                               (datos.CodigoContrato == 300 || datos.CodigoContrato == 330 || datos.CodigoContrato == 350) ?
                                TipoJornadaTiempoParcialEnum.Fijo_Discontinuo.ToString() : datos.JornadaTiempoParcial.Value.ToString() : null;
            // Hours and minutes are joined as 4 plus 2 digits, so 20 h 30 min becomes "002030".
            // This is null for 300, 330 and 350, which makes the later ACTIVIDAD_SIN_FECHACIERTA
            // test on HORAS_JORNADA pass for those codes.
            dct.HORAS_JORNADA = (datos.CodigoContrato != 300 && datos.CodigoContrato != 330 && datos.CodigoContrato != 350) ?
                                string.Format("{0}{1}",
                               datos.JornadaTiempoParcialHoras.ToString().PadLeft(4, '0'),
                               datos.JornadaTiempoParcialMinutos.ToString().PadLeft(2, '0')) : null;
            // The collective-agreement hours are written for the six listed codes when either the
            // agreement hours or the training hours are above zero. Only the agreement hours and
            // minutes go into the value.
            dct.HORAS_CONVENIO = (datos.CodigoContrato == 200 || datos.CodigoContrato == 250 || datos.CodigoContrato == 230 ||
                                  datos.CodigoContrato == 300 || datos.CodigoContrato == 350 || datos.CodigoContrato == 330)
                                 && (datos.JornadaTiempoParcialHorasConvenio > 0 || datos.JornadaTiempoParcialHorasFormacion > 0) ?
                                string.Format("{0}{1}",
                               datos.JornadaTiempoParcialHorasConvenio.ToString().PadLeft(4, '0'),
                               datos.JornadaTiempoParcialMinutosConvenio.ToString().PadLeft(2, '0')) : null;
            // Training time is sent for contract 421 or when theoretical training is flagged, and
            // only if hours or minutes are non-zero. For example, 0 h 45 min gives "000045".
            dct.HORAS_FORMACION = (datos.CodigoContrato == 421 || datos.IndicadorFormacionTeorica)
                                  && (datos.JornadaTiempoParcialHorasFormacion > 0 || datos.JornadaTiempoParcialMinutosFormacion > 0) ?
                                  string.Format("{0}{1}",
                                  datos.JornadaTiempoParcialHorasFormacion.ToString().PadLeft(4, '0'),
                                  datos.JornadaTiempoParcialMinutosFormacion.ToString().PadLeft(2, '0')) : null;
            // For 421, a partiality coefficient above 750 gives "S", and 750 or less gives "N".
            dct.INDICATIVO_FORMACION = datos.CodigoContrato == 421 ? (datos.CoeficienteParcialidad > 750 ? "S" : "N") : null;
            // The theoretical-training flag for 421 is only sent when no training time was written
            // above.
            dct.INDIC_FORMACION_TEORICA = datos.CodigoContrato == 421 && dct.HORAS_FORMACION == null ?
                                          datos.IndicadorFormacionTeorica ? "S" : "N" : null;
            dct.COLECTIVO_EDAD = datos.CodigoContrato == 421 && datos.ColectivoEdadFormacion != null ?
                                 datos.ColectivoEdadFormacion.Value.GetIntValue().ToString().PadLeft(2, '0') : null;
            // The "S" for an activity without a fixed date needs contracts 300/330/350, no hours
            // line and PeriodoActividad. Otherwise the field is null.
            dct.ACTIVIDAD_SIN_FECHACIERTA = ((datos.CodigoContrato == 300 ||
                                datos.CodigoContrato == 330 || datos.CodigoContrato == 350) &&
                               dct.HORAS_JORNADA == null && datos.PeriodoActividad) ?
                               "S" : null;
            // For 250 and 350, the agreed percentage goes through ObtenerValorDeDecimal(false) and
            // is left-padded to 4 characters. The full-time annual hours use the same 4+2
            // hours-and-minutes layout as above.
            dct.PORC_JORNADA_PACTADA = ((datos.CodigoContrato == 250 || datos.CodigoContrato == 350)) ?
                                       ((decimal?)datos.PorcentajeJornadaPactada).ObtenerValorDeDecimal(false).PadLeft(4, '0') : null;
            dct.HORAS_ANUALES_TIEMPO_COMPLETO = ((datos.CodigoContrato == 250 || datos.CodigoContrato == 350)) ?
                                                 string.Format("{0}{1}",
                                                 datos.NumeroHorasAnualesHoras.ToString().PadLeft(4, '0'),
                                                 datos.NumeroHorasAnualesMinutos.ToString().PadLeft(2, '0')) : null;
            return dct;
        }
    }
}
