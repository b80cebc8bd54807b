/*
 * Opens the detail or status window behind a row of the declarations summary, and rebuilds the
 * summary rows afterwards. Each row's ModeloStr picks the form family, and its Modelo label picks
 * the tax agency variant. AbrirModelo passes the matching collections, or their first calculated
 * item, to the generic opening methods. AbrirEstado pairs a declared model with a calculated model
 * for the requested period, shows a modal status dialog, and recalculates when that dialog reports
 * changes. RefrescarDeclaraciones re-initializes the quarterly and monthly rows from their own
 * current values and then raises change notifications so bound views reload.
 */
namespace Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Laboral.Irpf
{
    using Ralrolio.Core.Infraestructure.CrossCutting.Unity;
    using Ralrolio.Core.Presentation;
    using Ralrolio.Evolution.Application.Dto.Declaraciones;
    using Ralrolio.Evolution.Application.Dto.Empresas;
    using Ralrolio.Evolution.Domain.Entities.Declaraciones;
    using Ralrolio.Evolution.Domain.Entities.Empresas;
    using Ralrolio.Evolution.Laboral.Presentation.WPF.ViewModels.Interfaces.Irpf;
    using Caliburn.Micro;
    using System;
    using System.Linq;

    public partial class CalculoDeclaracionesViewModel : DXDockingScreen, ICalculoDeclaracionesViewModel
    {
        /// <summary>
        /// Dispatches in two levels: first on ModeloStr, the bare form number, then on the exact
        /// Modelo label. Forms 111 and 216 match "Declarado" labels and open by period, using both
        /// the declared and calculated collections of that agency. Forms 190, 296 and 345 match
        /// "Calculado" labels and open only the first calculated item. When ModeloStr is null or
        /// empty, or the label matches no branch, nothing opens.
        /// </summary>
        private void AbrirModelo(DeclaracionResumenDto resumenAAbrir, string periodo)
        {
            // The IsNullOrEmpty guard is repeated in every else-if branch, so a row without a form
            // number falls through every branch.
            if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("111"))
            {
                // Labels are compared with ordinal equality. A label that differs only in case or
                // spacing, such as "111 declarado", opens nothing.
                if (resumenAAbrir.Modelo == "111 Declarado")
                {
                    // The generic argument chooses the agency DTO type. The two collections are
                    // handed over together so the callee can work with both the declared and
                    // calculated models for the period.
                    AbrirModelo111<Modelo111AEATDto>(periodo, this.Modelos111Declarados, this.Modelos111Calculados);
                }
                else if (resumenAAbrir.Modelo == "111 Navarra Declarado")
                {
                    AbrirModelo111<Modelo111NavarraDto>(periodo, this.Modelos111NavarraDeclarados, this.Modelos111NavarraCalculados);
                }
                else if (resumenAAbrir.Modelo == "111 Guipuzcoa Declarado")
                {
                    AbrirModelo111<Modelo111GuipuzcoaDto>(periodo, this.Modelos111GuipuzcoaDeclarados, this.Modelos111GuipuzcoaCalculados);
                }
                else if (resumenAAbrir.Modelo == "111 Vizcaya Declarado")
                {
                    AbrirModelo111<Modelo111VizcayaDto>(periodo, this.Modelos111VizcayaDeclarados, this.Modelos111VizcayaCalculados);
                }
                else if (resumenAAbrir.Modelo == "111 Alava Declarado")
                {
                    AbrirModelo111<Modelo111AlavaDto>(periodo, this.Modelos111AlavaDeclarados, this.Modelos111AlavaCalculados);
                }
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("216"))
            {
                if (resumenAAbrir.Modelo == "216 Declarado")
                {
                    AbrirModelo216<Modelo216AEATDto>(periodo, this.Modelos216Declarados, this.Modelos216Calculados);
                }
                else if (resumenAAbrir.Modelo == "216 Navarra Declarado")
                {
                    AbrirModelo216<Modelo216NavarraDto>(periodo, this.Modelos216NavarraDeclarados, this.Modelos216NavarraCalculados);
                }
                else if (resumenAAbrir.Modelo == "216 Guipuzcoa Declarado")
                {
                    AbrirModelo216<Modelo216GuipuzcoaDto>(periodo, this.Modelos216GuipuzcoaDeclarados, this.Modelos216GuipuzcoaCalculados);
                }
                else if (resumenAAbrir.Modelo == "216 Vizcaya Declarado")
                {
                    AbrirModelo216<Modelo216VizcayaDto>(periodo, this.Modelos216VizcayaDeclarados, this.Modelos216VizcayaCalculados);
                }
                else if (resumenAAbrir.Modelo == "216 Alava Declarado")
                {
                    AbrirModelo216<Modelo216AlavaDto>(periodo, this.Modelos216AlavaDeclarados, this.Modelos216AlavaCalculados);
                }
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("190"))
            {
                // These are independent ifs rather than else-ifs, but each one tests a different
                // exact label, so at most one of them runs. The null and Count checks mean
                // FirstOrDefault always returns an element here, never the default value.
                if (Modelos190Calculados != null && Modelos190Calculados.Count > 0 && resumenAAbrir.Modelo == "190 Calculado")
                {
                    AbrirModelo190<Modelo190AEATDto>(Modelos190Calculados.FirstOrDefault());
                }
                if (Modelos190NavarraCalculados != null && Modelos190NavarraCalculados.Count > 0 && resumenAAbrir.Modelo == "190 Navarra Calculado")
                {
                    AbrirModelo190<Modelo190NavarraDto>(Modelos190NavarraCalculados.FirstOrDefault());
                }
                if (Modelos190GuipuzcoaCalculados != null && Modelos190GuipuzcoaCalculados.Count > 0 && resumenAAbrir.Modelo == "190 Guipuzcoa Calculado")
                {
                    AbrirModelo190<Modelo190GuipuzcoaDto>(Modelos190GuipuzcoaCalculados.FirstOrDefault());
                }
                if (Modelos190VizcayaCalculados != null && Modelos190VizcayaCalculados.Count > 0 && resumenAAbrir.Modelo == "190 Vizcaya Calculado")
                {
                    AbrirModelo190<Modelo190VizcayaDto>(Modelos190VizcayaCalculados.FirstOrDefault());
                }
                if (Modelos190AlavaCalculados != null && Modelos190AlavaCalculados.Count > 0 && resumenAAbrir.Modelo == "190 Alava Calculado")
                {
                    AbrirModelo190<Modelo190AlavaDto>(Modelos190AlavaCalculados.FirstOrDefault());
                }
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("296"))
            {
                if (Modelos296Calculados != null && Modelos296Calculados.Count > 0  && resumenAAbrir.Modelo == "296 Calculado")
                {
                    // The 296 and 345 openers take a second type argument, the domain entity type,
                    // alongside the DTO type. The 111, 216 and 190 openers take only the DTO type.
                    AbrirModelo296<Modelo296AEATDto, Modelo296AEAT>(Modelos296Calculados.FirstOrDefault());
                }
                if (Modelos296NavarraCalculados != null && Modelos296NavarraCalculados.Count > 0 && resumenAAbrir.Modelo == "296 Navarra Calculado")
                {
                    AbrirModelo296<Modelo296NavarraDto, Modelo296Navarra>(Modelos296NavarraCalculados.FirstOrDefault());
                }
                if (Modelos296GuipuzcoaCalculados != null && Modelos296GuipuzcoaCalculados.Count > 0 && resumenAAbrir.Modelo == "296 Guipuzcoa Calculado")
                {
                    AbrirModelo296<Modelo296GuipuzcoaDto, Modelo296Guipuzcoa>(Modelos296GuipuzcoaCalculados.FirstOrDefault());
                }
                if (Modelos296VizcayaCalculados != null && Modelos296VizcayaCalculados.Count > 0 && resumenAAbrir.Modelo == "296 Vizcaya Calculado")
                {
                    AbrirModelo296<Modelo296VizcayaDto, Modelo296Vizcaya>(Modelos296VizcayaCalculados.FirstOrDefault());
                }
                if (Modelos296AlavaCalculados != null && Modelos296AlavaCalculados.Count > 0 && resumenAAbrir.Modelo == "296 Alava Calculado")
                {
                    AbrirModelo296<Modelo296AlavaDto, Modelo296Alava>(Modelos296AlavaCalculados.FirstOrDefault());
                }
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("345"))
            {
                if (Modelos345Calculados != null && Modelos345Calculados.Count > 0  && resumenAAbrir.Modelo == "345 Calculado")
                {
                    AbrirModelo345<Modelo345AEATDto, Modelo345AEAT>(Modelos345Calculados.FirstOrDefault());
                }
                if (Modelos345NavarraCalculados != null && Modelos345NavarraCalculados.Count > 0 && resumenAAbrir.Modelo == "345 Navarra Calculado")
                {
                    AbrirModelo345<Modelo345NavarraDto, Modelo345Navarra>(Modelos345NavarraCalculados.FirstOrDefault());
                }
                if (Modelos345GuipuzcoaCalculados != null && Modelos345GuipuzcoaCalculados.Count > 0 && resumenAAbrir.Modelo == "345 Guipuzcoa Calculado")
                {
                    AbrirModelo345<Modelo345GuipuzcoaDto, Modelo345Guipuzcoa>(Modelos345GuipuzcoaCalculados.FirstOrDefault());
                }
                if (Modelos345VizcayaCalculados != null && Modelos345VizcayaCalculados.Count > 0 && resumenAAbrir.Modelo == "345 Vizcaya Calculado")
                {
                    AbrirModelo345<Modelo345VizcayaDto, Modelo345Vizcaya>(Modelos345VizcayaCalculados.FirstOrDefault());
                }
                if (Modelos345AlavaCalculados != null && Modelos345AlavaCalculados.Count > 0 && resumenAAbrir.Modelo == "345 Alava Calculado")
                {
                    AbrirModelo345<Modelo345AlavaDto, Modelo345Alava>(Modelos345AlavaCalculados.FirstOrDefault());
                }
            }
        }

