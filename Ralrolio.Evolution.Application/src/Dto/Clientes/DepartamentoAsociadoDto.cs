/*
 * Holds one department link with a percentage share and an optional date window, all marked with
 * validation attributes. The department is Required, the share must lie between 0 and 100
 * inclusive, and each date carries a comparison attribute naming the other. ToString shows the
 * department description followed by the share.
 */
using System;
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Mapping;
using Ralrolio.Evolution.Domain.Entities.Clientes;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Evolution.Domain.Entities.Empresas; 
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;

namespace Ralrolio.Evolution.Application.Dto.Clientes
{
    [MapFrom(typeof(DepartamentoAsociado))]
    public class DepartamentoAsociadoDto : BaseDto
    {
        public DepartamentoAsociadoDto()
        { 
        }

        DepartamentoDto departamento;
        [Required]
        public DepartamentoDto Departamento
        {
            get { return departamento; }
            set { departamento = value; }
        }

        decimal participacion;
        [Display(Name = "Porcentaje")]
        [Range(0, 100)]
        public decimal Participacion
        {
            get { return participacion;  }
            set { participacion = value;  }
        }
     
        DateTime? fechaInicio;
        /// <summary>
        /// The start-date attribute names FechaFin and the end-date attribute names FechaInicio, so
        /// renaming either property means updating both strings.
        /// </summary>
        [LessThanOrEqual("FechaFin", false)]
        public DateTime? FechaInicio
        {
            get { return fechaInicio; }
            set { fechaInicio = value; }
        }
        DateTime? fechaFin;
        [GreaterThanOrEqual("FechaInicio")]
        public DateTime? FechaFin
        {
            get { return fechaFin; }
            set { fechaFin = value; }
        } 
        /// <summary>
        /// The share uses the 0.## pattern in the current culture, so 25.50 shows as 25.5 and 100
        /// as 100. With no department the text starts with a space, as in " (25.5%)".
        /// </summary>
        public override string ToString()
        {
            if (this.Departamento != null)
                return string.Format("{0} ({1}%)", this.Departamento.Descripcion, string.Format("{0:0.##}", this.Participacion));
            else
                return string.Format("{0} ({1}%)", string.Empty, string.Format("{0:0.##}", this.Participacion));
        }
    }
}
