/*
 * Gathers into one serializable object a worker's identity and contact data, the employer's name,
 * address and contribution account code, contract dates and working-time figures, special hiring
 * situations, strike and leave flags, and a signature image. It has no base class and no logic.
 * The parameterless constructor leaves every property at its default. The internal setters mean
 * only code in this assembly fills the object in, while other assemblies only read it.
 */
using Ralrolio.Evolution.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using System;
using System.Runtime.Serialization;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Certificados
{
    /// <summary>
    /// Opt-in contract: only members marked DataMember are serialized, and every property below is
    /// marked, so a new property without the attribute stays out of the payload.
    /// </summary>
    [DataContract]

    public class DatosTA2SDto
    {
        public DatosTA2SDto()
        {

        }

        /// <summary>
        /// Plain ints, so an unset id reads as 0 rather than null.
        /// </summary>
        [DataMember] public int TrabajadorId { get; internal set; }
        [DataMember] public int FichaId { get; internal set; }        
        [DataMember] public string Apellido { get; internal set; }
        [DataMember] public string SegundoApellido { get; internal set; }
        [DataMember] public string Nombre { get; internal set; }
        [DataMember] public string NAF { get; internal set; }
        /// <summary>
        /// Nullable, so a date or choice that was never assigned serializes as null rather than a
        /// default value.
        /// </summary>
        [DataMember] public DateTime? FechaNacimiento { get; internal set; }
        /// <summary>
        /// Non-nullable, so it reads 0 until assigned.
        /// </summary>
        [DataMember] public decimal PorcentajeMinusvaliaTrabajador { get; internal set; }
        [DataMember] public TipoDocumentoNifEnum? TipoDocumento { get; internal set; }
        [DataMember] public string NifCif { get; internal set; }
        [DataMember] public string Domicilio { get; internal set; }
        [DataMember] public string Email { get; internal set; }
        [DataMember] public string Movil { get; internal set; }
        [DataMember] public DateTime? FechaBaja { get; internal set; }
        [DataMember] public TipoCausaBajaCendarEnum? TipoCausaBajaCendar { get; internal set; }
        /// <summary>
        /// Nested DTOs such as this one and RegimenLaboral are held by reference and serialized as
        /// part of this object.
        /// </summary>
        [DataMember] public VariacionDiaYHoraDto VariacionInactividad { get; internal set; }
        [DataMember] public string NombreEmpresa { get; internal set; }
        [DataMember] public RegimenDto RegimenLaboral { get; internal set; }
        [DataMember] public string CodigoCuentaCotizacion { get; internal set; }
        [DataMember] public string DomicilioEmpresa { get; internal set; }
        [DataMember] public int? CodigoContrato { get; internal set; }
        [DataMember] public DateTime? FechaAlta { get; internal set; }
        [DataMember] public DateTime? FechaFinVacacionesNoDisfrutadas { get; internal set; }
        [DataMember] public string RazonSocial { get; internal set; }
        [DataMember] public bool ExclusionCeseActividad { get; internal set; }
        [DataMember] public TipoRelacionLaboralCaracterEspecialDto SituacionDesempleoContratacionCaracterEspecial { get; internal set; }
        [DataMember] public int? Tarifa { get; internal set; }
        [DataMember] public string CodigoOcupacion { get; internal set; }
        [DataMember] public string CentroEmbarcacion { get; internal set; }
        [DataMember] public TipoSituacionDesempleoContratacion? SituacionDesempleoContratacion { get; internal set; }
        /// <summary>
        /// Like every bool here, false until assigned, with no separate unknown state.
        /// </summary>
        [DataMember] public bool MujerReincorporada { get; internal set; }
        [DataMember] public bool MujerSubrepresentada { get; internal set; }
        [DataMember] public bool IncapacitadoReadmitido { get; internal set; }
        [DataMember] public bool PrimerTrabajadorAutonomo { get; internal set; }
        [DataMember] public bool PerceptorRentaActivaInsercion { get; internal set; }
        /// <summary>
        /// Spelled out with its full namespace because
        /// Ralrolio.Evolution.Laboral.Domain.Entities.Maestros is not among this file's usings.
        /// </summary>
        [DataMember] public Ralrolio.Evolution.Laboral.Domain.Entities.Maestros.TiposituacionExclusionSocialEnum? TrabajadorEnSituacionExclusionsocial { get; internal set; }
        [DataMember] public bool TrabajadoraContratadaenlos24mesesPosterioresAlumbramiento { get; internal set; }
        /// <summary>
        /// Weekly and daily hours are decimals while yearly hours are an int, so a fractional
        /// yearly figure cannot be held.
        /// </summary>
        [DataMember] public decimal? HorasTrabajoSemana { get; internal set; }
        [DataMember] public decimal? HorasTrabajoDia { get; internal set; }
        [DataMember] public int? HorasTrabajoAnyo { get; internal set; }
        [DataMember] public decimal? CoeficienteTiempoParcial { get; internal set; }
        [DataMember] public string NAFTrabajadorSustituido { get; internal set; }
        [DataMember] public TipoCausaContratoSustitucion? CausaContratoSustitucion { get; internal set; }
        [DataMember] public string CodigoConvenioSeguridadSocial { get; internal set; }
        [DataMember] public bool ContratoDeRelevo { get; internal set; }
        [DataMember] public TipoReduccionJornadaEnum? TipoReduccionJornada { get; internal set; }
        [DataMember] public bool ReduccionJornada { get; internal set; }

        [DataMember] public bool SituacionITMaternidad { get; internal set; }
        [DataMember] public bool SituacionHuelga { get; internal set; }
        [DataMember] public bool SituacionHuelgaParcial { get; internal set; }
        [DataMember] public bool EsSistemaEspecialFrutasHortalizasConservasVegetales { get; internal set; }
        /// <summary>
        /// Raw bytes; the getter hands out the same array, so a caller that writes into it changes
        /// this object's data.
        /// </summary>
        [DataMember] public byte[] FirmaEmpresa { get; internal set; }
    }
}
