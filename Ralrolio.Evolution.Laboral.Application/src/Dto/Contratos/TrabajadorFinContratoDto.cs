/*
 * Holds the values for one worker's end-of-contract letter as plain auto-properties: the worker,
 * the company, the centre and the contract. Unlike the mapped DTOs beside it, it has no MapFrom
 * attribute and no change notification. Each value is set directly, and bound views are not told
 * of later edits.
 */
using System;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Datos de un trabajador, su empresa y su contrato para la carta de notificación de fin de
    /// contrato.
    /// </summary>
    public class TrabajadorFinContratoDto : BaseDto
    {
        public int FichaId { get; set; }

        public string NombreCompleto { get; set; }

        public string NIF { get; set; }

        public string NAF { get; set; }

        /// <summary>
        /// Nullable, so an unknown birth date stays null while the non-nullable contract dates
        /// below read DateTime.MinValue when unset.
        /// </summary>
        public DateTime? FechaNacimiento { get; set; }

        public string Nacionalidad { get; set; }

        public string Domicilio { get; set; }

        public string Poblacion { get; set; }

        public string Provincia { get; set; }

        public string EmpresaNombre { get; set; }

        public string EmpresaNifCif { get; set; }

        public string EmpresaDomicilio { get; set; }

        public string EmpresaPais { get; set; }

        public string EmpresaPoblacion { get; set; }

        public string EmpresaCodigoPostal { get; set; }

        public string EmpresaProvincia { get; set; }

        public FileDto FirmaEmpresa { get; set; }

        public string Ccc { get; set; }

        public RegimenDto Regimen { get; set; }

        public string CentroDomicilio { get; set; }

        public string CentroPais { get; set; }

        public string CentroPoblacion { get; set; }

        public string OficinaInem { get; set; }

        public TipoContrato TipoContrato { get; set; }

        /// <summary>
        /// A number beside the text fields DescripcionContrato and ModalidadContrato; it reads 0
        /// when unset.
        /// </summary>
        public int CodigoContrato { get; set; }

        public string DescripcionContrato { get; set; }

        public string ModalidadContrato { get; set; }

        public DateTime FechaAntiguedad { get; set; }

        public DateTime FechaInicioContrato { get; set; }

        public DateTime FechaFinContrato { get; set; }

        public string MotivoFinContrato { get; set; }

        public string TextoNotificacionFinContrato { get; set; }
    }
}
