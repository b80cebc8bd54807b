/*
 * Carries a worker's complementary training record between layers: the training, its date, the
 * worker and a nullable FechaAlta. The training, the date and the worker sit behind setters that
 * store a value and call NotifyOfPropertyChange only when it differs from the current one, while
 * FechaAlta is a plain property. ToString builds a short label from the date and the training.
 */
using System;
using System.Runtime.Serialization;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Infraestructure.Validation;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores
{
    [MapFrom(typeof(FormacionComplementariaTrabajador))]
    public class FormacionComplementariaTrabajadorDto : BaseDto
    {
        [DataMember] private TrabajadorDto trabajador;

        public FormacionComplementariaTrabajadorDto()
        {
        }

        [DataMember]
        private FormacionComplementariaDto formacionComplementaria { get; set; }

        [DataMember]
        private DateTime fecha { get; set; }

        [IsRequired]
        public FormacionComplementariaDto FormacionComplementaria
        {
            get { return formacionComplementaria; }
            set
            {
                // The comparison is by reference, so assigning a different instance with equal
                // content still stores it and notifies, while reassigning the same instance does
                // nothing.
                if (!ReferenceEquals(value, formacionComplementaria))
                {
                    formacionComplementaria = value;
                    NotifyOfPropertyChange(() => FormacionComplementaria);
                }
            }
        }

        public DateTime Fecha
        {
            get { return fecha; }
            set
            {
                // DateTime compares by value, so setting an equal date raises no notification.
                if (value != fecha)
                {
                    fecha = value;
                    NotifyOfPropertyChange(() => Fecha);
                }
            }
        }

        public TrabajadorDto Trabajador
        {
            get { return trabajador; }
            set
            {
                if (!ReferenceEquals(value, trabajador))
                {
                    trabajador = value;
                    NotifyOfPropertyChange(() => Trabajador);
                }
            }
        }

        [DataMember]
        public DateTime? FechaAlta { get; set; }

        public override string ToString()
        {
            // The '/' in the format becomes the current culture's date separator, and a null
            // FormacionComplementaria renders as empty text, so the label then ends in " - ".
            return string.Format("{0} - {1}", fecha.ToString("dd/MM/yyyy"), FormacionComplementaria);
        }
    }
}
