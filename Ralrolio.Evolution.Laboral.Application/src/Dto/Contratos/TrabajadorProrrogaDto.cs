/*
 * Holds the values for one worker's contract extension as plain auto-properties: the worker, the
 * company and its representative, the worker's representative, the centre, the contract and the
 * extension. Several facts appear twice, once as text and once as a code or DTO, such as
 * EmpresaPais and PaisEmpresa or Nacionalidad and NacionalidadCodigo. Nothing here keeps the pairs
 * in step, so each form must be set for whoever reads it. No property raises change notification.
 */
using System;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Contratos
{
    /// <summary>
    /// Datos de un trabajador, su empresa, su centro y la prórroga de su contrato para el documento y la
    /// comunicación de la prórroga.
    /// </summary>
    public class TrabajadorProrrogaDto : BaseDto
    {
        /// <summary>
        /// NombreCompleto is stored apart from Nombre and the two apellidos, and it is not built
        /// from them here.
        /// </summary>
        public string NombreCompleto { get; set; }

        public string Nombre { get; set; }

        public string PrimerApellido { get; set; }

        public string SegundoApellido { get; set; }

        public string NIF { get; set; }

        public string NAF { get; set; }

        public DateTime? FechaNacimiento { get; set; }

        public string Nacionalidad { get; set; }

        public string NacionalidadCodigo { get; set; }

        public string Domicilio { get; set; }

        public string Poblacion { get; set; }

        public string PoblacionCodigo { get; set; }

        /// <summary>
        /// Null means no training level has been set.
        /// </summary>
        public TipoNivelFormativo? NivelFormativo { get; set; }

        public string EmpresaNombre { get; set; }

        /// <summary>
        /// Set separately from EmpresaNombre, just as DomicilioSocialEmpresa is set separately from
        /// EmpresaDomicilio.
        /// </summary>
        public string RazonSocialEmpresa { get; set; }

        public string EmpresaNifCif { get; set; }

        public string EmpresaDomicilio { get; set; }

        public string DomicilioSocialEmpresa { get; set; }

        public string EmpresaPais { get; set; }

        public PaisDto PaisEmpresa { get; set; }

        public string EmpresaPoblacion { get; set; }

        public PoblacionDto PoblacionEmpresa { get; set; }

        public string EmpresaCodigoPostal { get; set; }

        public string CodigoPostalEmpresa { get; set; }

        public FileDto FirmaEmpresa { get; set; }

        public string NombreRepresentanteEmpresa { get; set; }

        public string NifRepresentanteEmpresa { get; set; }

        public string CargoRepresentanteEmpresa { get; set; }

        public string NombreRepresentanteTrabajador { get; set; }

        public string NifRepresentanteTrabajador { get; set; }

        public string CargoRepresentanteTrabajador { get; set; }

        public string Ccc { get; set; }

        public RegimenDto Regimen { get; set; }

        public string CentroDomicilio { get; set; }

        public string CentroPais { get; set; }

        public string CentroPoblacion { get; set; }

        public PaisDto NacionalidadCentroTrabajo { get; set; }

        public PoblacionDto PoblacionCentroTrabajo { get; set; }

        public LineaCodigoCNAEDto ActividadEconomica { get; set; }

        public string ServicioPublicoEmpleo { get; set; }

        public string ServicioPublicoEmpleoCentro { get; set; }

        public TipoContrato TipoContrato { get; set; }

        public string DescripcionContrato { get; set; }

        public string ClaveContratacion { get; set; }

        public DateTime FechaInicioContrato { get; set; }

        /// <summary>
        /// Nullable, unlike Dias and Meses, which read 0 when unset, so a missing duration stays
        /// distinct from a zero one.
        /// </summary>
        public int? DuracionContrato { get; set; }

        public int Dias { get; set; }

        public int Meses { get; set; }

        /// <summary>
        /// These four flags read false until set.
        /// </summary>
        public bool IndicadorConvenioColectivo { get; set; }

        public bool IndicadorDiscontinuidad { get; set; }

        public bool IndicadorEmpresa { get; set; }

        public bool IndicadorAutorizacionDuracion { get; set; }

        /// <summary>
        /// Kept as text, so it cannot be added to or compared in numeric order.
        /// </summary>
        public string NumeroProrroga { get; set; }

        public int DuracionProrroga { get; set; }

        /// <summary>
        /// The extension dates are nullable while FechaInicioContrato is not. An unset extension
        /// start therefore reads null, but an unset contract start reads DateTime.MinValue.
        /// </summary>
        public DateTime? FechaInicioProrrogaContrato { get; set; }

        public DateTime? FechaVencimientoProrrogaContrato { get; set; }

        /// <summary>
        /// Accumulated time is split over two ints for months and days, and nothing here
        /// normalises, say, 40 days into months.
        /// </summary>
        public int TiempoAcumuladoMeses { get; set; }

        public int TiempoAcumuladoDias { get; set; }

        public string NumeroRegistro { get; set; }

        public DateTime? FechaRegistro { get; set; }
    }
}
