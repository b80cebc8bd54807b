/*
 * Maps one contract DTO to the XML document type of its contract model. Each private
 * ContratoNNNXml method creates a new CONTRATOnnnTYPE and fills its sections by calling the shared
 * Get section builders with the same datos. The sections a model carries are therefore decided
 * only by which properties its method assigns. Every model fills the employer, worker,
 * general-contract, DATOS_COMUNICA_COPIA_BASICA and DATOS_USOLIBRE_EMPRESA sections, and the rest
 * vary by model. GetDatosEmpresa and GetDatosEmpresa2 build the employer section from the
 * contract's tax id, regime code and Ccc.
 */
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain.Enums;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using System.Xml.Serialization;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Contratos;



namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
  public partial class ContratoTrabajoHelper
    {
        /// <summary>
        /// Each ContratoNNNXml method maps one contract model to its document type and fills only
        /// the sections that type defines. Every Get method reads the same datos, so a section a
        /// model lacks is simply never built. Adding a section to a model means adding it to that
        /// model's method alone, not to the shared getters.
        /// </summary>
        private CONTRATO421TYPE Contrato421Xml(ContratoTrabajoDto datos)
        {
            // Sections are built in the order they are listed because object initializers run in
            // source order. That order matters only if a getter has side effects. The order of
            // elements in the serialized output comes from the type's XML serialization
            // attributes, not from this list.
            return new CONTRATO421TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                REDUCCION_D_A_20 = GetReduccionDA20(datos),
                DATOS_AYUDA_ACOMP_SNGJ = GetDatosAyudaSNGJ(datos),
                DATOS_FP_DUAL_PARCIAL = GetDatosFPDual(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)

            };
        }

        /// <summary>
        /// Model 430 has no part-time section, unlike 421.
        /// </summary>
        private CONTRATO430TYPE Contrato430Xml(ContratoTrabajoDto datos)
        {
            // Every section 430 fills also appears in 421. It is 421 without part-time,
            // REDUCCION_D_A_20, DATOS_AYUDA_ACOMP_SNGJ and DATOS_FP_DUAL_PARCIAL.
            return new CONTRATO430TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)

            };
        }

        /// <summary>
        /// Model 441 carries the relief-contract annex and, unlike 421 and 430, has no public
        /// employment programme section.
        /// </summary>
        private CONTRATO441TYPE Contrato441Xml(ContratoTrabajoDto datos)
        {
            // 441 is 430 with the relief annex in place of PROG_EMPLEO_PUBLICO. 541 has the same
            // sections plus part-time.
            return new CONTRATO441TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Models 450 and 550 carry the widest set of sections, including social exclusion, bonus,
        /// internship, substitution, relief annex, basic copy and the decree-based reductions. Keep
        /// them in step when a shared section is added. The only difference between them is that
        /// 550 also fills DATOS_REDUCCION_RDL_1_2011.
        /// </summary>
        private CONTRATO450TYPE Contrato450Xml(ContratoTrabajoDto datos)
        {
            // This model fills twenty sections, more than any model except 550. Every builder is
            // called whatever the contract contains, so an exception from any one of them ends
            // construction of the whole document. DATOS_COPIA_BASICA and
            // DATOS_COMUNICA_COPIA_BASICA are separate properties with separate builders. Only
            // 450, 452, 550, 552 and 990 fill the first, while every model fills the second.
            return new CONTRATO450TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_EXCLUSION_SOCIAL = GetDatosExclusionSocial(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_CONTRATO_SUSTITUCION = GetDatosContratoSustitucion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos),
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_AYUDA_ACOMP_SNGJ = GetDatosAyudaSNGJ(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)

            };
        }

        /// <summary>
        /// Model 452 and model 552 differ only in that 552 also fills the part-time section.
        /// </summary>
        private CONTRATO452TYPE Contrato452Xml(ContratoTrabajoDto datos)
        {
            // 452 has no part-time, exclusion, internship, substitution, relief or
            // decree-reduction sections. Compared with 430 it adds only DATOS_BONIFICACION and
            // DATOS_COPIA_BASICA.
            return new CONTRATO452TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Models 501, 502, 510, 520 and 530 share the RDL_1_2011 and RDL_4_2013 reduction sections
        /// in varying combinations. Check each model separately before assuming one is a superset
        /// of another.
        /// </summary>
        private CONTRATO501TYPE Contrato501Xml(ContratoTrabajoDto datos)
        {
            // 501 and 503 are the only models that leave DATOS_PRESTACIONES unset. 501 shares
            // DATOS_CONTRATO_INVESTIGACION only with 520. Its list matches 502 except that 501 has
            // the research section where 502 has benefits.
            return new CONTRATO501TYPE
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
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO502TYPE Contrato502Xml(ContratoTrabajoDto datos)
        {
            // Like 501, this model fills all three of RDL_1_2011, RDL_4_2013 and RDL_13_2020.
            // Among the other models only 550 does the same.
            return new CONTRATO502TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

             /// <summary>
             /// Model 503 fills neither the benefits section nor DATOS_ET_CO_TE.
             /// </summary>
             private CONTRATO503TYPE Contrato503Xml(ContratoTrabajoDto datos)
        {
            // 503 keeps part-time, programme and temp agency sections but never calls the benefits
            // or ET_CO_TE builders, so that data in datos does not reach this document.
            return new CONTRATO503TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO505TYPE Contrato505Xml(ContratoTrabajoDto datos)
        {
            // 505 is the only model with both DATOS_ET_CO_TE and PROG_EMPLEO_PUBLICO but no
            // DATOS_ETT. Otherwise it is 506 plus those two sections.
            return new CONTRATO505TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Models 506, 507, 509 and 513 fill a short set of sections. 506 has no temp agency
        /// section, while 507, 509 and 513 are identical in content.
        /// </summary>
        private CONTRATO506TYPE Contrato506Xml(ContratoTrabajoDto datos)
        {
            // Every other model fills all seven of these sections, with two exceptions: 501 and
            // 503 lack benefits, and 430, 441, 452, 970 and 980 lack part-time.
            return new CONTRATO506TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO507TYPE Contrato507Xml(ContratoTrabajoDto datos)
        {
            // 507 differs from 506 only by DATOS_ETT.
            return new CONTRATO507TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO509TYPE Contrato509Xml(ContratoTrabajoDto datos)
        {
            // Assigns the same properties as 507.
            return new CONTRATO509TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO510TYPE Contrato510Xml(ContratoTrabajoDto datos)
        {
            // 510 is the only model besides 450 and 550 that fills DATOS_CONTRATO_SUSTITUCION. It
            // fills RDL_4_2013 and RDL_13_2020 but not RDL_1_2011.
            return new CONTRATO510TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_CONTRATO_SUSTITUCION = GetDatosContratoSustitucion(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO513TYPE Contrato513Xml(ContratoTrabajoDto datos)
        {
            // 513 sets the same eight properties as 507 and 509, in the same order. Each method
            // stands alone, so a section added to one of the three reaches the others only if it
            // is added there too.
            return new CONTRATO513TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }


        /// <summary>
        /// Model 520 is the only one besides 421 that fills REDUCCION_D_A_20.
        /// </summary>
        private CONTRATO520TYPE Contrato520Xml(ContratoTrabajoDto datos)
        {
            // 520 sets fifteen sections but not DATOS_RDL_13_2020, which 501, 502 and 510 do fill.
            // It shares the research section with 501 and the internship section with 450 and 550.
            return new CONTRATO520TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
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
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO521TYPE Contrato521Xml(ContratoTrabajoDto datos)
        {
            // 521 and 421 are the only models that fill DATOS_FP_DUAL_PARCIAL. 521 is 530 with
            // that section in place of DATOS_REDUCCION_RDL_1_2011.
            return new CONTRATO521TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_FP_DUAL_PARCIAL = GetDatosFPDual(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        private CONTRATO530TYPE Contrato530Xml(ContratoTrabajoDto datos)
        {
            // Of the decree reductions, 530 takes only RDL_1_2011. Its list equals 502 without
            // RDL_4_2013 and RDL_13_2020.
            return new CONTRATO530TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Model 540 is the only one that fills DATOS_JUBILACION_PARCIAL.
        /// </summary>
        private CONTRATO540TYPE Contrato540Xml(ContratoTrabajoDto datos)
        {
            // 540 has no PROG_EMPLEO_PUBLICO. Apart from the partial-retirement section, it
            // matches 541 without the relief annex.
            return new CONTRATO540TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos),
                DATOS_JUBILACION_PARCIAL = GetDatosJubilacion(datos)
            };
        }

        private CONTRATO541TYPE Contrato541Xml(ContratoTrabajoDto datos)
        {
            // 541 pairs the relief annex with part-time. The other models that fill the relief
            // annex are 441, 450 and 550.
            return new CONTRATO541TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)

            };
        }

        private CONTRATO550TYPE Contrato550Xml(ContratoTrabajoDto datos)
        {
            // 550 fills every section 450 fills, in the same order, and adds
            // DATOS_REDUCCION_RDL_1_2011 between DATOS_ETT and DATOS_RDL_4_2013, giving 21
            // sections.
            return new CONTRATO550TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_EXCLUSION_SOCIAL = GetDatosExclusionSocial(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_CONTRATO_SUSTITUCION = GetDatosContratoSustitucion(datos),
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos),
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos),
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos),
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_AYUDA_ACOMP_SNGJ = GetDatosAyudaSNGJ(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)

            };
        }

        private CONTRATO552TYPE Contrato552Xml(ContratoTrabajoDto datos)
        {
            // 552 carries bonus, basic copy and part-time data, but none of the exclusion,
            // internship, substitution or relief sections that 550 fills.
            return new CONTRATO552TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_BONIFICACION = GetDatosBonificacion(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Models 970, 980 and 990 share the common base. 970 and 990 add RDL_13_2020, and 990 also
        /// adds the part-time and basic copy sections.
        /// </summary>
        private CONTRATO970TYPE Contrato970Xml(ContratoTrabajoDto datos)
        {
            // 970 is 430 plus DATOS_RDL_13_2020.
            return new CONTRATO970TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)


            };
        }

        private CONTRATO980TYPE Contrato980Xml(ContratoTrabajoDto datos)
        {
            // 980 also omits PROG_EMPLEO_PUBLICO, so its list is 970 without both that section and
            // DATOS_RDL_13_2020.
            return new CONTRATO980TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)

            };
        }

        private CONTRATO990TYPE Contrato990Xml(ContratoTrabajoDto datos)
        {
            // 990 is 970 plus part-time and DATOS_COPIA_BASICA. It differs from 552 only by having
            // DATOS_RDL_13_2020 in place of DATOS_BONIFICACION.
            return new CONTRATO990TYPE
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos),
                DATOS_TRABAJADOR = GetDatosTrabajador(datos),
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos),
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_TIEMPO_PARCIAL = GetDatosContratoTiempoParcial(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos),
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos),
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos),
                DATOS_ETT = GetDatosETT(datos),
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)


            };
        }



        #region !!!!M E T O D O S    C O M U N E S!!!!!!!

        /// <summary>
        /// Builds the employer section shared by every contract model. It reads
        /// datos.Regimen.CodigoSeguridadSocial without a null check, so a contract with no regime,
        /// or a regime with no code, throws here before any section is filled.
        /// </summary>
        private DATOS_EMPRESATYPE GetDatosEmpresa(ContratoTrabajoDto datos)
        {
            // CifNif is copied as it stands, with no padding or cutting. The account code is the
            // regime code, left-padded with zeros to at least 4 characters, followed by Ccc. That
            // value is bounded by SubstringSafe(0, 15) and then left-padded with zeros to 15. For
            // example, code 1 and Ccc 28123456789 give 000128123456789, and a cut value of 10
            // characters such as 0005123456 becomes 000000005123456. A null Ccc adds nothing to
            // the concatenation, which leaves only the padded regime code before the final
            // padding.
            var datosEmp = new DATOS_EMPRESATYPE
            {
                CIF_NIF_EMPRESA = new CIFNIFTYPE
                {
                    CIF_NIF = datos.CifNif
                },
                CODIGO_CUENTA_COTIZACION = (datos.Regimen.CodigoSeguridadSocial.PadLeft(4,'0') + datos.Ccc).SubstringSafe(0, 15).PadLeft(15, '0')
            };
            return datosEmp;
        }
        /// <summary>
        /// Builds the same employer data as GetDatosEmpresa for the DATOS_EMPRESATYPE_2 type, whose
        /// account code element is named CCC rather than CODIGO_CUENTA_COTIZACION.
        /// </summary>
        private DATOS_EMPRESATYPE_2 GetDatosEmpresa2(ContratoTrabajoDto datos)
        {
            // Uses the same derivation as GetDatosEmpresa, so a change to the account code rule
            // has to be made in both builders.
            var datosEmp = new DATOS_EMPRESATYPE_2
            {
                CIF_NIF_EMPRESA = new CIFNIFTYPE
                {
                    CIF_NIF = datos.CifNif
                },
                CCC = (datos.Regimen.CodigoSeguridadSocial.PadLeft(4, '0') + datos.Ccc).SubstringSafe(0, 15).PadLeft(15, '0')
            };
            return datosEmp;
        }
    }
    #endregion
}
