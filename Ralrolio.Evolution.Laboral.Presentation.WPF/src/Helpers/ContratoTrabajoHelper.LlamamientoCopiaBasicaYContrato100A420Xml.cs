using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Contratos;
using Ralrolio.Evolution.Laboral.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.XML.Contratos;
using System.Xml;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.Helpers
{
    public partial class ContratoTrabajoHelper
    {
        #region Xml LLAMAMIENTO

        /// <summary>
        /// Creamos para LLAMAMIENTO
        /// </summary>
        private LLAMAMIENTOTIPOTYPE LlamamientoXML(ContratoTrabajoDto datos)
        {
            // Call-backs take their employer section from GetDatosEmpresa2, while every numbered
            // contract type below uses GetDatosEmpresa. Keep the two apart when changing either
            // builder. Like the contract builders, this only gathers sections from datos; the
            // call-back fields themselves are set in GetDatosLlamamiento.
            return new LLAMAMIENTOTIPOTYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa2(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_LLAMAMIENTO = GetDatosLlamamiento(datos), // Datos Llamamiento
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Builds the call-back block from the contract dates, the registration number of the
        /// contract being resumed, and the occupation and training codes. ClausulasContrato is read
        /// here without a null check, so it must be set before this is called.
        /// </summary>
        private DATOS_LLAMAMIENTOTYPE GetDatosLlamamiento(ContratoTrabajoDto datos)
        {
            // Unset dates leave FECHA_INICIO or FECHA_FIN null rather than empty, and both use the
            // compact yyyyMMdd form, e.g. 5 March 2024 gives "20240305". The call-back
            // registration number wins when it has any text; otherwise the worker's registration
            // number is used. Either one is right-padded with '0' to 16 characters, so "ABC123"
            // becomes "ABC1230000000000". A longer value is passed through whole, because PadRight
            // never truncates. The activity flag is always sent as "S" or "N", never null. The
            // occupation code is right-padded with spaces to 8 characters, so "1234" becomes
            // "1234" followed by four spaces; with no CodigoCNO it stays null. The training level
            // is the integer value of the enum, left-padded to two digits, so 3 becomes "03" and
            // 12 stays "12"; a null level stays null.
            return new DATOS_LLAMAMIENTOTYPE
            {
                FECHA_INICIO = datos.FechaInicioContrato?.ToString("yyyyMMdd"),
                FECHA_FIN = datos.FechaFinContrato?.ToString("yyyyMMdd"),
                CLAVE_CONTRATO_TRANS =
                    !string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorLlamamiento)
                        ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorLlamamiento.Safe().PadRight(16, '0')
                        : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe().PadRight(16,'0'),
                IND_INCORPORA_ACTIVIDAD = datos.IndicadorIncorporacionActividad ? "S" : "N",
                CODIGO_OCUPACION = datos.CodigoCNO != null ? datos.CodigoCNO.Codigo.PadRight(8, ' ') : null,
                NIVEL_FORMATIVO = datos.NivelFormativo == null ? null: datos.NivelFormativo.Value.GetIntValue().ToString().PadLeft(2,'0')
            };
        }

        #endregion Xml llamamiento


        #region Xml Copia básica

        /// <summary>
        /// Creamos para COPIA
        /// </summary>
        private COPIABASICA_TIPOTYPE CopiaBasicaXML(ContratoTrabajoDto datos)
        {
            // A basic copy identifies the contract by its key and the worker's ID. The previous
            // record's registration number is preferred when it is non-empty, and the worker's own
            // registration number is the fallback. The worker ID is the document type text
            // followed by DniNif left-padded with '0' to 9 characters. For example, type "D" with
            // "1234567X" gives "D01234567X". An ID already 9 or more characters long is not cut.
            // ClausulasContrato must be non-null here as well.
            return new COPIABASICA_TIPOTYPE()
            {
                DATOS_CONTRATO = GetDatosContrato(!string.IsNullOrEmpty(datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior) ? datos.ClausulasContrato.NumeroRegistroContratoTrabajadorFichaAnterior.Safe() : datos.ClausulasContrato.NumeroRegistroContratoTrabajador.Safe(),
                    string.Format("{0}{1}", datos.TipoDocumento.Safe().ToString(), datos.DniNif.Safe().PadLeft(9, '0'))),
                DATOS_COPIABASICA = GetDatosComunicaCopiaBasica(datos),
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos)
            };
        }

        /// <summary>
        /// Holds only the two identifying values; all formatting and fallback choices are made by
        /// the caller.
        /// </summary>
        private DATOS_CONTRATOTYPECOPIABASICA GetDatosContrato(string claveContratacion, string identificadorFisica)
        {
            // Both values are stored exactly as passed, with no padding or validation at this
            // point.
            return new DATOS_CONTRATOTYPECOPIABASICA()
            {
                CLAVE_CONTRATO = claveContratacion,
                ID_PFISICA = identificadorFisica
            };
        }

        #endregion

        #region Xml Contrato

        /// <summary>
        /// Creamos 100
        /// </summary>
        private CONTRATO100TYPE Contrato100Xml(ContratoTrabajoDto datos)
        {
            // Each contract type gets its own builder because each generated XML type exposes only
            // the sections that type accepts. A section can be added to a type only if that type
            // has the property. Every getter is called separately with the same datos, so the
            // order of the assignments has no effect on the result.
            return new CONTRATO100TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_CONTRATO_EMPRENDEDORES =
                    GetDatosContratoEmprededores(datos), // Datos RDL 4/2013 (Contrato emprendedores )
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos), // Datos RDL 4/2013
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos), // Datos RDL 3/2014
                DATOS_RDL_1_2015 = GetDatosRDL12015(datos), // Datos RDL 1/2015
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 130
        /// </summary>
        private CONTRATO130TYPE Contrato130Xml(ContratoTrabajoDto datos)
        {
            // Unlike the 100 type, this one carries the youth guarantee section in place of the
            // entrepreneur and RDL 4/2013, 3/2014 and 1/2015 sections.
            return new CONTRATO130TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos), // Datos RDL garantia juvenil
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 150
        /// </summary>
        private CONTRATO150TYPE Contrato150Xml(ContratoTrabajoDto datos)
        {
            // This is the first type here to carry DATOS_BONIFICACION for social security
            // contribution rebates. It combines the entrepreneur, RDL 3/2014 and youth guarantee
            // sections.
            return new CONTRATO150TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_BONIFICACION = GetDatosBonificacion(datos), // Bonificación cuotas S.S
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_CONTRATO_EMPRENDEDORES =
                    GetDatosContratoEmprededores(datos), // Datos RDL 4/2013 (Contrato emprendedores )
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos), // Datos RDL 3/2014
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos), // Datos RDL garantia juvenil
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 200
        /// </summary>
        private CONTRATO200TYPE Contrato200Xml(ContratoTrabajoDto datos)
        {
            // This is the first type here with a part-time section and the RDL 1/2011 reduction.
            // Apart from those, its sections match the 100 type.
            return new CONTRATO200TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_CONTRATO_TIEMPO_PARCIAL =
                    GetDatosContratoTiempoParcial(datos), // Datos Generales Contrato Tiempo Parcial
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos), // Datos Reduccion RDL 1/2011
                DATOS_CONTRATO_EMPRENDEDORES =
                    GetDatosContratoEmprededores(datos), // Datos RDL 4/2013 (Contrato emprendedores )
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos), // Datos RDL 4/2013
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos), // Datos RDL 3/2014
                DATOS_RDL_1_2015 = GetDatosRDL12015(datos), // Datos RDL 1/2015
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 230
        /// </summary>
        private CONTRATO230TYPE Contrato230Xml(ContratoTrabajoDto datos)
        {
            // Part-time counterpart of the 130 type: it keeps the youth guarantee section and adds
            // the part-time and RDL 1/2011 sections.
            return new CONTRATO230TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_CONTRATO_TIEMPO_PARCIAL =
                    GetDatosContratoTiempoParcial(datos), // Datos Generales Contrato Tiempo Parcial
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos), // Datos Reduccion RDL 1/2011
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos), // Datos RDL garantia juvenil
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 250
        /// </summary>
        private CONTRATO250TYPE Contrato250Xml(ContratoTrabajoDto datos)
        {
            // Part-time counterpart of the 150 type: it keeps the rebate section and adds the
            // part-time and RDL 1/2011 sections.
            return new CONTRATO250TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_CONTRATO_TIEMPO_PARCIAL =
                    GetDatosContratoTiempoParcial(datos), // Datos Generales Contrato Tiempo Parcial
                DATOS_BONIFICACION = GetDatosBonificacion(datos), // Bonificación cuotas S.S
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos), // Datos Reduccion RDL 1/2011
                DATOS_CONTRATO_EMPRENDEDORES =
                    GetDatosContratoEmprededores(datos), // Datos RDL 4/2013 (Contrato emprendedores )
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos), // Datos RDL 3/2014
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos), // Datos RDL garantia juvenil
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 300
        /// </summary>
        private CONTRATO300TYPE Contrato300Xml(ContratoTrabajoDto datos)
        {
            // Its sections are the same as the 200 type; keep the two in step when a shared
            // section changes.
            return new CONTRATO300TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_CONTRATO_TIEMPO_PARCIAL =
                    GetDatosContratoTiempoParcial(datos), // Datos Generales Contrato Tiempo Parcial
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos), // Datos Reduccion RDL 1/2011
                DATOS_CONTRATO_EMPRENDEDORES =
                    GetDatosContratoEmprededores(datos), // Datos RDL 4/2013 (Contrato emprendedores )
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos), // Datos RDL 4/2013
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos), // Datos RDL 3/2014
                DATOS_RDL_1_2015 = GetDatosRDL12015(datos), // Datos RDL 1/2015
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 330
        /// </summary>
        private CONTRATO330TYPE Contrato330Xml(ContratoTrabajoDto datos)
        {
            // Its sections are the same as the 230 type.
            return new CONTRATO330TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_CONTRATO_TIEMPO_PARCIAL =
                    GetDatosContratoTiempoParcial(datos), // Datos Generales Contrato Tiempo Parcial
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos), // Datos Reduccion RDL 1/2011
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos), // Datos RDL garantia juvenil
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 350
        /// </summary>
        private CONTRATO350TYPE Contrato350Xml(ContratoTrabajoDto datos)
        {
            // Its sections are the same as the 250 type, including the rebate section.
            return new CONTRATO350TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones
                DATOS_CONTRATO_TIEMPO_PARCIAL =
                    GetDatosContratoTiempoParcial(datos), // Datos Generales Contrato Tiempo Parcial
                DATOS_BONIFICACION = GetDatosBonificacion(datos), // Bonificación cuotas S.S
                DATOS_MEDIDAS_FOMENTO = GetDatosMedidasFomento(datos), // Datos Medidas Fomento
                DATOS_ANEXO_CONTRATO_RELEVO = GetDatosAnexoContratoRelevo(datos), // Datos Anexo Contrato Relevo 
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_REDUCCION_RDL_1_2011 = GetDatosReduccionRDL12011(datos), // Datos Reduccion RDL 1/2011
                DATOS_CONTRATO_EMPRENDEDORES =
                    GetDatosContratoEmprededores(datos), // Datos RDL 4/2013 (Contrato emprendedores )
                DATOS_RDL_3_2014 = GetDatosRDL32014(datos), // Datos RDL 3/2014
                DATOS_RDL_GARANTIA_JUVENIL = GetDatosRDLGarantiaJuvenil(datos), // Datos RDL garantia juvenil
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }

        /// <summary>
        /// Creamos 401
        /// </summary>
        private CONTRATO401TYPE Contrato401Xml(ContratoTrabajoDto datos)
        {
            // Of the 400-range types, this one alone has no benefits section. It carries research
            // contract, public employment programme and RDL 13/2020 data instead.
            return new CONTRATO401TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato                     
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos), // Datos Contrato Investigación  
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos), //Datos RDL 13/2020
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 402
        /// </summary>
        private CONTRATO402TYPE Contrato402Xml(ContratoTrabajoDto datos)
        {
            // This type fills both DATOS_COPIA_BASICA, from GetDatosCopiaBasica, and
            // DATOS_COMUNICA_COPIA_BASICA, from GetDatosComunicaCopiaBasica. They are distinct
            // sections built by different getters, so the two should not be merged.
            return new CONTRATO402TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato 
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_COPIA_BASICA = GetDatosCopiaBasica(datos), // Datos copia basica
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos), //Datos RDL 4/2013
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos), //Datos RDL 13/2020
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 403
        /// </summary>
        private CONTRATO403TYPE Contrato403Xml(ContratoTrabajoDto datos)
        {
            // This type has the fewest sections of the 400 range: no benefits, temporary contract
            // or research data.
            return new CONTRATO403TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 404
        /// </summary>
        private CONTRATO404TYPE Contrato404Xml(ContratoTrabajoDto datos)
        {
            // Like the 401 type, it has research contract data, but here with a benefits section
            // and without RDL 13/2020.
            return new CONTRATO404TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos), // Datos Contrato Investigación  
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 405
        /// </summary>
        private CONTRATO405TYPE Contrato405Xml(ContratoTrabajoDto datos)
        {
            // This type has no temp-agency section, unlike most types in this group.
            return new CONTRATO405TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 406
        /// </summary>
        private CONTRATO406TYPE Contrato406Xml(ContratoTrabajoDto datos)
        {
            // This type carries only the common employer, worker, general and benefits sections,
            // plus the basic copy and free-use sections.
            return new CONTRATO406TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato  
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 407
        /// </summary>
        private CONTRATO407TYPE Contrato407Xml(ContratoTrabajoDto datos)
        {
            // Like the 406 type, with the temp-agency section added.
            return new CONTRATO407TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato  
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 409
        /// </summary>
        private CONTRATO409TYPE Contrato409Xml(ContratoTrabajoDto datos)
        {
            // Its sections are the same as the 407 type.
            return new CONTRATO409TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato 
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 410
        /// </summary>
        private CONTRATO410TYPE Contrato410Xml(ContratoTrabajoDto datos)
        {
            // This is the only type here with a substitution section, for the contract replacing
            // another worker. It also carries RDL 13/2020.
            return new CONTRATO410TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOS_CONTRATO_SUSTITUCION = GetDatosContratoSustitucion(datos), // Datos Contrato Sustitucion
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal 
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_RDL_13_2020 = GetDatosRDL132020(datos), //Datos RDL 13/2020
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 412
        /// </summary>
        private CONTRATO412TYPE Contrato412Xml(ContratoTrabajoDto datos)
        {
            // It carries the traineeship section, whose generated property name
            // DATOSCONTRATOPRACTICAS has no underscores, unlike the other sections.
            return new CONTRATO412TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos), // Datos Contrato Practicas
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos), // Datos Contrato Investigación  
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 413
        /// </summary>
        private CONTRATO413TYPE Contrato413Xml(ContratoTrabajoDto datos)
        {
            // Its sections are the same as the 407 and 409 types.
            return new CONTRATO413TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato 
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos), // Datos Prestaciones 
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }


        /// <summary>
        /// Creamos 420
        /// </summary>
        private CONTRATO420TYPE Contrato420Xml(ContratoTrabajoDto datos)
        {
            // It extends the 412 sections with RDL 4/2013 and the additional provision 20
            // reduction, which this type alone carries.
            return new CONTRATO420TYPE()
            {
                DATOS_EMPRESA = GetDatosEmpresa(datos), // Datos Empresa
                DATOS_TRABAJADOR = GetDatosTrabajador(datos), // Datos Trabajador            
                DATOS_GENERALES_CONTRATO = GetDatosGeneralesContrato(datos), // Datos Generales Contrato    
                DATOS_PRESTACIONES = GetDatosPrestaciones(datos),
                DATOSCONTRATOPRACTICAS = GetDatosContratoPracticas(datos), // Datos Contrato Practicas
                DATOS_ET_CO_TE = GetDatosETCOTE(datos), // Datos Contrato Temporal
                DATOS_CONTRATO_INVESTIGACION = GetDatosContratoInvestigacion(datos), // Datos Contrato Investigación  
                PROG_EMPLEO_PUBLICO = GetDatosProgEmpleoPublico(datos), // Datos Programa Empleo Publico  
                DATOS_ETT = GetDatosETT(datos), // Datos ETT
                DATOS_RDL_4_2013 = GetDatosRDL42013(datos), //Datos RDL 4/2013
                REDUCCION_D_A_20 = GetReduccionDA20(datos), //Datos Reducción d.a. 20
                DATOS_COMUNICA_COPIA_BASICA = GetDatosComunicaCopiaBasica(datos), // Datos Copia Basica
                DATOS_USOLIBRE_EMPRESA = GetDatosUsoLibreEmpresa(datos) // Datos Uso Libre Empresa
            };
        }
#endregion
    }
}
