/*
 * Enumerations for the AsesorDesk integration: public document categories whose Value attribute
 * holds the display label, and a set of message kinds internal to the assembly.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.AsesorDesk
{
    /// <summary>
    /// Numbers are explicit from 0 to 11, so reordering members keeps each numeric value stable.
    /// </summary>
    public enum TipoDocumentoAsesorDeskEnum
    {
        [Value("Seguros Sociales")]
        SegurosSociales = 0,
        [Value("Retenciones")]
        Retenciones = 1,
        [Value("Contratos")]
        Contratos = 2,
        [Value("Resúmenes de Nómina")]
        ResumenNomina = 3,
        /// <summary>
        /// The Value label and the member name differ here, and the attribute carries the label
        /// text.
        /// </summary>
        [Value("Costes de Empresa")]
        DetalleNomina = 4,
        [Value("Cuadro de Conceptos Salariales")]
        CuadroConceptosSalariales = 5,
        [Value("Nóminas")]
        Nominas = 6,
        [Value("Certificados de retención")]
        CertificadoDeRetencion = 7,
        [Value("Finiquitos")]
        Finiquitos = 8,
        [Value("Atrasos")]
        Atrasos = 9,
        [Value("Bonus")]
        Bonus = 10,
        [Value("Registro retributivo")]
        RegistroRetributivo = 11,
    }

    /// <summary>
    /// Has no access modifier, so it is internal. Values are implicit, 0 to 7, in declared order.
    /// </summary>
    enum TipoMensajeEnum
    {
        Trabajador,
        Empresa,
        Centro,
        Convenio,
        Concepto,
        DocumentoTrabajador,
        DocumentoEmpresa,
        ConceptosVariables,
    }
}
