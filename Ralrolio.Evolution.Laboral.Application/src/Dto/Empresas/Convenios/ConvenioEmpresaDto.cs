/*
 * Data transfer object for an agreement held at company level, mapped from ConvenioEmpresa, that
 * adds optional links to a centre and to a master agreement on top of ConvenioDto. It narrows the
 * inherited Codigo to a length of 1 to 6 under a digit pattern, and it makes the code and the year
 * read-only. Change detection is widened so that an edit nested in categories, salary concepts,
 * extra payments or IT guarantees marks the whole agreement as changed.
 */
using System;
using System.Collections.Generic;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using System.ComponentModel.DataAnnotations;
using Ralrolio.Core.Infraestructure.Utils;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios
{
    [MapFrom(typeof(ConvenioEmpresa))]
    public class ConvenioEmpresaDto : ConvenioDto
    {
        public int? CentroId { get; set; }

		public string CentroCodigo { get; set; }

        public int? ConvenioMaestroId { get; set; }

        /// <summary>
        /// StringLength holds the code to between 1 and 6 characters, so "1234567" fails on length;
        /// the pattern attribute reports under the FormatoCodigoConvenioMaestro message name.
        /// </summary>
        [RegExpression("[0-9]+", "FormatoCodigoConvenioMaestro")]
        [System.ComponentModel.DataAnnotations.StringLength(6, MinimumLength = 1)]
        public override string Codigo
        {
            get { return base.Codigo; }
            set { base.Codigo = value; }
        }

        public override bool CodigoIsReadOnly
        {
            get { return true; }
        }

        public override bool AnyoIsReadOnly
        {
            get { return true; }
        }

        /// <summary>
        /// Returns the same instance so the call can be chained after construction.
        /// </summary>
        public ConvenioEmpresaDto SetConvenioMaestroId(int convenioMaestroId)
        {
            ConvenioMaestroId = convenioMaestroId;
            return this;
        }

        public override bool AggregatesHasChanges
        {
            get
            {
                // The check stops at the first child reporting HasChangesWithAggregates; an empty
                // collection adds false.
                return base.AggregatesHasChanges || Categorias.Any(x => x.HasChangesWithAggregates) || ConceptosSalariales.Any(x => x.HasChangesWithAggregates) || PagasExtra.Any(x => x.HasChangesWithAggregates) || GarantiasIt.Any(x => x.HasChangesWithAggregates);
            }
        }

        /// <summary>
        /// Only removals set the changed flag; additions, replacements and resets leave it
        /// untouched.
        /// </summary>
        private void Categorias_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                SetHasChanges(true);
            }
        }

        public override string ToString()
        {
            // Trim strips only the outer whitespace, so an empty Codigo with Descripcion "Base"
            // and Anyo 2020 yields "- Base - 2020".
            return string.Format(CultureInfo.CurrentCulture, "{0} - {1} - {2}", Codigo, Descripcion, Anyo).Trim();
        }

    }
}
