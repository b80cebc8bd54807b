/*
 * Carries one company-centre row for lists and selection grids, flattened from EmpresaLaboral with
 * centre, contribution and contact fields. Rows sort by Codigo through CustomSort and display as
 * "Codigo - RazonSocial". Two flags are derived from stored values: whether labour data exist and
 * whether the company is already de-registered. IsSelected raises change notification so a bound
 * grid tick stays in step.
 */
namespace Ralrolio.Evolution.Laboral.Application.Dto.Empresas
{
    using Ralrolio.Core.Application.Dto.Base;
    using Ralrolio.Core.Domain.Entities;
    using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
    using System;
    using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
    using Ralrolio.Core.Infraestructure.Utils;

    [MapFrom(typeof(EmpresaLaboral))]
    public class EmpresaLaboralListDto : BaseDto, IComparable
    {
        public string Codigo { get; set; }
        public string RazonSocial { get; set; }
        public string NifCif { get; set; }
        public string Centro { get; set; }
        public string CodigoCentro { get; set; }
        public bool IsMainCentro { get; set; }
        public int CentroId { get; set; }
        public string CuentaCotizacion { get; set; }
        public string RegimenCentro { get; set; }
        public string ConvenioCentro { get; set; }
        public string CodigoCnae { get; set; }
        public string Mutua { get; set; }
        public int IdDatosLaborales { get; set; }
        /// <summary>
        /// A zero IdDatosLaborales is read as no labour data; any other value, even a negative one,
        /// counts as present.
        /// </summary>
        public bool TieneDatosLaborales { get { return (IdDatosLaborales != 0); } }
        public string CodigoPostal { get; set; }
        public string Telefono { get; set; }
        public string Movil { get; set; }
        public string Email { get; set; }

        public override string ToString()
        {
            return String.Format("{0} - {1}", Codigo, RazonSocial);
        }

        public override string ToStringObject()
        {
            // The translated LaEmpresa label serves as the format string, so it needs a {0}
            // placeholder to receive the "Codigo - RazonSocial" text.
            return String.Format(ResourceProviderFactory.TranslateLabel("LaEmpresa"), ToString());
        }

        #region IComparable Members
        public int CompareTo(object obj)
        {
            // The argument must be another EmpresaLaboralListDto: any other type fails the cast,
            // and null passes the cast but fails when Codigo is read.
            EmpresaLaboralListDto empresaLaboralListDto = (EmpresaLaboralListDto)obj;
            return new CustomSort().Compare(this.Codigo, empresaLaboralListDto.Codigo);
        }
        #endregion
        #region Evo-938
        public DateTime? FechaBaja { get; set; }

        public bool EstaLaEmpresaDeBaja
        {
            // Only a removal date strictly before the current local time counts, so a date later
            // today or in the future leaves the company active until it passes.
            get { return this.FechaBaja.HasValue && this.FechaBaja.Value < DateTime.Now; }
        }
        #endregion
        public string DomicilioFiscal { get; set; }

        public string DomicilioSocial { get; set; }
        public int EmpresaId { get; set; }

        private bool isSelected;
        /// <summary>
        /// The tick of the row in a selection grid.
        /// </summary>
        public bool IsSelected
        {
            get { return isSelected; }
            set
            {
                if (value == isSelected) return;
                isSelected = value;
                NotifyOfPropertyChange(() => IsSelected);
            }
        }

        /// <summary>
        /// The CNAE-2025 line chosen for the centre, to be assigned to it.
        /// </summary>
        public Ralrolio.Evolution.Application.Dto.Maestros.LineaCodigoCNAEListDto CodigoCnae2025 { get; set; }
    }
}
