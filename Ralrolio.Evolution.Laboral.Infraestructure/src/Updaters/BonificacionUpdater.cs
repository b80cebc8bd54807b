/*
 * Loads Bonificacion rows from a CSV stream and merges them into the database by Codigo. Lookups
 * for the foreign-key columns go through DbSet fields that Update assigns before the rows are
 * read. New codes are added, and an existing row is refreshed only for code 563. Update also
 * rewrites the code and description of the type and application-situation lookup rows by Id. It
 * then saves, links salary concepts with Codigo 3 to one ConceptoCRA, clears every user's Mail,
 * and saves after each of those steps, sending progress messages at the start and end.
 */
using Ralrolio.Core.Application;
using Ralrolio.Core.Infraestructure.CrossCuting;
using Ralrolio.Core.Infraestructure.CrossCuting.Messages;
using Ralrolio.Core.Infraestructure.Data.Populaters;
using Ralrolio.Evolution.Domain.Entities.Authentication;
using Ralrolio.Evolution.Infraestructure.Data;
using Ralrolio.Evolution.Laboral.Domain.Entities.Maestros;
using System;
using System.Data.Entity;
using System.Data.Entity.Migrations;
using System.Linq;
using System.Linq.Expressions;

namespace Ralrolio.Evolution.Laboral.Infraestructure.Data.Updaters
{
    /// <summary>
    /// Updater for Bonificacion whose identifying expression is Codigo (see Identifier); its CSV
    /// mappings depend on the DbSet fields below being set first.
    /// </summary>
    class BonificacionUpdater : CsvUpdater<Bonificacion>
    {
        /// <summary>
        /// Assigned only inside Update and read by AssignTipo and UpdateTiposBonificacion; it stays
        /// null until Update runs, so calling the mappings earlier throws NullReferenceException.
        /// </summary>
        private DbSet<BonificacionTipo> Tipos { get; set; }
        /// <summary>
        /// Read only by AssignPorcentajeImporte while CSV rows are mapped.
        /// </summary>
        private DbSet<BonificacionImporte> PorcentajesImporte { get; set; }
        /// <summary>
        /// Read only by AssignColectivoIncentivado while CSV rows are mapped.
        /// </summary>
        private DbSet<ColectivoIncentivado> ColectivosIncentivado { get; set; }
        /// <summary>
        /// Shared by AssignSituacionAplicacion and UpdateSituacionAplicacion, both of which need it
        /// assigned first.
        /// </summary>
        private DbSet<SituacionAplicacion> SituacionesAplicacion { get; set; }

        /// <summary>
        /// Returns a fixed timestamp, built anew on each read.
        /// </summary>
        public DateTime UltimaActualizacion { get { return new DateTime(2025, 11, 11, 12, 0, 0); } }

