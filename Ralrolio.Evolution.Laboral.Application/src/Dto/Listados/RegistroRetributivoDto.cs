/*
 * Holds the data for a pay register report: the period, the company, the pay type, the raw
 * per-worker pay concepts in ConceptosRetributivos, and many grouped lists and chart series that
 * callers assign. The methods compute those results from ConceptosRetributivos but do not store
 * them. GetInformacionGeneral collapses concepts into one record per worker and computes an
 * overall gap. GetRetribucionGroup and GetGraficaRetribucionMediaGroup both split the concepts
 * through GetRetribucionAgrupada, using a caller key and an optional filter. Before averaging,
 * GetConceptoRetributivosPorSexo sums each worker's amounts within each group, so every statistic
 * is per worker, not per concept.
 */
using Ralrolio.Core.Infraestructure.Utils;
using Ralrolio.Evolution.Domain.Entities.Maestros;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Application.Dto.Listados
{
    public class RegistroRetributivoDto
    {
        public RegistroRetributivoDto()
        {
            // Starts as an empty list, so the methods' null checks only matter if a caller later
            // sets this property to null.
            ConceptosRetributivos = new List<ConceptoRetributivoDto>();
        }

        public string TituloListado
        {
            get
            {
                // Built from the description text of TipoRetribucion, upper-cased, so the title
                // follows whatever pay type is set.
                return "REGISTRO RETRIBUTIVO " + this.TipoRetribucion.GetDescription().ToUpper();
            }
        }

        public bool IncluirDetalleTrabajador { get; set; }

        public string ErrorMessage { get; set; }

        public DateTime PeriodoInicial { get; set; }

        public DateTime PeriodoFinal { get; set; }

        public string PeriodoString
        {
            get
            {
                string periodo = string.Empty;
                // Shows only the year when both dates fall in the same year and
                // DateTimeExtensions.TotalMonths reports 12 between them. Otherwise it joins both
                // dates in the current culture's short format with " - ".
                if (PeriodoInicial.Year == PeriodoFinal.Year && DateTimeExtensions.TotalMonths(PeriodoInicial, PeriodoFinal) == 12) periodo = "Año: " + PeriodoInicial.Year;
                else periodo = PeriodoInicial.ToShortDateString() + " - " + PeriodoFinal.ToShortDateString();

                return periodo;
            }
        }

        public EmpresaLaboralListadoDto EmpresaLaboral { get; set; }

        public TipoRetribucionEnum TipoRetribucion { get; set; }

        public IList<ConceptoRetributivoDto> ConceptosRetributivos { get; set; }

        public InformacionGeneralDto InformacionGeneral { get; set; }

        /// <summary>
        /// Never returns null. When InformacionGeneral or its Registros is missing, it returns a
        /// fresh empty list, so anything added to that list is not kept.
        /// </summary>
        public IList<RegistroInformacionGeneralDto> RegistrosInformacionGeneral
        {
            get
            {
                if (InformacionGeneral != null && InformacionGeneral.Registros != null)
                    return InformacionGeneral.Registros;
                return new List<RegistroInformacionGeneralDto>();
            }
        }

        /// <summary>
        /// This list and every grouped list and chart series below stay null until a caller assigns
        /// them. Nothing in this class fills them.
        /// </summary>
        public IList<RetribucionGroupDto> RetribucionesTotalesCategoriaProfesional { get; set; }

        public IList<RetribucionGroupDto> RetribucionesTotalesGrupoTarifa { get; set; }

        public IList<RetribucionGroupDto> RetribucionesTotalesPuestoTrabajo { get; set; }
        public IList<RetribucionGroupDto> RetribucionesTotalesValor { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCategoriaProfesional { get; set; }

        public IList<RetribucionGroupDto> RetribucionesGrupoTarifa { get; set; }

        public IList<RetribucionGroupDto> RetribucionesPuestoTrabajo { get; set; }

        public IList<RetribucionGroupDto> RetribucionesValor { get; set; }

        /// <summary>
        /// Series like this one are shaped by GetGraficaRetribucionMediaGroup, which gives two
        /// entries per group: a male entry, then a female entry.
        /// </summary>
        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaCategoriaProfesional { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaCategoriaProfesionalSalarioComplementoSal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaGrupoTarifa { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaGrupoTarifaSalarioComplementoSal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaPuestoTrabajo { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaPuestoTrabajoSalarioComplementoSal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaValor { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaValorSalarioComplementoSal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaCategoriaProfesionalTotal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaGrupoTarifaTotal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaPuestoTrabajoTotal { get; set; }

        public IList<GraficaRetribucionMediaGroupDto> GraficaMediaValorTotal { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioGrupoTarifa { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompSalarialGrupoTarifa { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioCompSalarialGrupoTarifa { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompNoSalarialGrupoTarifa { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioPuestoTrabajo { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompSalarialPuestoTrabajo { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioCompSalarialPuestoTrabajo { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompNoSalarialPuestoTrabajo { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioCategoriaProfesional { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompSalarialCategoriaProfesional { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioCompSalarialCategoriaProfesional { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompNoSalarialCategoriaProfesional { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioValor { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompSalarialValor { get; set; }

        public IList<RetribucionGroupDto> RetribucionesSalarioCompSalarialValor { get; set; }

        public IList<RetribucionGroupDto> RetribucionesCompNoSalarialValor { get; set; }

        public DirigidoAEnum? DirigidoA { get; set; }

        public bool DetalladoPorConcepto { get; set; }

        public bool MostrarGraficasRetribucionesMedias { get; set; }

        /// <summary>
        /// Builds a new InformacionGeneralDto each call and does not assign it to
        /// InformacionGeneral. When ConceptosRetributivos is null, it returns the empty object
        /// without RetribucionTotal.
        /// </summary>
        public InformacionGeneralDto GetInformacionGeneral()
        {
            // Registros must already be non-null after construction, because the loop below adds
            // to it directly.
            InformacionGeneralDto informacionGeneral = new InformacionGeneralDto();

            if (ConceptosRetributivos != null)
            {
                // Grouping by IdTrabajador yields one record per worker, however many concepts
                // that worker has.
                IList<IGrouping<int, ConceptoRetributivoDto>> groupTrabajadores = ConceptosRetributivos.GroupBy(x => x.IdTrabajador).ToList();

                foreach (IGrouping<int, ConceptoRetributivoDto> grupo in groupTrabajadores)
                {
                    var trabajador = new RegistroInformacionGeneralDto();

                    foreach (ConceptoRetributivoDto concepto in grupo.ToList())
                    {
                        // The descriptive fields are overwritten on every pass, so the worker's
                        // last concept decides sex, category, group, job and value.
                        trabajador.Sexo = concepto.Sexo;
                        trabajador.CategoriaProfesional = concepto.CategoriaProfesional;
                        trabajador.GrupoTarifa = concepto.GrupoTarifa;
                        trabajador.PuestoTrabajo = concepto.PuestoTrabajo;
                        trabajador.Valor = concepto.Valor;
                        // Each concept adds its Retribucion to at most one of the three buckets,
                        // chosen by its TipoConcepto. A concept of any other type adds nothing
                        // here.
                        trabajador.SalarioBase += concepto.TipoConcepto == TipoConceptoRegistroRetributivoEnum.Salario ? concepto.Retribucion : 0;
                        trabajador.ComplementoSalarial += concepto.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoSalarial ? concepto.Retribucion : 0;
                        trabajador.ComplementoNoSalarial += concepto.TipoConcepto == TipoConceptoRegistroRetributivoEnum.ComplementoNoSalarial ? concepto.Retribucion : 0;
                        // The overtime and extra-hours bases are added for every concept, whatever
                        // its type.
                        trabajador.BaseHorasExtras += concepto.BaseHorasExtras;
                        trabajador.BaseHorasComplementarias += concepto.BaseHorasComplementarias;
                        trabajador.IdTrabajador = concepto.IdTrabajador;
                        // The worker code is the text before the first '-' in Trabajador, trimmed.
                        // For example, "0042 - Name" gives "0042".
                        trabajador.CodigoTrabajador = concepto.Trabajador.Split('-').ToList().FirstOrDefault().Safe().Trim();
                    }

                    informacionGeneral.Registros.Add(trabajador);
                }
                // Records are ordered by GrupoTarifa, then CategoriaProfesional, then
                // PuestoTrabajo.
                informacionGeneral.Registros = informacionGeneral.Registros.OrderBy(x => x.GrupoTarifa).ThenBy(x => x.CategoriaProfesional).ThenBy(x => x.PuestoTrabajo).ToList();

                informacionGeneral.RetribucionTotal = new RetribucionTotalDto();
                informacionGeneral.RetribucionTotal.Descripcion = "Retribuciones totales";
                // These counts are of workers, because Registros already holds one record per
                // worker.
                informacionGeneral.RetribucionTotal.NumeroHombres = informacionGeneral.Registros.Where(x => x.Sexo == TipoSexo.Hombre).Count();
                informacionGeneral.RetribucionTotal.NumeroMujeres = informacionGeneral.Registros.Where(x => x.Sexo == TipoSexo.Mujer).Count();
                // A worker's total is base salary plus both complements. The overtime bases are
                // not included.
                informacionGeneral.RetribucionTotal.RetribucionHombre = informacionGeneral.Registros.Where(x => x.Sexo == TipoSexo.Hombre).Sum(x => x.SalarioBase + x.ComplementoSalarial + x.ComplementoNoSalarial);
                informacionGeneral.RetribucionTotal.RetribucionMujer = informacionGeneral.Registros.Where(x => x.Sexo == TipoSexo.Mujer).Sum(x => x.SalarioBase + x.ComplementoSalarial + x.ComplementoNoSalarial);
                // The gap is (male average − female average) / male average, using totals divided
                // by worker counts. For example, men 60000 over 2 workers and women 50000 over 2
                // workers give (30000 − 25000) / 30000 ≈ 0.167. It is 0 when there are no men, no
                // women, or the male total is 0.
                informacionGeneral.RetribucionTotal.Brecha = informacionGeneral.RetribucionTotal.RetribucionHombre > 0 && informacionGeneral.RetribucionTotal.NumeroHombres > 0 && informacionGeneral.RetribucionTotal.NumeroMujeres > 0 ? (informacionGeneral.RetribucionTotal.RetribucionHombre / informacionGeneral.RetribucionTotal.NumeroHombres - informacionGeneral.RetribucionTotal.RetribucionMujer / informacionGeneral.RetribucionTotal.NumeroMujeres) / (informacionGeneral.RetribucionTotal.RetribucionHombre / informacionGeneral.RetribucionTotal.NumeroHombres) : 0;
                // Must run after the totals and counts above are set, because the chart is built
                // from them.
                informacionGeneral.RetribucionTotal.GraficaRetribucion = informacionGeneral.RetribucionTotal.GetGraficaRetribucionTotal();
            }

            return informacionGeneral;
        }

        /// <summary>
        /// Returns one statistics row per group that GetRetribucionAgrupada forms from key, after
        /// applying the optional key2 filter. Concept labels come from each group's first concept,
        /// so they only identify a concept when the key separates concepts.
        /// </summary>
        public IList<RetribucionGroupDto> GetRetribucionGroup(TipoAgrupacionEnum tipoAgrupacionEnum, Func<ConceptoRetributivoDto, string> key, Func<ConceptoRetributivoDto, bool> key2 = null)
        {
            IList<RetribucionGroupDto> items = new List<RetribucionGroupDto>();

            if (ConceptosRetributivos != null)
            {
                List<IGrouping<string, ConceptoRetributivoDto>> groupConceptos = GetRetribucionAgrupada(tipoAgrupacionEnum, key, key2);

                foreach (IGrouping<string, ConceptoRetributivoDto> grupo in groupConceptos)
                {
                    IList<ConceptoRetributivoDto> lista = grupo.ToList();
                    // Never null, because GroupBy produces no empty groups.
                    var concepto = lista.FirstOrDefault();

                    var agrupacion = new RetribucionGroupDto();
                    agrupacion.DescripcionConcepto = concepto.Codigo + ". " + concepto.Descripcion;
                    agrupacion.CodigoConcepto = concepto.Codigo;
                    // At most one of these checks matches. For any other grouping type,
                    // DescripcionAgrupacion keeps its default.
                    if (tipoAgrupacionEnum == TipoAgrupacionEnum.CategoriaProfesional)
                    {
                        agrupacion.DescripcionAgrupacion = concepto.CategoriaProfesional;
                    }
                    if (tipoAgrupacionEnum == TipoAgrupacionEnum.GrupoTarifa)
                    {
                        agrupacion.DescripcionAgrupacion = concepto.GrupoTarifa;
                    }
                    if (tipoAgrupacionEnum == TipoAgrupacionEnum.PuestoTrabajo)
                    {
                        agrupacion.DescripcionAgrupacion = concepto.PuestoTrabajo;
                    }
                    if (tipoAgrupacionEnum == TipoAgrupacionEnum.Valor)
                    {
                        agrupacion.DescripcionAgrupacion = concepto.Valor;
                    }

                    // Each list has one entry per worker, holding that worker's summed pay within
                    // the group. For example, concepts of 1000 and 500 for one man count as a
                    // single value of 1500.
                    IList<ConceptoRetributivoDto> hombres = GetConceptoRetributivosPorSexo(TipoSexo.Hombre, lista);
                    IList<ConceptoRetributivoDto> mujeres = GetConceptoRetributivosPorSexo(TipoSexo.Mujer, lista);

                    // Counts distinct workers. Since the per-sex lists are already one entry per
                    // worker, this equals the list count.
                    agrupacion.NumeroHombres = hombres.DistinctBy(x => x.IdTrabajador).Count();
                    agrupacion.NumeroMujeres = mujeres.DistinctBy(x => x.IdTrabajador).Count();

                    agrupacion.TipoConcepto = concepto.TipoConcepto;

                    // Average and median fall back to 0 when the group has nobody of that sex.
                    agrupacion.MediaHombre = hombres.Count > 0 ? hombres.Average(x => x.Retribucion) : 0;
                    agrupacion.MedianaHombre = hombres.Count > 0 ? hombres.Median(x => x.Retribucion) : 0;

                    agrupacion.MediaMujer = mujeres.Count > 0 ? mujeres.Average(x => x.Retribucion) : 0;
                    agrupacion.MedianaMujer = mujeres.Count > 0 ? mujeres.Median(x => x.Retribucion) : 0;

                    // Gaps are relative to the male figure. For example, male median 2000 and
                    // female median 1800 give (2000 − 1800) / 2000 = 0.1. They are 0 whenever the
                    // male figure is not positive, which includes groups with no men.
                    agrupacion.MedianaBrecha = agrupacion.MedianaHombre > 0 ? (agrupacion.MedianaHombre - agrupacion.MedianaMujer) / agrupacion.MedianaHombre : 0;
                    agrupacion.MediaBrecha = agrupacion.MediaHombre > 0 ? (agrupacion.MediaHombre - agrupacion.MediaMujer) / agrupacion.MediaHombre : 0;

                    // Each sex's count is divided by the combined count, guarded so that a group
                    // with no workers gives 0.
                    agrupacion.PorcentajePlantillaHombre = agrupacion.NumeroHombres + agrupacion.NumeroMujeres > 0 ? agrupacion.NumeroHombres / (agrupacion.NumeroHombres + agrupacion.NumeroMujeres) : 0;
                    agrupacion.PorcentajePlantillaMujer = agrupacion.NumeroHombres + agrupacion.NumeroMujeres > 0 ? agrupacion.NumeroMujeres / (agrupacion.NumeroHombres + agrupacion.NumeroMujeres) : 0;

                    items.Add(agrupacion);
                }
            }

            // Rows are sorted by grouping description, then concept type, then concept code, with
            // the code compared as a string through CustomSort.
            IList<RetribucionGroupDto> source = items.OrderBy(x => x.DescripcionAgrupacion).ThenBy(y => y.TipoConcepto).ThenBy(z => z.CodigoConcepto.ToString(), new CustomSort()).ToList();

            return source;
        }

        /// <summary>
        /// Filters the list to one sex and returns one new DTO per worker. Only Retribucion (the
        /// sum of that worker's amounts) and IdTrabajador are filled; all other fields keep their
        /// defaults. Workers appear in the order of their first concept in the list.
        /// </summary>
        private IList<ConceptoRetributivoDto> GetConceptoRetributivosPorSexo(TipoSexo tipoSexo, IList<ConceptoRetributivoDto> lista)
        {
            IList<ConceptoRetributivoDto> lista2 = new List<ConceptoRetributivoDto>();
            IEnumerable<IGrouping<int, ConceptoRetributivoDto>> groupTrabajadores = lista.Where(x => x.Sexo == tipoSexo).GroupBy(x => x.IdTrabajador);

            foreach (IGrouping<int, ConceptoRetributivoDto> grupo in groupTrabajadores)
            {
                var concepto = new ConceptoRetributivoDto();
                foreach (ConceptoRetributivoDto x in grupo.ToList())
                {
                    concepto.Retribucion += x.Retribucion;
                    concepto.IdTrabajador = x.IdTrabajador;
                }
                lista2.Add(concepto);
            }

            return lista2;
        }

        /// <summary>
        /// Computes the same figures as one row of GetRetribucionGroup, but over a list the caller
        /// supplies rather than ConceptosRetributivos. It fills no description, concept or type
        /// fields. lista must not be null, since it is filtered directly.
        /// </summary>
        public RetribucionGroupDto GetTotalAgrupacion(IList<ConceptoRetributivoDto> lista)
        {
            var total = new RetribucionGroupDto();
            var hombres = GetConceptoRetributivosPorSexo(TipoSexo.Hombre, lista);
            var mujeres = GetConceptoRetributivosPorSexo(TipoSexo.Mujer, lista);

            total.NumeroHombres = hombres.DistinctBy(x => x.IdTrabajador).Count();
            total.NumeroMujeres = mujeres.DistinctBy(x => x.IdTrabajador).Count();

            total.MediaHombre = hombres.Count > 0 ? hombres.Average(x => x.Retribucion) : 0;
            total.MedianaHombre = hombres.Count > 0 ? hombres.Median(x => x.Retribucion) : 0;

            total.MediaMujer = mujeres.Count > 0 ? mujeres.Average(x => x.Retribucion) : 0;
            total.MedianaMujer = mujeres.Count > 0 ? mujeres.Median(x => x.Retribucion) : 0;

            total.MedianaBrecha = total.MedianaHombre > 0 ? (total.MedianaHombre - total.MedianaMujer) / total.MedianaHombre : 0;
            total.MediaBrecha = total.MediaHombre > 0 ? (total.MediaHombre - total.MediaMujer) / total.MediaHombre : 0;

            total.PorcentajePlantillaHombre = total.NumeroHombres + total.NumeroMujeres > 0 ? total.NumeroHombres / (total.NumeroHombres + total.NumeroMujeres) : 0;
            total.PorcentajePlantillaMujer = total.NumeroHombres + total.NumeroMujeres > 0 ? total.NumeroMujeres / (total.NumeroHombres + total.NumeroMujeres) : 0;

            return total;
        }
        /// <summary>
        /// For each group, produces a male entry and then a female entry carrying the rounded
        /// per-worker average. No medians or counts are included.
        /// </summary>
        public IList<GraficaRetribucionMediaGroupDto> GetGraficaRetribucionMediaGroup(TipoAgrupacionEnum tipoAgrupacionEnum, Func<ConceptoRetributivoDto, string> key, Func<ConceptoRetributivoDto, bool> key2 = null)
        {
            IList<GraficaRetribucionMediaGroupDto> items = new List<GraficaRetribucionMediaGroupDto>();

            if (ConceptosRetributivos != null)
            {
                List<IGrouping<string, ConceptoRetributivoDto>> groupConceptos = GetRetribucionAgrupada(tipoAgrupacionEnum, key, key2);

                foreach (IGrouping<string, ConceptoRetributivoDto> grupo in groupConceptos)
                {
                    IList<ConceptoRetributivoDto> lista = grupo.ToList();

                    IList<ConceptoRetributivoDto> hombres = GetConceptoRetributivosPorSexo(TipoSexo.Hombre, lista);
                    IList<ConceptoRetributivoDto> mujeres = GetConceptoRetributivosPorSexo(TipoSexo.Mujer, lista);

                    // Descripcion takes the same field that the grouping type names, or an empty
                    // string for other types. TipoConcepto is the enum name of the group's first
                    // concept.
                    var itemHombre = new GraficaRetribucionMediaGroupDto
                    {
                        Descripcion = tipoAgrupacionEnum == TipoAgrupacionEnum.CategoriaProfesional ? lista.FirstOrDefault().CategoriaProfesional : tipoAgrupacionEnum == TipoAgrupacionEnum.GrupoTarifa ? lista.FirstOrDefault().GrupoTarifa : tipoAgrupacionEnum == TipoAgrupacionEnum.PuestoTrabajo ? lista.FirstOrDefault().PuestoTrabajo : tipoAgrupacionEnum == TipoAgrupacionEnum.Valor ? lista.FirstOrDefault().Valor : string.Empty,
                        TipoConcepto = lista.FirstOrDefault().TipoConcepto.ToString(),
                        Sexo = TipoSexo.Hombre.ToString(),
                        Media = hombres.Count > 0 ? hombres.Average(x => x.Retribucion).Redondear() : 0
                    };

                    var itemMujer = new GraficaRetribucionMediaGroupDto
                    {
                        Descripcion = tipoAgrupacionEnum == TipoAgrupacionEnum.CategoriaProfesional ? lista.FirstOrDefault().CategoriaProfesional : tipoAgrupacionEnum == TipoAgrupacionEnum.GrupoTarifa ? lista.FirstOrDefault().GrupoTarifa : tipoAgrupacionEnum == TipoAgrupacionEnum.PuestoTrabajo ? lista.FirstOrDefault().PuestoTrabajo : tipoAgrupacionEnum == TipoAgrupacionEnum.Valor ? lista.FirstOrDefault().Valor : string.Empty,
                        TipoConcepto = lista.FirstOrDefault().TipoConcepto.ToString(),
                        Sexo = TipoSexo.Mujer.ToString(),
                        Media = mujeres.Count > 0 ? mujeres.Average(x => x.Retribucion).Redondear() : 0
                    };

                    // The male entry is always added before the female entry of the same group.
                    items.Add(itemHombre);
                    items.Add(itemMujer);
                }
            }

            // OrderBy is stable, so entries with the same Descripcion keep their insertion order,
            // male before female within each group.
            return items.OrderBy(x => x.Descripcion).ToList();
        }

        /// <summary>
        /// Applies the key2 filter when given, then groups by key. All four listed grouping types
        /// group the same way, and any other type returns an empty list. Groups follow the order in
        /// which their first element appears.
        /// </summary>
        private List<IGrouping<string, ConceptoRetributivoDto>> GetRetribucionAgrupada(TipoAgrupacionEnum tipoAgrupacionEnum, Func<ConceptoRetributivoDto, string> key, Func<ConceptoRetributivoDto, bool> key2 = null)
        {
            var items = new List<IGrouping<string, ConceptoRetributivoDto>>();
            // Without a filter, the shared ConceptosRetributivos list is grouped directly rather
            // than copied.
            IList<ConceptoRetributivoDto> lista = key2 == null ? ConceptosRetributivos : ConceptosRetributivos.Where(key2).ToList();
            switch (tipoAgrupacionEnum)
            {
                case TipoAgrupacionEnum.CategoriaProfesional:
                    items = lista.GroupBy(key).ToList();
                    break;
                case TipoAgrupacionEnum.GrupoTarifa:
                    items = lista.GroupBy(key).ToList();
                    break;
                case TipoAgrupacionEnum.PuestoTrabajo:
                    items = lista.GroupBy(key).ToList();
                    break;
                case TipoAgrupacionEnum.Valor:
                    items = lista.GroupBy(key).ToList();
                    break;
            }
            return items;
        }
    }
}
