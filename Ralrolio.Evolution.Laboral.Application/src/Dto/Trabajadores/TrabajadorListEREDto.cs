/*
 * Carries one worker row of an employment-regulation procedure list: worker identity, file,
 * centre, procedure and transaction enums, and a DatosCalendarioTrabajadorEREDto. Only IsSelected
 * stores through a field and notifies on change. Every other member is a plain auto-property, so
 * bindings are not told when those change after being read.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.ERE;
using Ralrolio.Evolution.Laboral.Domain.Enums.ERE;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    /// <summary>
    /// Trabajador afectado por un expediente de regulación de empleo (ERE o ERTE), con su ficha y su
    /// calendario de suspensión o reducción. Los datos del trabajador y de la ficha los rellena el
    /// servicio.
    /// </summary>
    [MapFrom(typeof(TrabajadorERE))]
    public class TrabajadorListEREDto : BaseDto
    {
        private bool isSelected;

        public bool IsSelected
        {
            get { return this.isSelected; }
            set
            {
                // Equals on the boxed bools returns early when the value is unchanged, so
                // selecting a row that is already selected raises no notification.
                if (Equals(value, this.isSelected)) return;
                this.isSelected = value;
                this.NotifyOfPropertyChange(() => this.IsSelected);
            }
        }

        public int IdTrabajador { get; set; }

        public string CodigoTrabajador { get; set; }

        public string Nombre { get; set; }

        public string Apellido { get; set; }

        public string SegundoApellido { get; set; }

        public string NifCif { get; set; }

        public int EmpresaLaboralId { get; set; }

        public int IdFicha { get; set; }

        public int NumeroFicha { get; set; }

        public DateTime? FechaAlta { get; set; }

        public DateTime? FechaBaja { get; set; }

        public int CentroId { get; set; }

        public int IdCentroTrabajo { get; set; }

        public string CodigoCentro { get; set; }

        public string CentroTrabajo { get; set; }

        public TipoTransaccionEnum TipoTransaccion { get; set; }

        public TipoProcedimientoEnum TipoProcedimiento { get; set; }

        public DatosCalendarioTrabajadorEREDto DatosCalendario { get; set; }

        public override string ToString()
        {
            // Trim only strips the ends. With CodigoTrabajador "7", Nombre "N", Apellido "A" and
            // SegundoApellido null, "7 - N A " becomes "7 - N A"; a null Apellido with
            // SegundoApellido "B" still leaves the inner double space in "7 - N  B".
            return string.Format("{0} - {1} {2} {3}", CodigoTrabajador, Nombre, Apellido, SegundoApellido).Trim();
        }
    }
}
