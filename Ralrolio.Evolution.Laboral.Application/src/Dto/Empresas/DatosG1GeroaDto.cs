/*
 * Bundles company and pension plan data: contribution account code, fiscal address, town,
 * postcode, company name, tax id, plan and sector codes, worker and company contributions, and
 * signature bytes. Its setters are internal, so only code in this assembly fills it, while the
 * DataMember attributes let the serializer carry every value.
 */
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    [DataContract]
    public class DatosG1GeroaDto
    {
        [DataMember]
        public string CodigoCuentaCotizacion { get; internal set; }
        [DataMember]
        public string DomicilioFiscal { get; internal set; }
        [DataMember]
        public string Poblacion { get; internal set; }
        [DataMember]
        public string CodigoPostal { get; internal set; }
        [DataMember]
        public string RazonSocial { get; internal set; }
        [DataMember]
        public string CodigoEmpresaPlan { get; internal set; }
        [DataMember]
        public string NifCif { get; internal set; }
        [DataMember]
        public string CodigoSector { get; internal set; }
        [DataMember]
        public decimal AportacionTrabajadores { get; internal set; }
        [DataMember]
        public decimal AportacionEmpresa { get; internal set; }
        /// <summary>
        /// Raw bytes held as an array reference, with no length or format check here.
        /// </summary>
        [DataMember]
        public byte[] FirmaEmpresa { get; internal set; }
    }
}
