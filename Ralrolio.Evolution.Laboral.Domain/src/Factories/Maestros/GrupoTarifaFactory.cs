/*
 * Holds the reference lists of contribution groups for each Social Security regime and builds
 * GrupoTarifa entities preloaded with them. Private static lists hold the group numbers and
 * descriptions. The public Limites dictionary maps each RegimenEnum to a copy of one of those
 * lists. The regime-specific Create methods copy the numbers and descriptions into fresh
 * LimiteGrupoTarifa objects, so changes to a created tariff do not reach the static lists. The sea
 * regime also gets one zone, whose limits come from the separate LimiteGrupoRegimenMar list.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System.Collections.Generic;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Factories.Maestros
{
    public class GrupoTarifaFactory
    {
        /// <summary>
        /// Eleven groups, numbered 1 to 11. The General, Agrario and Mar entries of Limites all
        /// start from this list.
        /// </summary>
        private readonly static IList<LimiteGrupoTarifa> LimitesGeneral = new List<LimiteGrupoTarifa>() {
                CreateLimite(1, "Ingenieros y Licenciados"),
                CreateLimite(2, "Ingenieros Técnicos, Peritos y Ayudantes Titulados"),
                CreateLimite(3, "Jefes Administrativos y de Taller"),
                CreateLimite(4, "Ayudantes no titulados"),
                CreateLimite(5, "Oficiales Administrativos"),
                CreateLimite(6, "Subalternos"),
                CreateLimite(7, "Auxiliares Administrativos"),
                CreateLimite(8, "Oficiales de primera y segunda"),
                CreateLimite(9, "Oficiales de tercera y Especialistas"),
                CreateLimite(10, "Peones"),
                CreateLimite(11, "Trabajadores menores de 18 años")
        };

        /// <summary>
        /// Artists keep only groups 1 to 7 of the general list.
        /// </summary>
        private readonly static IList<LimiteGrupoTarifa> LimitesArtistas = new List<LimiteGrupoTarifa>() {
                CreateLimite(1, "Ingenieros y Licenciados"),
                CreateLimite(2, "Ingenieros Técnicos, Peritos y Ayudantes Titulados"),
                CreateLimite(3, "Jefes Administrativos y de Taller"),
                CreateLimite(4, "Ayudantes no titulados"),
                CreateLimite(5, "Oficiales Administrativos"),
                CreateLimite(6, "Subalternos"),
                CreateLimite(7, "Auxiliares Administrativos")
        };

        /// <summary>
        /// Bullfighting groups are numbered 1, 2, 3 and 7, with no 4 to 6, so a group number is not
        /// its index here: group 7 sits at index 3.
        /// </summary>
        private readonly static IList<LimiteGrupoTarifa> LimitesTaurinos = new List<LimiteGrupoTarifa>() {
                CreateLimite(1, "Matadores de toros y rejoneadores (A, B)"),
                CreateLimite(2, "Picadores y banderilleros (A)"),
                CreateLimite(3, "Matadores de toros y rejoneadores (C) y restantes"),
                CreateLimite(7, "Mozos y ayudantes, novilleros y toreros cómicos")
        };

        /// <summary>
        /// Has the same numbers and descriptions as the general list but is typed as
        /// LimiteGrupoRegimenMar. It feeds the sea-regime zones, not the Mar entry of Limites.
        /// </summary>
        private readonly static IList<LimiteGrupoRegimenMar> LimitesGrupoRegimenMar = new List<LimiteGrupoRegimenMar>() {
                CreateLimiteGrupoRegimenMar(1, "Ingenieros y Licenciados"),
                CreateLimiteGrupoRegimenMar(2, "Ingenieros Técnicos, Peritos y Ayudantes Titulados"),
                CreateLimiteGrupoRegimenMar(3, "Jefes Administrativos y de Taller"),
                CreateLimiteGrupoRegimenMar(4, "Ayudantes no titulados"),
                CreateLimiteGrupoRegimenMar(5, "Oficiales Administrativos"),
                CreateLimiteGrupoRegimenMar(6, "Subalternos"),
                CreateLimiteGrupoRegimenMar(7, "Auxiliares Administrativos"),
                CreateLimiteGrupoRegimenMar(8, "Oficiales de primera y segunda"),
                CreateLimiteGrupoRegimenMar(9, "Oficiales de tercera y Especialistas"),
                CreateLimiteGrupoRegimenMar(10, "Peones"),
                CreateLimiteGrupoRegimenMar(11, "Trabajadores menores de 18 años")
        };

        /// <summary>
        /// Static fields initialise in textual order, so this field must stay below the three lists
        /// it copies; placed above them, those lists would still be null and the List constructor
        /// would throw while the type initialises. Each entry is a new list but holds the same
        /// LimiteGrupoTarifa objects as the private lists. General, Agrario and Mar therefore share
        /// element objects, and editing one element changes it for all three. Domestic workers get
        /// an empty list.
        /// </summary>
        public static readonly Dictionary<RegimenEnum, IList<LimiteGrupoTarifa>> Limites = new Dictionary<RegimenEnum, IList<LimiteGrupoTarifa>>() {
                { RegimenEnum.General, new List<LimiteGrupoTarifa>(LimitesGeneral) },
                { RegimenEnum.Agrario, new List<LimiteGrupoTarifa>(LimitesGeneral) },
                { RegimenEnum.Artistas, new List<LimiteGrupoTarifa>(LimitesArtistas) },
                { RegimenEnum.Mar,      new List<LimiteGrupoTarifa>(LimitesGeneral) },
                { RegimenEnum.Taurinos, new List<LimiteGrupoTarifa>(LimitesTaurinos) },
                { RegimenEnum.EmpleadosHogar, new List<LimiteGrupoTarifa>() }
        };

        public static GrupoTarifa CreateGrupoTarifaRegimenGeneral(int anyo = 1, int mes = 1)
        {
            var grupo = new GrupoTarifa() { Anyo = anyo, MesInicioAplicacion = mes };
            grupo.Limites = new List<LimiteGrupoTarifa>();

            // Builds a new limit object from each general entry instead of adding the shared ones,
            // so edits to this tariff's eleven limits leave the static list untouched.
            for (var i = 0; i < LimitesGeneral.Count; i++)
                grupo.Limites.Add(GrupoTarifaFactory.CreateLimite(LimitesGeneral[i].GrupoCotizacion, LimitesGeneral[i].Descripcion));
            return grupo;
        }

        public static GrupoTarifa CreateGrupoTarifa(int anyo = 1, int mes = 1)
        {
            // Alias for the general regime version.
            return CreateGrupoTarifaRegimenGeneral(anyo, mes);
        }

        public static GrupoTarifaRegimenArtistas CreateGrupoTarifaRegimenArtistas(int anyo = 1, int mes = 1)
        {
            var grupo = new GrupoTarifaRegimenArtistas() { Anyo = anyo, MesInicioAplicacion = mes };
            grupo.Limites = new List<LimiteGrupoTarifa>();

            // Copies the same way as the general regime, over the seven artist groups.
            for (var i = 0; i < LimitesArtistas.Count; i++)
                grupo.Limites.Add(GrupoTarifaFactory.CreateLimite(LimitesArtistas[i].GrupoCotizacion, LimitesArtistas[i].Descripcion));
            return grupo;
        }

        public static GrupoTarifaRegimenEmpleadosHogar CreateGrupoTarifaRegimenEmpleadosHogar(int anyo = 1, int mes = 1)
        {
            var grupo = new GrupoTarifaRegimenEmpleadosHogar() { Anyo = anyo, MesInicioAplicacion = mes };
            // Domestic workers start with an empty, non-null limit list, which matches their empty
            // entry in Limites.
            grupo.Limites = new List<LimiteGrupoTarifa>();

            return grupo;
        }

        public static GrupoTarifaRegimenMar CreateGrupoTarifaRegimenMar(int anyo = 1, int mes = 1)
        {
            var grupo = new GrupoTarifaRegimenMar() { Anyo = anyo, MesInicioAplicacion = mes };
            grupo.Limites = new List<LimiteGrupoTarifa>();

            // Sea limits are copied from the general list, giving eleven LimiteGrupoTarifa objects
            // kept apart from the zone limits below.
            for (int i = 0; i < LimitesGeneral.Count; i++)
                grupo.Limites.Add(GrupoTarifaFactory.CreateLimite(LimitesGeneral[i].GrupoCotizacion, LimitesGeneral[i].Descripcion));

            // Adds exactly one zone, whose own eleven limits come from CreateZonaGrupo.
            grupo.ZonasGrupoRegimenMar = new List<ZonaGrupoRegimenMar>() { CreateZonaGrupo() };
            return grupo;
        }

        public static LimiteGrupoTarifa CreateLimite()
        {
            // Yields an empty limit with group 0 and a null description.
            return CreateLimite(default(int), default(string));
        }

        public static LimiteGrupoTarifa CreateLimite(int grupoCotizacion, string descripcion)
        {
            return new LimiteGrupoTarifa()
            {
                GrupoCotizacion = grupoCotizacion,
                Descripcion = descripcion
            };
        }

        public static LimiteGrupoRegimenMar CreateLimiteGrupoRegimenMar(int grupoCotizacion, string descripcion)
        {
            return new LimiteGrupoRegimenMar()
            {
                GrupoCotizacion = grupoCotizacion,
                Descripcion = descripcion
            };
        }

        public static LimiteGrupoRegimenMar CreateLimiteGrupoRegimenMar()
        {
            return new LimiteGrupoRegimenMar()
            {
                GrupoCotizacion = default(int),
                Descripcion = default(string)
            };
        }
        public static LimiteRegimenArtistas CreateLimiteArtistas()
        {
            return new LimiteRegimenArtistas();
        }

        public static LimiteRegimenEmpleadosHogar CreateLimiteEmpleadosHogar()
        {
            return new LimiteRegimenEmpleadosHogar();
        }

        public static IList<LimiteGrupoTarifa> CreateLimites(RegimenEnum regimen)
        {
            // Returns a new list holding the same objects as the Limites entry, so adding or
            // removing items stays local but editing an item does not. A regime missing from the
            // dictionary makes the indexer throw KeyNotFoundException.
            return new List<LimiteGrupoTarifa>(GrupoTarifaFactory.Limites[regimen]);
        }

        public static IList<LimiteGrupoRegimenMar> CreateLimitesGrupoRegimenMar()
        {
            // Returns a new list that shares its element objects with the static list, as
            // CreateLimites does.
            return new List<LimiteGrupoRegimenMar>(GrupoTarifaFactory.LimitesGrupoRegimenMar);
        }

        public static GrupoCotizacion CreateGrupoCotizacion(GrupoCotizacionEnum value)
        {
            return new GrupoCotizacion() { Value = value };
        }

        public static ZonaPesca CreateZonaPesca(string codigo)
        {
            return new ZonaPesca() { Codigo = codigo };
        }

        public static ModalidadPesca CreateModalidadPesca(string codigo)
        {
            return new ModalidadPesca() { Codigo = codigo };
        }

        public static ZonaGrupoRegimenMar CreateZonaGrupo()
        {
            // Select builds a fresh LimiteGrupoRegimenMar for each template entry, so each zone
            // gets its own eleven limits and edits reach neither the static list nor other zones.
            return new ZonaGrupoRegimenMar()
            {
                LimitesGrupoRegimenMar = GrupoTarifaFactory.LimitesGrupoRegimenMar
                    .Select(l => CreateLimiteGrupoRegimenMar(l.GrupoCotizacion, l.Descripcion))
                    .ToList()
            };
        }
    }
}
