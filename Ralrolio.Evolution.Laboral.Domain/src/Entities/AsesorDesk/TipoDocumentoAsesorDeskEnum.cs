/*
 * Enumerates document kinds as a data-contract enum with explicit values 0 to 14; members 0 to 11
 * also carry a Spanish display string through the Value attribute.
 */
using Ralrolio.Core.Infraestructure.Utils.DataAnnotations;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Domain.Entities.AsesorDesk
{
    [DataContract]
    public enum TipoDocumentoAsesorDeskEnum : int
    {
        [Value("Seguros Sociales")]
        [EnumMember]
        SegurosSociales = 0,
        [Value("Retenciones")]
        [EnumMember]
        Retenciones = 1,
        [Value("Contratos")]
        [EnumMember]
        Contratos = 2,
        [Value("Resúmenes de Nómina")]
        [EnumMember]
        ResumenNomina = 3,
        /// <summary>
        /// The Value text here does not repeat the member name, so a search by one will not find
        /// the other.
        /// </summary>
        [Value("Costes de Empresa")]
        [EnumMember]
        DetalleNomina = 4,
        [Value("Cuadro de Conceptos Salariales")]
        [EnumMember]
        CuadroConceptosSalariales = 5,
        [Value("Nóminas")]
        [EnumMember]
        Nominas = 6,
        [Value("Certificados de retención")]
        [EnumMember]
        CertificadoDeRetencion = 7,
        [Value("Finiquitos")]
        [EnumMember]
        Finiquitos = 8,
        [Value("Atrasos")]
        [EnumMember]
        Atrasos = 9,
        [Value("Bonus")]
        [EnumMember]
        Bonus = 10,
        [Value("Registro retributivo")]
        [EnumMember]
        RegistroRetributivo = 11,
        /// <summary>
        /// From here to the end, members 12 to 14 carry no Value attribute, only EnumMember.
        /// </summary>
        [EnumMember]
        Calculos = 12,
        [EnumMember]
        Factura = 13,
        [EnumMember]
        ModeloIRPF = 14,
        // The names the declaration and RLC readers give a printed tax form and a received settlement.
    }
}
