/*
 * Static selector functions for splitting payroll records (ReciboFiniquito, Atraso, Liquidacion,
 * Nomina, ReciboPagaExtra) by integer keys and for reading listing DTOs. Their signatures match
 * LINQ delegates. An entity-to-int selector fits a grouping key, and each IGrouping-to-int and
 * IGrouping-to-List pair turns a resulting group into its key and a materialised list. The bool
 * helpers fit a filter, and the DTO helpers fit projection or flattening. The same three levels,
 * work centre, convenio category and worker, repeat for each record type, with two parallel sets
 * for Atraso. None of them reads or writes shared state, and a null anywhere along a navigation
 * chain throws when the selector runs.
 */
using System; 
using System.Collections.Generic; 
using System.Linq; 
using Ralrolio.Core.Infraestructure.CrossCutting.Dependency; 
using Ralrolio.Core.Infraestructure.CrossCutting.Scope; 
using Ralrolio.Evolution.Laboral.Application.Dto.Listados; 
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios; 
using Ralrolio.Evolution.Laboral.Domain.Entities.Nominas; 
using Ralrolio.Evolution.Laboral.Application.Services.Interfaces.Listados; 

namespace Ralrolio.Evolution.Laboral.Application.Services.Implementation.Listados
{
    public partial class ListadoService : IListadoService, ITransientDependency, ILifetimeDependency, IDbContextScoped
    {
        /// <summary>
        /// Reads the work centre id through Ficha.DatosIdentificacion.CentroTrabajo. As a grouping
        /// key, receipts with centre ids 3, 5, 3 fall into two groups: key 3 with two receipts and
        /// key 5 with one. A null Ficha, DatosIdentificacion or CentroTrabajo raises
        /// NullReferenceException instead of producing a key.
        /// </summary>
        private static int FiniquitoCentroId(ReciboFiniquito x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Id;
        }

        /// <summary>
        /// Returns the key shared by a group, which is the id produced by whichever selector formed
        /// it; the helper does not check which selector that was.
        /// </summary>
        private static int FiniquitoCentroGrupoKey(IGrouping<int, ReciboFiniquito> x)
        {
            return x.Key;
        }

