/*
 * Carries a worker's salary-concept variations for one company as editable rows. The parent groups
 * a worker, ficha, company code and download id with its list of variations. Each child holds a
 * concept, an optional value and whether that value is an amount or units. The parent's
 * AggregatesHasChanges is true when the parent itself or any variation reports changes, so one
 * check covers the whole set.
 */
using Ralrolio.Core.Application.Dto.Base;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Domain.Enums.AsesorDesk;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.AsesorDesk
{
	public class TrabajadorVariacionConceptoSalarialAsesorDeskDto : BaseDto
	{
		public bool isSelected;

        public bool IsSelected
        {
            get
            {
                return this.isSelected;
            }
            set
            {
                if (value != this.isSelected)
                {
                    this.isSelected = value;
                    this.NotifyOfPropertyChange(() => this.IsSelected);
                }
            }
        }

        public TrabajadorAsesorDeskListDto Trabajador { get; set; }

        public int FichaId { get; set; }

        public string CodigoEmpresa { get; set; }

		public IList<VariacionConceptoSalarialAsesorDeskDto> Variaciones { get; set; }

		public TrabajadorVariacionConceptoSalarialAsesorDeskDto()
		{
			// The list starts empty; the null test in AggregatesHasChanges covers a later
			// assignment of null.
			this.Variaciones = new List<VariacionConceptoSalarialAsesorDeskDto>();
		}

        public string IdDescarga { get; set; }

        public override bool AggregatesHasChanges
		{
			get
			{
				return HasChanges || (Variaciones != null && Variaciones.Any(x => x.HasChangesWithAggregates));
			}
		}
	}

	public class VariacionConceptoSalarialAsesorDeskDto : BaseDto
	{
        private decimal? valor;
        public ConceptoSalarialDto Concepto { get; set; }

        public decimal? Valor 
        { 
            get { return valor.ValueOrNull(); }
            set
            {
                // This is a lifted comparison on decimal?: null to null counts as no change, while
                // null to 0 notifies.
                if (value != valor)
                {
                    valor = value;
                    this.NotifyOfPropertyChange(() => this.Valor);
                }
            }
        }

        public ImporteUnidadEnum ImporteUnidad { get; set; }

        public string IdDescarga { get; set; }

        public override string ToString()
		{
			// Concepto must be set, or this throws. The unit goes on a second line under the
			// description, and any ImporteUnidad other than Importe shows as "Uds".
			return String.Format("{0}{1}{2}",
				this.Concepto.Descripcion,
				Environment.NewLine,
				this.ImporteUnidad == ImporteUnidadEnum.Importe ? "Imp" : "Uds");
		}
	}
}