        public override void Update<TContext>(TContext context)
        {
            PublisherInicioViewMessage.Send("Actualizando bonificaciones...");

            // Must be set before GetEntitiesFromStream, because the Tipo_Id mapping queries this
            // set for each row.
            Tipos = context.Set<BonificacionTipo>();
            UpdateTiposBonificacion();

            // Set before reading rows for the same reason, since SituacionAplicacion_Id is
            // resolved against it.
            SituacionesAplicacion = context.Set<SituacionAplicacion>();           
            UpdateSituacionAplicacion();

            // Needed by the PorcentajeImporte_Id mapping, so it is assigned ahead of the CSV read.
            PorcentajesImporte = context.Set<BonificacionImporte>();

            // Needed by the ColectivoIncentivado_Id mapping, so it is assigned ahead of the CSV
            // read.
            ColectivosIncentivado = context.Set<ColectivoIncentivado>();

            var es = context.Set<Bonificacion>();
            // Each CSV row becomes a Bonificacion, and the listed columns are filled through
            // CustomMappings instead of by default conversion.
            var bs = EntityFramework.Utilities.Seeder.Seeder.GetEntitiesFromStream<Bonificacion>(GetStream(), CustomMappings(context));

            foreach (var b in bs)
            {
                // Matches on Codigo; if several stored rows share the code, only the first is
                // used.
                var existIt = es
                    .Where(c => c.Codigo == b.Codigo)
                    .FirstOrDefault();

                // A code not yet stored is added through AddOrUpdate.
                if (existIt == null)
                    es.AddOrUpdate(b);
                else
                {
                    // Of the codes already stored, only 563 is refreshed; every other existing row
                    // is left as it is.
                    if(b.Codigo == 563)
                    {
                        // Giving b the stored Id lets AddOrUpdate, which matches on the key, treat
                        // it as the existing row rather than a new one.
                        b.SetId(existIt.Id);
                        // Carries the stored lines over so the refreshed entity keeps them.
                        b.LineasBonificacion = existIt.LineasBonificacion;
                        existIt.Tipo = b.Tipo;
                        // GetTipo turns the type Id into its short code, for example Tipo.Id 4
                        // gives "TP"; with no Tipo the code becomes null.
                        existIt.CodigoTipo = b.Tipo != null ? GetTipo(b.Tipo.Id) : null;
                        existIt.SituacionAplicacion = b.SituacionAplicacion;
                        existIt.CopyPropertyValuesFromDto(b, true);
                        // The incoming entity gets the same code so both objects agree before
                        // AddOrUpdate.
                        b.CodigoTipo = b.Tipo != null ? GetTipo(b.Tipo.Id) : null;
                        es.AddOrUpdate(b);
                    }
                }
            }

            // Any exception from here on is passed on to the caller. If a save fails, the later
            // steps are skipped. Changes from a SaveChanges call that
            // already succeeded stay saved.
            try
            {
                // Enumerating the sets again just before the first save applies the fixed codes
                // and descriptions to the lookup rows returned now.
                UpdateTiposBonificacion();
                UpdateSituacionAplicacion();

                context.SaveChanges();
                
                // Query runs when the foreach enumerates it; every ConceptoSalarial with Codigo 3
                // is affected.
                var conceptosSalariales = context.Set<ConceptoSalarial>().Where(x => x.Codigo == 3);
                // If no ConceptoCRA has this code, the result is null and the loop below sets each
                // concept's ConceptoCRA to null.
                var conceptoCRA = context.Set<ConceptoCRA>().FirstOrDefault(x => x.Codigo == "0001");
                foreach (var concepto in conceptosSalariales)
                {
                    concepto.ConceptoCRA = conceptoCRA;
                }

                context.SaveChanges();

                // Every RalrolioUser row is loaded and its Mail set to null, then the third
                // SaveChanges persists that.
                var usuarios = context.Set<RalrolioUser>();
                foreach (var usuario in usuarios)
                {
                    usuario.Mail = null;                    
                }

                context.SaveChanges();
            }
            catch (Exception)
            {
                throw;
            }
            finally
            {
                // The empty message is sent in every case, including after a failure.
                PublisherInicioViewMessage.Send(string.Empty);
            }
        }

        /// <summary>
        /// Enumerating the DbSet queries the database; rows with Id 1 to 5 get a fixed Codigo and
        /// Descripcion, and any other Id is left unchanged. The codes are the same ones GetTipo
        /// returns for those Ids.
        /// </summary>
        private void UpdateTiposBonificacion()
        {
            foreach (var b in Tipos)
            {
                if (b == null)
                    continue;

                switch (b.Id)
                {
                    case 1:
                        {
                            b.Codigo = "B";
                            b.Descripcion = "Bonificación";
                        };
                        break;
                    case 2:
                        {
                            b.Codigo = "C";
                            b.Descripcion = "Coeficiente Reductor";
                        };
                        break;
                    case 3:
                        {
                            b.Codigo = "R";
                            b.Descripcion = "Reducción";
                        };
                        break;
                    case 4:
                        {
                            b.Codigo = "TP";
                            b.Descripcion = "Tarifa Plana";
                        }
                        break;
                    case 5:
                        {
                            b.Codigo = "TR";
                            b.Descripcion = "Tarifa Reducida";
                        }
                        break;
                }

            }
        }

