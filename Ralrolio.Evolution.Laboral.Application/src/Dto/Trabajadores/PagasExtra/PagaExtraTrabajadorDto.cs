/*
 * Edits an extra-pay record: a name, a required PagaExtraDto, a distribution, a calculation key,
 * fixed amounts and a collection of discount-day records. Setting ClaveCalculo drives the amounts:
 * choosing ImporteFijo resets ImporteFijo to 0, and clearing the key clears both amounts. The
 * amount getters round to three decimals. AggregatesHasChanges reports pending edits in the child
 * records.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;
using Ralrolio.Core.Infraestructure.Validation.DataAnnotations;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.PagasExtra;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.PagasExtra
{
    /// <summary>
    /// Implementación de la clase de aplicacion PagaExtraTrabajadorDto.
    /// </summary>
    [Core.Domain.Entities.MapFrom(typeof(Domain.Entities.Trabajadores.PagasExtra.PagaExtraTrabajador))]
    public class PagaExtraTrabajadorDto : Core.Application.Dto.Base.BaseDto
    {
        private string nombre;
        private Domain.Entities.Empresas.Convenios.DistribucionPagasExtra? distribucionPagasExtra;
        private decimal? importeFijoProrrata;
        private decimal? importeFijo;
        private Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo? claveCalculo;
        private PagaExtraDto pagaExtraCentro;

        public string Nombre
        {
            get { return nombre; }
            set
            {
                if (value == nombre) return;
                nombre = value;
                NotifyOfPropertyChange(() => Nombre);
            }
        }

        [IsRequired]
        public PagaExtraDto PagaExtraCentro
        {
            get { return pagaExtraCentro; }
            set
            {
                // The static Equals handles nulls on either side and otherwise uses whatever
                // equality PagaExtraDto defines, so reassigning an equal instance raises no
                // notification.
                if (Equals(value, pagaExtraCentro)) return;
                pagaExtraCentro = value;
                NotifyOfPropertyChange("PagaExtraCentro");
            }
        }

        public Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo? ClaveCalculo
        {
            get { return claveCalculo; }
            set
            {
                if (value == claveCalculo) return;
                claveCalculo = value;
                // The key's notification goes out before the dependent amounts change, so
                // listeners see the new key first. ImporteFijo and ImporteFijoProrrata then send
                // their own notifications only if they actually change.
                NotifyOfPropertyChange("ClaveCalculo");
                // Choosing ImporteFijo resets any earlier amount to 0, so 120.5 becomes 0; other
                // non-null keys leave the amounts untouched.
                if (claveCalculo == Domain.Entities.Trabajadores.PagasExtra.ClaveCalculo.ImporteFijo) ImporteFijo = 0;
                // This reads through the property, which returns the field just assigned, so the
                // block runs only when the key was set to null.
                if (ClaveCalculo == null)
                {
                    ImporteFijo = null;
                    ImporteFijoProrrata = null;
                }
            }
        }
        [RequiredIfPropertyNotNull("ClaveCalculo","DebeIndicarImportePagaExtra")]
        public decimal? ImporteFijo
        {
            // Math.Round with two arguments uses banker's rounding: 10.1235 reads as 10.124, and
            // 10.1245 also reads as 10.124. The field keeps full precision, and the setter
            // compares against that unrounded value.
            get { return importeFijo.HasValue ? Math.Round(importeFijo.Value, 3) : importeFijo; }
            set
            {
                if (value == importeFijo) return;
                importeFijo = value;
                NotifyOfPropertyChange("ImporteFijo");
            }
        }

        public decimal? ImporteFijoProrrata
        {
            get { return importeFijoProrrata.HasValue ? Math.Round(importeFijoProrrata.Value, 3) : importeFijoProrrata; }
            set
            {
                if (value == importeFijoProrrata) return;
                importeFijoProrrata = value;
                NotifyOfPropertyChange("ImporteFijoProrrata");
            }
        }

        public Domain.Entities.Empresas.Convenios.DistribucionPagasExtra? DistribucionPagasExtra
        {
            get { return distribucionPagasExtra; }
            set
            {
                if (value == distribucionPagasExtra) return;
                distribucionPagasExtra = value;
                NotifyOfPropertyChange("DistribucionPagasExtra");
            }
        }
        public ObservableCollection<DiasDescuentoPagaExtraDto> DiasDescuentoPagaExtra{ get; set; }

        public override string ToString()
        {
            // The enum name is translated through the resource provider. When no distribution is
            // set, the parentheses are left empty, as in "Nombre ()".
            return string.Format("{0} ({1})", Nombre, DistribucionPagasExtra.HasValue ? Core.Infraestructure.Utils.ResourceProviders.ResourceProviderFactory.TranslateLabel(DistribucionPagasExtra.ToString()) : string.Empty);
        }

        /// <summary>
        /// This is false when the collection is null or empty, and true as soon as any child
        /// reports HasChangesWithAggregates.
        /// </summary>
        public override bool AggregatesHasChanges => DiasDescuentoPagaExtra != null && DiasDescuentoPagaExtra.Any(x => x.HasChangesWithAggregates);
    }
}
