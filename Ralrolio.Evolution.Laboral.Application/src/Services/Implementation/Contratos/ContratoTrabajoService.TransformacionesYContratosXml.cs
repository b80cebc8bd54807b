#pragma warning disable 1591
namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Contratos
{ 
    using Core.Infraestructure.Utils;

    using Dto.Contratos;

    using Domain.XML.Contratos;


    using Domain.Exceptions;
    

    using Interfaces.Contratos;

    using AutoMapper;

    public partial class ContratoTrabajoService
    {
        /// <summary>
        /// Transformation code 239 carries both DATOS_MEDIDAS_FOMENTO and DATOS_BONIFICACION. That
        /// sets it apart from 289 and 389, which have no bonus block, and from 339, which has no
        /// promotion-measures block. Part-time and bonus data come from the transformation-specific
        /// helpers, GetDatosContratoTiempoParcialTransformacion and
        /// GetDatosBonificacionTransformacion, rather than the plain variants the contract builders
        /// call.
        /// </summary>
        private TRANSFORMACION_239TYPE Transformacion239Xml(ContratoTrabajoDto datos)
        {
            // DATOS_CONTRATO uses the previous record's registration number when ClausulasContrato
            // holds a non-empty one, and the current registration number otherwise. For example, a
            // previous value "A" with current "B" gives "A", while a previous value of null or ""
            // with current "B" gives "B". ClausulasContrato must not be null, because it is read
            // before GetDatosContrato runs. The chosen string goes through Safe before it is
            // passed on.
            return new TRANSFORMACION_239TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Transformation code 289 has the same blocks as 239 except DATOS_BONIFICACION, so any
        /// bonus data in the dto is not written to this payload. Its block set matches 389 exactly.
        /// </summary>
        private TRANSFORMACION_289TYPE Transformacion289Xml(ContratoTrabajoDto datos)
        {
            // The registration-number choice repeats the rule used for 239, 309, 339 and 389. If
            // the rule changes, all five transformation builders must be edited together, or the
            // payload types will key their contract block differently.
            return new TRANSFORMACION_289TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            }; 
        }

        /// <summary>
        /// Transformation code 309 assigns the same blocks, through the same helpers, as 239; the
        /// two differ only in the root type that is returned and serialized.
        /// </summary>
        private TRANSFORMACION_309TYPE Transformacion309Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_309TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Transformation code 339 keeps DATOS_BONIFICACION but has no DATOS_MEDIDAS_FOMENTO. It is
        /// the only transformation here without the promotion-measures block.
        /// </summary>
        private TRANSFORMACION_339TYPE Transformacion339Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_339TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_BONIFICACION = GetDatosBonificacionTransformacion(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Transformation code 389 assigns the same blocks as 289, with promotion measures but no
        /// bonus block; only the root type differs.
        /// </summary>
        private TRANSFORMACION_389TYPE Transformacion389Xml(ContratoTrabajoDto datos)
        {
            return new TRANSFORMACION_389TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_CONTRATO = GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe()),
                DATOS_GENERALES_TRANSFORMACION = GetDatosGeneralesTransformacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcialTransformacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ADICIONALES_TRANSFORMACION = GetDatosAdicionalesTransformacion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 100 carries the worker and general contract blocks along with promotion
        /// measures, the relief annex, ET_CO_TE, ETT, entrepreneurs, all three RDL blocks (4_2013,
        /// 3_2014, 1_2015) and the SNGJ aid block. It has neither a part-time block nor a bonus
        /// block.
        /// </summary>
        private CONTRATO100TYPE Contrato100Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO100TYPE()
                {
                    DATOS_EMPRESA = GetDatosEmpresa(datos),
                    DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                    DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                    DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                    DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                    DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                    DATOS_ETT = GetDatosETT(datos),
                    DATOS_CONTRATO_EMPRENDEDORES = GetDatosContratoEmprededores(datos),
                    DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                    DATOS_RDL_3_2014 = GetDatosRDL32014(datos),
                    DATOS_RDL_1_2015 = GetDatosRDL12015(datos),
                    DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                    DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                    DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos)
                };
        }

        /// <summary>
        /// Contract code 130 is the 100 block set without the entrepreneurs, RDL and SNGJ blocks.
        /// It is the base that 230 and 330 extend with part-time data and REDUCCION_RDL_1_2011.
        /// </summary>
        private CONTRATO130TYPE Contrato130Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO130TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 150 adds DATOS_BONIFICACION through GetDatosBonificacion, the
        /// non-transformation variant. Of the three RDL blocks it keeps only DATOS_RDL_3_2014, and
        /// it also carries the entrepreneurs and SNGJ blocks.
        /// </summary>
        private CONTRATO150TYPE Contrato150Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO150TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_CONTRATO_EMPRENDEDORES = GetDatosContratoEmprededores(datos),
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos)
            };
        }

        /// <summary>
        /// Contract code 200 is the widest in the 100 to 350 range: it adds
        /// DATOS_CONTRATO_TIEMPO_PARCIAL, filled by GetDatosContratoTiempoParcial rather than the
        /// transformation variant, and REDUCCION_RDL_1_2011. It keeps every RDL block, the
        /// entrepreneurs block and SNGJ. Contract 300 is this same set without SNGJ.
        /// </summary>
        private CONTRATO200TYPE Contrato200Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO200TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_CONTRATO_EMPRENDEDORES = GetDatosContratoEmprededores(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos),
                DATOS_RDL_1_2015 = GetDatosRDL12015(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos)
            };
        }

        /// <summary>
        /// Contract code 230 is the 130 block set plus the part-time block and
        /// REDUCCION_RDL_1_2011. It assigns exactly the same blocks as 330.
        /// </summary>
        private CONTRATO230TYPE Contrato230Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO230TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            }; 
        }

        /// <summary>
        /// Contract code 250 is the 150 block set plus the part-time block and
        /// REDUCCION_RDL_1_2011, so it carries both bonus and part-time data. Contract 350 matches
        /// it except for SNGJ.
        /// </summary>
        private CONTRATO250TYPE Contrato250Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO250TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_CONTRATO_EMPRENDEDORES = GetDatosContratoEmprededores(datos),
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos)
            }; 
        }

        /// <summary>
        /// Contract code 300 assigns every block that 200 does except DATOS_AYUDA_SNGJ, so any SNGJ
        /// aid data in the dto is not written for this code.
        /// </summary>
        private CONTRATO300TYPE Contrato300Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO300TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_CONTRATO_EMPRENDEDORES = GetDatosContratoEmprededores(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos),
                DATOS_RDL_1_2015 = GetDatosRDL12015(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 330 has the same block set as 230: part-time data and
        /// REDUCCION_RDL_1_2011, but no entrepreneurs, RDL or SNGJ blocks.
        /// </summary>
        private CONTRATO330TYPE Contrato330Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO330TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 350 is the 250 block set without DATOS_AYUDA_SNGJ. It keeps the bonus
        /// block, the part-time block and only the 3_2014 RDL block.
        /// </summary>
        private CONTRATO350TYPE Contrato350Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO350TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_CONTRATO_EMPRENDEDORES = GetDatosContratoEmprededores(datos),
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 401 begins the 4xx builders, which add PROG_EMPLEO_PUBLICO (except 441)
        /// and drop the promotion-measures block. This one also carries
        /// DATOS_CONTRATO_INVESTIGACION and has no relief annex.
        /// </summary>
        private CONTRATO401TYPE Contrato401Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO401TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 402 carries DATOS_COPIA_BASICA, a separate block from
        /// DATOS_COMUNICA_COPIA_BASICA, and both are filled here by different helpers. It also
        /// includes DATOS_RDL_4_2013 and SNGJ aid.
        /// </summary>
        private CONTRATO402TYPE Contrato402Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO402TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos)
            };
        }

        /// <summary>
        /// Contract code 403 has the smallest block set among the contract builders, with no
        /// ET_CO_TE block: company, worker, general contract, public employment programme, ETT,
        /// basic-copy communication and free-use data.
        /// </summary>
        private CONTRATO403TYPE Contrato403Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO403TYPE()
                       {
                           DATOS_EMPRESA = GetDatosEmpresa(datos),
                           DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                           DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                           PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                           DATOS_ETT = GetDatosETT(datos),
                           DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                           DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
                       };
        }

        /// <summary>
        /// Contract code 410 is the only 4xx builder besides 450 that writes
        /// DATOS_CONTRATO_INTERINIDAD. Otherwise it matches 430.
        /// </summary>
        private CONTRATO410TYPE Contrato410Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO410TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_INTERINIDAD = GetDatosContratoInterinidad(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 420 writes the internship block through a property named
        /// DATOSCONTRATOPRACTICAS, with no underscores, unlike its sibling blocks. It also carries
        /// the investigation block, DATOS_RDL_4_2013 and REDUCCION_D_A_20.
        /// </summary>
        private CONTRATO420TYPE Contrato420Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO420TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                REDUCCION_D_A_20 = GetReduccionDA20(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 421 pairs the part-time block with REDUCCION_D_A_20 and SNGJ aid. Unlike
        /// 420, it has no internship, investigation or RDL block.
        /// </summary>
        private CONTRATO421TYPE Contrato421Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO421TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                REDUCCION_D_A_20 = GetReduccionDA20(datos),
                DATOS_AYUDA_SNGJ = GetDatosAyudaSNGJ(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 430 assigns the same blocks as 401 except DATOS_CONTRATO_INVESTIGACION.
        /// </summary>
        private CONTRATO430TYPE Contrato430Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO430TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Contract code 441 is the only 4xx builder that writes the relief annex without
        /// PROG_EMPLEO_PUBLICO. Apart from that it has just the common company, worker, general,
        /// ET_CO_TE, ETT and communication blocks.
        /// </summary>
        private CONTRATO441TYPE Contrato441Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO441TYPE()
                       {
                           DATOS_EMPRESA = GetDatosEmpresa(datos),
                           DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                           DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                           DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                           DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                           DATOS_ETT = GetDatosETT(datos),
                           DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                           DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
                       };
        }

        /// <summary>
        /// Contract code 450 combines the bonus, internship, part-time, interim, relief annex,
        /// basic-copy, public employment and 4_2013 RDL blocks in one payload. It does not carry
        /// investigation, REDUCCION_D_A_20 or SNGJ data, so those parts of the dto are not written
        /// for this code.
        /// </summary>
        private CONTRATO450TYPE Contrato450Xml(ContratoTrabajoDto datos)
        {
            return new CONTRATO450TYPE()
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
                           DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                           DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                           DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
                       };
        }
    }
}
#pragma warning restore 1591