        /// <summary>
        /// ToList enumerates the group once and copies its elements into a new List, so adding or
        /// removing items afterwards leaves the grouping untouched; each call builds a separate
        /// list.
        /// </summary>
        private static List<ReciboFiniquito> FiniquitoCentroGrupoLista(IGrouping<int, ReciboFiniquito> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Returns the Centros sequence itself, not a copy, so a projection that flattens companies
        /// into centres sees the DTO's current contents, and a null Centros throws once enumerated.
        /// </summary>
        private static IEnumerable<CentroListadoDto> FiniquitoEmpresaCentros(EmpresaLaboralListadoDto x)
        {
            return x.Centros;
        }

        /// <summary>
        /// Guard for the category selectors below. It is false when CategoriaConvenio is null, so
        /// filtering with it first keeps FiniquitoCategoriaId from dereferencing a missing
        /// category. It still throws if Ficha or DatosIdentificacion is null.
        /// </summary>
        private static bool FiniquitoTieneCategoria(ReciboFiniquito n)
        {
            return n.Ficha.DatosIdentificacion.CategoriaConvenio != null;
        }

        /// <summary>
        /// Throws NullReferenceException for a receipt without a convenio category, so it relies on
        /// items having passed FiniquitoTieneCategoria first.
        /// </summary>
        private static int FiniquitoCategoriaId(ReciboFiniquito x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio.Id;
        }

        private static int FiniquitoCategoriaGrupoKey(IGrouping<int, ReciboFiniquito> x)
        {
            return x.Key;
        }

        private static List<ReciboFiniquito> FiniquitoCategoriaGrupoLista(IGrouping<int, ReciboFiniquito> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Returns the category entity itself, which may be null, unlike FiniquitoCategoriaId,
        /// which needs a non-null category.
        /// </summary>
        private static Categoria FiniquitoCategoria(ReciboFiniquito x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio;
        }

        /// <summary>
        /// Keys receipts by Trabajador.Id, so two receipts for the same worker share one group
        /// whatever their centre or category.
        /// </summary>
        private static int FiniquitoTrabajadorId(ReciboFiniquito x)
        {
            return x.Trabajador.Id;
        }

        private static int FiniquitoTrabajadorGrupoKey(IGrouping<int, ReciboFiniquito> x)
        {
            return x.Key;
        }

        private static List<ReciboFiniquito> FiniquitoTrabajadorGrupoLista(IGrouping<int, ReciboFiniquito> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Yields the same value as FiniquitoTrabajadorId. Because it is a separate selector, the
        /// totals grouping can change without affecting the per-worker grouping.
        /// </summary>
        private static int FiniquitoTrabajadorIdTotales(ReciboFiniquito x)
        {
            return x.Trabajador.Id;
        }

        private static int FiniquitoTrabajadorTotalesGrupoKey(IGrouping<int, ReciboFiniquito> x)
        {
            return x.Key;
        }

        private static List<ReciboFiniquito> FiniquitoTrabajadorTotalesGrupoLista(IGrouping<int, ReciboFiniquito> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Turns an Atraso group into its key and list whatever int the grouping used; the Segundo
        /// pair below does the same for a second level.
        /// </summary>
        private static int AtrasoGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> AtrasoGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static int AtrasoSegundoGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> AtrasoSegundoGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Centre key for arrears, with the same navigation and null rules as FiniquitoCentroId.
        /// </summary>
        private static int AtrasoCentroId(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Id;
        }

        private static int AtrasoCentroGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> AtrasoCentroGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static IEnumerable<CentroListadoDto> AtrasoEmpresaCentros(EmpresaLaboralListadoDto x)
        {
            return x.Centros;
        }

        /// <summary>
        /// Filter to apply before AtrasoCategoriaId; it is false for arrears with no convenio
        /// category.
        /// </summary>
        private static bool AtrasoTieneCategoria(Atraso n)
        {
            return n.Ficha.DatosIdentificacion.CategoriaConvenio != null;
        }

        private static int AtrasoCategoriaId(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio.Id;
        }

        private static int AtrasoCategoriaGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> AtrasoCategoriaGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// May return null, since no category check is made here.
        /// </summary>
        private static Categoria AtrasoCategoria(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio;
        }

        private static int AtrasoTrabajadorId(Atraso x)
        {
            return x.Trabajador.Id;
        }

        private static int AtrasoTrabajadorGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> AtrasoTrabajadorGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static int AtrasoTrabajadorIdTotales(Atraso x)
        {
            return x.Trabajador.Id;
        }

        private static int AtrasoTrabajadorTotalesGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> AtrasoTrabajadorTotalesGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// The Atraso2 set repeats the Atraso selectors one for one and gives identical results.
        /// Editing one set does not change the other, so both need updating if the keys change.
        /// </summary>
        private static int Atraso2GrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> Atraso2GrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static int Atraso2SegundoGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> Atraso2SegundoGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static int Atraso2CentroId(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Id;
        }

        private static int Atraso2CentroGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> Atraso2CentroGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static IEnumerable<CentroListadoDto> Atraso2EmpresaCentros(EmpresaLaboralListadoDto x)
        {
            return x.Centros;
        }

        /// <summary>
        /// Same null guard as AtrasoTieneCategoria, paired with Atraso2CategoriaId.
        /// </summary>
        private static bool Atraso2TieneCategoria(Atraso n)
        {
            return n.Ficha.DatosIdentificacion.CategoriaConvenio != null;
        }

        private static int Atraso2CategoriaId(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio.Id;
        }

        private static int Atraso2CategoriaGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> Atraso2CategoriaGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static Categoria Atraso2Categoria(Atraso x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio;
        }

        private static int Atraso2TrabajadorId(Atraso x)
        {
            return x.Trabajador.Id;
        }

        private static int Atraso2TrabajadorGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> Atraso2TrabajadorGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        private static int Atraso2TrabajadorIdTotales(Atraso x)
        {
            return x.Trabajador.Id;
        }

        private static int Atraso2TrabajadorTotalesGrupoKey(IGrouping<int, Atraso> x)
        {
            return x.Key;
        }

        private static List<Atraso> Atraso2TrabajadorTotalesGrupoLista(IGrouping<int, Atraso> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Liquidacion selectors follow the same centre, category and worker layout as the receipt
        /// and arrears sets.
        /// </summary>
        private static int LiquidacionGrupoKey(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionGrupoLista(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        private static int LiquidacionSegundoGrupoKey(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionSegundoGrupoLista(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        private static int LiquidacionCentroId(Liquidacion x)
        {
            return x.Ficha.DatosIdentificacion.CentroTrabajo.Id;
        }

        private static int LiquidacionCentroGrupoKey(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionCentroGrupoLista(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        private static IEnumerable<CentroListadoDto> LiquidacionEmpresaCentros(EmpresaLaboralListadoDto x)
        {
            return x.Centros;
        }

        /// <summary>
        /// False for a null CategoriaConvenio; filter with it before LiquidacionCategoriaId, which
        /// would otherwise throw.
        /// </summary>
        private static bool LiquidacionTieneCategoria(Liquidacion n)
        {
            return n.Ficha.DatosIdentificacion.CategoriaConvenio != null;
        }

        private static int LiquidacionCategoriaId(Liquidacion x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio.Id;
        }

        private static int LiquidacionCategoriaGrupoKey(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionCategoriaGrupoLista(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// May return null, as it performs no category check.
        /// </summary>
        private static Categoria LiquidacionCategoria(Liquidacion x)
        {
            return x.Ficha.DatosIdentificacion.CategoriaConvenio;
        }

        private static int LiquidacionTrabajadorId(Liquidacion x)
        {
            return x.Trabajador.Id;
        }

        private static int LiquidacionTrabajadorGrupoKey(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionTrabajadorGrupoLista(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Same value as LiquidacionTrabajadorId, kept separate for the totals grouping.
        /// </summary>
        private static int LiquidacionTrabajadorIdTotales(Liquidacion x)
        {
            return x.Trabajador.Id;
        }

        private static int LiquidacionTrabajadorTotalesGrupoKey(IGrouping<int, Liquidacion> x)
        {
            return x.Key;
        }

        private static List<Liquidacion> LiquidacionTrabajadorTotalesGrupoLista(IGrouping<int, Liquidacion> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Id of a worker listing DTO, comparable with the Trabajador.Id keys produced by the
        /// entity selectors for lookups or joins.
        /// </summary>
        private static int TrabajadorListadoId(TrabajadorListadoDto x)
        {
            return x.Id;
        }

        /// <summary>
        /// Id of a centre DTO, comparable with the CentroTrabajo.Id keys produced by the centre
        /// selectors.
        /// </summary>
        private static int CentroListadoId(CentroListadoDto x)
        {
            return x.Id;
        }

        /// <summary>
        /// Turns a Nomina group into its key; the key is whatever int the grouping used.
        /// </summary>
        private static int NominaGrupoKey(IGrouping<int, Nomina> x)
        {
            return x.Key;
        }

        private static List<Nomina> NominaGrupoLista(IGrouping<int, Nomina> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Same operations as the FiniquitoTrabajador pair, written as a separate key and list pair
        /// for ReciboFiniquito groups.
        /// </summary>
        private static int ReciboFiniquitoGrupoKey(IGrouping<int, ReciboFiniquito> x)
        {
            return x.Key;
        }

        private static List<ReciboFiniquito> ReciboFiniquitoGrupoLista(IGrouping<int, ReciboFiniquito> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Turns a paga extra group into its key, with the list helper below copying its elements
        /// into a new List.
        /// </summary>
        private static int PagaExtraGrupoKey(IGrouping<int, ReciboPagaExtra> x)
        {
            return x.Key;
        }

        private static List<ReciboPagaExtra> PagaExtraGrupoLista(IGrouping<int, ReciboPagaExtra> x)
        {
            return x.ToList();
        }

        /// <summary>
        /// Returns the Atrasos collection of a DatosAtraso directly. Flattening several DatosAtraso
        /// with it yields all their arrears in sequence, and a null Atrasos throws once enumerated.
        /// </summary>
        private static IEnumerable<Atraso> DatosAtrasoAtrasos(DatosAtraso x)
        {
            return x.Atrasos;
        }

        /// <summary>
        /// DateTime key for ordering arrears by start date. DateTime comparison uses ticks only and
        /// ignores Kind, so mixed UTC and local values are ordered by raw value.
        /// </summary>
        private static DateTime AtrasoFechaInicio(Atraso x)
        {
            return x.FechaInicio;
        }
    }
}
