using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Entities.Ficheros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// DTO de Registro de Empresa en GEROA
    /// </summary>
    [DataContract]
    public class EmpresaGeroaDto
    {
        /// <summary>
        /// Tipo de registro
        /// </summary>
        public string TipoRegistro { get { return "EMP"; } }



        /// <summary>
        /// NIF/CIF
        /// </summary>
        [DataMember]
        public string NifCif { get; set; }

        /// <summary>
        /// Número en la seguridad social
        /// </summary>
        [DataMember]
        public string NumeroSeguridadSocial { get; set; }

        /// <summary>
        /// Número en la seguridad social
        /// </summary>
        public string NumeroSeguridadSocialGeroa
        {
            get
            {
                // The field is 12 characters wide whenever the number fits; a null or empty number
                // becomes 12 spaces.
                if (string.IsNullOrEmpty(NumeroSeguridadSocial))
                    return string.Empty.PadLeft(12);
                else
                {
                    string dato = string.Empty;
                    // An 11-character number gets a space after its first two characters to make
                    // 12, so "28123456789" becomes "28 123456789". Any other length is zero-padded
                    // on the left to 12, so "1234" gives "000000001234"; longer values are not
                    // cut.
                    if (NumeroSeguridadSocial.Length == 11)
                        dato = NumeroSeguridadSocial.SubstringSafe(0, 2) + " " + NumeroSeguridadSocial.SubstringSafe(2, 7) + NumeroSeguridadSocial.SubstringSafe(9, 2);
                    else
                        dato = NumeroSeguridadSocial.PadLeft(12, '0');
                    return dato;
                }
            }
        }

        /// <summary>
        /// Sector o Régimen general
        /// </summary>
        [DataMember]
        public string Sector { get; set; }

        /// <summary>
        /// Razón social
        /// </summary>
        [DataMember]
        public string RazonSocial { get; set; }

        /// <summary>
        /// Sigla del domicilio
        /// </summary>
        [DataMember]
        public string SiglaDomicilio { get; set; }

        /// <summary>
        /// Domicilio
        /// </summary>
        [DataMember]
        public string Domicilio { get; set; }

        /// <summary>
        /// Número
        /// </summary>
        [DataMember]
        public string NumeroCalle { get; set; }

        /// <summary>
        /// Piso y puerta
        /// </summary>
        [DataMember]
        public string PisoPuerta { get; set; }

        /// <summary>
        /// Código postal
        /// </summary>
        [DataMember]
        public string CodigoPostal { get; set; }
        /// <summary>
        /// Población
        /// </summary>
        [DataMember]
        public string Poblacion { get; set; }

        /// <summary>
        /// Persona de contacto
        /// </summary>
        [DataMember]
        public string PersonaContacto { get; set; }

        /// <summary>
        /// Teléfono
        /// </summary>
        [DataMember]
        public string Telefono { get; set; }

        /// <summary>
        /// Fax
        /// </summary>
        [DataMember]
        public string Fax { get; set; }

        /// <summary>
        /// Porcentaje de aportación empresa
        /// </summary>
        [DataMember]
        public decimal PorcentajeAportacionEmpresa { get; set; }

        /// <summary>
        /// Porcentaje de aportación trabajador
        /// </summary>
        [DataMember]
        public decimal PorcentajeAportacionTrabajador { get; set; }

        /// <summary>
        /// Código de empresa
        /// </summary>
        [DataMember]
        public string CodigoEmpresa { get; set; }

        /// <summary>
        /// Código de divisa
        /// </summary>
        [DataMember]
        public string CodigoMoneda { get; set; }

        /// <summary>
        /// Porcentaje aportación empresa discapacitado
        /// </summary>
        [DataMember]
        public decimal PorcentajeAportacionEmpresaDiscapacitado { get; set; }

        /// <summary>
        /// Porcentaje aportación trabajador discapacitado
        /// </summary>
        [DataMember]
        public decimal PorcentajeAportacionTrabajadorDiscapacitado { get; set; }

        /// <summary>
        /// Email
        /// </summary>
        [DataMember]
        public string Email { get; set; }


        /// <summary>
        /// Retorna la representación en cadena de este elemento
        /// </summary>
        /// <returns>Representación en cadena de este elemento</returns>
        public override string ToString()
        {
            // Fixed-width EMP record of 355 characters when every value fits: 3 type, 10 NIF, 12
            // social security, 3 sector, 40 name, 2 abbreviation, 40 street, 5 number, 10 floor, 5
            // postcode, 20 town, 50 contact, 15 phone, 15 fax, 5 and 5 percentages, 3 company
            // code, 2 currency, 5 and 5 disability percentages, 100 email. PadRight only pads, so
            // a longer value shifts every later field; only the currency is cut to 2. Percentages
            // use ValorSiltra with 3 and then left zero padding to 5.
            return TipoRegistro + NifCif.Safe().PadRight(10) + NumeroSeguridadSocialGeroa + Sector.Safe().PadRight(3) + RazonSocial.Safe().PadRight(40) + SiglaDomicilio.Safe().PadRight(2) + Domicilio.Safe().PadRight(40) + NumeroCalle.Safe().PadRight(5)
                + PisoPuerta.Safe().PadRight(10) + CodigoPostal.Safe().PadRight(5) + Poblacion.Safe().PadRight(20) + PersonaContacto.Safe().PadRight(50) + Telefono.Safe().PadRight(15) + Fax.Safe().PadRight(15) + PorcentajeAportacionEmpresa.ValorSiltra(3).PadLeft(5, '0') + PorcentajeAportacionTrabajador.ValorSiltra(3).PadLeft(5, '0') + CodigoEmpresa.Safe().PadRight(3)
                + CodigoMoneda.Safe().PadRight(2).Substring(0, 2) + PorcentajeAportacionEmpresaDiscapacitado.ValorSiltra(3).PadLeft(5, '0') + PorcentajeAportacionTrabajadorDiscapacitado.ValorSiltra(3).PadLeft(5, '0') + Email.Safe().PadRight(100);
        }
    }
}