        /// <summary>
        /// Finds the declared model (modeloAEmpezar) and the calculated model (modeloACalcular) for
        /// the given period. The status dialog opens only if both are found, and only the declared
        /// one is passed to it. Any form number not handled below, including 345, leaves both null,
        /// so no dialog appears.
        /// </summary>
        private void AbrirEstado(DeclaracionResumenDto resumenAAbrir, string periodo)
        {
            DeclaracionDto modeloAEmpezar = null;
            DeclaracionDto modeloACalcular = null;

            // For form 111 the lookup depends on which agencies the service returns for the
            // selected company's NifCif.
            if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("111"))
            {
                // Every matching iteration overwrites both variables, so the last recognised
                // agency in the sequence wins. For example, with [AEAT, Navarra] the Navarra
                // collections are searched last, and their results, even if null, are the ones
                // used.
                foreach (var agenciaACalcular in DeclaracionService.GetAgenciasTributariaParaCalcular(SelectedEmpresa.NifCif))
                {
                    if (agenciaACalcular == EAgenciaTributariaPresentacionIrpf.AEAT)
                    {
                        // Matching is by the period's Codigo string. When no model has that code,
                        // FirstOrDefault yields null and the dialog is skipped.
                        modeloAEmpezar = Modelos111Declarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                        modeloACalcular = Modelos111Calculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                    }
                    else if (agenciaACalcular == EAgenciaTributariaPresentacionIrpf.Navarra)
                    {
                        modeloAEmpezar = Modelos111NavarraDeclarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                        modeloACalcular = Modelos111NavarraCalculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                    }
                    else if (agenciaACalcular == EAgenciaTributariaPresentacionIrpf.Gipuzkoa)
                    {
                        modeloAEmpezar = Modelos111GuipuzcoaDeclarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                        modeloACalcular = Modelos111GuipuzcoaCalculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                    }
                    else if (agenciaACalcular == EAgenciaTributariaPresentacionIrpf.Bizkaia)
                    {
                        modeloAEmpezar = Modelos111VizcayaDeclarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                        modeloACalcular = Modelos111VizcayaCalculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                    }
                    else if (agenciaACalcular == EAgenciaTributariaPresentacionIrpf.Alava)
                    {
                        modeloAEmpezar = Modelos111AlavaDeclarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                        modeloACalcular = Modelos111AlavaCalculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                    }
                }
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("216"))
            {
                // Form 216 always searches the AEAT collections, whichever agency the row belongs
                // to.
                modeloAEmpezar = Modelos216Declarados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
                modeloACalcular = Modelos216Calculados.Where(m => m.Periodo.Codigo.Equals(periodo)).FirstOrDefault();
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("190"))
            {
                // Form 190 is annual, so it filters on Ejercicio against SelectedPeriodo rather
                // than on the periodo argument. Navarra reads its own collection, and every other
                // agency value reads the common collection. As with 111, the last agency in the
                // loop decides the result.
                foreach (var agenciaACalcular in DeclaracionService.GetAgenciasTributariaParaCalcular(SelectedEmpresa.NifCif))
                {
                    if (agenciaACalcular == EAgenciaTributariaPresentacionIrpf.Navarra)
                    {
                        modeloACalcular = modelos190NavarraCalculados.Where(m => m.Ejercicio == SelectedPeriodo).FirstOrDefault();
                        // Only a calculated 190 exists, so the same object serves as both the
                        // declared and calculated model. This satisfies the both-present check
                        // below whenever it is found.
                        modeloAEmpezar = modeloACalcular;
                    }
                    else
                    {
                        modeloACalcular = Modelos190Calculados.Where(m => m.Ejercicio == SelectedPeriodo).FirstOrDefault();
                        modeloAEmpezar = modeloACalcular;
                    }
                }
            }
            else if (!string.IsNullOrEmpty(resumenAAbrir.ModeloStr) && resumenAAbrir.ModeloStr.Equals("296"))
            {
                // Form 296 uses only the common calculated collection, filtered by exercise, with
                // the same object in both roles.
                modeloACalcular = Modelos296Calculados.Where(m => m.Ejercicio == SelectedPeriodo).FirstOrDefault();
                modeloAEmpezar = modeloACalcular;
            }

