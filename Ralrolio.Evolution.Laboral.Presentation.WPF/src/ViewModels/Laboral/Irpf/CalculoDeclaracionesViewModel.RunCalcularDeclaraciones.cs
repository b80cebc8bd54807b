/*
 * Recalculates the Modelo111 and Modelo216 declarations of the selected company for the selected
 * period, reconciles them with the declarations already stored, and builds the summary rows the
 * screen shows. For each tax agency that DeclaracionService returns for the company, and for each
 * model and frequency switched on in empresaLaboral, the method follows the same steps. It fetches
 * the calculated declarations and then the declared ones. It deletes stored declared rows that
 * match a state filter, fetches them again, saves new rows with a non-zero Resumen, and adds one
 * calculated and one declared summary to a running list. The quarterly list is published to
 * DeclaracionesTrimestrales and the monthly list to DeclaracionesMensuales. Loading text, a
 * loading indicator and the general panel's visibility are set around the whole run.
 */
using Ralrolio.Core.Application.Interfaces;
using Ralrolio.Core.Domain.Entities;
using Ralrolio.Core.Presentation;
using Ralrolio.Core.Presentation.Restricters;
using Ralrolio.Evolution.Application.Dto.Declaraciones;
using DTDeclaraciones = Ralrolio.Evolution.Domain.Entities.Declaraciones;
using Ralrolio.Evolution.Application.Dto.Empresas;
using Ralrolio.Evolution.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Application.Dto.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
using Caliburn.Micro;
using DevExpress.Data.Filtering;
using DevExpress.Xpf.Core;
using DevExpress.Xpf.Docking;
using DevExpress.Xpf.Grid;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;
using System.Windows.Controls;

namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    public partial class CalculoDeclaracionesViewModel : DXDockingScreen, ICalculoDeclaracionesViewModel
    {
        /// <summary>
        /// Runs from start to end on the calling thread. It reads SelectedEmpresa, SelectedPeriodo
        /// and DeclaracionService from the view model. empresaLaboral supplies the four switches
        /// Modelo111Trimestral, Modelo216Trimestral, Modelo111Mensual and Modelo216Mensual, and it
        /// is also the key passed to every declared lookup. Results reach the screen only through
        /// properties: the per-agency Calculados and Declarados collections,
        /// DeclaracionesTrimestrales and DeclaracionesMensuales. Because it calls Delete and
        /// SaveOrUpdate, a call can change stored data; it is not a read-only refresh.
        /// </summary>
        private void RunCalcularDeclaraciones(EmpresaLaboralDto empresaLaboral)
        {
            // A model-specific text replaces this label before each model is processed. This
            // generic text is therefore what shows while the collections are cleared and the
            // agency list is fetched.
            LoadingText = Resources.Labels.Calculando;
            // Both lists are declared outside the agency loop, so they collect the summaries of
            // every agency in turn. Each branch that runs adds exactly two rows: the calculated
            // summary first, then the declared one.
            var trimestralesNuevas = new List<DeclaracionResumenDto>();
            var mensualesNuevas = new List<DeclaracionResumenDto>();
            // Only the four collections of the AEAT variant are emptied here. The Navarra,
            // Guipuzcoa, Vizcaya and Alava collections keep whatever an earlier call left in them
            // until their own branch reassigns them.
            Modelos111Declarados.Clear();
            Modelos111Calculados.Clear();
            Modelos216Declarados.Clear();
            Modelos216Calculados.Clear();
            // The indicator is raised before any service call. If a call throws, the two lines at
            // the end that lower it and show the general panel are not reached, so both stay as
            // set here.
            LoadingIndicatorVisible = true;
            // Hidden, unlike Collapsed, keeps the panel's layout space while it is invisible. The
            // surrounding layout therefore does not shift when the panel is hidden here or when it
            // is made Visible again at the end.
            GeneralPanelVisibility = System.Windows.Visibility.Hidden;

            // GetAgenciasTributariaParaCalcular receives the company's NifCif and yields the
            // agencies to process. Each agency runs the same fixed sequence: quarterly 111,
            // quarterly 216, publish quarterly, monthly 111, monthly 216, publish monthly. Inside
            // each model block at most one branch matches the current id. An id outside the five
            // handled values adds no rows, but it still republishes both lists. If the sequence is
            // empty, neither summary collection is reassigned and only the clearing above has any
            // effect.
            foreach (EAgenciaTributariaPresentacionIrpf id in DeclaracionService.GetAgenciasTributariaParaCalcular(SelectedEmpresa.NifCif))
            {
                // The flag is tested again for every agency. With it off, no quarterly 111 rows
                // are produced for any agency, and the quarterly 216 block below still runs on its
                // own flag.
                if (empresaLaboral.Modelo111Trimestral)
                {
                    // The progress text is set once per agency and per model. With several
                    // agencies, the same text is assigned again on each pass.
                    LoadingText = string.Format(Resources.Labels.CalculandoModelo, "111");
                    // AEAT branch. It works on Modelos111Calculados and Modelos111Declarados, the
                    // same properties cleared at the start of the method. The Navarra, Gipuzkoa,
                    // Bizkaia and Alava branches below repeat the identical steps with their own
                    // collections, generic type pairs and TipoDeclaracionEnum values. A change to
                    // the steps here must be copied to each of them to keep the agencies
                    // consistent.
                    if (id == EAgenciaTributariaPresentacionIrpf.AEAT)
                    { //Normal
                        // The calculated declarations are requested by SelectedEmpresa.NifCif and
                        // SelectedPeriodo, with the domain type PeriodoTrimestral choosing the
                        // quarterly kind. The declared lookup on the next line uses the Dto type
                        // PeriodoTrimestralDto instead. The two generic arguments pair the DTO
                        // with its domain entity, and they must match each other and the agency of
                        // this branch.
                        Modelos111Calculados = DeclaracionService.GetModelo111Calculado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        // The declared lookup receives the calculated list just fetched, so it
                        // must run after the line above. The list it returns can hold stored rows
                        // (IsNew false) as well as rows flagged IsNew, and the save loop below
                        // persists only the latter.
                        Modelos111Declarados = DeclaracionService.GetModelo111Declarado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111Calculados);
                        // GetResumen takes a List of the common DeclaracionDto type, so each typed
                        // calculated item is copied into this local list. The list feeds only the
                        // calculated summary at the end of the branch, and nothing below modifies
                        // it.
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111AEATDto aeat in Modelos111Calculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111Declarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            // The deletion targets rows that are already stored (not IsNew) and
                            // whose Estado is null or has SD or CD set. Example: A (stored, Estado
                            // null), B (stored, SD true), C (stored, SD and CD false) and D
                            // (IsNew) give ids [A.Id, B.Id]. C is kept, and D is skipped because
                            // it is not a stored row. ToList evaluates the filter once, before the
                            // first Delete runs.
                            var ids = Modelos111Declarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    // Each id is deleted by its own call, in list order. If one
                                    // Delete throws, the earlier ids are already gone, and the
                                    // re-fetch below and the rest of the method do not run.
                                    DeclaracionService.Delete(deleteId);
                                }
                                // Fetching again after the deletes replaces the property with a
                                // fresh list, built against the same calculated list. The save
                                // loop below therefore works on what remains stored plus the IsNew
                                // rows the service supplies. Without this step, the loop and the
                                // declared summary would still contain the rows just deleted.
                                Modelos111Declarados = DeclaracionService.GetModelo111Declarado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111Calculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        // An index loop is used because the body writes back through
                        // Modelos111Declarados[i]. The count is read on every pass, but the loop
                        // only replaces elements and never adds or removes them, so it visits each
                        // row exactly once.
                        for (int i = 0; i < Modelos111Declarados.Count; i++)
                        {
                            // Every declared row goes into the declared summary, saved or not,
                            // including IsNew rows whose Resumen is 0. The reference is taken
                            // before SaveOrUpdate, so for a saved row this list keeps the object
                            // that was passed in, while the property slot receives the object the
                            // service returns.
                            dtos111D.Add(Modelos111Declarados[i] as DeclaracionDto);
                            // Only new rows with a non-zero Resumen are persisted, and stored rows
                            // are never updated here. Negative values count as non-zero. Example:
                            // with C (stored), E (IsNew, Resumen 0) and F (IsNew, Resumen 250),
                            // only F goes to SaveOrUpdate, while all three reach dtos111D.
                            if (Modelos111Declarados[i].IsNew && Modelos111Declarados[i].Resumen != 0)
                            {
                                // The returned object replaces the element at index i and is
                                // converted with the as operator, which yields null when the
                                // returned object is not a Modelo111AEATDto.
                                Modelos111Declarados[i] = DeclaracionService.SaveOrUpdate(Modelos111Declarados[i]) as Modelo111AEATDto;
                            }
                        }
                        // The calculated summary is built from dtos111C with the boolean argument
                        // false. The declared summary on the next line uses dtos111D and true.
                        // Both take their label from GetStringDeclarado for Modelo111, with the
                        // Calculado or Declarado resource, and both pass the model code "111",
                        // PeriodoTrimestralDto and SelectedPeriodo.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111, GetStringDeclarado(TipoDeclaracionEnum.Modelo111, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111, GetStringDeclarado(TipoDeclaracionEnum.Modelo111, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        // The calculated row is added before the declared one, so for each agency
                        // the quarterly list reads: 111 calculated, 111 declared, 216 calculated,
                        // 216 declared. With AEAT and Navarra both returned and both quarterly
                        // flags on, the list ends with eight rows in that order, AEAT's four
                        // first.
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Navarra)
                    { //Navarra
                        // Navarra branch. It repeats the AEAT steps on Modelos111NavarraCalculados
                        // and Modelos111NavarraDeclarados with the Modelo111NavarraDto and
                        // Modelo111Navarra pair. These properties are not cleared at the start of
                        // the method, so until this line runs they hold the data of any earlier
                        // call.
                        Modelos111NavarraCalculados = DeclaracionService.GetModelo111Calculado<Modelo111NavarraDto, DTDeclaraciones.Modelo111Navarra>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos111NavarraDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111NavarraDto, DTDeclaraciones.Modelo111Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111NavarraCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111NavarraDto aeat in Modelos111NavarraCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111NavarraDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            // The same state filter as in the AEAT branch, applied to Navarra's
                            // declared rows only. The ids passed to Delete come solely from this
                            // list, so other agencies' rows are left alone in this pass.
                            var ids = Modelos111NavarraDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111NavarraDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111NavarraDto, DTDeclaraciones.Modelo111Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111NavarraCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111NavarraDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111NavarraDeclarados[i] as DeclaracionDto);
                            if (Modelos111NavarraDeclarados[i].IsNew && Modelos111NavarraDeclarados[i].Resumen != 0)
                            {
                                // The parentheses around the call change nothing. The returned
                                // object is converted to Modelo111NavarraDto with as and stored
                                // back at index i, while dtos111D keeps the reference taken before
                                // the save.
                                Modelos111NavarraDeclarados[i] = (DeclaracionService.SaveOrUpdate(Modelos111NavarraDeclarados[i])) as Modelo111NavarraDto;
                            }
                        }
                        // TipoDeclaracionEnum.Modelo111Navarra is passed both as the summary type
                        // and to GetStringDeclarado, so the row's type and label follow this
                        // agency while the model code stays "111".
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Navarra, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Navarra, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    { //Guipuzcoa
                        // Gipuzkoa branch. The enum value is spelled Gipuzkoa, but the
                        // collections, DTO types and TipoDeclaracionEnum value are spelled
                        // Guipuzcoa, so a text search for one spelling misses the other. The steps
                        // match the AEAT branch, on the Modelo111GuipuzcoaDto and
                        // Modelo111Guipuzcoa pair.
                        Modelos111GuipuzcoaCalculados = DeclaracionService.GetModelo111Calculado<Modelo111GuipuzcoaDto, DTDeclaraciones.Modelo111Guipuzcoa>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos111GuipuzcoaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111GuipuzcoaDto, DTDeclaraciones.Modelo111Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111GuipuzcoaCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111GuipuzcoaDto aeat in Modelos111GuipuzcoaCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111GuipuzcoaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            // Only stored Guipuzcoa rows with a null Estado, or with SD or CD set,
                            // are listed for deletion. After the deletes,
                            // Modelos111GuipuzcoaDeclarados is fetched again with the same
                            // arguments.
                            var ids = Modelos111GuipuzcoaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111GuipuzcoaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111GuipuzcoaDto, DTDeclaraciones.Modelo111Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111GuipuzcoaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111GuipuzcoaDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111GuipuzcoaDeclarados[i] as DeclaracionDto);
                            if (Modelos111GuipuzcoaDeclarados[i].IsNew && Modelos111GuipuzcoaDeclarados[i].Resumen != 0)
                            {
                                // Only IsNew rows with a non-zero Resumen reach SaveOrUpdate. The
                                // result is converted to Modelo111GuipuzcoaDto and written back at
                                // the same index.
                                Modelos111GuipuzcoaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111GuipuzcoaDeclarados[i]) as Modelo111GuipuzcoaDto;
                            }
                        }
                        // The pair of summaries for this agency is tagged Modelo111Guipuzcoa and
                        // added after the rows of any agency processed earlier in the loop.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Guipuzcoa, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Guipuzcoa, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    { //Vizcaya
                        // Bizkaia branch. The enum value is spelled Bizkaia, while the
                        // collections, DTO types and summary type are spelled Vizcaya. The steps
                        // match the AEAT branch on the Modelo111VizcayaDto and Modelo111Vizcaya
                        // pair, and the properties keep earlier data until this line reassigns
                        // them.
                        Modelos111VizcayaCalculados = DeclaracionService.GetModelo111Calculado<Modelo111VizcayaDto, DTDeclaraciones.Modelo111Vizcaya>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos111VizcayaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111VizcayaDto, DTDeclaraciones.Modelo111Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111VizcayaCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111VizcayaDto aeat in Modelos111VizcayaCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111VizcayaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            // The state filter here is the same as in the other 111 branches.
                            // Stored Vizcaya rows whose Estado has neither SD nor CD set survive
                            // the deletion.
                            var ids = Modelos111VizcayaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111VizcayaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111VizcayaDto, DTDeclaraciones.Modelo111Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111VizcayaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111VizcayaDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111VizcayaDeclarados[i] as DeclaracionDto);
                            if (Modelos111VizcayaDeclarados[i].IsNew && Modelos111VizcayaDeclarados[i].Resumen != 0)
                            {
                                // Only rows that are new and have a non-zero Resumen are saved.
                                // The returned object is converted to Modelo111VizcayaDto and
                                // replaces the element in Modelos111VizcayaDeclarados.
                                Modelos111VizcayaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111VizcayaDeclarados[i]) as Modelo111VizcayaDto;
                            }
                        }
                        // The Vizcaya summaries use TipoDeclaracionEnum.Modelo111Vizcaya with the
                        // same argument layout as the other branches: false with the calculated
                        // list, true with the declared list.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Vizcaya, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Vizcaya, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Alava)
                    { //Alava
                        // Alava branch, the last of the five 111 branches. It works on
                        // Modelos111AlavaCalculados and Modelos111AlavaDeclarados with the
                        // Modelo111AlavaDto and Modelo111Alava pair. The steps match the AEAT
                        // branch.
                        Modelos111AlavaCalculados = DeclaracionService.GetModelo111Calculado<Modelo111AlavaDto, DTDeclaraciones.Modelo111Alava>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos111AlavaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111AlavaDto, DTDeclaraciones.Modelo111Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111AlavaCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111AlavaDto aeat in Modelos111AlavaCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111AlavaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            // The deletion ids come only from Alava's declared rows that are
                            // stored and whose Estado is null or has SD or CD set. The list is
                            // fetched again only after all of them are deleted.
                            var ids = Modelos111AlavaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111AlavaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111AlavaDto, DTDeclaraciones.Modelo111Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos111AlavaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111AlavaDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111AlavaDeclarados[i] as DeclaracionDto);
                            if (Modelos111AlavaDeclarados[i].IsNew && Modelos111AlavaDeclarados[i].Resumen != 0)
                            {
                                // The returned object is converted to Modelo111AlavaDto and stored
                                // at index i. dtos111D already holds the object that was passed
                                // in.
                                Modelos111AlavaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111AlavaDeclarados[i]) as Modelo111AlavaDto;
                            }
                        }
                        // The Alava summaries are tagged Modelo111Alava. Like every 111 branch,
                        // this one adds exactly two rows to trimestralesNuevas.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Alava, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Alava, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                }
                // The quarterly 216 block runs after the quarterly 111 block for the same agency
                // and depends only on Modelo216Trimestral. Its branches mirror the 111 ones, using
                // the 216 service methods, the 216 DTO and entity pairs and the model code "216".
                if (empresaLaboral.Modelo216Trimestral)
                {
                    // This text overwrites the 111 progress text for the current agency, even when
                    // the 111 block was skipped.
                    LoadingText = string.Format(Resources.Labels.CalculandoModelo, "216");
                    if (id == EAgenciaTributariaPresentacionIrpf.AEAT)
                    { //Normal
                        // GetModelo216Calculado and GetModelo216Declarado take the same arguments
                        // as their 111 counterparts. The calculation gets the NifCif and the
                        // domain period type. The declared lookup gets empresaLaboral, the Dto
                        // period type and the calculated list, so the order of these two calls
                        // matters here too.
                        Modelos216Calculados = DeclaracionService.GetModelo216Calculado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos216Declarados = DeclaracionService.GetModelo216Declarado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216Calculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216AEATDto aeat in Modelos216Calculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        // The same state filter as for model 111 decides what is deleted: stored
                        // rows whose Estado is null or has SD or CD set. Stored rows with neither
                        // flag and rows flagged IsNew are kept.
                        if (Modelos216Declarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216Declarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                // Fetching again refreshes Modelos216Declarados after the deletes,
                                // so the declared summary does not include rows that no longer
                                // exist.
                                Modelos216Declarados = DeclaracionService.GetModelo216Declarado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216Calculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216Declarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216Declarados[i] as DeclaracionDto);
                            // New rows whose Resumen is 0 are summarised but not stored. Only new
                            // rows with another value are sent to SaveOrUpdate.
                            if (Modelos216Declarados[i].IsNew && Modelos216Declarados[i].Resumen != 0)
                            {
                                // The returned object is converted to Modelo216AEATDto with as and
                                // written back at index i.
                                Modelos216Declarados[i] = DeclaracionService.SaveOrUpdate(Modelos216Declarados[i]) as Modelo216AEATDto;
                            }
                        }
                        // The summaries are tagged Modelo216 with the model code "216". Otherwise
                        // they use the same argument layout as the 111 ones, with false for
                        // calculated and true for declared.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216, GetStringDeclarado(TipoDeclaracionEnum.Modelo216, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216, GetStringDeclarado(TipoDeclaracionEnum.Modelo216, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        // These rows go into the same trimestralesNuevas list as the 111 rows, so
                        // the quarterly rows of both models feed one collection, 111 first within
                        // each agency.
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Navarra)
                    { //Navarra
                        // Navarra 216 branch. It repeats the AEAT 216 steps on
                        // Modelos216NavarraCalculados and Modelos216NavarraDeclarados with the
                        // Modelo216NavarraDto and Modelo216Navarra pair, and tags its summaries
                        // Modelo216Navarra.
                        Modelos216NavarraCalculados = DeclaracionService.GetModelo216Calculado<Modelo216NavarraDto, DTDeclaraciones.Modelo216Navarra>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos216NavarraDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216NavarraDto, DTDeclaraciones.Modelo216Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216NavarraCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216NavarraDto aeat in Modelos216NavarraCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216NavarraDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            // Only ids from Navarra's 216 declared rows that are stored and whose
                            // Estado is null or has SD or CD set are deleted.
                            var ids = Modelos216NavarraDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216NavarraDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216NavarraDto, DTDeclaraciones.Modelo216Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216NavarraCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216NavarraDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216NavarraDeclarados[i] as DeclaracionDto);
                            if (Modelos216NavarraDeclarados[i].IsNew && Modelos216NavarraDeclarados[i].Resumen != 0)
                            {
                                // The saved object replaces the element as a Modelo216NavarraDto.
                                Modelos216NavarraDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216NavarraDeclarados[i]) as Modelo216NavarraDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Navarra, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Navarra, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    { //Guipuzcoa
                        // Gipuzkoa 216 branch. It uses the Guipuzcoa spelling for its collections,
                        // DTO pair and summary type, and the same steps as the AEAT 216 branch.
                        Modelos216GuipuzcoaCalculados = DeclaracionService.GetModelo216Calculado<Modelo216GuipuzcoaDto, DTDeclaraciones.Modelo216Guipuzcoa>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos216GuipuzcoaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216GuipuzcoaDto, DTDeclaraciones.Modelo216Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216GuipuzcoaCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216GuipuzcoaDto aeat in Modelos216GuipuzcoaCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216GuipuzcoaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216GuipuzcoaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216GuipuzcoaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216GuipuzcoaDto, DTDeclaraciones.Modelo216Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216GuipuzcoaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216GuipuzcoaDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216GuipuzcoaDeclarados[i] as DeclaracionDto);
                            if (Modelos216GuipuzcoaDeclarados[i].IsNew && Modelos216GuipuzcoaDeclarados[i].Resumen != 0)
                            {
                                // Only IsNew rows with a non-zero Resumen reach SaveOrUpdate here.
                                // The result is converted to Modelo216GuipuzcoaDto.
                                Modelos216GuipuzcoaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216GuipuzcoaDeclarados[i]) as Modelo216GuipuzcoaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Guipuzcoa, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Guipuzcoa, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    { //Vizcaya
                        // Bizkaia 216 branch. It uses the Vizcaya spelling for its collections,
                        // the Modelo216VizcayaDto and Modelo216Vizcaya pair and the
                        // Modelo216Vizcaya summary type.
                        Modelos216VizcayaCalculados = DeclaracionService.GetModelo216Calculado<Modelo216VizcayaDto, DTDeclaraciones.Modelo216Vizcaya>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos216VizcayaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216VizcayaDto, DTDeclaraciones.Modelo216Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216VizcayaCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216VizcayaDto aeat in Modelos216VizcayaCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216VizcayaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216VizcayaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216VizcayaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216VizcayaDto, DTDeclaraciones.Modelo216Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216VizcayaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216VizcayaDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216VizcayaDeclarados[i] as DeclaracionDto);
                            if (Modelos216VizcayaDeclarados[i].IsNew && Modelos216VizcayaDeclarados[i].Resumen != 0)
                            {
                                // The returned object replaces the element as a
                                // Modelo216VizcayaDto. dtos216D keeps the object as it was before
                                // the save.
                                Modelos216VizcayaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216VizcayaDeclarados[i]) as Modelo216VizcayaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Vizcaya, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Vizcaya, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Alava)
                    { //Alava
                        // Alava 216 branch, the last quarterly branch. It uses
                        // Modelos216AlavaCalculados and Modelos216AlavaDeclarados and tags its
                        // summaries Modelo216Alava.
                        Modelos216AlavaCalculados = DeclaracionService.GetModelo216Calculado<Modelo216AlavaDto, DTDeclaraciones.Modelo216Alava>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoTrimestral));
                        Modelos216AlavaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216AlavaDto, DTDeclaraciones.Modelo216Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216AlavaCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216AlavaDto aeat in Modelos216AlavaCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216AlavaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216AlavaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216AlavaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216AlavaDto, DTDeclaraciones.Modelo216Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoTrimestralDto), Modelos216AlavaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216AlavaDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216AlavaDeclarados[i] as DeclaracionDto);
                            if (Modelos216AlavaDeclarados[i].IsNew && Modelos216AlavaDeclarados[i].Resumen != 0)
                            {
                                Modelos216AlavaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216AlavaDeclarados[i]) as Modelo216AlavaDto;
                            }
                        }
                        // This is the last pair of quarterly summaries added for the current
                        // agency before the quarterly list is published below.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Alava, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoTrimestralDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Alava, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoTrimestralDto), true, SelectedPeriodo, "");
                        trimestralesNuevas.Add(resumen);
                        trimestralesNuevas.Add(resumenD);
                    }
                }
                // Runs once per agency, inside the loop, after both quarterly blocks. Each pass
                // wraps the whole accumulated list in a new ObservableCollection, so after the
                // second agency the property holds the first agency's rows followed by the
                // second's. This assignment runs on the thread executing the method.
                DeclaracionesTrimestrales = new ObservableCollection<DeclaracionResumenDto>(trimestralesNuevas);
                // Dispatcher.Invoke runs the same assignment synchronously on the application's UI
                // thread and waits for it to finish. The property is set there with another new
                // collection built from the same trimestralesNuevas list.
                System.Windows.Application.Current.Dispatcher.Invoke(() => DeclaracionesTrimestrales = new ObservableCollection<DeclaracionResumenDto>(trimestralesNuevas));
                //Mensuales
                if (empresaLaboral.Modelo111Mensual)
                {
                    // The monthly 111 pass follows the same steps as the quarterly one. It uses
                    // PeriodoMensual for the calculation and PeriodoMensualDto for the declared
                    // rows and summaries, and it adds its rows to mensualesNuevas.
                    LoadingText = string.Format(Resources.Labels.CalculandoModelo, "111");
                    if (id == EAgenciaTributariaPresentacionIrpf.AEAT)
                    { //Normal
                        // These assignments overwrite the quarterly results held in
                        // Modelos111Calculados and Modelos111Declarados. When both 111 flags are
                        // on, the properties end up holding the monthly rows, while the quarterly
                        // summaries already built stay in trimestralesNuevas.
                        Modelos111Calculados = DeclaracionService.GetModelo111Calculado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos111Declarados = DeclaracionService.GetModelo111Declarado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111Calculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111AEATDto aeat in Modelos111Calculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111Declarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos111Declarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                // The re-fetch repeats the earlier call's arguments exactly,
                                // including PeriodoMensualDto, so the save loop sees the same kind
                                // of rows the deletion filter was applied to.
                                Modelos111Declarados = DeclaracionService.GetModelo111Declarado<Modelo111AEATDto, DTDeclaraciones.Modelo111AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111Calculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111Declarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111Declarados[i] as DeclaracionDto);
                            // As in the quarterly pass, only rows that are new and have a non-zero
                            // Resumen are saved. The rest are summarised as they are.
                            if (Modelos111Declarados[i].IsNew && Modelos111Declarados[i].Resumen != 0)
                            {
                                Modelos111Declarados[i] = DeclaracionService.SaveOrUpdate(Modelos111Declarados[i]) as Modelo111AEATDto;
                            }
                        }
                        // The monthly summaries pass PeriodoMensualDto, so GetResumen receives the
                        // period type that matches the lists it summarises.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111, GetStringDeclarado(TipoDeclaracionEnum.Modelo111, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111, GetStringDeclarado(TipoDeclaracionEnum.Modelo111, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        // Calculated first, then declared. For each agency the monthly list reads:
                        // 111 calculated, 111 declared, 216 calculated, 216 declared.
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Navarra)
                    { //Navarra
                        // Navarra monthly 111 branch. It uses PeriodoMensual and PeriodoMensualDto
                        // and overwrites the quarterly Navarra 111 collections filled earlier in
                        // the same pass.
                        Modelos111NavarraCalculados = DeclaracionService.GetModelo111Calculado<Modelo111NavarraDto, DTDeclaraciones.Modelo111Navarra>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos111NavarraDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111NavarraDto, DTDeclaraciones.Modelo111Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111NavarraCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111NavarraDto aeat in Modelos111NavarraCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111NavarraDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos111NavarraDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111NavarraDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111NavarraDto, DTDeclaraciones.Modelo111Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111NavarraCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111NavarraDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111NavarraDeclarados[i] as DeclaracionDto);
                            if (Modelos111NavarraDeclarados[i].IsNew && Modelos111NavarraDeclarados[i].Resumen != 0)
                            {
                                Modelos111NavarraDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111NavarraDeclarados[i]) as Modelo111NavarraDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Navarra, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Navarra, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    { //Guipuzcoa
                        // Gipuzkoa monthly 111 branch, with the Guipuzcoa spelling. Its
                        // assignments replace the quarterly Guipuzcoa 111 results for this run.
                        Modelos111GuipuzcoaCalculados = DeclaracionService.GetModelo111Calculado<Modelo111GuipuzcoaDto, DTDeclaraciones.Modelo111Guipuzcoa>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos111GuipuzcoaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111GuipuzcoaDto, DTDeclaraciones.Modelo111Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111GuipuzcoaCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111GuipuzcoaDto aeat in Modelos111GuipuzcoaCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111GuipuzcoaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos111GuipuzcoaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111GuipuzcoaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111GuipuzcoaDto, DTDeclaraciones.Modelo111Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111GuipuzcoaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111GuipuzcoaDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111GuipuzcoaDeclarados[i] as DeclaracionDto);
                            if (Modelos111GuipuzcoaDeclarados[i].IsNew && Modelos111GuipuzcoaDeclarados[i].Resumen != 0)
                            {
                                Modelos111GuipuzcoaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111GuipuzcoaDeclarados[i]) as Modelo111GuipuzcoaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Guipuzcoa, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Guipuzcoa, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    { //Vizcaya
                        // Bizkaia monthly 111 branch, with the Vizcaya spelling. It follows the
                        // same calculate, delete, re-fetch, save and summarise order as every
                        // other branch.
                        Modelos111VizcayaCalculados = DeclaracionService.GetModelo111Calculado<Modelo111VizcayaDto, DTDeclaraciones.Modelo111Vizcaya>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos111VizcayaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111VizcayaDto, DTDeclaraciones.Modelo111Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111VizcayaCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111VizcayaDto aeat in Modelos111VizcayaCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111VizcayaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos111VizcayaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111VizcayaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111VizcayaDto, DTDeclaraciones.Modelo111Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111VizcayaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111VizcayaDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111VizcayaDeclarados[i] as DeclaracionDto);
                            if (Modelos111VizcayaDeclarados[i].IsNew && Modelos111VizcayaDeclarados[i].Resumen != 0)
                            {
                                Modelos111VizcayaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111VizcayaDeclarados[i]) as Modelo111VizcayaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Vizcaya, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Vizcaya, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Alava)
                    { //Alava
                        // Alava monthly 111 branch. It replaces the quarterly Alava 111
                        // collections with the monthly results and adds two rows to
                        // mensualesNuevas.
                        Modelos111AlavaCalculados = DeclaracionService.GetModelo111Calculado<Modelo111AlavaDto, DTDeclaraciones.Modelo111Alava>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos111AlavaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111AlavaDto, DTDeclaraciones.Modelo111Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111AlavaCalculados);
                        List<DeclaracionDto> dtos111C = new List<DeclaracionDto>();
                        foreach (Modelo111AlavaDto aeat in Modelos111AlavaCalculados)
                        {
                            dtos111C.Add(aeat as DeclaracionDto);
                        }
                        // En el caso de Modelo 111 no puedo mandar borrar todos, solo los que no estén pagados, porque dará problemas si mando borrar los q S o C
                        if (Modelos111AlavaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos111AlavaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos111AlavaDeclarados = DeclaracionService.GetModelo111Declarado<Modelo111AlavaDto, DTDeclaraciones.Modelo111Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos111AlavaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos111D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos111AlavaDeclarados.Count; i++)
                        {
                            dtos111D.Add(Modelos111AlavaDeclarados[i] as DeclaracionDto);
                            if (Modelos111AlavaDeclarados[i].IsNew && Modelos111AlavaDeclarados[i].Resumen != 0)
                            {
                                Modelos111AlavaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos111AlavaDeclarados[i]) as Modelo111AlavaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Alava, Resources.Labels.Calculado), "111", string.Empty, string.Empty, string.Empty, dtos111C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo111Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo111Alava, Resources.Labels.Declarado), "111", string.Empty, string.Empty, string.Empty, dtos111D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                }
                // The monthly 216 block depends only on Modelo216Mensual and runs after the
                // monthly 111 block for the same agency.
                if (empresaLaboral.Modelo216Mensual)
                {
                    LoadingText = string.Format(Resources.Labels.CalculandoModelo, "216");
                    if (id == EAgenciaTributariaPresentacionIrpf.AEAT)
                    { //Normal
                        // Overwrites the quarterly Modelos216Calculados and Modelos216Declarados
                        // with the monthly results, in the same way the monthly 111 block does for
                        // model 111.
                        Modelos216Calculados = DeclaracionService.GetModelo216Calculado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos216Declarados = DeclaracionService.GetModelo216Declarado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216Calculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216AEATDto aeat in Modelos216Calculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216Declarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216Declarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                // The re-fetch keeps PeriodoMensualDto and the same calculated
                                // list as the first lookup.
                                Modelos216Declarados = DeclaracionService.GetModelo216Declarado<Modelo216AEATDto, DTDeclaraciones.Modelo216AEAT>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216Calculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216Declarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216Declarados[i] as DeclaracionDto);
                            if (Modelos216Declarados[i].IsNew && Modelos216Declarados[i].Resumen != 0)
                            {
                                // The returned object replaces the element as a Modelo216AEATDto.
                                Modelos216Declarados[i] = DeclaracionService.SaveOrUpdate(Modelos216Declarados[i]) as Modelo216AEATDto;
                            }
                        }
                        // Monthly summaries for model 216 are tagged Modelo216 and use
                        // PeriodoMensualDto.
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216, GetStringDeclarado(TipoDeclaracionEnum.Modelo216, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216, GetStringDeclarado(TipoDeclaracionEnum.Modelo216, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Navarra)
                    { //Navarra
                        // Navarra monthly 216 branch, with the Modelo216NavarraDto and
                        // Modelo216Navarra pair and monthly period types.
                        Modelos216NavarraCalculados = DeclaracionService.GetModelo216Calculado<Modelo216NavarraDto, DTDeclaraciones.Modelo216Navarra>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos216NavarraDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216NavarraDto, DTDeclaraciones.Modelo216Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216NavarraCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216NavarraDto aeat in Modelos216NavarraCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216NavarraDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216NavarraDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216NavarraDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216NavarraDto, DTDeclaraciones.Modelo216Navarra>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216NavarraCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216NavarraDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216NavarraDeclarados[i] as DeclaracionDto);
                            if (Modelos216NavarraDeclarados[i].IsNew && Modelos216NavarraDeclarados[i].Resumen != 0)
                            {
                                Modelos216NavarraDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216NavarraDeclarados[i]) as Modelo216NavarraDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Navarra, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Navarra, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Navarra, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    { //Guipuzcoa
                        // Gipuzkoa monthly 216 branch, with the Guipuzcoa spelling and monthly
                        // period types.
                        Modelos216GuipuzcoaCalculados = DeclaracionService.GetModelo216Calculado<Modelo216GuipuzcoaDto, DTDeclaraciones.Modelo216Guipuzcoa>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos216GuipuzcoaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216GuipuzcoaDto, DTDeclaraciones.Modelo216Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216GuipuzcoaCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216GuipuzcoaDto aeat in Modelos216GuipuzcoaCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216GuipuzcoaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216GuipuzcoaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216GuipuzcoaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216GuipuzcoaDto, DTDeclaraciones.Modelo216Guipuzcoa>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216GuipuzcoaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216GuipuzcoaDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216GuipuzcoaDeclarados[i] as DeclaracionDto);
                            if (Modelos216GuipuzcoaDeclarados[i].IsNew && Modelos216GuipuzcoaDeclarados[i].Resumen != 0)
                            {
                                Modelos216GuipuzcoaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216GuipuzcoaDeclarados[i]) as Modelo216GuipuzcoaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Guipuzcoa, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Guipuzcoa, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Guipuzcoa, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    { //Vizcaya
                        // Bizkaia monthly 216 branch, with the Vizcaya spelling and monthly period
                        // types.
                        Modelos216VizcayaCalculados = DeclaracionService.GetModelo216Calculado<Modelo216VizcayaDto, DTDeclaraciones.Modelo216Vizcaya>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos216VizcayaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216VizcayaDto, DTDeclaraciones.Modelo216Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216VizcayaCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216VizcayaDto aeat in Modelos216VizcayaCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216VizcayaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216VizcayaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216VizcayaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216VizcayaDto, DTDeclaraciones.Modelo216Vizcaya>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216VizcayaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216VizcayaDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216VizcayaDeclarados[i] as DeclaracionDto);
                            if (Modelos216VizcayaDeclarados[i].IsNew && Modelos216VizcayaDeclarados[i].Resumen != 0)
                            {
                                Modelos216VizcayaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216VizcayaDeclarados[i]) as Modelo216VizcayaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Vizcaya, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Vizcaya, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Vizcaya, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                    else if (id == EAgenciaTributariaPresentacionIrpf.Alava)
                    { //Alava
                        // Alava monthly 216 branch, the last branch run for each agency before the
                        // monthly list is published.
                        Modelos216AlavaCalculados = DeclaracionService.GetModelo216Calculado<Modelo216AlavaDto, DTDeclaraciones.Modelo216Alava>(SelectedEmpresa.NifCif, SelectedPeriodo, typeof(Evolution.Domain.Entities.Empresas.PeriodoMensual));
                        Modelos216AlavaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216AlavaDto, DTDeclaraciones.Modelo216Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216AlavaCalculados);
                        List<DeclaracionDto> dtos216C = new List<DeclaracionDto>();
                        foreach (Modelo216AlavaDto aeat in Modelos216AlavaCalculados)
                        {
                            dtos216C.Add(aeat as DeclaracionDto);
                        }
                        if (Modelos216AlavaDeclarados.Any(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)))
                        {
                            var ids = Modelos216AlavaDeclarados.Where(x => !x.IsNew && (x.Estado == null || x.Estado.SD || x.Estado.CD)).Select(x => x.Id).ToList();
                            if (ids.Count > 0)
                            {
                                foreach (var deleteId in ids)
                                {
                                    DeclaracionService.Delete(deleteId);
                                }
                                Modelos216AlavaDeclarados = DeclaracionService.GetModelo216Declarado<Modelo216AlavaDto, DTDeclaraciones.Modelo216Alava>(empresaLaboral, SelectedPeriodo, typeof(PeriodoMensualDto), Modelos216AlavaCalculados);
                            }
                        }
                        // Sobreescribo uno a uno los que los obligatorios
                        List<DeclaracionDto> dtos216D = new List<DeclaracionDto>();
                        for (int i = 0; i < Modelos216AlavaDeclarados.Count; i++)
                        {
                            dtos216D.Add(Modelos216AlavaDeclarados[i] as DeclaracionDto);
                            if (Modelos216AlavaDeclarados[i].IsNew && Modelos216AlavaDeclarados[i].Resumen != 0)
                            {
                                Modelos216AlavaDeclarados[i] = DeclaracionService.SaveOrUpdate(Modelos216AlavaDeclarados[i]) as Modelo216AlavaDto;
                            }
                        }
                        var resumen = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Alava, Resources.Labels.Calculado), "216", string.Empty, string.Empty, string.Empty, dtos216C, typeof(PeriodoMensualDto), false, SelectedPeriodo, "");
                        var resumenD = DeclaracionService.GetResumen(TipoDeclaracionEnum.Modelo216Alava, GetStringDeclarado(TipoDeclaracionEnum.Modelo216Alava, Resources.Labels.Declarado), "216", string.Empty, string.Empty, string.Empty, dtos216D, typeof(PeriodoMensualDto), true, SelectedPeriodo, "");
                        mensualesNuevas.Add(resumen);
                        mensualesNuevas.Add(resumenD);
                    }
                }
                // Like the quarterly collection, this one is reassigned once per agency with the
                // full accumulated list. It is assigned only on the calling thread, without a
                // Dispatcher.Invoke call.
                DeclaracionesMensuales = new ObservableCollection<DeclaracionResumenDto>(mensualesNuevas);
            }
            // Reached only after every agency has been processed without an exception.
            // LoadingIndicatorVisible and GeneralPanelVisibility return to their idle state here.
            LoadingIndicatorVisible = false;
            GeneralPanelVisibility = System.Windows.Visibility.Visible;
        }
    }
}