        /// <summary>
        /// Rows with Id 1 to 12 get a fixed Codigo and Descripcion; the code is the Id written with
        /// two digits, so Id 7 gets "07". Other Ids are left unchanged.
        /// </summary>
        private void UpdateSituacionAplicacion()
        {
            foreach (var s in SituacionesAplicacion)
            {
                if (s == null)
                    continue;

                switch (s.Id)
                {
                    case 1:
                        {
                            s.Codigo = "01";
                            s.Descripcion = "Aplicar bonificación en situaciones de alta y de baja por IT / Expediente de Regulación de Empleo / Salarios de Tramitación";
                        };
                        break;
                    case 2:
                        {
                            s.Codigo = "02";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de alta";
                        };
                        break;
                    case 3:
                        {
                            s.Codigo = "03";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de baja por IT / Expediente de Regulación de Empleo / Salarios de Tramitación";
                    };
                        break;
                    case 4:
                        {
                            s.Codigo = "04";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de baja por IT (Enfermedad)";
                        }
                        break;
                    case 5:
                        {
                            s.Codigo = "05";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de baja por IT (Accidente)";
                        }
                        break;
                    case 6:
                        {
                            s.Codigo = "06";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de baja por IT (Maternidad / Paternidad)";
                        }
                        break;
                    case 7:
                        {
                            s.Codigo = "07";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de baja por IT (Riesgo de Embarazo)";
                        }
                        break;
                    case 8:
                        {
                            s.Codigo = "08";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de Expediente de Regulación de Empleo, Parcial o Total";
                        }
                        break;
                    case 9:
                        {
                            s.Codigo = "09";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de Salarios de Tramitación";
                        }
                        break;
                    case 10:
                        {
                            s.Codigo = "10";
                            s.Descripcion = "Aplicar bonificación sólo en situaciones de baja por IT (Maternidad / Paternidad / Riesgo de Embarazo)";
                        }
                        break;
                    case 11:
                        {
                            s.Codigo = "11";
                            s.Descripcion = "Aplicar bonificación en situaciones de alta y de baja por IT / Salarios de Tramitación";
                        };
                        break;
                    case 12:
                        {
                            s.Codigo = "12";
                            s.Descripcion = "Aplicar bonificación en situaciones de IT";
                        };
                        break;
                }

            }
        }

