/*
 * Turns single worker variations into rows of a variations listing. Each of the four private
 * methods takes a worker name, a numeric file number and one kind of variation DTO, and builds a
 * new VariacionesListadoDto. Each row gets the worker, the number as text, a dd/MM/yyyy date and a
 * readable Variacion description. The descriptions are built from translated enum values
 * (GetTranslatedValue) and labels looked up with ResourceProviderFactory.TranslateLabel, plus
 * amounts formatted with thousands grouping. The methods read and write no instance state, so they
 * can be called in any order, and every call returns its own DTO.
 */
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency;
using Ralrolio.Core.Infraestructure.CrossCutting.Scope;
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Core.Infraestructure.Utils.ResourceProviders;
using Ralrolio.Evolution.Laboral.Application.Dto.Listados;
using Ralrolio.Evolution.Laboral.Application.Dto.Trabajadores.Variaciones;
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores.Variaciones;

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Describes a day- or hour-based variation as "&lt;translated type&gt;: &lt;amount&gt;
        /// &lt;unit label&gt;.". The branch chosen by Tipo decides two things: whether TotalDias
        /// goes with the days label or TotalHoras goes with the hours label, and which enum value
        /// supplies the caption. The caption always equals the translated value of variacion.Tipo
        /// itself, because each branch only runs when Tipo is that value. A Tipo that matches none
        /// of the branches leaves Variacion unassigned, so the row keeps whatever Variacion a new
        /// DTO starts with.
        /// </summary>
        private VariacionesListadoDto AddVariacionDiaYHora(string trabajador, int ficha, VariacionDiaYHoraDto variacion)
        {
            var variacionListado = new VariacionesListadoDto();
            variacionListado.Trabajador = trabajador;
            // Ficha is a number in the input but a string in the listing row, so it is converted
            // here with the current culture.
            variacionListado.Ficha = ficha.ToString();
            // In a custom date format, '/' is the culture's date separator, not a literal slash.
            // Under a culture whose separator is '.', the same pattern prints day.month.year.
            variacionListado.Fecha = variacion.Fecha.ToString("dd/MM/yyyy");
            // Both unit labels are resolved once, before the type chain runs. The days label goes
            // with every branch that prints TotalDias, and the hours label goes with every branch
            // that prints TotalHoras.
            var diasTxt = ResourceProviderFactory.TranslateLabel("dias1");
            var horasTxt = ResourceProviderFactory.TranslateLabel("horas");
            // The first fourteen branches, from VacacionesDisfrutados through DescansosPendiente,
            // count in days. The rest, from AnticipoHoras through
            // HorasReduccionJornadaPorDerechoColectivoSindical, count in hours. The pattern
            // "###,###,###,##0.00" always prints two decimals and at least one integer digit, and
            // it groups thousands with the culture's separators. For example, TotalDias 1234.5
            // prints "1,234.50" under an English culture, and 0.5 prints "0.50". The result would
            // then read "<type>: 1,234.50 <days label>.".
            if (variacion.Tipo == TipoDiaYHoraEnum.VacacionesDisfrutados)
                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.VacacionesDisfrutados.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
            else
                if (variacion.Tipo == TipoDiaYHoraEnum.ReduccionJornada)
                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.ReduccionJornada.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                else
                    if (variacion.Tipo == TipoDiaYHoraEnum.Ausencias)
                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.Ausencias.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                    else
                        if (variacion.Tipo == TipoDiaYHoraEnum.DiasReservaPuestoTrabajo)
                            variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.DiasReservaPuestoTrabajo.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                        else
                            if (variacion.Tipo == TipoDiaYHoraEnum.VacacionesNoDisfrutadas)
                                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.VacacionesNoDisfrutadas.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                            else
                                if (variacion.Tipo == TipoDiaYHoraEnum.DiaFestivo)
                                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.DiaFestivo.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                else
                                    if (variacion.Tipo == TipoDiaYHoraEnum.PermisosRetribuidos)
                                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.PermisosRetribuidos.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                    else
                                        if (variacion.Tipo == TipoDiaYHoraEnum.AsuntosPropios)
                                            variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.AsuntosPropios.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                        else
                                            if (variacion.Tipo == TipoDiaYHoraEnum.ExcedenciaForzosa)
                                                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.ExcedenciaForzosa.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                            else
                                                if (variacion.Tipo == TipoDiaYHoraEnum.ExcedenciaEspecial)
                                                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.ExcedenciaEspecial.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                                else
                                                    if (variacion.Tipo == TipoDiaYHoraEnum.ExcedenciaConServicios)
                                                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.ExcedenciaConServicios.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                                    else
                                                        if (variacion.Tipo == TipoDiaYHoraEnum.ExcedenciaVoluntaria)
                                                            variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.ExcedenciaVoluntaria.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                                        else
                                                            if (variacion.Tipo == TipoDiaYHoraEnum.AnticipoVacaciones)
                                                                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.AnticipoVacaciones.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                                            else
                                                                if (variacion.Tipo == TipoDiaYHoraEnum.DescansosUtilizados)
                                                                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.DescansosUtilizados.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                                                else
                                                                    if (variacion.Tipo == TipoDiaYHoraEnum.DescansosPendiente)
                                                                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.DescansosPendiente.GetTranslatedValue(), variacion.TotalDias.ToString("###,###,###,##0.00"), diasTxt);
                                                                    else
                                                                        if (variacion.Tipo == TipoDiaYHoraEnum.AnticipoHoras)
                                                                            variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.AnticipoHoras.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                        else
                                                                            if (variacion.Tipo == TipoDiaYHoraEnum.AusenciasHoras)
                                                                                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.AusenciasHoras.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                            else
                                                                                if (variacion.Tipo == TipoDiaYHoraEnum.ReduccionJornadaHoras)
                                                                                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.ReduccionJornadaHoras.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                else
                                                                                    if (variacion.Tipo == TipoDiaYHoraEnum.PermisosRetribuidosHoras)
                                                                                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.PermisosRetribuidosHoras.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                    else
                                                                                        if (variacion.Tipo == TipoDiaYHoraEnum.DescansosResuelto)
                                                                                            variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.DescansosResuelto.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                        else
                                                                                            if (variacion.Tipo == TipoDiaYHoraEnum.DescansosSolicitado)
                                                                                                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.DescansosSolicitado.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                            else
                                                                                                if (variacion.Tipo == TipoDiaYHoraEnum.HorasSindicales)
                                                                                                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.HorasSindicales.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                                else
                                                                                                    if (variacion.Tipo == TipoDiaYHoraEnum.AnticipoHorasRecuperables)
                                                                                                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.AnticipoHorasRecuperables.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                                    else
                                                                                                        if (variacion.Tipo == TipoDiaYHoraEnum.PermisoLactancia)
                                                                                                            variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.PermisoLactancia.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                                        else
                                                                                                            if (variacion.Tipo == TipoDiaYHoraEnum.HorasLibreDisposicion)
                                                                                                                variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.HorasLibreDisposicion.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                                            else
                                                                                                                if (variacion.Tipo == TipoDiaYHoraEnum.HorasAcumuladasReduccionJornada)
                                                                                                                    variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.HorasAcumuladasReduccionJornada.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
                                                                                                                else
                                                                                                                    if (variacion.Tipo == TipoDiaYHoraEnum.HorasReduccionJornadaPorDerechoColectivoSindical)
                                                                                                                        variacionListado.Variacion = string.Format("{0}: {1} {2}.", TipoDiaYHoraEnum.HorasReduccionJornadaPorDerechoColectivoSindical.GetTranslatedValue(), variacion.TotalHoras.ToString("###,###,###,##0.00"), horasTxt);
            // Returned even when no branch matched, so callers always get a row with Trabajador,
            // Ficha and Fecha filled in.
            return variacionListado;
        }

        /// <summary>
        /// Describes a period situation as the translated situation type, followed by its leave
        /// date and, when one exists, its return date. The row's Fecha is the variation's creation
        /// date, not either of the period dates. Those period dates only appear inside the
        /// Variacion text.
        /// </summary>
        private VariacionesListadoDto AddVariacionPeriodoIT(string trabajador, int ficha, VariacionPeriodoITDto variacion)
        {
            var variacionListado = new VariacionesListadoDto();
            variacionListado.Trabajador = trabajador;
            variacionListado.Ficha = ficha.ToString();
            // FechaCreacion is printed with the same culture-dependent dd/MM/yyyy pattern as the
            // other rows, so all listing dates line up.
            variacionListado.Fecha = variacion.FechaCreacion.ToString("dd/MM/yyyy");
            // Only Vacacion, Baja, ReduccionJornada and Alta set the caption here. With any other
            // Tipo the caption is skipped, and the appends below still run.
            if (variacion.Tipo == TipoSituacionPeriodoEnum.Vacacion)
                variacionListado.Variacion = TipoSituacionPeriodoEnum.Vacacion.GetTranslatedValue();
            else
                if (variacion.Tipo == TipoSituacionPeriodoEnum.Baja)
                    variacionListado.Variacion = TipoSituacionPeriodoEnum.Baja.GetTranslatedValue();
                else
                    if (variacion.Tipo == TipoSituacionPeriodoEnum.ReduccionJornada)
                        variacionListado.Variacion = TipoSituacionPeriodoEnum.ReduccionJornada.GetTranslatedValue();
                    else
                        if (variacion.Tipo == TipoSituacionPeriodoEnum.Alta)
                            variacionListado.Variacion = TipoSituacionPeriodoEnum.Alta.GetTranslatedValue();
            // This append always runs and uses the translated "FechaBaja" label. If Variacion was
            // never assigned and is null, C# string concatenation treats the null as empty, so the
            // text starts directly with ". ". A Baja row with a date typed as an example would
            // read "<Baja>. <FechaBaja label>: dd/MM/yyyy".
            variacionListado.Variacion += ". " + ResourceProviderFactory.TranslateLabel("FechaBaja") + ": " + variacion.FechaBaja.ToString("dd/MM/yyyy");
            // FechaAlta is nullable. The return date is appended only when it has a value, so an
            // open period ends its text after the leave date.
            if (variacion.FechaAlta.HasValue)
                variacionListado.Variacion += ". " + ResourceProviderFactory.TranslateLabel("FechaAlta") + ": " + variacion.FechaAlta.Value.ToString("dd/MM/yyyy");
            // The DTO now holds the caption and one or two dates joined with ". ", with no final
            // period.
            return variacionListado;
        }

        /// <summary>
        /// Describes a salary concept change. How it reads depends on the kind of amount in Tipo.
        /// Fixed, proposed, per-day and per-hour amounts are described with the concept's own
        /// Descripcion. Percentage amounts are described with the translated base they apply to.
        /// Extra-pay amounts are described with the extra payment's Nombre. Any other Tipo leaves
        /// Variacion unassigned.
        /// </summary>
        private VariacionesListadoDto AddVariacionConceptoSalarialTrabajador(string trabajador, int ficha, VariacionConceptoSalarialTrabajadorDto variacion)
        {
            var variacionListado = new VariacionesListadoDto();
            variacionListado.Trabajador = trabajador;
            variacionListado.Ficha = ficha.ToString();
            // As in the other methods, the row date is the creation date of the variation and uses
            // the culture's date separator.
            variacionListado.Fecha = variacion.FechaCreacion.ToString("dd/MM/yyyy");
            // These four amount kinds all need the linked Concepto for their caption, so they
            // share the null check below.
            if (variacion.Tipo == TipoConceptoSalarialEnum.ImportePropuesto || variacion.Tipo == TipoConceptoSalarialEnum.ImporteFijo || variacion.Tipo == TipoConceptoSalarialEnum.ImportePorDia || variacion.Tipo == TipoConceptoSalarialEnum.ImportePorHora)
            {
                // With no Concepto there is no caption to print, so the description is set to an
                // empty string. The row still appears with its worker, number and date.
                if (variacion.Concepto == null)
                    variacionListado.Variacion = string.Empty;
                else
                {
                    // Only per-hour amounts show units and the amount to pay. The units use format
                    // "0", which prints no decimal places. The amount to pay uses the two-decimal
                    // grouped pattern. The captions "Unidades" and "Importe a pagar" are literal
                    // text, not TranslateLabel lookups. The other three kinds print
                    // "<Descripcion>: <Importe>", for example "<Descripcion>: 1,500.00" under an
                    // English culture.
                    if (variacion.Tipo == TipoConceptoSalarialEnum.ImportePorHora)
                        variacionListado.Variacion = string.Format("{0} Unidades: {1} Importe a pagar: {2}", variacion.Concepto.Descripcion, variacion.Unidades.ToString("0"), variacion.ImporteAPagar.ToString("###,###,###,##0.00"));
                    else
                        variacionListado.Variacion = string.Format("{0}: {1}", variacion.Concepto.Descripcion, variacion.Importe.ToString("###,###,###,##0.00"));
                }
            }
            else
                if (variacion.Tipo == TipoConceptoSalarialEnum.ImportePorcentaje)
                {
                    // For percentage amounts the caption is the translated base concept, and
                    // Importe is printed with the same two-decimal grouped pattern. Five bases are
                    // handled. Any other ConceptoBase leaves Variacion unassigned.
                    if (variacion.ConceptoBase == TipoConceptoBasesEnum.SalarioBase)
                        variacionListado.Variacion = string.Format("{0}: {1}", TipoConceptoBasesEnum.SalarioBase.GetTranslatedValue(), variacion.Importe.ToString("###,###,###,##0.00"));
                    else
                        if (variacion.ConceptoBase == TipoConceptoBasesEnum.TotalFijo)
                            variacionListado.Variacion = string.Format("{0}: {1}", TipoConceptoBasesEnum.TotalFijo.GetTranslatedValue(), variacion.Importe.ToString("###,###,###,##0.00"));
                        else
                            if (variacion.ConceptoBase == TipoConceptoBasesEnum.SalarioAnualB1)
                                variacionListado.Variacion = string.Format("{0}: {1}", TipoConceptoBasesEnum.SalarioAnualB1.GetTranslatedValue(), variacion.Importe.ToString("###,###,###,##0.00"));
                            else
                                if (variacion.ConceptoBase == TipoConceptoBasesEnum.SalarioAnual)
                                    variacionListado.Variacion = string.Format("{0}: {1}", TipoConceptoBasesEnum.SalarioAnual.GetTranslatedValue(), variacion.Importe.ToString("###,###,###,##0.00"));
                                else
                                    if (variacion.ConceptoBase == TipoConceptoBasesEnum.SalarioAnualB2)
                                        variacionListado.Variacion = string.Format("{0}: {1}", TipoConceptoBasesEnum.SalarioAnualB2.GetTranslatedValue(), variacion.Importe.ToString("###,###,###,##0.00"));
                }
                else
                    if (variacion.Tipo == TipoConceptoSalarialEnum.ImportePagaExtra)
                    {
                        // Extra-pay amounts take their caption from the linked PagaExtra. When
                        // that link is null, the description is an empty string, matching the
                        // missing-Concepto case above.
                        if (variacion.PagaExtra == null)
                            variacionListado.Variacion = string.Empty;
                        else
                        {
                            // Reads as "<extra pay name>: <amount>". The amount goes through the
                            // same culture-dependent grouping and two-decimal rounding as every
                            // other amount in this listing.
                            variacionListado.Variacion = string.Format("{0}: {1}", variacion.PagaExtra.Nombre, variacion.Importe.ToString("###,###,###,##0.00"));
                        }
                    }

            // The DTO is returned whatever branch ran. Variacion may be empty, unassigned or
            // filled, depending on Tipo and on the null checks above.
            return variacionListado;
        }

        /// <summary>
        /// Describes a salarios de tramitación variation by its translated label alone. The
        /// variation contributes only its creation date; no amount or period from it appears in the
        /// text.
        /// </summary>
        private VariacionesListadoDto AddVariacionSalariosTramitacion(string trabajador, int ficha, VariacionSalariosTramitacionDto variacion)
        {
            var variacionListado = new VariacionesListadoDto();
            variacionListado.Trabajador = trabajador;
            variacionListado.Ficha = ficha.ToString();
            variacionListado.Fecha = variacion.FechaCreacion.ToString("dd/MM/yyyy");
            // Every row built here has the same description, so rows of this kind differ only by
            // worker, number and date.
            variacionListado.Variacion = ResourceProviderFactory.TranslateLabel("SalariosDeTramitacion");
            // Like the other builders, this returns a new DTO on each call, so changing one row
            // never affects another.
            return variacionListado;
        }
    }
}