            // Both models must be present. A missing declared or calculated model silently skips
            // the dialog.
            if (modeloAEmpezar != null && modeloACalcular != null)
            {
                // The dialog receives the shared declaration service and event aggregator, so it
                // works through the same services as this screen.
                var estadoViewModel = new DeclaracionEstadoViewModel(this.DeclaracionService, this.EventAggregator, modeloAEmpezar);

                // The window manager is resolved from the container on each call. ShowDialog is
                // modal, so the next line runs only after the dialog closes.
                ContainerBootstrapper.Resolve<IWindowManager>().ShowDialog(estadoViewModel);

                // A full recalculation runs only when the dialog reports changes. Closing without
                // changes leaves the current results as they are.
                if (estadoViewModel.HayCambios) CalcularDeclaraciones();
            }
        }

        /// <summary>
        /// Rebuilds each summary row in place. Every field of the row is passed back to its
        /// Inicializar method, so only the period types and the period DTO type are newly supplied.
        /// </summary>
        private void RefrescarDeclaraciones(DeclaracionDto modeloDeclarado)
        {
            // The monthly and quarterly period types are fetched once and shared by every row in
            // the matching list.
            var tiposPeMensuales = DeclaracionService.GetTiposPeriodoMensuales();
            var tiposPeTrimestrales = DeclaracionService.GetTiposPeriodoTrimestrales();

            foreach (var resumen in DeclaracionesTrimestrales)
            {
                // Quarterly rows get the quarterly period types and PeriodoTrimestralDto. Handing
                // them the monthly set would lay the rows out on the wrong periods.
                resumen.Inicializar(tiposPeTrimestrales, resumen.Modelo, resumen.ModeloStr, resumen.Nif, resumen.Nombre, resumen.PeriodoStr, resumen.Declaraciones, typeof(PeriodoTrimestralDto), resumen.Editable, resumen.Error);
            }

            foreach (var resumen in DeclaracionesMensuales)
            {
                // Monthly rows mirror the quarterly step, using the monthly types and
                // PeriodoMensualDto.
                resumen.Inicializar(tiposPeMensuales, resumen.Modelo, resumen.ModeloStr, resumen.Nif, resumen.Nombre, resumen.PeriodoStr, resumen.Declaraciones, typeof(PeriodoMensualDto), resumen.Editable, resumen.Error);
            }

            // The rows change in place, so the collection references stay the same. Raising these
            // notifications is what prompts the bound views to read the lists again. The annual
            // list is only notified here, not re-initialized.
            NotifyOfPropertyChange(() => DeclaracionesTrimestrales);
            NotifyOfPropertyChange(() => DeclaracionesMensuales);
            NotifyOfPropertyChange(() => DeclaracionesAnuales);

        }
    }

}