        /// <summary>
        /// Each mapping pairs a CSV column name with an action that receives the entity and the raw
        /// cell value. The Assign methods change the entity in place, so that change is what
        /// reaches the seeder.
        /// </summary>
        public override EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>[] CustomMappings<TContext>(TContext context)
        {
            return new[]{
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "VigenteDesde",
                        (b, o) => {
                            b = AssignVigenteDesde(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "VigenteHasta",
                        (b, o) => {
                            b = AssignVigenteHasta(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "Tipo_Id",
                        (b, o) => {
                            b = AssignTipo(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "PorcentajeImporte_Id",
                        (b, o) => {
                            b = AssignPorcentajeImporte(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "ColectivoIncentivado_Id",
                        (b, o) => {
                            b = AssignColectivoIncentivado(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "SituacionAplicacion_Id",
                        (b, o) => {
                            b = AssignSituacionAplicacion(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "BaseMensualMaxima",
                        (b, o) => {
                            b = AssignBaseMensualMaxima(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "BaseJornadaRealMaxima",
                        (b, o) => {
                            b = AssignBaseJornadaRealMaxima(b, o, context);
                        }),
                    new EntityFramework.Utilities.Seeder.CsvColumnMapping<Bonificacion>(
                        "CoeficienteMinimoJornada",
                        (b, o) => {
                            b = AssignCoeficienteMinimoJornada(b, o, context);
                        }),
                    };
        }

        /// <summary>
        /// An empty cell or one that parses to zero becomes null; "0" gives null and "1" gives 1.
        /// Parsing uses the current culture, so a text it cannot read throws FormatException, and a
        /// null cell throws on ToString.
        /// </summary>
        private Bonificacion AssignCoeficienteMinimoJornada<TContext>(Bonificacion b, object o, TContext context)
        {
            var s = o.ToString();
            b.CoeficienteMinimoJornada = (!string.IsNullOrEmpty(s) && Convert.ToDecimal(s) != decimal.Zero) ? (decimal?)Convert.ToDecimal(s) : null;
            return b;
        }

        /// <summary>
        /// Same rule as AssignCoeficienteMinimoJornada: empty or zero becomes null, anything else
        /// becomes the parsed decimal.
        /// </summary>
        private Bonificacion AssignBaseMensualMaxima<TContext>(Bonificacion b, object o, TContext context)
        {
            var s = o.ToString();
            b.BaseMensualMaxima = (!string.IsNullOrEmpty(s) && Convert.ToDecimal(s) != decimal.Zero) ? (decimal?)Convert.ToDecimal(s) : null;
            return b;
        }

        /// <summary>
        /// Same rule again: a cell of "0" leaves BaseJornadaRealMaxima null.
        /// </summary>
        private Bonificacion AssignBaseJornadaRealMaxima<TContext>(Bonificacion b, object o, TContext context)
        {
            var s = o.ToString();
            b.BaseJornadaRealMaxima = (!string.IsNullOrEmpty(s) && Convert.ToDecimal(s) != decimal.Zero) ? (decimal?)Convert.ToDecimal(s) : null;
            return b;
        }

        /// <summary>
        /// Empty text or exactly this literal text gives null; any other text is parsed with
        /// Convert.ToDateTime under the current culture. The same date written in another format is
        /// not caught by the comparison and is parsed as a real date.
        /// </summary>
        private Bonificacion AssignVigenteDesde<TContext>(Bonificacion b, object o, TContext context)
        {
            var s = o.ToString();
            b.VigenteDesde = (!string.IsNullOrEmpty(s) && s != "1900-01-01 00:00:00.000") ? (DateTime?)Convert.ToDateTime(s) : null;
            return b;
        }
        /// <summary>
        /// Same handling as AssignVigenteDesde, applied to VigenteHasta.
        /// </summary>
        private Bonificacion AssignVigenteHasta<TContext>(Bonificacion b, object o, TContext context)
        {
            var s = o.ToString();
            b.VigenteHasta = (!string.IsNullOrEmpty(s) && s != "1900-01-01 00:00:00.000") ? (DateTime?)Convert.ToDateTime(s) : null;
            return b;
        }

        /// <summary>
        /// Matches by comparing the Id's text with the cell's text, so a cell of "3" finds Id 3 but
        /// " 3" finds nothing. With no match, both Tipo and CodigoTipo end up null.
        /// </summary>
        private Bonificacion AssignTipo<TContext>(Bonificacion b, object o, TContext context)
        {
            b.Tipo = Tipos.Where(x => x.Id.ToString() == o.ToString()).FirstOrDefault();
            b.CodigoTipo = b.Tipo != null ? GetTipo(b.Tipo.Id) : null;
            return b;
        }

        /// <summary>
        /// Ids 1 to 5 map to the same codes UpdateTiposBonificacion writes; any other Id, for
        /// example 9, returns an empty string rather than null.
        /// </summary>
        private string GetTipo(int id)
        {
            string codTipo = string.Empty;
            switch (id)
            {
                case 1:
                    codTipo = "B";
                    break;
                case 2:
                    codTipo = "C";
                    break;
                case 3:
                    codTipo = "R";
                    break;
                case 4:
                    codTipo = "TP";
                    break;
                case 5:
                    codTipo = "TR";
                    break;
            }
            return codTipo;
        }

        /// <summary>
        /// Text comparison of Id and cell as in AssignTipo; an unmatched cell leaves
        /// PorcentajeImporte null.
        /// </summary>
        private Bonificacion AssignPorcentajeImporte<TContext>(Bonificacion b, object o, TContext context)
        {
            b.PorcentajeImporte = PorcentajesImporte.Where(x => x.Id.ToString() == o.ToString()).FirstOrDefault();
            return b;
        }

        /// <summary>
        /// Same text match; an unmatched cell leaves ColectivoIncentivado null.
        /// </summary>
        private Bonificacion AssignColectivoIncentivado<TContext>(Bonificacion b, object o, TContext context)
        {
            b.ColectivoIncentivado = ColectivosIncentivado.Where(x => x.Id.ToString() == o.ToString()).FirstOrDefault();
            return b;
        }
        /// <summary>
        /// Same text match against SituacionesAplicacion; an unmatched cell leaves
        /// SituacionAplicacion null.
        /// </summary>
        private Bonificacion AssignSituacionAplicacion<TContext>(Bonificacion b, object o, TContext context)
        {
            b.SituacionAplicacion = SituacionesAplicacion.Where(x => x.Id.ToString() == o.ToString()).FirstOrDefault();
            return b;
        }

        /// <summary>
        /// Codigo is the identifying expression given to the base updater, the same key Update uses
        /// to find existing rows.
        /// </summary>
        protected override Expression<Func<Bonificacion, object>> Identifier => x => x.Codigo;
    }
}
