/*
 * Turns a contribution group id into display text "id - description" for lists. The description is
 * searched in GrupoTarifaFactory.Limites, in the General, Agrario, Artistas, Mar and Taurinos
 * tables in that order, and the first match is kept. If the caller's regimen has its own table
 * containing the id, that table's description replaces the fallback. The result is an empty string
 * when the id is null or zero, or when no table matches. Both overloads follow the same steps. One
 * takes a Regimen object and reads its Value. The other takes the enum directly.
 */
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using System.Linq;

namespace Ralrolio.Evolution.Laboral.Domain.Business.Helpers
{
    /// <summary>
    /// Helper para las listas que muestran las ToStrings de la tarifa
    /// </summary>
    public static class TarifaToStringInListHelper
    {
        public static string GetTarifa(Regimen regimen, int? idTarifa)
        {
            // A null or zero id returns straight away, without any table lookup.
            if (!idTarifa.HasValue || idTarifa == 0)
            {
                return string.Empty;
            }

            // The first fallback lookup is in the General table. FirstOrDefault yields null when
            // no entry has this GrupoCotizacion.
            LimiteGrupoTarifa limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.General].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();

            // An empty string marks "not found yet", and the checks below test for it. For
            // example, id 7 with description "desc" gives "7 - desc".
            string tarifa = limiteGrupoTarifa == null ? string.Empty :
                string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);

            // Each later block runs only while the text is still empty, so the earliest table in
            // the order wins. For example, an id missing from General and Agrario but present in
            // Artistas and Mar takes its description from Artistas.
            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.Agrario].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                     string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.Artistas].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                      string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.Mar].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                      string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                   GrupoTarifaFactory.Limites[RegimenEnum.Taurinos].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                      string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            // A null regimen, or one with no table in Limites, skips this override and keeps the
            // fallback text.
            if (regimen != null && GrupoTarifaFactory.Limites.ContainsKey(regimen.Value))
            {
                LimiteGrupoTarifa limiteRegimen = GrupoTarifaFactory.Limites[regimen.Value].FirstOrDefault(x => x.GrupoCotizacion == idTarifa);
                // If the regimen's own table lacks the id, the fallback text (possibly empty) is
                // returned unchanged.
                if (limiteRegimen != null)
                {
                    tarifa = string.Format("{0} - {1}", idTarifa.Value, limiteRegimen.Descripcion);
                }
            }

            return tarifa;
        }

        /// <summary>
        /// This overload repeats the lookup order above, but the regimen is a non-nullable enum, so
        /// no null check is needed.
        /// </summary>
        public static string GetTarifa(RegimenEnum regimen, int? idTarifa)
        {
            // A null or zero id gives an empty string, as in the other overload.
            if (!idTarifa.HasValue || idTarifa == 0)
            {
                return string.Empty;
            }

            LimiteGrupoTarifa limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.General].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();

            string tarifa = limiteGrupoTarifa == null ? string.Empty :
                string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);

            // This block runs only if General had no match. Later blocks likewise run only after
            // every earlier table failed.
            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.Agrario].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                     string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.Artistas].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                      string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                    GrupoTarifaFactory.Limites[RegimenEnum.Mar].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                      string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            if (string.IsNullOrEmpty(tarifa))
            {
                limiteGrupoTarifa =
                   GrupoTarifaFactory.Limites[RegimenEnum.Taurinos].Where(x => x.GrupoCotizacion == idTarifa).FirstOrDefault();
                tarifa = limiteGrupoTarifa == null ? string.Empty :
                      string.Format("{0} - {1}", idTarifa.Value, limiteGrupoTarifa.Descripcion);
            }

            // The regimen's own table, when present, has the final say over the fallback search.
            if (GrupoTarifaFactory.Limites.ContainsKey(regimen))
            {
                LimiteGrupoTarifa limiteRegimen = GrupoTarifaFactory.Limites[regimen].FirstOrDefault(x => x.GrupoCotizacion == idTarifa);
                if (limiteRegimen != null)
                {
                    // The override rebuilds the text in the same "id - description" format. For
                    // example, id 7 found in both General and the caller's regimen shows the
                    // regimen's description.
                    tarifa = string.Format("{0} - {1}", idTarifa.Value, limiteRegimen.Descripcion);
                }
            }


            return tarifa;
        }
    }
}
