// Client of the asesorDESK portal web service (SOAP over HTTP); its address is the appSetting AsesorDeskUrl, this machine unless set.
namespace Ralrolio.Evolution.Laboral.Application.WSLaboralPruebas
{
    using System.Data;
    using System.Web.Services;
    using System.Web.Services.Description;
    using System.Web.Services.Protocols;
    using Ralrolio.Core.Infraestructure.CrossCutting.Configuration;

    /// <summary>
    /// The payroll operations of the advisors' portal: firm state, clients, centres, agreements,
    /// concepts, workers, documents and the variable incidents of a month.
    /// </summary>
    [WebServiceBinding(Name = "wsLaboralSoap", Namespace = ServiceNamespace)]
    public class wsLaboral : SoapHttpClientProtocol
    {
        /// <summary>
        /// Public, so other code can read the same appSettings key; renaming it changes which
        /// setting the constructor reads.
        /// </summary>
        public const string UrlKey = "AsesorDeskUrl";

        /// <summary>
        /// Serves as the binding namespace, the request and response namespace, and the prefix of
        /// every SOAPAction. It must equal the server's namespace, or every call fails at once.
        /// </summary>
        private const string ServiceNamespace = "http://tempuri.org/";

        /// <summary>
        /// Used only when ConfigManager.GetValue returns null; any other value it returns becomes
        /// Url unchanged.
        /// </summary>
        private const string LocalUrl = "http://localhost:8735/asesordesk/wsLaboral.asmx";

        /// <summary>
        /// Url is fixed when the proxy is built, but callers may still reassign it on an instance
        /// before invoking.
        /// </summary>
        public wsLaboral()
        {
            Url = ConfigManager.GetValue(UrlKey) ?? LocalUrl;
        }

        /// <summary>
        /// Every method follows this pattern. The string given to Invoke must equal the C# method
        /// name, because SoapHttpClientProtocol looks the method up by that name. The object array
        /// must list the arguments in parameter order. In wrapped literal style the parameter names
        /// become XML element names, so renaming a parameter changes the message. Index 0 of the
        /// returned array is the operation's return value, and a SOAP fault surfaces as an
        /// exception from Invoke.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Asesoria_Estado", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Asesoria_Estado(string cifAsesoria)
        {
            return (string)Invoke("Asesoria_Estado", new object[] { cifAsesoria })[0];
        }

        /// <summary>
        /// A DataTable crosses the wire with its schema, and XML serialization refuses a DataTable
        /// whose TableName is not set, so callers must name the table they send.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Empleado_Grabar", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable Empleado_Grabar(DataTable empleados)
        {
            return (DataTable)Invoke("Empleado_Grabar", new object[] { empleados })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "Documentos_ListaTipos", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable Documentos_ListaTipos(string cifAsesoria, int idTipo)
        {
            return (DataTable)Invoke("Documentos_ListaTipos", new object[] { cifAsesoria, idTipo })[0];
        }

        /// <summary>
        /// The file bytes are written into the message as base64. The whole file is held in memory
        /// and sent in a single request.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Documentos_NuevoLaboralEmpleado", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Documentos_NuevoLaboralEmpleado(string cifAsesoria, string cifCliente, string titulo, string nombreFichero, string extension, byte[] fichero,
            int idTipo, string ejercicio, string periodo, int idEmpleado)
        {
            return (string)Invoke("Documentos_NuevoLaboralEmpleado", new object[] { cifAsesoria, cifCliente, titulo, nombreFichero, extension, fichero, idTipo, ejercicio, periodo, idEmpleado })[0];
        }

        /// <summary>
        /// Same shape as the employee upload except the last argument: codigoCentro, a string,
        /// instead of idEmpleado, an int.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Documentos_NuevoLaboralEmpresa", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Documentos_NuevoLaboralEmpresa(string cifAsesoria, string cifCliente, string titulo, string nombreFichero, string extension, byte[] fichero,
            int idTipo, string ejercicio, string periodo, string codigoCentro)
        {
            return (string)Invoke("Documentos_NuevoLaboralEmpresa", new object[] { cifAsesoria, cifCliente, titulo, nombreFichero, extension, fichero, idTipo, ejercicio, periodo, codigoCentro })[0];
        }

