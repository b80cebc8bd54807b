using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// DTO de aportaciones por trabajador en GEROA
    /// </summary>
    [DataContract]
    public class AportacionGeroaDto
    {
        /// <summary>
        /// Tipo de registro
        /// </summary>
        public string TipoRegistro { get { return "APO"; } }

        /// <summary>
        /// NIF de la empresa
        /// </summary>
        [DataMember]
        public string NifEmpresa { get; set; }

        /// <summary>
        /// Período de aportación
        /// </summary>
        [DataMember]
        public DateTime PeriodoAportacion { get; set; }

        /// <summary>
        /// Fecha de pago
        /// </summary>
        [DataMember]
        public DateTime FechaPago { get; set; }

        /// <summary>
        /// Nif del trabajador sin letra
        /// </summary>
        [DataMember]
        public string NifCifSinLetra { get; set; }

        /// <summary>
        /// Letra del NIF del trabajador
        /// </summary>
        [DataMember]
        public string LetraNifCif { get; set; }

        /// <summary>
        /// Grupo de cotización del trabajador
        /// </summary>
        [DataMember]
        public string GrupoCotizacion { get; set; }

        /// <summary>
        /// Base de cotización para S.S.
        /// </summary>
        [DataMember]
        public decimal BaseCotizacionSeguridadSocial { get; set; }

        /// <summary>
        /// Importe aportación empresa
        /// </summary>
        [DataMember]
        public decimal ImporteAportacionEmpresa { get; set; }

        /// <summary>
        /// Importe aportación trabajador
        /// </summary>
        [DataMember]
        public decimal ImporteAportacionTrabajador { get; set; }

        /// <summary>
        /// Reservado
        /// </summary>
        public string Reservado
        {
            // 270 blanks close the APO record.
            get { return string.Empty.PadRight(270); }
        }

        /// <summary>
        /// Retorna la representación en cadena de este elemento
        /// </summary>
        /// <returns>Representación en cadena de este elemento</returns>
        public override string ToString()
        {
            // Fixed-width APO record: 337 characters plus the unpadded NifCifSinLetra and the
            // payment date as ValorSiltra formats it. The fixed part is 3 type, 10 company NIF, 6
            // for the period as year and month, 1 letter, 2 contribution group, three 15-character
            // amounts and 270 reserved. The group is zero-padded, so "5" gives "05"; amounts use
            // ValorSiltra with 2 and left zero padding.
            return TipoRegistro
                + NifEmpresa.Safe().PadRight(10) 
                + PeriodoAportacion.ToString("yyyyMM")
                + FechaPago.ValorSiltra()
                + NifCifSinLetra 
                + LetraNifCif.Safe().PadLeft(1)
                + GrupoCotizacion.Safe().PadLeft(2, '0') 
                + BaseCotizacionSeguridadSocial.ValorSiltra(2).PadLeft(15, '0') 
                + ImporteAportacionEmpresa.ValorSiltra(2).PadLeft(15, '0') 
                + ImporteAportacionTrabajador.ValorSiltra(2).PadLeft(15, '0')
                + Reservado;
        }
    }
}
