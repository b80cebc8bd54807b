/*
 * Calculates the yearly forms 190, 296 and 345 for the selected company, for each tax agency the
 * company files with. It also names the rows of the declarations screen. CalcularModelosAnuales
 * asks DeclaracionService for each calculated form and sends it through ResumenAnual. ResumenAnual
 * wraps the form in the one-item list that backs its per-agency property and adds a summary row to
 * a shared list. Once every agency has been processed, that list becomes DeclaracionesAnuales.
 * GetStringDeclarado turns a form type into its row name, and the state agency and the 190 forms
 * of the other agencies get their names from it.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Ralrolio.Core.Presentation;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.Resources;
    using DTDeclaraciones = Ralrolio.Evolution.Domain.Entities.Declaraciones;

    public partial class CalculoDeclaracionesViewModel : DXDockingScreen, ICalculoDeclaracionesViewModel
    {
        /// <summary>
        /// The yearly forms (190, 296, 345) of the selected company and year, for each agency the
        /// company files with, each with its row in DeclaracionesAnuales, named as AbrirModelo
        /// reads them ("190 Navarra Calculado").
        /// </summary>
        private void CalcularModelosAnuales(EmpresaLaboralDto empresaLaboral)
        {
            // Every query uses SelectedEmpresa's NIF/CIF and SelectedPeriodo, so both must be set
            // before this runs.
            var nifCif = SelectedEmpresa.NifCif;
            // The rows are collected in a separate list and assigned only at the end, so
            // DeclaracionesAnuales never shows a half-filled set.
            var anualesNuevas = new List<DeclaracionResumenDto>();
            // An agency not handled by any branch adds no rows. The per-agency properties of
            // agencies not returned here are not reassigned, so they keep their values from an
            // earlier company.
            foreach (var agencia in DeclaracionService.GetAgenciasTributariaParaCalcular(nifCif))
            {
                if (agencia == EAgenciaTributariaPresentacionIrpf.AEAT)
                {
                    // GetStringDeclarado gives Modelo190 the name "190" followed by the Calculado
                    // label, because nothing follows the number in the enum name.
                    Modelos190Calculados = ResumenAnual(DeclaracionService.GetModelo190Calculado<Modelo190AEATDto, DTDeclaraciones.Modelo190AEAT>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo190, GetStringDeclarado(TipoDeclaracionEnum.Modelo190, Labels.Calculado), "190", anualesNuevas);
                    Modelos296Calculados = ResumenAnual(DeclaracionService.GetModelo296Calculado<Modelo296AEATDto, DTDeclaraciones.Modelo296AEAT>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo296, GetStringDeclarado(TipoDeclaracionEnum.Modelo296, Labels.Calculado), "296", anualesNuevas);
                    Modelos345Calculados = ResumenAnual(DeclaracionService.GetModelo345Calculado<Modelo345AEATDto>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo345, GetStringDeclarado(TipoDeclaracionEnum.Modelo345, Labels.Calculado), "345", anualesNuevas);
                }
                else if (agencia == EAgenciaTributariaPresentacionIrpf.Navarra)
                {
                    // Only the 190 form has an agency-specific type. The 296 and 345 rows pass the
                    // state types Modelo296 and Modelo345 and get their names built by hand, so
                    // only the name tells them apart from the state rows.
                    Modelos190NavarraCalculados = ResumenAnual(DeclaracionService.GetModelo190Calculado<Modelo190NavarraDto, DTDeclaraciones.Modelo190Navarra>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo190Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo190Navarra, Labels.Calculado), "190", anualesNuevas);
                    Modelos296NavarraCalculados = ResumenAnual(DeclaracionService.GetModelo296Calculado<Modelo296NavarraDto, DTDeclaraciones.Modelo296Navarra>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo296, "296 Navarra " + Labels.Calculado, "296", anualesNuevas);
                    Modelos345NavarraCalculados = ResumenAnual(DeclaracionService.GetModelo345Calculado<Modelo345NavarraDto>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo345, "345 Navarra " + Labels.Calculado, "345", anualesNuevas);
                }
                else if (agencia == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                {
                    // The agency value is Gipuzkoa, but the properties and row names use the
                    // spelling Guipuzcoa.
                    Modelos190GuipuzcoaCalculados = ResumenAnual(DeclaracionService.GetModelo190Calculado<Modelo190GuipuzcoaDto, DTDeclaraciones.Modelo190Guipuzcoa>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo190Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo190Guipuzcoa, Labels.Calculado), "190", anualesNuevas);
                    Modelos296GuipuzcoaCalculados = ResumenAnual(DeclaracionService.GetModelo296Calculado<Modelo296GuipuzcoaDto, DTDeclaraciones.Modelo296Guipuzcoa>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo296, "296 Guipuzcoa " + Labels.Calculado, "296", anualesNuevas);
                    Modelos345GuipuzcoaCalculados = ResumenAnual(DeclaracionService.GetModelo345Calculado<Modelo345GuipuzcoaDto>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo345, "345 Guipuzcoa " + Labels.Calculado, "345", anualesNuevas);
                }
                else if (agencia == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                {
                    // Same pattern as Navarra: an agency-specific type for 190, and state types
                    // with hand-built names for 296 and 345.
                    Modelos190VizcayaCalculados = ResumenAnual(DeclaracionService.GetModelo190Calculado<Modelo190VizcayaDto, DTDeclaraciones.Modelo190Vizcaya>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo190Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo190Vizcaya, Labels.Calculado), "190", anualesNuevas);
                    Modelos296VizcayaCalculados = ResumenAnual(DeclaracionService.GetModelo296Calculado<Modelo296VizcayaDto, DTDeclaraciones.Modelo296Vizcaya>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo296, "296 Vizcaya " + Labels.Calculado, "296", anualesNuevas);
                    Modelos345VizcayaCalculados = ResumenAnual(DeclaracionService.GetModelo345Calculado<Modelo345VizcayaDto>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo345, "345 Vizcaya " + Labels.Calculado, "345", anualesNuevas);
                }
                else if (agencia == EAgenciaTributariaPresentacionIrpf.Alava)
                {
                    // Same pattern as Navarra, for Alava.
                    Modelos190AlavaCalculados = ResumenAnual(DeclaracionService.GetModelo190Calculado<Modelo190AlavaDto, DTDeclaraciones.Modelo190Alava>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo190Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo190Alava, Labels.Calculado), "190", anualesNuevas);
                    Modelos296AlavaCalculados = ResumenAnual(DeclaracionService.GetModelo296Calculado<Modelo296AlavaDto, DTDeclaraciones.Modelo296Alava>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo296, "296 Alava " + Labels.Calculado, "296", anualesNuevas);
                    Modelos345AlavaCalculados = ResumenAnual(DeclaracionService.GetModelo345Calculado<Modelo345AlavaDto>(nifCif, SelectedPeriodo), TipoDeclaracionEnum.Modelo345, "345 Alava " + Labels.Calculado, "345", anualesNuevas);
                }
            }
            // Replaces the previous collection outright, so rows from an earlier calculation do
            // not remain.
            DeclaracionesAnuales = new ObservableCollection<DeclaracionResumenDto>(anualesNuevas);
        }

        /// <summary>
        /// The calculated yearly form as the one-item list the screen holds, with its row added to
        /// anuales; no form (no data for the year) gives an empty list and no row.
        /// </summary>
        private IList<TDto> ResumenAnual<TDto>(TDto modelo, TipoDeclaracionEnum tipo, string nombreModelo, string modeloStr, IList<DeclaracionResumenDto> anuales)
            where TDto : DeclaracionDto
        {
            // In this case the property is set to an empty list, which clears a form that an
            // earlier company or year had filled.
            if (modelo == null) return new List<TDto>();
            // No period code and no period type are passed, and the flag is false, because the
            // form covers the whole year. SelectedPeriodo goes in the position where the mass
            // screen passes the year.
            anuales.Add(DeclaracionService.GetResumen(tipo, nombreModelo, modeloStr, SelectedEmpresa.NifCif, SelectedEmpresa.NombreEmpresa, string.Empty,
                new List<DeclaracionDto> { modelo }, null, false, SelectedPeriodo));
            return new List<TDto> { modelo };
        }

        /// <summary>
        /// The row name of a form: its number, its agency when not the state one, and whether the
        /// figures are calculated or declared (Modelo111Navarra, "Declarado" -> "111 Navarra Declarado").
        /// </summary>
        private string GetStringDeclarado(TipoDeclaracionEnum tipo, string calculadoODeclarado)
        {
            // The enum name must start with "Modelo" and have at least three characters after it,
            // or Substring throws. Example: Modelo190Vizcaya becomes "190Vizcaya".
            var nombre = tipo.ToString().Substring("Modelo".Length);
            // Example: "190Vizcaya" becomes "190 Vizcaya" followed by the label. For Modelo111 the
            // result is "111 " trimmed to "111", then " " plus the label.
            return (nombre.Substring(0, 3) + " " + nombre.Substring(3)).Trim() + " " + calculadoODeclarado;
        }
    }
}
