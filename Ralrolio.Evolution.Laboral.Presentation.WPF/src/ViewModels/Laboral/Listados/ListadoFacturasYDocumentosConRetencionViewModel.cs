/*
 * Gathers the professionals' invoices of every company ticked in the inherited company grid. The
 * invoice service is called once per company, and the results are joined into one report source.
 * Which service method is used depends only on whether a perception key is chosen. With one, the
 * filter is the company, the year of the initial period, the key and the optional subkey. Without
 * one, it is the company, the invoice nature, the tax id and the date range. NifCif, TipoFactura
 * and the final period are ignored while a key is chosen.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Application.Dto.Maestros;
using Ralrolio.Evolution.Laboral.Application.Dto.Profesionales;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Profesionales;
using Ralrolio.Evolution.Laboral.Domain.Entities.Profesionales;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados.Parciales;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Listados
{
    /// <summary>
    /// The professionals' invoices and documents with withholding of the ticked companies: those
    /// settled between the initial and final periods, of the chosen nature and tax id, or, with a
    /// perception key chosen, all those of that key.
    /// </summary>
    [AccessPermissionRestriction("AccesoListadoFacturasYDocumentosConRetencion")]
    public class ListadoFacturasYDocumentosConRetencionViewModel : FiltroGridEmpresaViewModel
    {
        private IList<ClavePercepcionIrpfDto> claves;
        private IList<SubClavePercepcionIrpfDto> subclaves;

        public ListadoFacturasYDocumentosConRetencionViewModel(IListadoService listadoService, IFacturaProfesionalService facturaProfesionalService)
            : base(listadoService)
        {
            FacturaProfesionalService = facturaProfesionalService;
            SetReportName("ListadoFacturasYDocumentosConRetencionReport");
        }

        private IFacturaProfesionalService FacturaProfesionalService { get; }

        public string NifCif { get; set; }

        public NaturalezaEnum? TipoFactura { get; set; }

        /// <summary>
        /// Lists every value of the enum, untranslated, for the nature choice. TipoFactura is
        /// nullable, so leaving it unchosen passes null to the service.
        /// </summary>
        public IEnumerable<NaturalezaEnum> TiposFactura => Enum.GetValues(typeof(NaturalezaEnum)).Cast<NaturalezaEnum>();

        /// <summary>
        /// Keys and subkeys are each loaded once on first read and then cached in their fields.
        /// </summary>
        public IList<ClavePercepcionIrpfDto> Claves => claves ??= FacturaProfesionalService.GetAllClaves();

        public IList<SubClavePercepcionIrpfDto> SubClaves => subclaves ??= FacturaProfesionalService.GetAllSubclaves();

        public ClavePercepcionIrpfDto SelectedClave { get; set; }

        public SubClavePercepcionIrpfDto SelectedSubClave { get; set; }

        public override object GetReportDataSource()
        {
            var facturas = new List<FacturaProfesionalDto>();
            foreach (var empresa in Empresas.Where(e => e.IsSelected))
            {
                // The company is identified by its IdEmpresaOriginal; the second call wraps it in
                // a new EmpresaListDto holding only that Id. With no final period, the date range
                // runs open-ended to DateTime.MaxValue.
                facturas.AddRange(SelectedClave != null
                    ? FacturaProfesionalService.GetFacturas(empresa.IdEmpresaOriginal, PeriodoInicial.Year, SelectedClave, SelectedSubClave)
                    : FacturaProfesionalService.GetListadoFacturasProfesionales(new EmpresaListDto { Id = empresa.IdEmpresaOriginal }, TipoFactura,
                        NifCif, PeriodoInicial, PeriodoFinal ?? DateTime.MaxValue));
            }
            return facturas.Count == 0 ? null : facturas;
        }
    }
}
