/*
 * Carries one department's share in an association: a required DepartamentoDto, a percentage from
 * 0 to 100, and an optional start and end date that are validated against each other. Every setter
 * stores the value and raises a change notification only when it differs from the current one, so
 * bound views refresh without redundant events. ToString renders the department description with
 * the percentage for display in lists.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Application.Dto;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities;
using DA = System.ComponentModel.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto
{
    [MapFrom(typeof(DepartamentoAsociado))]
    public class DepartamentoAsociadoDto : BaseDto
    {
        
        /// <summary>
        /// The backing fields carry [DataMember] rather than the properties, so data-contract
        /// serialization reads and writes these fields directly and bypasses the setters'
        /// notifications.
        /// </summary>
        [DataMember] 
        private DepartamentoDto departamento;

        [DataMember] 
        private decimal participacion;

        [DataMember] 
        private DateTime? fechaInicio;

        [DataMember] 
        private DateTime? fechaFin;

        public DepartamentoAsociadoDto()
        {
        }

        [DA.Required]
        public DepartamentoDto Departamento
        {
            get
            {
                return departamento;
            }
            set {
                if (value != departamento)
                {
                    departamento = value;
                    NotifyOfPropertyChange(() => Departamento);
                }
            }
        }

        /// <summary>
        /// Range bounds are inclusive, so both 0 and 100 pass; Display supplies the name used in
        /// validation messages.
        /// </summary>
        [DA.Range(0, 100)]
        [DA.Display(Name = "Porcentaje")]
        public decimal Participacion
        {
            get
            {
                return participacion;
            }
            set
            {
                if (value != participacion)
                {
                    participacion = value;
                    NotifyOfPropertyChange(() => Participacion);
                }
            }
        }

        [LessThanOrEqual("FechaFin", allowNulls: false)]
        public DateTime? FechaInicio
        {
            get
            {
                return fechaInicio.ValueOrNull();
            }
            set
            {
                // Nullable.Equals treats two nulls as equal, so clearing a date that is already
                // empty raises no notification.
                if (Nullable.Equals(value, fechaInicio) == false)
                {
                    fechaInicio = value;
                    NotifyOfPropertyChange(() => FechaInicio);
                }
            }
        }
        
        [GreaterThanOrEqual("FechaInicio")]
        public DateTime? FechaFin
        {
            get
            {
                return fechaFin.ValueOrNull();
            }
            set
            {
                if (Nullable.Equals(value, fechaFin) == false)
                {
                    fechaFin = value;
                    NotifyOfPropertyChange(() => FechaFin);
                }
            }
        }

        public override string ToString()
        {
            // The percentage uses the 0.## format, so 12.5 gives "Ventas (12.5%)", 30 gives
            // "Ventas (30%)" and 33.333 rounds to 33.33; with no department the text starts with a
            // space, as in " (30%)".
            if (Departamento != null)
                return $"{Departamento.Descripcion} ({string.Format("{0:0.##}", Participacion)}%)";
            else
                return $"{String.Empty} ({string.Format("{0:0.##}", Participacion)}%)";
        }
    }
}
