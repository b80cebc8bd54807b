/*
 * Mutable data carrier, derived from BaseDto, that groups the inputs for a salary simulation:
 * annual gross pay and number of payments, personal and contract circumstances, dependant counts
 * and disability data. It holds no logic or validation of its own.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Irpf;
using Ralrolio.Evolution.Laboral.Domain.Enums.Contratos;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Irpf
{
    public class SimulacionSalarioDto : BaseDto
    {
        #region Datos clave
        public decimal SueldoBrutoAnual { get; set; }
        /// <summary>
        /// No range is enforced here, so zero or negative payment counts are stored as given.
        /// </summary>
        public int NumeroPagas { get; set; }
        #endregion

        #region Datos personales
        // Situación familiar
        public SituacionFamiliar SituacionFamiliar { get; set; }
        // Edad del colaborador
        public int Edad { get; set; }
        // Movilidad
        public TipoContratoLaboralEnum TipoContratoLaboral { get; set; }
        public bool MovilidadGeografica { get; set; }
        public bool ProlongacionVidaLaboral { get; set; }
        /// <summary>
        /// This is a reference property and stays null unless assigned.
        /// </summary>
        public LimiteGrupoTarifaDto GrupoTarifa { get; set; }
        #endregion

        #region Dependientes
        public int HijosMenores25 { get; set; }
        /// <summary>
        /// The counts are independent integers, and nothing here keeps HijosMenores3 at or below
        /// HijosMenores25.
        /// </summary>
        public int HijosMenores3 { get; set; }
        public bool TieneHijosEnExclusiva { get; set; }
        public int AscendientesMayores75 { get; set; }
        public int AscendientesMenores65 { get; set; }
        public int Mayores65Menores75ACargo { get; set; }
        public int ContribuyentesQueAplicanMinimosPorAscendiente { get; set; }
        #endregion

        #region Disminuciones de capacidad
        //Discapacidad
        public bool Discapacidad33A65 { get; set; }
        /// <summary>
        /// Both disability flags can be true at once, because no check here makes them exclusive.
        /// </summary>
        public bool DiscapacidadMas65OMovilidadReducida { get; set; }
        public int DescendientesConDiscapacidadEntre33Y65 { get; set; }
        public int DescendientesConDiscapacidadMas65 { get; set; }
        public int AscendientesConDiscapacidadEntre33Y65 { get; set; }
        public int AscendientesConDiscapacidadMas65 { get; set; }
        #endregion

    }
}
