using System;
using Ralrolio.Core.Application.Dto;
using FileHelpers;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using AutoMapper;
using Ralrolio.Core.Domain;
using Ralrolio.Evolution.Laboral.Domain.Entities;
using Ralrolio.Evolution.Domain;
using Ralrolio.Evolution.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Siltra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Siltra.FIE
{
    /// <summary>
    /// The widths add up to 80 characters (3+4+2+9+1+3+14+2+4+2+9+13+3+11). ExactLength rejects any
    /// line of a different length, and columns follow declaration order.
    /// </summary>
    [FixedLengthRecord(FixedMode.ExactLength)]
    public class IdentificacionEmpresaDto
    {
        [FieldFixedLength(3)]
        public string CabeceraSegmento {
            get;
            set;
        }  //Siempre EPE

        /// <summary>
        /// Código Enumerado Integer O/B Identificación de la Cuenta de Cotización Régimen y subrégimen de la Seguridad Social
        /// </summary>
        [FieldFixedLength(4)]
        [FieldConverter(typeof(EnumFileConverter<T2Enum>))]
        public T2Enum RegimenSeguridadSocial {
            get;
            set;
        }

        /// <summary>
        /// Código Integer O/B Identificación de la Cuenta de Cotización Código de provincia que figura en el CCC 
        // Se obtienen los dos últimos dígitos
        /// </summary>
        [FieldFixedLength(2)]
        public int? Provincia {
            get;
            set;
        }

        /// <summary>
        /// Código String O/B Identificación de la Cuenta de Cotización Número de la cuenta de cotización
        /// </summary>
        [FieldFixedLength(9)]
        public int? Numero {
            get;
            set;
        }


        /// <summary>
        /// These enum properties are nullable, so a blank value here can be represented as null.
        /// </summary>
        [FieldFixedLength(1)]
        [FieldConverter(typeof(EnumFileConverter<T3Enum>))]
        public T3Enum? TipoIdentificacion {
            get;
            set;
        }

        /// <summary>
        /// Código Enumerado Código de País del titular
        /// </summary>
        [FieldFixedLength(3)]
        [FieldConverter(typeof(EnumFileConverter<T12Enum>))]
        public T12Enum? Pais {
            get;
            set;
        }

        /// <summary>
        /// Código String CIF o NIF del empresario 
        /// </summary>
        [FieldFixedLength(14)]
        public string NumeroIdentificacionEmpresario {
            get;
            set;
        }

        /// <summary>
        /// Código String F18 (CCC00) E7 (consultar especificaciones)
        /// </summary>
        [FieldFixedLength(2)]
        public string CalificadorCodigoEmpresario {
            get;
            set;
        }

        /// <summary>
        /// Código Enumerado Integer ODependiendo de si el titular es empresario autónomo o no
        /// Identificación de la Cuenta de Cotización asociada a la principal, 
        /// en su caso, Régimen y subrégimen de la Seguridad Social.
        /// </summary>
        [FieldFixedLength(4)]
        [FieldConverter(typeof(EnumFileConverter<T2Enum>))]
        public T2Enum? RegimenSeguridadSocialPrincipal {
            get;
            set;
        }

        /// <summary>
        /// Código Integer O / B Identificación de la Cuenta de Cotización asociada a la principal, en su caso, 
        /// Código de provincia que figura en el CCC
        /// </summary>
        [FieldFixedLength(2)]
        public int? ProvinciaPrincipal {
            get;
            set;
        }

        /// <summary>
        /// Código String O / B Identificación de la Cuenta de Cotización asociada a la principal, en su caso,
        /// Número de la cuenta de cotización.
        /// </summary>
        [FieldFixedLength(9)]
        public int? NumeroPrincipal {
            get;
            set;
        }

        /// <summary>
        /// Reservado para usos futuros
        /// </summary>
        [FieldFixedLength(13)]
        public string ReservadoRecaudacion {
            get;
            set;
        }

        /// <summary>
        /// Reservado para usos futuros
        /// </summary>
        [FieldFixedLength(3)]
        public string ReservadoAfiliacion {
            get;
            set;
        }

        /// <summary>
        /// Reservado para usos futuros
        /// </summary>
        [FieldFixedLength(11)]
        public string Reservado {
            get;
            set;
        }

        /// <summary>
        /// Builds a readable multi-line summary for display. Each nullable enum is checked with
        /// HasValue before GetDescription is called, and empty text is printed when it is null. The
        /// nullable ints go through SafeString. The non-nullable RegimenSeguridadSocial is
        /// described directly. There is no trailing newline after the last line.
        /// </summary>
        public override string ToString()
        {
            string resultado = string.Empty;
            resultado = resultado + "Código de Cuenta de Cotización a la SS:" + Environment.NewLine;
            resultado = resultado + "   Régimen de la SS: " + RegimenSeguridadSocial.GetDescription() + Environment.NewLine;
            resultado = resultado + "   Provincia: " + Provincia.SafeString() + Environment.NewLine;
            resultado = resultado + "   Número: " + Numero.SafeString() + Environment.NewLine;
            resultado = resultado + "Código de empresario:" + Environment.NewLine;
            resultado = resultado + "   Tipo de identificación: " + (TipoIdentificacion.HasValue ? TipoIdentificacion.GetDescription() : string.Empty) + Environment.NewLine;
            resultado = resultado + "   País: " + (Pais.HasValue ? Pais.GetDescription() : string.Empty) + Environment.NewLine;
            resultado = resultado + "   Número de ident. del empresario: " + NumeroIdentificacionEmpresario + Environment.NewLine;
            resultado = resultado + "   Calificador de cód. de empresario: " + CalificadorCodigoEmpresario + Environment.NewLine;
            resultado = resultado + "Código de Cuenta de Cotización Principal:" + Environment.NewLine;
            resultado = resultado + "   Régimen de la SS: " + (RegimenSeguridadSocialPrincipal.HasValue ? RegimenSeguridadSocialPrincipal.GetDescription() : string.Empty) + Environment.NewLine;
            resultado = resultado + "   Provincia: " + ProvinciaPrincipal.SafeString() + Environment.NewLine;
            resultado = resultado + "   Número: " + NumeroPrincipal.SafeString();
            return resultado;
        }
    }
}
