using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// Company data for the training form. Setters are internal, so code outside this assembly can
    /// only read the values; the serializer fills them through the DataMember attributes. Strings
    /// and FirmaEmpresa stay null and the numbers zero until set. NumeroTrabajadores and BCP are
    /// stored as given; nothing here derives them.
    /// </summary>
    [DataContract]
    public class DatosModeloFPHIBDto
    {
        /// <summary>
        /// Razón Social
        /// </summary>
        [DataMember]
        public string RazonSocial { get; internal set; }

        /// <summary>
        /// CódigoCNAE
        /// </summary>
        [DataMember]
        public string CodigoCNAE { get; internal set; }

        /// <summary>
        /// Mutua Accidente
        /// </summary>
        [DataMember]
        public string MutuaAccidente { get; internal set; }

        /// <summary>
        /// Domicilio fiscal
        /// </summary>
        [DataMember]
        public string DomicilioFiscal { get; internal set; }

        /// <summary>
        /// Localidad y CPPostal
        /// </summary>
        [DataMember]
        public string LocalidadCPPostal { get; internal set; }

        /// <summary>
        /// NifCifEmpresa
        /// </summary>
        [DataMember]
        public string NifCifEmpresa { get; internal set; }

        /// <summary>
        /// CCC
        /// </summary>
        [DataMember]
        public string CCC { get; internal set; }

        /// <summary>
        /// Número de trabajadores
        /// </summary>
        [DataMember]
        public int NumeroTrabajadores { get; internal set; }

        /// <summary>
        /// Base mensual de cotización del programa
        /// </summary>
        [DataMember]
        public decimal BCP { get; internal set; }

        /// <summary>
        /// FirmaEmpresa
        /// </summary>
        [DataMember]
        public byte[] FirmaEmpresa { get; internal set; }
    }
}
