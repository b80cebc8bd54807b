/*
 * Turns a ContratoTrabajoDto into the XML section objects for one contract code. Each
 * ContratoNNNXml method fills its own type by calling the shared section builders with the same
 * DTO. The builders shown here only read that DTO and keep no state, so the order of the
 * initializer does not change the result. Several builders test datos.CodigoContrato themselves to
 * decide whether a field gets a value or stays null, so a new contract code may need entries in
 * those code lists as well as its own method. Dates become yyyyMMdd, codes are zero-padded to
 * fixed widths, and missing nullable data becomes null.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Contratos;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{
    public partial class ContratoTrabajoService : IContratoTrabajoService
    {
        #region Métodos XML Normal



        /// <summary>
        /// Code 452 takes the bonus and basic-copy sections but no part-time, interim or reduction
        /// sections. Code 452 is in the EXCLUIDO_MENOR_30 code list of GetDatosBonificacion, so
        /// that field can be "S" here. It appears in none of the code lists tested by
        /// GetDatosGeneralesContrato, so every code-dependent flag there stays null.
        /// </summary>
        private CONTRATO452TYPE Contrato452Xml(ContratoTrabajoDto datos)
        {
            // Each ContratoNNNXml method builds only the sections that its contract type code
            // carries, and all of them share the same section builders. A change to a builder
            // therefore affects every type that includes that section.
            var contrato = new CONTRATO452TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }


        /// <summary>
        /// Code 501 adds the part-time, research, RDL 1/2011 reduction and RDL 4/2013 sections. It
        /// is in both the IND_CONVENIO_COLECTIVO and the IND_EMPRESA_AAPP_UNIVERSIDAD code lists of
        /// GetDatosGeneralesContrato, so both flags come out as "S" or "N" rather than null.
        /// </summary>
        private CONTRATO501TYPE Contrato501Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO501TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 502 has the same sections as 501 except the research one, plus DATOS_AYUDA_SNGJ,
        /// which no other builder in this group sets. It is in the IND_CONVENIO_COLECTIVO list but
        /// not in the IND_EMPRESA_AAPP_UNIVERSIDAD list, so only the first of those flags gets a
        /// value.
        /// </summary>
        private CONTRATO502TYPE Contrato502Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO502TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 503 carries the part-time section but neither ET_CO_TE nor any reduction section.
        /// It appears in none of the code lists tested by GetDatosGeneralesContrato, so every
        /// code-dependent flag there stays null.
        /// </summary>
        private CONTRATO503TYPE Contrato503Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO503TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 510 and code 550 are the only builders here that include the interim section. Code
        /// 510 takes the RDL 4/2013 data but not the RDL 1/2011 reduction, and it matches no code
        /// list in GetDatosGeneralesContrato.
        /// </summary>
        private CONTRATO510TYPE Contrato510Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO510TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_CONTRATO_INTERINIDAD = GetDatosContratoInterinidad(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 520 shares the internship section only with 550, and no other builder in this group
        /// includes REDUCCION_D_A_20. Apart from that, it has both of the reduction sections that
        /// 501 has.
        /// </summary>
        private CONTRATO520TYPE Contrato520Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO520TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                REDUCCION_D_A_20 = GetReduccionDA20(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 530 is the only code in this group for which TEMPORAL_MINUSV_BONIFICADO in
        /// GetDatosGeneralesContrato becomes "S" or "N", taken from OtrosDatosContrato430o530. It
        /// has the RDL 1/2011 reduction section but no RDL 4/2013 section.
        /// </summary>
        private CONTRATO530TYPE Contrato530Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO530TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Codes 540 and 541 are the only builders here without PROG_EMPLEO_PUBLICO. Beyond the
        /// common sections, code 540 carries only the part-time, ET_CO_TE and ETT sections.
        /// </summary>
        private CONTRATO540TYPE Contrato540Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO540TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 541 is code 540 plus the relief annex section, which it shares only with 550.
        /// </summary>
        private CONTRATO541TYPE Contrato541Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO541TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 550 builds the widest set of sections, combining the internship, interim, relief
        /// and bonus sections that the other types include only in part.
        /// </summary>
        private CONTRATO550TYPE Contrato550Xml(ContratoTrabajoDto datos)
        {
            // Code 550 is in the IND_CONVENIO_COLECTIVO and IND_EMPRESA_AAPP_UNIVERSIDAD lists of
            // GetDatosGeneralesContrato and also in the EXCLUIDO_MENOR_30 list of
            // GetDatosBonificacion. More code-dependent flags get values for it than for any other
            // code in this group.
            var contrato = new CONTRATO550TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_CONTRATO_INTERINIDAD = GetDatosContratoInterinidad(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }

        /// <summary>
        /// Code 552 has the sections of 452 plus the part-time section. Like 452, it is in the
        /// EXCLUIDO_MENOR_30 list and matches no code list in GetDatosGeneralesContrato.
        /// </summary>
        private CONTRATO552TYPE Contrato552Xml(ContratoTrabajoDto datos)
        {
            var contrato = new CONTRATO552TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
            };

            return contrato;
        }
        #endregion

        #region Métodos XML


        /// <summary>
        /// The contribution account code is the regime's Social Security code, left-padded to four
        /// characters, followed by datos.Ccc. The result is cut to 15 characters by SubstringSafe
        /// and left-padded with zeros to 15. For example, regime code "12" with an 11-character Ccc
        /// gives "0012" plus that Ccc, exactly 15 characters, and a 9-character Ccc gives 13
        /// characters plus two leading zeros. datos.Regimen must be set. PadLeft never shortens, so
        /// a regime code longer than four characters pushes Ccc characters past the cut.
        /// </summary>
        private DATOS_EMPRESATYPE GetDatosEmpresa(ContratoTrabajoDto datos)
        {
            var datosE = new DATOS_EMPRESATYPE()
            {
                CIF_NIF_EMPRESA = new CIFNIFTYPE()
                {
                    CIF_NIF = datos.CifNif
                },
                CODIGO_CUENTA_COTIZACION = (datos.Regimen.CodigoSeguridadSocial.PadLeft(4, '0')
            + datos.Ccc).SubstringSafe(0, 15).PadLeft(15, '0')
            };

            return datosE;
        }

        /// <summary>
        /// Builds the same company block for the DATOS_EMPRESATYPE_2 shape, whose account element
        /// is named CCC. The account value follows exactly the same padding and cutting rule as
        /// GetDatosEmpresa, so a change to that rule belongs in both methods.
        /// </summary>
        private DATOS_EMPRESATYPE_2 GetDatosEmpresa2(ContratoTrabajoDto datos)
    {
        var datosE = new DATOS_EMPRESATYPE_2()
            {
                CIF_NIF_EMPRESA = new CIFNIFTYPE()
                {
                    CIF_NIF = datos.CifNif
                },
                CCC = (datos.Regimen.CodigoSeguridadSocial.PadLeft(4, '0')
            + datos.Ccc).SubstringSafe(0, 15).PadLeft(15,'0')
            };

        return datosE;
    }


    /// <summary>
    /// The academic degree falls back to an empty string rather than null, so that element always
    /// has a value even without a degree. The professional certificate indicator is always "S" or
    /// "N".
    /// </summary>
    private DATOSCONTRATOPRACTICASTYPE GetDatosContratoPracticas(ContratoTrabajoDto datos)
        {
            return new DATOSCONTRATOPRACTICASTYPE()
            {
                TITULACION_ACADEMICA = datos.TitulacionAcademica != null ? datos.TitulacionAcademica.Codigo.Safe() : string.Empty,
                IND_CERTIF_PROFESIONALIDAD = datos.CertificadoProfesionalidad ? "S" : "N"
            };
        }

        /// <summary>
        /// IDENTIFICADORPFISICA is the TipoDocumento enum name, which GetDatosContrato sets to D or
        /// E from the NIF and NIE checks, followed by the document number left-padded with zeros to
        /// nine characters. For example, D with "1234567X" gives "D01234567X". The given name is
        /// cut to 15 characters and each surname to 20. Nationality goes through
        /// SubstringPadLeftSafe with width three, while the residence municipality and country
        /// codes are written unpadded, unlike MUNICIPIO_CT in GetDatosGeneralesContrato. DniNif
        /// must not be null.
        /// </summary>
        private DATOS_TRABAJADORTYPE GetDatosTrabajador(ContratoTrabajoDto datos)
        {
            var datosT = new DATOS_TRABAJADORTYPE()
            {
                IDENTIFICADORPFISICA = string.Format("{0}{1}", datos.TipoDocumento.ToString(), datos.DniNif.PadLeft(9, '0')),
                NOMBRE_APELLIDOS = new NOMBREAPELLIDOSTYPE()
                {
                    NOMBRE = datos.Nombre.SubstringSafe(0, 15),
                    PRIMER_APELLIDO = datos.PrimerApellido.SubstringSafe(0, 20),
                    SEGUNDO_APELLIDO = !string.IsNullOrEmpty(datos.SegundoApellido) ? datos.SegundoApellido.SubstringSafe(0, 20) : null
                },
                SEXO = datos.Sexo.HasValue ? datos.Sexo.Value.GetIntValue().ToString() : null,
                FECHA_NACIMIENTO = datos.FechaNacimiento.HasValue ? datos.FechaNacimiento.Value.ToString("yyyyMMdd") : null,
                NACIONALIDAD = datos.Nacionalidad != null ? datos.Nacionalidad.Codigo.ToString().SubstringPadLeftSafe(3,'0') : null,
                MUNICIPIO_RESIDENCIA = datos.PoblacionResidencia != null ? datos.PoblacionResidencia.Codigo.ToString() : null,
                PAIS_RESIDENCIA = datos.PaisResidencia != null ? datos.PaisResidencia.Codigo.ToString() : null,
                NUMERO_SEGURIDAD_SOCIAL = !string.IsNullOrEmpty(datos.NAF) ? datos.NAF.PadLeft(12, '0') : null
            };

            return datosT;
        }

        /// <summary>
        /// Each optional field is null when its source is missing, and widths are fixed by padding.
        /// The occupation code is right-padded with spaces to eight; the offer id is padded to 17
        /// digits and the employment programme and training level to two. Work-centre nationality
        /// is padded to three, municipality to five, other legislation to three and campaign data
        /// to nine, all with zeros.
        /// </summary>
        private DATOS_GENERALESCONTRATOTYPE GetDatosGeneralesContrato(ContratoTrabajoDto datos)
        {
            // The code-dependent flags use cond ? (flag ? "S" : "N") : null, so they carry "S" or
            // "N" only for the listed contract codes and are null otherwise. For example, code 502
            // with OtrosDatosContrato402o502 false gives IND_CONVENIO_COLECTIVO "N", while code
            // 503 gives null. REGULARIZACION_RDL_5_2011 and PROGRAMA_ACTIVACION_EMPLEO have no
            // code list and are only ever "S" or null.
            return new DATOS_GENERALESCONTRATOTYPE()
            {
                FECHA_INICIO = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("yyyyMMdd") : null,
                FECHA_TERMINO = datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("yyyyMMdd") : null,
                IND_CONVENIO_COLECTIVO = (datos.CodigoContrato == 401 || datos.CodigoContrato == 402 || datos.CodigoContrato == 421 || datos.CodigoContrato == 450 || datos.CodigoContrato == 501 || datos.CodigoContrato == 502 || datos.CodigoContrato == 550) ? datos.OtrosDatosContrato402o502 ? "S" : "N" : null,
                NIVEL_FORMATIVO = datos.NivelFormativo.HasValue ? datos.NivelFormativo.Value.GetIntValue().ToString().PadLeft(2, '0') : null,
                IND_DISCAPACIDAD = datos.IndicadorDiscapacidad.HasValue ? datos.IndicadorDiscapacidad.Value.ToString() : null,
                CODIGO_OCUPACION = datos.CodigoCNO != null ? datos.CodigoCNO.Codigo.PadRight(8, ' ') : null,
                ID_OFERTA = !string.IsNullOrEmpty(datos.IdentificadorOfertaEmpleo) ? datos.IdentificadorOfertaEmpleo.PadLeft(17, '0') : null,
                CODIGOPROGRAMAEMPLEO = datos.CodigoProgramaEmpleo.HasValue ? datos.CodigoProgramaEmpleo.Value.GetIntValue().ToString().PadLeft(2, '0') : null,
                NACIONALIDAD_CT = datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString().PadLeft(3, '0') : null,
                MUNICIPIO_CT = datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.ToString().PadLeft(5, '0') : null,
                OTRAS_LEGISLACIONES = datos.OtrasLegislaciones.HasValue ? datos.OtrasLegislaciones.Value.GetIntValue().ToString().PadLeft(3, '0') : null,
                TEMPORAL_MINUSV_BONIFICADO = (datos.CodigoContrato == 430 || datos.CodigoContrato == 530) ? datos.OtrosDatosContrato430o530 ? "S" : "N" : null,
                FORMACION_BONIFICADO = (datos.CodigoContrato == 421 || datos.CodigoContrato == 450) ? datos.OtrosDatosContrato421 ? "S" : "N" : null,
                DATOS_CAMPAÑAS = !string.IsNullOrEmpty(datos.DatosCampaña) ? datos.DatosCampaña.PadLeft(9, '0') : null,
                IND_EMPRESA_AAPP_UNIVERSIDAD = (datos.CodigoContrato == 401 || datos.CodigoContrato == 450 || datos.CodigoContrato == 501 || datos.CodigoContrato == 550) ? datos.OtrosDatosContrato401o501o450o550 ? "S" : "N" : null,
                REGULARIZACION_RDL_5_2011 = datos.OtrosDatosContratoLey52011 ? "S" : null,
                PROGRAMA_ACTIVACION_EMPLEO = datos.OtrosDatosContratoProgramaActivacionEmpleo ? "S" : null
            };
        }

        /// <summary>
        /// This conversion variant of the general data uses the same date, occupation and
        /// work-centre formatting as GetDatosGeneralesContrato. FECHA_TERMINO_REAL reads
        /// FechaFinContrato, which GetDatosContrato replaces with the previous ficha's FechaBaja
        /// for the conversion codes it lists.
        /// </summary>
        private DATOS_GENERALES_TRANSFORMACIONTYPE GetDatosGeneralesTransformacion(ContratoTrabajoDto datos)
        {
            return new DATOS_GENERALES_TRANSFORMACIONTYPE()
            {
                FECHA_INICIO = datos.FechaInicioContrato.HasValue ? datos.FechaInicioContrato.Value.ToString("yyyyMMdd") : null,
                INDICADOR_DISCONTINUIDAD = datos.IndicadorDiscontinuidad.HasValue ? datos.IndicadorDiscontinuidad.Value.ToString() : null,
                FECHA_TERMINO_REAL = datos.FechaFinContrato.HasValue ? datos.FechaFinContrato.Value.ToString("yyyyMMdd") : null,
                CODIGO_OCUPACION = datos.CodigoCNO != null ? datos.CodigoCNO.Codigo.PadRight(8, ' ') : null,
                NACIONALIDAD_CT = datos.NacionalidadCentroTrabajo != null ? datos.NacionalidadCentroTrabajo.Codigo.ToString().PadLeft(3, '0') : null,
                MUNICIPIO_CT = datos.PoblacionCentroTrabajo != null ? datos.PoblacionCentroTrabajo.Codigo.ToString().PadLeft(5, '0') : null
            };
        }

    /// <summary>
    /// The bonus collective is the enum's integer value padded to three digits, so value 5 becomes
    /// "005". The self-employed indicator is always "1" or "2". EXCLUIDO_MENOR_30 can only be "S"
    /// or null: a listed code with EmpresaInsercion false still gives null, not "N".
    /// </summary>
    private DATOS_BONIFICACIONTYPE GetDatosBonificacion(ContratoTrabajoDto datos)
    {
        return new DATOS_BONIFICACIONTYPE()
        {
            CODIGO_COLECTIVO_BONIF = datos.ColectivoBonificado.HasValue ? ((int)datos.ColectivoBonificado.Value).ToString().PadLeft(3, '0') : null,
            INDIC_EMPLEAD_AUTONOMO = datos.IndicadorEmpleadoAutonomo ? "1" : "2",
            EXCLUIDO_MENOR_30 = (datos.CodigoContrato == 150 || datos.CodigoContrato == 250 || datos.CodigoContrato == 350
                                || datos.CodigoContrato == 450 || datos.CodigoContrato == 452|| datos.CodigoContrato == 550
                                || datos.CodigoContrato == 552) ? datos.EmpresaInsercion ?  "S" : null: null,
        };
    }

    private DATOS_BONIFICACIONTYPE_TRANSFORMACION GetDatosBonificacionTransformacion(ContratoTrabajoDto datos)
        {
            // Only these six conversion codes get a bonus section; every other code returns null.
            // The 139/239/339 group fills only the disability group, and the 109/209/309 group
            // fills only the bonus collective.
            if (datos.CodigoContrato == 139 || datos.CodigoContrato == 239 || datos.CodigoContrato == 339
                || datos.CodigoContrato == 109 || datos.CodigoContrato == 209 || datos.CodigoContrato == 309)
            {
                // ACOGIDO_MATERNIDAD_EXCEDENCIA is "S" or null. For the disability group,
                // GetColectivoDiscapacitados needs FechaInicioContrato, FechaNacimiento and
                // ClausulasContrato to be set whenever Sexo is set. The bonus collective for the
                // other group uses the same three-digit padding as GetDatosBonificacion.
                var datosB = new DATOS_BONIFICACIONTYPE_TRANSFORMACION()
                {
                    ACOGIDO_MATERNIDAD_EXCEDENCIA = datos.AcogidoMaternidadExcedencia ? "S" : null,
                    COLECTIVO_DISCAPACITADOS = (datos.CodigoContrato == 139 || datos.CodigoContrato == 239 || datos.CodigoContrato == 339)? GetColectivoDiscapacitados(datos) : null,
                    CODIGO_COLECTIVO_BONIF = (datos.CodigoContrato == 109 || datos.CodigoContrato == 209 || datos.CodigoContrato == 309) ? datos.ColectivoBonificado.HasValue ? ((int)datos.ColectivoBonificado.Value).ToString().PadLeft(3, '0') : null : null
                };

                return datosB;
            }
            else return null;
        }

        private DATOS_ADICIONALES_TRANSFORMACIONTYPE GetDatosAdicionalesTransformacion(ContratoTrabajoDto datos)
        {
            // The whole section is null unless a disability indicator exists, so the inner
            // HasValue check is always true here.
            if (datos.IndicadorDiscapacidad.HasValue)
            {
                // The reduction group is written with format D2, so enum value 7 becomes "07". Its
                // value is the one GetDatosContrato chose from the unemployment situation or from
                // Garantía Juvenil.
                var datosB = new DATOS_ADICIONALES_TRANSFORMACIONTYPE()
                {
                IND_DISCAPACIDAD = datos.IndicadorDiscapacidad.HasValue ? datos.IndicadorDiscapacidad.Value.ToString() : null,
                CODIGO_COLECTIVO_REDUCCION = datos.ColectivoReduccionCuotas.HasValue ? ((int)datos.ColectivoReduccionCuotas.Value).ToString("D2") : null
                };

                return datosB;
            }
            else return null;
        }

        private string GetColectivoDiscapacitados(ContratoTrabajoDto datos)
        {
            // Without a sex no group code can be chosen, so the field is left null and omitted.
            if (datos.Sexo.HasValue)
            {
                // Subtracting the birth ticks from the start date leaves a DateTime counting from
                // year 1, so Year - 1 is the number of full years lived on the contract start
                // date. Starting one day before the 45th birthday gives 44, and starting on it
                // gives 45. Both dates must have values or .Value throws, and a birth date later
                // than the start date makes AddTicks throw.
                var edad = datos.FechaInicioContrato.Value.AddTicks(-datos.FechaNacimiento.Value.Ticks).Year - 1;

                // Codes 070–073 are for men and 074–077 for women. Within each pair the lower code
                // is for ages under 45 and the higher for 45 and over, and the second pair applies
                // when PorcentajeMinusvalia is above zero. ClausulasContrato must not be null.
                if (datos.Sexo.Value == TipoSexo.Hombre)
                {
                    // PorcentajeMinusvalia is copied by GetDatosContrato from the ficha's
                    // PorcentajeMinusvaliaTrabajador. For example, a man aged 30 with a percentage
                    // of 33 gets "072", and with 0 gets "070".
                    if (datos.ClausulasContrato.PorcentajeMinusvalia > 0)
                    {
                        if (edad < 45) return "072";
                        else return "073";
                    }
                    else
                    {
                        if (edad < 45) return "070";
                        else return "071";
                    }
                }
                else
                {
                    // Any Sexo value other than Hombre falls into this branch. For example, a
                    // woman aged 50 gets "077" with a positive percentage and "075" with none.
                    if (datos.ClausulasContrato.PorcentajeMinusvalia > 0)
                    {
                        if (edad < 45) return "076";
                        else return "077";
                    }
                    else
                    {
                        if (edad < 45) return "074";
                        else return "075";
                    }
                }
            }
            else return null;
        }



        #endregion
    }
}
