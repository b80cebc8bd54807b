/*
 * Brings existing master data up to date in one pass over the DbContext given to Update. It
 * corrects description texts of contract types, salary concepts, calculation conditions and other
 * catalogs, and it re-codes incentivised-group rows. It also inserts catalog entries that are
 * missing, deletes some permissions and relation types, and recomputes Categoria date ranges from
 * their year. Rows are found either by code plus current text or by a simple existence check, so
 * many steps change nothing when they meet data they have already updated. Steps run strictly in
 * order, and most call SaveChanges at once, so work already saved stays stored if a later step
 * throws. Deleting relation types depends on first clearing, and saving, the DatosAfiliacion rows
 * that link to them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Ralrolio.Core.Infraestructure.Data.Initializers.Populaters;
using Ralrolio.Evolution.Domain.Entities.Authorization;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas;
using Ralrolio.Evolution.Laboral.Domain.Entities.Empresas.Convenios;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Entities.Trabajadores;
using Ralrolio.Evolution.Laboral.Domain.Enums.Siltra;
using Ralrolio.Evolution.Laboral.Domain.Factories.Maestros;
using Ralrolio.Evolution.Laboral.Domain.Factories.Trabajadores;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Implements IUpdater with a single update pass and keeps no fields, so all its effects go
    /// through the context passed to Update.
    /// </summary>
    public class LiteralesUpdater : IUpdater
    {
        /// <summary>
        /// Builds a new DateTime with the same fixed value on every call; nothing in this class
        /// reads it.
        /// </summary>
        public DateTime UltimaActualizacion { get { return new DateTime(2023, 11, 15, 10, 0, 0); } }

        /// <summary>
        /// TContext only has to be a DbContext whose model maps the entities used here, since every
        /// access goes through Set&lt;T&gt;(). An exception from any save outside the permission
        /// loop ends the method and leaves the remaining steps unrun.
        /// </summary>
        public void Update<TContext>(TContext context) where TContext : DbContext
        {
            // Loads in one query all contract types whose descriptions may need correcting; the
            // per-code checks below decide which ones actually change.
            var result = context.Set<Contrato>().Where(x => x.Codigo == 139 || x.Codigo == 389 || x.Codigo == 420 || x.Codigo == 520 || x.Codigo == 339 || x.Codigo == 330 || x.Codigo == 421 || x.Codigo == 402).ToList();
            if (result != null)
            {
                foreach (Contrato entity in result)
                {
                    // Each branch writes only when the stored text differs, so a second run finds
                    // nothing to change for rows that are already correct.
                    if (entity.Codigo == 139 && entity.Descripcion != "Indefinido Tpo completo. Transformación minusválidos")
                    { entity.Descripcion = "Indefinido Tpo completo. Transformación minusválidos"; }
                    if (entity.Codigo == 389 && entity.Descripcion != "Indefinido Fijo Discontinuo. Transformación.")
                    { entity.Descripcion = "Indefinido Fijo Discontinuo. Transformación."; }
                    if (entity.Codigo == 420 && entity.Descripcion != "Duración determinada a tiempo completo. Prácticas.")
                    { entity.Descripcion = "Duración determinada a tiempo completo. Prácticas."; }
                    if (entity.Codigo == 520 && entity.Descripcion != "Duración determinada a tiempo parcial. Prácticas.")
                    { entity.Descripcion = "Duración determinada a tiempo parcial. Prácticas."; }
                    if (entity.Codigo == 339 && entity.Descripcion != "Indefinido Fijo Discontinuo. Minusválidos. Transformación.")
                    { entity.Descripcion = "Indefinido Fijo Discontinuo. Minusválidos. Transformación."; }
                    if (entity.Codigo == 330 && entity.Descripcion != "Indefinido Fijo Discontinuo. Minusválidos.")
                    { entity.Descripcion = "Indefinido Fijo Discontinuo. Minusválidos."; }
                    // Code 421 is the only one whose decree and remarks are rewritten as well, and
                    // only while its description still differs. If the description already
                    // matches, RealDecreto and Observaciones are left as they are.
                    if (entity.Codigo == 421 && entity.Descripcion != "Formación alternacia / aprendizaje. Tiempo completo")
                    {
                        entity.Descripcion = "Formación alternacia / aprendizaje. Tiempo completo";
                        entity.RealDecreto = "RDL 32/2021 de 28 de diciembre";
                        entity.Observaciones = "Temporal a tiempo completo. Contrato de formación en alternacia. Art. 11.2 del Estatuto Trabajadores";

                    }

                }
                // One save covers all the contract edits made in the loop.
                context.SaveChanges();
            }

            // Peticiones DSM-5505
            var resultado1 = context.Set<ConceptoSalarial>().Where(x => x.Descripcion == "Incremento Cot. CC de empresa (contrato temporal menor de 7 días)").ToList();
            if (resultado1 != null)
            {
                // Rows are found by their old wording, so after this rename a later run matches
                // none and the block does nothing. The reduced description is rewritten alongside
                // the full one.
                foreach (ConceptoSalarial entity in resultado1)
                {
                    entity.Descripcion = "Incremento Cot. CC de empresa (contrato temporal)";
                    entity.DescripcionReducida = "Inc. Cot. CC emp. (cont. temp.)";
                }
                context.SaveChanges();
            }
            // Same pattern: only rows holding exactly the old text are touched, and only the full
            // description changes.
            var resultado2 = context.Set<ConceptoSalarial>().Where(x => x.Descripcion == "Inemnizacion Finiquito").ToList();
            if (resultado2 != null)
            {
                foreach (ConceptoSalarial entity in resultado2)
                {
                    entity.Descripcion = "Indemnización Finiquito";
                }
                context.SaveChanges();
            }
            // Peticiones DSM-5668
            var resultado3 = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 49).ToList();
            if (resultado3 != null)
            {
                foreach (ConceptoSalarial entity in resultado3)
                {
                    // The description and the reduced description of code 49 are checked
                    // separately. A row where only one of them still has the repeated text gets
                    // just that field shortened.
                    if (entity.Descripcion == "INDEM. MATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD INSS")
                    { entity.Descripcion = "IND. MATERNIDAD/PATERNIDAD INSS"; }
                    if (entity.DescripcionReducida == "IND. MATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD/PATERNIDAD")
                    { entity.DescripcionReducida = "IND. MATERNIDAD/PATERNIDAD"; }
                }
                context.SaveChanges();
            }
            // Peticiones DSM-5744
            var resultado4 = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 121).ToList();
            if (resultado4 != null)
            {
                foreach (ConceptoSalarial entity in resultado4)
                {
                    // Only the reduced description of code 121 is compared and replaced; the full
                    // description is not looked at.
                    if (entity.DescripcionReducida == "P. Ext. Distri. Ber.")
                    { entity.DescripcionReducida = "P. Ext. Distri. Ver."; }
                }
                context.SaveChanges();
            }


            // Peticiones DSM-5803
            var resultado5 = context.Set<TipoCondicionCalculoEmpresa>().Where(x => x.Codigo == 24).FirstOrDefault();
            // Looks up a single row by the integer code 24 and changes it only while it still has
            // the older wording. The null check covers a missing row, since FirstOrDefault returns
            // null then.
            if (resultado5 != null && resultado5.Descripcion == "Trabajador mensual. Calcula devengo (Días naturales del mes-días de incidencia I.T.).")
            {
                resultado5.Descripcion = "Trabajador mensual. Calcula devengo (Días naturales del mes-días de incidencia I.T. / E.R.E.).";
                context.SaveChanges();
            }

            // Peticiones DSM-5835
            var resultado6 = context.Set<TipoCondicionCalculoTrabajador>().Where(x => x.Codigo == "35").FirstOrDefault();
            // Worker calculation conditions use string codes, so "35", "34" and "09" must match
            // exactly, leading zero included.
            if (resultado6 != null && resultado6.Descripcion == "Trabajador mensual. Calcula devengo (Día 31 remunerado).")
            {
                resultado6.Descripcion = "Trabajador mensual. Calcula devengo (Día 31 sin remunerar).";
                context.SaveChanges();
            }
            // Peticiones DSM-5835
            var resultado7 = context.Set<TipoCondicionCalculoTrabajador>().Where(x => x.Codigo == "34").FirstOrDefault();
            if (resultado7 != null && resultado7.Descripcion == "Trabajador mensual. Calculo devengo (Días naturales del mes - días de incidencia I.T.).")
            {
                resultado7.Descripcion = "Trabajador mensual. Calculo devengo (Días naturales del mes - días de incidencia I.T. / E.R.E.).";
                context.SaveChanges();
            }
            // Peticiones DSM-5835
            var resultado8 = context.Set<TipoCondicionCalculoTrabajador>().Where(x => x.Codigo == "09").FirstOrDefault();
            if (resultado8 != null && resultado8.Descripcion == "Trabajador Mensual Alta en el mes, mes de 31 días, calcular por días naturales.")
            {
                resultado8.Descripcion = "Trabajador mensual alta en el mes, mes de 31 días, ajuste de devengo.";
                context.SaveChanges();
            }

            // Here the filter itself leaves out rows already holding the target text. The Count
            // check therefore skips the save when every code 401 row is up to date. Both texts are
            // set, even if only one of them differed.
            var resultado9 = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 401 && x.Descripcion != "Descuento Desempleo").ToList();
            if (resultado9 != null && resultado9.Count > 0)
            {
                foreach (ConceptoSalarial entidad in resultado9)
                {
                    entidad.Descripcion = "Descuento Desempleo";
                    entidad.DescripcionReducida = "Dcto Desempleo";
                }
                context.SaveChanges();
            }

            // Matches on code and old name together, so a row with code 274 under any other name
            // is left untouched.
            var resultado10 = context.Set<MutuaAccidente>().Where(x => x.Codigo == "274" && x.Nombre == "IBERMUTUAMUR").FirstOrDefault();
            if (resultado10 != null)
            {
                resultado10.Nombre = "IBERMUTUA";
                context.SaveChanges();
            }

            // Peticiones DSM-5890
            var result11 = context.Set<TipoCondicionCalculoTrabajador>().Where(x => x.Codigo == "05" && (x.Descripcion == "Cotización Empresa a Contingencias Comunes, incrementada en un 36% (Contratos inferiores a 7 Días)." || x.Descripcion == "CCC empresa incrementada en un 36% (contratos < 7 días) o 40% (contratos < 6 días)." )).FirstOrDefault();
            // The query accepts either of two earlier wordings for code 05, so both end up
            // replaced by the same new text.
            if (result11 != null)
            {
                result11.Descripcion = "CCC empresa incrementada para contratos inferiores a 30 días";
                context.SaveChanges();
            }

            // Looked up by description alone, so only the first ZonaPesca row returned with that
            // text is renamed.
            var result12 = context.Set<ZonaPesca>().Where(x => x.Descripcion == "Sur - Murcia").FirstOrDefault();
            if (result12 != null)
            {
                result12.Descripcion = "Este - Murcia";
                context.SaveChanges();
            }

            #region Peticiones DSM-7181 - Nuevos campos en colectivo incentivado en SEPE
            // Each ColectivoIncentivado row keeps its identity but gets a new code and
            // description. Because it is found by the old code, a later run finds nothing to
            // re-code. None of the edits in this region, nor the Bonificacion change below, are
            // saved here. They stay pending in the context and are written by the next SaveChanges
            // that runs, at the latest the one after the Categoria loop.
            var result13 = context.Set<ColectivoIncentivado>().Where(x => x.Codigo == "4453").FirstOrDefault();
            if (result13 != null)
            {
                result13.Codigo = "4460";
                result13.Descripcion = "Exoneración fuerza mayor TPC15 COVID19 <50 trabajadores con IT sobrevenida";
            }

            var result14 = context.Set<ColectivoIncentivado>().Where(x => x.Codigo == "4454").FirstOrDefault();
            if (result14 != null)
            {
                result14.Codigo = "4461";
                result14.Descripcion = "Exoneración fuerza mayor TPC 15 COVID 19 = 50 trabajadores con IT sobrevenida";
            }

            var result15 = context.Set<ColectivoIncentivado>().Where(x => x.Codigo == "4455").FirstOrDefault();
            if (result15 != null)
            {
                result15.Codigo = "4462";
                result15.Descripcion = "Suspensión total ERE COVID 19 con IT sobrevenida";
            }

            var result16 = context.Set<ColectivoIncentivado>().Where(x => x.Codigo == "4456").FirstOrDefault();
            if (result16 != null)
            {
                result16.Codigo = "4463";
                result16.Descripcion = "Exoneración Fuerza Mayor TPC15 Covid19<50 trabajadores con IT sobrevenida";
            }
            var result17 = context.Set<ColectivoIncentivado>().Where(x => x.Codigo == "4457").FirstOrDefault();
            if (result17 != null)
            {
                result17.Codigo = "4464";
                result17.Descripcion = "Exoneración Fuerza Mayor TPC15 Covid19 = 50 trabajadores con IT sobrevenida";
            }

            // Codes 4455 and 4458 end up with the same description but keep distinct new codes,
            // 4462 and 4465.
            var result18 = context.Set<ColectivoIncentivado>().Where(x => x.Codigo == "4458").FirstOrDefault();
            if (result18 != null)
            {
                result18.Codigo = "4465";
                result18.Descripcion = "Suspensión total ERE COVID 19 con IT sobrevenida";
            }
            #endregion

            // Bonificacion code 55 gets its description assigned whenever the row exists, without
            // the current text being compared first.
            var result19 = context.Set<Bonificacion>().Where(x => x.Codigo == 55).FirstOrDefault();
            if (result19 != null)
            {
                result19.Descripcion = "Prácticas menores de 30 y en minusválidos menores de 35";
            }

            // Relationship types that are missing are gathered here and inserted together with one
            // AddRange and one SaveChanges.
            var nuevosTiposRelacionParentescoEmpresario = new List<TipoRelacionParentescoEmpresario>();
            // Each type is searched for by its Value cast to int and created through the factory
            // only when absent, so existing rows are not duplicated by a rerun.
            var t97_29 = context.Set<TipoRelacionParentescoEmpresario>().Where(x => (int)x.Value == 4).FirstOrDefault();
            if (t97_29 == null)
            {
                t97_29 = TipoRelacionParentescoEmpresarioFactory.CreateTipoRelacionParentescoEmpresario(T97Enum.Value29);
                nuevosTiposRelacionParentescoEmpresario.Add(t97_29);
            }
            var t97_39 = context.Set<TipoRelacionParentescoEmpresario>().Where(x => (int)x.Value == 5).FirstOrDefault();
            if (t97_39 == null)
            {
                t97_39 = TipoRelacionParentescoEmpresarioFactory.CreateTipoRelacionParentescoEmpresario(T97Enum.Value39);
                nuevosTiposRelacionParentescoEmpresario.Add(t97_39);
            }
            var t97_49 = context.Set<TipoRelacionParentescoEmpresario>().Where(x => (int)x.Value == 6).FirstOrDefault();
            if (t97_49 == null)
            {
                t97_49 = TipoRelacionParentescoEmpresarioFactory.CreateTipoRelacionParentescoEmpresario(T97Enum.Value49);
                nuevosTiposRelacionParentescoEmpresario.Add(t97_49);
            }
            var t97_59 = context.Set<TipoRelacionParentescoEmpresario>().Where(x => (int)x.Value == 7).FirstOrDefault();
            if (t97_59 == null)
            {
                t97_59 = TipoRelacionParentescoEmpresarioFactory.CreateTipoRelacionParentescoEmpresario(T97Enum.Value59);
                nuevosTiposRelacionParentescoEmpresario.Add(t97_59);
            }

            // Saves only when at least one type was created; when all four already exist, nothing
            // is added.
            if (nuevosTiposRelacionParentescoEmpresario != null && nuevosTiposRelacionParentescoEmpresario.Count > 0)
            {
                context.Set<TipoRelacionParentescoEmpresario>().AddRange(nuevosTiposRelacionParentescoEmpresario);
                context.SaveChanges();
            }

            // Permissions are matched by exact Name. Each one found is removed in its own save, so
            // a failure on one does not stop the others.
            var permisosAEliminar = context.Set<RalrolioPermission>().Where(x => x.Name == "AccesoDescargaConvenios" 
                                    || x.Name == "AccesoDescargarConvenioClienteWeb" 
                                    || x.Name == "AccesoDescargarConvenios"
                                    || x.Name == "AccesoImportacionIncidencias" 
                                    || x.Name == "CrudAsesorDeskAsignacionConceptosVariablesViewModel"
                                   ).ToList();
            
            foreach (var permisoDesactivado in permisosAEliminar)
            {
                try
                {
                    context.Set<RalrolioPermission>().Remove(permisoDesactivado);
                    context.SaveChanges();
                }
                catch(Exception)
                {
                    // Setting the entry back to Unchanged cancels its pending delete. The failed
                    // removal is then not retried by every later SaveChanges in this method, where
                    // it would throw again.
                    context.Entry(permisoDesactivado).State = EntityState.Unchanged;
                }
            }

            // Peticiones DSM-7759
            foreach (var entidad in context.Set<Categoria>())
            {
                // Anyo below 1900 is raised to 1900 before the dates are built, which also keeps
                // the DateTime constructor from throwing on a zero or negative year. For example,
                // 1850 becomes 1900, and the raised year is saved with the row.
                if(entidad.Anyo < 1900)
                {
                    entidad.Anyo = 1900;
                }

                // The range covers the whole calendar year and starts at midnight of its first
                // day.
                entidad.FechaInicio = new DateTime(entidad.Anyo, 1, 1);
                // The end is the last second of the year. For year Y, 31 December of Y at midnight
                // plus one day is 1 January of Y+1, and subtracting one second gives 31 December
                // of Y at 23:59:59.
                entidad.FechaFin = new DateTime(entidad.Anyo, 12, 31).AddDays(1).AddSeconds(-1);
            }

            // Saves every Categoria row at once, together with any edits from earlier steps that
            // were still pending.
            context.SaveChanges();

            #region Peticiones Siltra - Nuevos campos en maestro situación desempleo contratación
            // Adds the TipoRelacionLaboralCaracterEspecial with code 9929 only if no row has that
            // code. The factory pairs the code string with its enum member, and each insert is
            // saved on its own.
            var result114_9929 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9929").FirstOrDefault();
            if (result114_9929 == null)
            {
                result114_9929 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9929", TipoRelacionLaboralCaracterEspecialEnum.ContratoPredectoralNoIncentivado);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9929);
                context.SaveChanges();
            }

            var result114_9917 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9917").FirstOrDefault();
            if (result114_9917 == null)
            {
                result114_9917 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9917", TipoRelacionLaboralCaracterEspecialEnum.Enum9917);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9917);
                context.SaveChanges();
            }
            #endregion

            #region Peticiones Siltra - Eliminación de entidades (antes de eliminarlas se desvinculan de los datos de afiliación que las usan)
            // Codes 9914 and 9915 are loaded as tracked entities, because both the Id match below
            // and RemoveRange work on these instances.
            var tiposRelacionLaboralAEliminar = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9914" || x.Codigo == "9915").ToList();
            if (tiposRelacionLaboralAEliminar != null && tiposRelacionLaboralAEliminar.Count > 0)
            {
                // All DatosAfiliacion rows are loaded first and filtered in memory. Each row's
                // linked entry Id is compared with the Ids of the entries being removed, and rows
                // with no link are skipped by the null check.
                var datosAfiliacionAModificar = context.Set<DatosAfiliacion>().ToList()
                                                                                .Where(x => x.SituacionDesempleoContratacionCaracterEspecial != null
                                                                                         && tiposRelacionLaboralAEliminar.Any(y => y.Id == x.SituacionDesempleoContratacionCaracterEspecial.Id))
                                                                                .ToList();

                if (datosAfiliacionAModificar != null && datosAfiliacionAModificar.Count > 0)
                {
                    // The cleared links are saved in their own SaveChanges, before the delete is
                    // issued.
                    datosAfiliacionAModificar.ForEach(x => x.SituacionDesempleoContratacionCaracterEspecial = null);
                    context.SaveChanges();
                }

                // With the references gone, both entries are deleted in a single save.
                context.Set<TipoRelacionLaboralCaracterEspecial>().RemoveRange(tiposRelacionLaboralAEliminar);
                context.SaveChanges();
            }
            #endregion

            #region Peticiones Siltra - Nuevos campos en maestro situación desempleo contratación
            // The remaining codes are added the same way, with one existence check and one save
            // each; 0401 is created only after 9914 and 9915 have been handled.
            var result114_0401 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "0401").FirstOrDefault();
            if (result114_0401 == null)
            {
                result114_0401 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("0401", TipoRelacionLaboralCaracterEspecialEnum.Enum0401);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_0401);
                context.SaveChanges();
            }

            var result114_9935 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9935").FirstOrDefault();
            if (result114_9935 == null)
            {
                result114_9935 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9935", TipoRelacionLaboralCaracterEspecialEnum.Enum9935);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9935);
                context.SaveChanges();
            }

            var result114_9936 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9936").FirstOrDefault();
            if (result114_9936 == null)
            {
                result114_9936 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9936", TipoRelacionLaboralCaracterEspecialEnum.Enum9936);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9936);
                context.SaveChanges();
            }

            var result114_9937 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9937").FirstOrDefault();
            if (result114_9937 == null)
            {
                result114_9937 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9937", TipoRelacionLaboralCaracterEspecialEnum.Enum9937);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9937);
                context.SaveChanges();
            }

            var result114_9938 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9938").FirstOrDefault();
            if (result114_9938 == null)
            {
                result114_9938 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9938", TipoRelacionLaboralCaracterEspecialEnum.Enum9938);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9938);
                context.SaveChanges();
            }

            var result114_9939 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9939").FirstOrDefault();
            if (result114_9939 == null)
            {
                result114_9939 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9939", TipoRelacionLaboralCaracterEspecialEnum.Enum9939);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9939);
                context.SaveChanges();
            }

            // 9999 is the last insertion. The method then returns without a final save, since each
            // addition above has already been saved.
            var result114_9999 = context.Set<TipoRelacionLaboralCaracterEspecial>().Where(x => x.Codigo == "9999").FirstOrDefault();
            if (result114_9999 == null)
            {
                result114_9999 = TipoRelacionLaboralCaracterEspecialFactory.CreateTipoRelacionLaboralCaracterEspecial("9999", TipoRelacionLaboralCaracterEspecialEnum.Enum9999);
                context.Set<TipoRelacionLaboralCaracterEspecial>().Add(result114_9999);
                context.SaveChanges();
            }
            #endregion
        }
    }
}
