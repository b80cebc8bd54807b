using Ralrolio.Core.Infraestructure.Utils;
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Ficheros
{
    /// <summary>
    /// Datos de trabajadores en DTO GEROA
    /// </summary>
    [DataContract]
    public class TrabajadorGeroraDto
    {
        /// <summary>
        /// Tipo de registro
        /// </summary>
        public string TipoRegistro { get { return "TRA"; } }

        /// <summary>
        /// NIF/CIF sin letra
        /// </summary>
        [DataMember]
        public string NifCifSinLetra { get; set; }

        /// <summary>
        /// Letra del NIF/CIF
        /// </summary>
        [DataMember]
        public string LetraNifCif { get; set; }

        /// <summary>
        /// NAF
        /// </summary>
        [DataMember]
        public string NAF { get; set; }

        /// <summary>
        /// Nombre trabajador
        /// </summary>
        [DataMember]
        public string Nombre { get; set; }

        /// <summary>
        /// Apellidos trabajador
        /// </summary>
        [DataMember]
        public string Apellidos { get; set; }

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
        /// Número de la calle
        /// </summary>
        [DataMember]
        public string NumeroCalle { get; set; }


        /// <summary>
        /// Piso y puerta
        /// </summary>
        [DataMember]
        public string PisoPuerta { get; set; }

        /// <summary>
        /// Código Postal
        /// </summary>
        [DataMember]
        public string CodigoPostal { get; set; }

        /// <summary>
        /// Población
        /// </summary>
        [DataMember]
        public string Poblacion { get; set; }

        /// <summary>
        /// Fecha de nacimiento
        /// </summary>
        [DataMember]
        public DateTime FechaNacimiento { get; set; }

        /// <summary>
        /// Sexo trabajador
        /// </summary>
        [DataMember]
        public string Sexo { get; set; }

        /// <summary>
        /// Estado civil
        /// </summary>
        [DataMember]
        public string EstadoCivil { get; set; }

        /// <summary>
        /// Código de discapacitado
        /// </summary>
        [DataMember]
        public string Discapacitado { get; set; }

        /// <summary>
        /// País
        /// </summary>
        [DataMember]
        public string Pais { get; set; }

        /// <summary>
        /// Reservado
        /// </summary>
        public string Reservado
        {
            // 174 blanks close the TRA record.
            get { return string.Empty.PadRight(174); }
        }


        /// <summary>
        /// Retorna la representación en cadena de este elemento
        /// </summary>
        /// <returns>Representación en cadena de este elemento</returns>
        public override string ToString()
        {
            // Fixed-width TRA record: 337 characters plus the length of NifCifSinLetra, which is
            // appended unpadded, and of the birth date as ValorSiltra formats it. The fixed 337 is
            // 3 type, 1 letter, 12 NAF, 20 name, 40 surnames, 2, 40, 5, 10, 5, 20 town, 1 sex, 1
            // civil status, 1 disability, 2 country and 174 reserved. Poblacion is the only field
            // cut to its width; any other over-long value shifts the fields after it. An empty
            // letter becomes one space, a null or empty EstadoCivil becomes "X", and Pais is
            // zero-padded, so "7" gives "07".
            return TipoRegistro 
                + NifCifSinLetra + LetraNifCif.Safe().PadLeft(1) 
                + NAF.Safe().PadRight(12)
                + Nombre.Safe().PadRight(20)
                + Apellidos.Safe().PadRight(40)
                + SiglaDomicilio.Safe().PadRight(2)
                + Domicilio.Safe().PadRight(40)
                + NumeroCalle.Safe().PadRight(5)
                + PisoPuerta.Safe().PadRight(10)
                + CodigoPostal.Safe().PadRight(5)
                + Poblacion.Safe().PadRight(20).SubstringSafe(0,20)
                + FechaNacimiento.ValorSiltra()
                + Sexo.Safe().PadRight(1)
                + (string.IsNullOrEmpty(EstadoCivil) ? "X" : EstadoCivil.Safe().PadRight(1))
                + Discapacitado.Safe().PadRight(1)
                + Pais.Safe().PadLeft(2, '0')
                + Reservado;
        }
    }
}