        /// <summary>
        /// Carries two files in one request, the compressed one and the PDF. The totals are double,
        /// so decimal amounts must be converted by the caller.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Documentos_NuevoLaboralEmpresaNominas", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Documentos_NuevoLaboralEmpresaNominas(string cifAsesoria, string cifCliente, string tituloComprimido, string nombreComprimido, byte[] comprimido,
            string tituloPdf, string nombrePdf, byte[] pdf, double liquidoTotal, double segurosSociales, string ejercicio, string periodo, string codigoCentro)
        {
            return (string)Invoke("Documentos_NuevoLaboralEmpresaNominas", new object[] { cifAsesoria, cifCliente, tituloComprimido, nombreComprimido, comprimido, tituloPdf, nombrePdf, pdf, liquidoTotal, segurosSociales, ejercicio, periodo, codigoCentro })[0];
        }

        /// <summary>
        /// Twenty positional arguments, several of them adjacent strings. A shift in the object
        /// array would put values under the wrong element without any type error.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Cliente_AltaCompleto", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Cliente_AltaCompleto(string codPrograma, string cifAsesoria, string cifCliente, string razonSocial, string email, string direccion, string codigoPostal,
            string poblacion, string provincia, string telefono, string movil, string fax, int idGrupo, string contacto, string cargo, string emailContacto,
            string telefonoContacto, string movilContacto, string usuario, string clave)
        {
            return (string)Invoke("Cliente_AltaCompleto", new object[] { codPrograma, cifAsesoria, cifCliente, razonSocial, email, direccion, codigoPostal, poblacion, provincia, telefono, movil, fax, idGrupo, contacto, cargo, emailContacto, telefonoContacto, movilContacto, usuario, clave })[0];
        }

        /// <summary>
        /// activo is sent as an int, not a bool, and Convenio_Grabar below uses the same
        /// convention.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "CentroTrabajo_Grabar", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string CentroTrabajo_Grabar(string cifAsesoria, string cifCliente, string codigoCentro, string nombreCentro, int activo)
        {
            return (string)Invoke("CentroTrabajo_Grabar", new object[] { cifAsesoria, cifCliente, codigoCentro, nombreCentro, activo })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "Convenio_Grabar", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Convenio_Grabar(string cifAsesoria, string cifCliente, string codigoConvenio, string nombreConvenio, int activo)
        {
            return (string)Invoke("Convenio_Grabar", new object[] { cifAsesoria, cifCliente, codigoConvenio, nombreConvenio, activo })[0];
        }

        /// <summary>
        /// Same DataTable-in, DataTable-out shape as Empleado_Grabar, with the same requirement
        /// that the table be named.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Concepto_Grabar", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable Concepto_Grabar(DataTable conceptos)
        {
            return (DataTable)Invoke("Concepto_Grabar", new object[] { conceptos })[0];
        }

        /// <summary>
        /// Cliente_Lista and Cliente_Datos take the same single argument and differ only in the
        /// operation they call.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Cliente_Lista", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable Cliente_Lista(string cifAsesoria)
        {
            return (DataTable)Invoke("Cliente_Lista", new object[] { cifAsesoria })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "Cliente_Datos", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable Cliente_Datos(string cifAsesoria)
        {
            return (DataTable)Invoke("Cliente_Datos", new object[] { cifAsesoria })[0];
        }

        /// <summary>
        /// Alta and Baja take identical arguments, so swapping the operation name string inverts
        /// the effect with no type error.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "Cliente_AltaPrograma", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Cliente_AltaPrograma(string codPrograma, string cifAsesoria, string cifCliente)
        {
            return (string)Invoke("Cliente_AltaPrograma", new object[] { codPrograma, cifAsesoria, cifCliente })[0];
        }

        [SoapDocumentMethod(ServiceNamespace + "Cliente_BajaPrograma", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string Cliente_BajaPrograma(string codPrograma, string cifAsesoria, string cifCliente)
        {
            return (string)Invoke("Cliente_BajaPrograma", new object[] { codPrograma, cifAsesoria, cifCliente })[0];
        }

        /// <summary>
        /// Month and year go as two separate ints rather than one date.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "VariablesIncidenciasMes_Lista", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public DataTable VariablesIncidenciasMes_Lista(string cifAsesoria, string cifCliente, int mes, int anyo)
        {
            return (DataTable)Invoke("VariablesIncidenciasMes_Lista", new object[] { cifAsesoria, cifCliente, mes, anyo })[0];
        }

        /// <summary>
        /// Takes a DataTable but returns a string, unlike VariablesIncidenciasMes_Lista, which
        /// returns a DataTable.
        /// </summary>
        [SoapDocumentMethod(ServiceNamespace + "VariablesIncidenciasMes_MarcarDescargado", RequestNamespace = ServiceNamespace, ResponseNamespace = ServiceNamespace, Use = SoapBindingUse.Literal, ParameterStyle = SoapParameterStyle.Wrapped)]
        public string VariablesIncidenciasMes_MarcarDescargado(DataTable descargas)
        {
            return (string)Invoke("VariablesIncidenciasMes_MarcarDescargado", new object[] { descargas })[0];
        }
    }
}
